/*
 * A wind wisp particle with one of two textures, a random rotation and a random sideways drift,
 * rising faster on each update for 200 updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Particles
{
    class Windy : Bullets.Bullet
    {
        private static float speed = 0;
        private static int texturesLength = 2;
        private static Texture2D[] textures = null;
        public Windy(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Wind" + i);
                }
            }
            drawRotation = (float)TheGame.random.NextDouble() * 6f;
            velocity = new Vector2(0, -speed);
            // Next(0, 2) returns 0 or 1, so the texture is chosen once when the instance is built,
            // for example by Clone, and not on each Shoot.
            texture = textures[TheGame.random.Next(0, 2)];
        }
        public override void Shoot(Vector2 origin)
        {
            currentHealth = 200;
            velocity = Vector2.Zero;
            // Sideways drift falls in [-2.5, 2.5).
            velocity.X = (float)(TheGame.random.NextDouble() - 0.5) * 5f;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new Windy(Content);
        }

        public override void Update(GameTime gameTime)
        {
            currentHealth--;
            if (currentHealth <= 0)
                alive = false;
            // The upward speed grows by 0.1 on each update and reaches 20 by the end of the
            // 200-update life.
            velocity.Y -= 0.1f;
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 0f);

        }
    }
}
