/*
 * Shows a brief lightning flash that does not move. It picks one of two textures at random and a
 * random angle, and lives for four updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    class BoosterLightning : Bullet
    {
        private static float speed = 0;
        const int texturesLength = 2;
        private static Texture2D[] textures = null;
        public BoosterLightning(ContentManager theContent)
            : base(theContent)
        {
            // The first instance loads both textures into the static array, and the rest reuse
            // them.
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
            // The angle runs from 0 up to 6.38 radians, slightly over a full turn.
            drawRotation = (float)TheGame.random.NextDouble() * 6.38f;
            // Health serves only as a lifetime counter here. Starting at 4, the flash is marked
            // dead on its fourth Update.
            currentHealth = 4;
            // Next(0, 2) returns 0 or 1, so either texture can be chosen.
            texture = textures[TheGame.random.Next(0, 2)];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new BoosterLightning(Content);
        }

        public override void Update(GameTime gameTime)
        {
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at scale 1 about its centre, with the screen shake offset added.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null,
                color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 1, SpriteEffects.None, 0);
        }
    }
}
