/*
 * Gate animation that ends in an enemy storm bullet: Shoot resets it to the first of nine shared
 * frames at double size, every fifth Update advances one frame, and after the last frame it dies,
 * fires a PBulletStorm at its position with rotation 0 and plays sound 13.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Element.Bullets;

namespace Element.Particles
{
    /// <summary>
    /// Dynamic projectile type! Creates a PBulletStorm when its animation ends
    /// </summary>
    class ParticlePStorm : Bullet
    {
        private static int tickerMax = 5;
        private int ticker;

        private static float speed = 0;

        private static int texturesLength = 9;
        private static Texture2D[] textures = null;
        private int textureIndex;

        public ParticlePStorm(ContentManager theContent)
            : base(theContent)
        {
            // Only the first instance loads the nine frames, and all later instances share them.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\PGate" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            color = Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
            ticker = tickerMax;
            sizeCounter = 2f;
        }

        public override Bullet Clone()
        {
            return new ParticlePStorm(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The index passes the last frame on update 45 (nine frames times five updates), which
            // is when the storm bullet spawns.
            ticker--;
            if (ticker <= 0)
            {
                textureIndex++;
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                    EnemyBullets.EBulletManager.ShootBullet(EnemyBullets.EBulletManager.BType.PBulletStorm, position, 0, 1f);
                    Collidable.PlaySound(13);
                }
                else
                {
                    texture = textures[textureIndex];
                }
                // The ticker resets after either branch, so each frame lasts five updates.
                ticker = tickerMax;
            }
            base.Update(gameTime);
        }
    }
}
