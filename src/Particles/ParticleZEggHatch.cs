/*
 * Egg-hatch burst that plays the same eight ZDeath frames as the big death explosion, each held
 * for five updates, and expires 40 updates after Shoot. It is drawn yellow-green at normal scale
 * with the screen shake applied. Shoot randomises rotation and resets frame, ticker and colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleZEggHatch : Bullet
    {
        static float speed = 0;
        int ticker;
        int tickermax = 5;
        static int texturesLength = 8;
        static Texture2D[] textures = null;
        int textureIndex;

        public ParticleZEggHatch(ContentManager theContent)
            : base(theContent)
        {
            // This class has its own static array, separate from ParticleZDeathBig's, filled by
            // the first instance of this class.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\ZDeath" + i);
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            ticker = tickermax;
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            color = Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleZEggHatch(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Counts down from 5, so each frame stays up for five updates before the next one.
            ticker--;
            if (ticker <= 0)
            {
                textureIndex++;
                // After frame 7, the eighth change passes the end of the array and ends the
                // particle without indexing past it.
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
            // Drawn yellow-green at scale 1 around the texture centre.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, Color.YellowGreen, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 1, SpriteEffects.None, 0);
   
        }

    }
}
