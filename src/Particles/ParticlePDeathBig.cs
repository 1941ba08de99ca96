/*
 * Stationary death explosion. On Shoot it takes a random rotation and resets to the first of
 * twelve shared frames. It advances one frame every three updates and dies after the twelfth,
 * about 36 updates in all. It is drawn centred, at five times size, and offset by the screen shake
 * vector.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Element.Particles
{
    class ParticlePDeathBig : Bullets.Bullet
    {
        private static int tickerMax = 3;
        private static float speed = 0;
        private static int texturesLength = 12;

        private static Texture2D[] textures = null;

        int ticker;
        int textureIndex;

        public ParticlePDeathBig(ContentManager theContent)
            : base(theContent)
        {
            sizeCounter = 1.5f;

            // The twelve PDeath frames load once, on the first construction, and every instance
            // shares them.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\PDeath" + i);
                }
            }
            velocity = new Vector2(0, speed);

            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            // Reset on every shot, so reused instances always start with white color.
            this.color = Color.White;

            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
            // The frame timer restarts after base.Shoot, so each frame holds for three updates
            // from the moment of firing.
            ticker = tickerMax;
        }

        public override Bullets.Bullet Clone()
        {
            return new ParticlePDeathBig(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                textureIndex++;
                // Past the last frame the particle dies without changing texture, so the final
                // frame is the last one drawn.
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
                ticker = tickerMax;


            }
            base.Update(gameTime);
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws around the texture's centre so the random rotation spins in place; the fixed
            // scale of 5 sets the drawn size.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 5, SpriteEffects.None, 0);
        }
    }
}
