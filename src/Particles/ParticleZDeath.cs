/*
 * A death burst that plays eight frames at five updates each, at a random rotation, and is drawn
 * in red.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleZDeath : Bullets.Bullet
    {
        private static float speed = 0;
        private static int texturesLength = 8;
        private static Texture2D[] textures = null;
        private int ticker, textureIndex;
        private int tickermax = 5;
        public ParticleZDeath(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\ZDeath" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }
        public override void Shoot(Vector2 origin)
        {
            ticker = tickermax;
            // A random rotation between 0 and 6 radians varies each burst.
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            color = Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleZDeath(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            // Frames advance every 5 updates: frame 7 shows from update 35, and update 40 removes
            // the particle.
            if (ticker <= 0)
            {
                textureIndex++;
                if (textureIndex >= textures.Length)
                    alive = false;
                else
                    texture = textures[textureIndex];
                ticker = tickermax;
            }
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Always tinted red, whatever the color field holds.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, Color.Red, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 0f);

        }
    }
}
