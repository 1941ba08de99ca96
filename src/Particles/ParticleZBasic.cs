/*
 * A short stationary animation that steps through five shared frames and dies after the last one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Particles
{
    class ParticleZBasic : Bullets.Bullet
    {
        private static int maxTicker = 10;
        /// <summary>
        /// Starting at 1 makes the first Update switch frames at once.
        /// </summary>
        private int ticker = 1;

        private static float speed = 0;

        private static int texturesLength = 5;
        /// <summary>
        /// Loaded only by the first constructor and then shared by all instances.
        /// </summary>
        private static Texture2D[] textures = null;
        private int textureIndex;

        public ParticleZBasic(ContentManager theContent) : base(theContent) 
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Corrupter" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            base.Shoot(origin);
        }

        public override Bullets.Bullet Clone()
        {
            return new ParticleZBasic(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Trace for a new instance: the first update shows frame 1, each later frame lasts 10
            // updates, and the 41st update pushes the index to 5 and ends the particle.
            ticker--;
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
            base.Update(gameTime);
        }
    }//end class
}//end namespace
