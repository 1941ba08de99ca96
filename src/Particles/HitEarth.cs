/*
 * Plays a short hit flash that shows four frames for two updates each, drifting downward with a
 * random jitter. Its vertical speed decays each update, and its horizontal speed always follows
 * half of the player ship's.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Enemies;
using Element.Player;

namespace Element.Particles
{
    class HitEarth : Bullet
    {
        static int maxTicker = 2;
        static float speed = 5f;
        int ticker = maxTicker;
        float randomness = 2f;

        static int texturesLength = 4;
        /// <summary>
        /// The frames are static and shared by every instance. Only the first constructor loads
        /// them.
        /// </summary>
        static Texture2D[] textures = null;

        float xrand;
        float yrand;
        int textureIndex = 0;
        float slowdown = 0.9f;

        public HitEarth(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    // Asset names are numbered from 1, so HitEarth1 to HitEarth4 go into slots 0
                    // to 3.
                    textures[i - 1] = Content.Load <Texture2D>(@"Particles\HitEarth" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            texture = textures[0];

            // With randomness 2, each jitter value lies in [-2, 2).
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;

            velocity = new Vector2(xrand, yrand + speed);

            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new HitEarth(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;

            // On a fresh instance the frame advances at updates 2, 4 and 6. At update 8 the index
            // reaches 4 and the effect dies.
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

            // Damping shrinks Y by 10% per update, e.g. 5 then 4.5 then 4.05. X is then
            // overwritten, so only the ship's motion moves it sideways.
            velocity *= slowdown;
            velocity.X = PlayerShip.GetInstance().velocity.X / 2;

            base.Update(gameTime);
        }
    }
}
