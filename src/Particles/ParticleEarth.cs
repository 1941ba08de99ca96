/*
 * Produces a rising rock particle built on Bullet. The three rock textures are loaded once and
 * shared, and each new particle takes the next one in turn. Each shot starts with random sideways
 * jitter and an upward speed that damps until the particle dies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Microsoft.Xna.Framework.Content;

namespace Element.Particles
{
    class ParticleEarth : Bullet
    {
        static float speed = .3f;

        static int rockTexturesLength = 3;
        /// <summary>
        /// Round-robin cursor over rockTextures, so particles built one after another get Earth1,
        /// Earth2, Earth3, Earth1, and so on.
        /// </summary>
        static int rockIndex = 0;
        static Texture2D[] rockTextures = null;

        public ParticleEarth(ContentManager theContent) : base(theContent)
        {
            // Initialize the common textures
            if (rockTextures == null)
            {
                rockTextures = new Texture2D[rockTexturesLength];
                for (int i = 1; i <= rockTexturesLength; i++)
                {
                    rockTextures[i - 1] = Content.Load<Texture2D>("Particles\\Earth" + i);
                }
            }
            // Distribute the textures evenly between particles
            this.texture = rockTextures[rockIndex];
            rockIndex = (rockIndex + 1) % rockTexturesLength;

            this.velocity = new Vector2(0, -speed);
        }

        public override void Shoot(Vector2 origin)
        {
            // Jitter lies in [-20, 20) pixels. Random.Next(1, 10) yields 1 to 9, so the start
            // speed is 1.3 to 9.3 upward.
            origin.X += (float)(TheGame.random.NextDouble() * 40 - 20);
            velocity = new Vector2(0, -speed - TheGame.random.Next(1, 10));

            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleEarth(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Speed shrinks by 12% per update. A 9.3 start falls under 0.25 after 29 updates, and
            // a 1.3 start after 13.
            velocity *= .88f;

            if (velocity.Y > -.25f)
            {
                alive = false;
            }

            base.Update(gameTime);
            
        }
    }
}
