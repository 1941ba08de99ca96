/*
 * A psionic particle that lives for 10 updates at a random rotation and is drawn with its color
 * tint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;
using Element.Bullets;

namespace Element.Particles
{
    class ParticlePsionic : Bullets.Bullet
    {
        /// <summary>
        /// Never assigned, so it keeps the default 0 and the particle is built at rest.
        /// </summary>
        private static float speed;
        public ParticlePsionic(ContentManager theContent)
            : base(theContent)
        {
            // Shoot replaces this with a random angle over a full turn.
            drawRotation = (float)TheGame.random.NextDouble() * 2f - 1f;
            velocity = new Vector2(0, -speed);
            texture = Content.Load<Texture2D>("Particles\\Psionic");
        }
        public override void Shoot(Vector2 origin)
        {
            drawRotation = (float)TheGame.random.NextDouble() * Tau;
            // Health serves as the lifetime: it counts down one per update, so the particle lasts
            // 10 updates.
            currentHealth = 10;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticlePsionic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            currentHealth--;
            if (currentHealth <= 0)
                alive = false;
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 0f);
        }
    }
}
