/*
 * A short-lived particle that steps through five Fire textures with a random spin and drift, tints
 * from slate blue toward white on each step, and slows every update until its last frame passes
 * and it dies.
 */
using System.Linq;
using Element.Bullets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

/*
 * Small puffs that emit from the player, spread out, slow down and fade away
 */
namespace Element.Particles
{
    class BoosterPsychic : Bullet
    {
        /// <summary>
        /// With maxTicker at 1, the frame advances on every update.
        /// </summary>
        private static int maxTicker = 1;
        private static float speed = 0;

        private static int texturesLength = 5;
        /// <summary>
        /// Loaded once by the first constructor and then shared by all instances.
        /// </summary>
        private static Texture2D[] textures = null;

        int ticker = 1;
        float xrand, yrand;
        /// <summary>
        /// randomness bounds each velocity component to [-3, 3). slowdown keeps 90% of the velocity
        /// per update, so about 35% remains after 10 updates.
        /// </summary>
        float randomness = 3;
        float slowdown = .9f;

        int textureIndex;

        public BoosterPsychic(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Fire" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // Starting rotation is a random angle in [0, 6) radians.
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            color = Color.SlateBlue;
            textureIndex = 0;
            texture = textures[0];
            xrand = (float)(TheGame.random.NextDouble() * 2 * randomness - randomness);
            yrand = (float)(TheGame.random.NextDouble() * 2 * randomness - randomness);

            // speed is 0, so the drift comes only from the random offsets.
            velocity = new Vector2(xrand, yrand + speed);
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new BoosterPsychic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Life trace: Shoot sets frame 0, updates one to four show frames 1 to 4, and the
            // fifth update pushes the index to 5 and kills the particle.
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
                    // Colour channels are bytes. Four steps take SlateBlue (106, 90, 205) to (226,
                    // 210, 245), which stays within a byte.
                    color.R += 30;
                    color.G += 30;
                    color.B += 10;
                }
            }

            velocity *= slowdown;
            base.Update(gameTime);
        }
    }
}
