/*
 * Burst particle that flies off in a random direction, slows by 10% per update and steps through
 * eight frames of five updates each. It darkens with every new frame and dies after 40 updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Particles
{
    class ParticlePArchon : Bullet
    {
        static int maxTicker = 5;
        static float speed = 0f;
        static int texturesLength = 8;
        static Texture2D[] textures = null;

        int ticker;
        int textureIndex;

        float randomness = 3f;
        float slowdown = 0.9f;

        float xrand;
        float yrand;

        public ParticlePArchon(ContentManager theContent)
            : base(theContent)
        {
            sizeCounter = 2f;
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i-1] = Content.Load<Texture2D>("Particles\\ParticleArchon" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            ticker = maxTicker;

            color = Color.White;
            textureIndex = 0;
            texture = textures[textureIndex];

            // Each component is uniform in [-3, 3).
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;

            velocity = new Vector2(xrand, yrand + speed);

            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticlePArchon(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            // The == 0 test relies on Shoot resetting ticker to 5 before the first Update.
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex = textureIndex + 1;
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                    // The channels are bytes. Starting from White (255), seven steps of 30 leave
                    // 45, so they never go below zero within the eight frames.
                    color.R -= 30;
                    color.G -= 30;
                    color.B -= 30;
                }
            }
            // After 40 updates the velocity is about 1.5% of its start (0.9^40).
            velocity = velocity * slowdown;

            base.Update(gameTime);
        }
    }
}
