/*
 * A one-shot death animation that plays twelve frames, each held for three updates, and then marks
 * itself dead, so each spawn lasts 36 updates. All instances share a static frame array that the
 * first constructor loads. Shoot restarts the animation with a random rotation and white colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Element.Particles
{
    class ParticlePDeath : Bullets.Bullet
    {
        /// <summary>
        /// The number of updates each frame stays on screen.
        /// </summary>
        private static int tickerMax = 3;
        int ticker;

        private static float speed = 0f;
        
        /// <summary>
        /// The frame count. Update ends the particle when the index moves past the last frame.
        /// </summary>
        private static int texturesLength = 12;
        int textureIndex;
        private static Texture2D[] textures = null;


        public ParticlePDeath(ContentManager theContent)
           : base(theContent)
        {
            // Set only here; Shoot does not reset it.
            sizeCounter = 1.5f;
            //JIT texture loading
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>
                        ("Particles\\PDeath" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // A random angle from 0 up to 6 radians, which falls just short of a full turn.
            drawRotation = (float)(TheGame.random.NextDouble() * 6f);
            color = Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);

            // Set after base.Shoot, so the first frame lasts the full three updates.
            ticker = tickerMax;
        }

        public override Bullets.Bullet Clone()
        {
            return new ParticlePDeath(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                // For example, on the 36th update the index reaches 12, which equals
                // textures.Length, so the particle dies instead of reading past the array.
                // base.Update still runs on that update.
                textureIndex++;
                if (textureIndex >= textures.Length)
                    alive = false;
                else
                    texture = textures[textureIndex];

                ticker = tickerMax;
            }
            base.Update(gameTime);
        }
    }
}
