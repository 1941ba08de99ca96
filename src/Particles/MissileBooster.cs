/*
 * Plays a booster puff that cycles five frames, one per update. It drifts in a random direction of
 * up to 3 pixels per axis, slows down, and starts light cyan before darkening with each frame.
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
    class MissileBooster : Bullet
    {
        static int maxTicker = 1;
        static float speed = 0;
        /// <summary>
        /// With maxTicker 1, every update advances a frame, so the puff lives exactly five updates.
        /// </summary>
        int ticker = maxTicker;
        float randomness = 3f;

        static int texturesLength = 5;
        static Texture2D[] textures = null;

        float xrand;
        float yrand;
        int textureIndex = 0;
        float slowdown = 0.9f;

        public MissileBooster(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>(@"Particles\EnemyBooster" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // The color is reset on every Shoot because Update darkens it in place.
            color = Color.LightCyan;
            textureIndex = 0;
            texture = textures[0];

            // With randomness 3, each axis starts in [-3, 3), and speed 0 adds no base direction.
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;

            velocity = new Vector2(xrand, yrand + speed);

            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new MissileBooster(Content);
        }

        public override void Update(GameTime gameTime)
        {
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
                    // LightCyan is (224, 255, 255). Four darkenings by 40 leave red at 224 - 160 =
                    // 64 before the fifth update ends the puff, so no channel wraps below zero.
                    color.R -= 40;
                    color.G -= 40;
                    color.B -= 40;
                }
            }

            // Velocity loses 10% per update, e.g. 3 becomes 2.7 then 2.43.
            velocity *= slowdown;

            base.Update(gameTime);
        }
    }
}
