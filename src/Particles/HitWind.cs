/*
 * A short-lived particle built on Bullet that plays a five-frame texture sequence. Shoot resets
 * the animation and gives the particle a jittered velocity. Update advances one frame per call,
 * damps the velocity and ties horizontal drift to the player ship.
 */
using Element.Bullets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Player;

namespace Element.Particles
{
    class HitWind : Bullet
    {
        public HitWind(ContentManager theContent) : base (theContent)
        {
            // The frame textures are static, so the first instance loads HitWind1 through HitWind5
            // and every later instance or Clone reuses them.
            if(textures == null)
            {
                textures = new Texture2D[texturesLength];
                for(int i = 1; i <= texturesLength; i++)
                {
                    textures[i-1] = Content.Load<Texture2D>("Particles\\HitWind"+i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            texture = textures[0];
            // With randomness at 3 the jitter is centred on zero; a draw of 0.25 gives 0.25*6 - 3
            // = -1.5.
            xrand = ((float) TheGame.random.NextDouble()*2*randomness) - randomness;
            yrand = ((float)TheGame.random.NextDouble()*2*randomness) - randomness;
            velocity = new Vector2(xrand, yrand + speed);

            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new HitWind(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            // Because ticker starts at 1 and maxTicker is 1, the frame advances on every Update;
            // the fifth call moves the index past the last texture and marks the particle dead.
            if(ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;
                if(textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
            }
            velocity *= slowdown;
            // Overrides the damped X with half the player ship's X velocity, so only Y keeps
            // decaying, for example 3, then 2.7, then 2.43.
            velocity.X = PlayerShip.GetInstance().velocity.X / 2;
            base.Update(gameTime);
        }

        static int maxTicker = 1;
        static float speed = 3f;
        static int texturesLength = 5;
        static Texture2D[] textures = null;
        private int ticker = 1;

        private float randomness = 3f;
        private float slowdown = .9f;
        private float xrand;
        private float yrand;

        private int textureIndex;
    }
}
