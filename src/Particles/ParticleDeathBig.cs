/*
 * Plays a 17-frame explosion animation that advances on every second update. It is drawn at five
 * times size with a random rotation, and removes itself after the last frame.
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
    class ParticleDeathBig : Bullet
    {
        private static float speed = 0;
        const int texturesLength = 17;
        private static Texture2D[] textures = null;
        private int textureIndex;
        /// <summary>
        /// Toggled every update so frames change on alternate updates. It is not reset in Shoot, so
        /// a reused instance can change on its first or second update.
        /// </summary>
        private bool ticker;
        public ParticleDeathBig(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Death" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // Random angle from 0 to 6 radians, just short of a full turn.
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            color = Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleDeathBig(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker = !ticker;
            if (ticker)
            {
                textureIndex++;

                // After the 17th texture, the 17th advance marks it dead, about 34 updates after
                // Shoot.
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Fixed scale of 5 about the texture centre, so small textures fill a large area.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null,
                color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 5, SpriteEffects.None, 0);
        }
    }
}
