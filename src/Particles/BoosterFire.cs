/*
 * Short exhaust flame particle: the first instance loads five shared frames, Shoot gives each
 * flame a random spin and a jittered downward push, and Update steps one frame per update, killing
 * the particle once the frames run out.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Element.Bullets;

namespace Element.Particles
{
    /// <summary>
    /// Dynamic projectile type!
    /// </summary>
    class BoosterFire : Bullet
    {
        static int maxTicker = 1;
        int ticker = 1;

        static float speed = 5f;

        static int texturesLength = 5;
        static Texture2D[] textures = null;
        int textureIndex;

        float randomness = 3f;
        float slowdown = 0.9f;
        float xrand;
        float yrand;

        public BoosterFire(ContentManager theContent)
            : base(theContent)
        {
            // The textures are static, so only the first constructed instance loads them and later
            // instances reuse the array.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\FireBooster" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            drawRotation = (float)TheGame.random.NextDouble() * 6;
            textureIndex = 0;
            texture = textures[0];

            // Each offset is uniform in [-3, 3), so the starting velocity is that offset plus 5
            // downward.
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            velocity = new Vector2(xrand, yrand + speed);

            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new BoosterFire(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;

            // With maxTicker 1 the frame advances on every update: frames 1 to 4 show on updates 1
            // to 4, and the fifth update marks the particle dead.
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
            }
            // Only the vertical component decays by 0.9; the horizontal one is replaced by half
            // the player's horizontal velocity, so flames drift with the ship.
            velocity *= slowdown;
            velocity.X = Player.PlayerShip.GetInstance().velocity.X / 2;

            base.Update(gameTime);
        }
    }
}
