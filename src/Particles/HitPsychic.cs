/*
 * Psychic hit spark. It bursts in a random direction, loses 10% of its velocity each update and
 * moves to the next of five shared textures on every update. With maxTicker 1, the ticker reaches
 * zero each update, so the spark dies on its fifth update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;

namespace Element.Particles
{
    class HitPsychic : Bullet
    {
        static int maxTicker = 1;
        static float speed = 0;
        int ticker = 1, textureIndex;
        float randomness = 3;
        float xrand, yrand;
        static int texturesLength = 5;
        static Texture2D[] textures = null;
        float slowdown = .9f;

        public HitPsychic(ContentManager theContent)
            : base(theContent)
        {
            // The textures are loaded only by the first instance built and are then shared through
            // the static array.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\HitPsychic" + i);
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            texture = textures[0];
            // Jitter lies in [-3, 3) on each axis. Speed 0 adds nothing to it.
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            velocity = new Vector2(xrand, yrand + speed);
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new HitPsychic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // ticker counts 1, 0 and resets to 1, so the frame changes on every update.
            ticker--;
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;
                if (textureIndex >= textures.Length)
                    alive = false;
                else
                    texture = textures[textureIndex];
            }

            // A starting speed of 3 decays to about 1.8 by the fifth update.
            velocity *= slowdown;

            base.Update(gameTime);
        }
    }
}
