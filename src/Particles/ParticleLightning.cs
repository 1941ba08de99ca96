/*
 * Stationary lightning flash whose starting size scales with the player's energy: Shoot picks one
 * of two shared textures and a tilt, then Update shrinks it 10% per update and kills it after ten
 * updates, while Draw centres it on its position plus the screen shake offset.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    /// <summary>
    /// Dynamic projectile type!
    /// </summary>
    class ParticleLightning : Bullet
    {
        private static float speed = 0;

        private static int texturesLength = 2;
        private static Texture2D[] textures = null;

        public ParticleLightning(ContentManager theContent)
            : base(theContent)
        {
            // Shoot replaces this angle with one in [-1, 1) radians.
            drawRotation = (float)TheGame.random.NextDouble() * Tau;
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Lightning" + i);
                }
            }
            velocity = new Vector2(0, -speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // For example, energy 66 gives size 3, and over its ten updates of life it shrinks to
            // about 0.35 of that (0.9^10).
            sizeCounter = 1f + PlayerShip.GetInstance().currentEnergy / 33f;
            drawRotation = (float)TheGame.random.NextDouble() * 2 - 1;
            currentHealth = 10;
            // The upper bound of Next is exclusive, so this picks index 0 or 1, matching the two
            // loaded textures.
            texture = textures[TheGame.random.Next(0, 2)];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleLightning(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // currentHealth serves here as a life counter, counting down from 10.
            sizeCounter *= .9f;
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                texture,
                position + TheGame.shakeVector,
                null,
                color,
                drawRotation,
                new Vector2(texture.Width / 2, texture.Height / 2),
                sizeCounter,
                SpriteEffects.None,
                0f);
        }
    }
}
