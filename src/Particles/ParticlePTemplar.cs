/*
 * A particle that keeps the base's movement, lives for 120 updates and then marks itself dead.
 * Shoot resets colour, size and the countdown, and Update counts down before the base update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class ParticlePTemplar : Bullet
    {
        private static int tickerMax = 120;
        private int ticker;

        public ParticlePTemplar(ContentManager theContent) : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Particles/ParticlePTemplar");
        }

        public override void Shoot(Vector2 origin)
        {
            color = Microsoft.Xna.Framework.Color.White;
            base.Shoot(origin);
            // Set after base.Shoot, so this countdown replaces anything the base assigns.
            ticker = tickerMax;
            sizeCounter = 1.0f;
        }

        public override Bullet Clone()
        {
            return new ParticlePTemplar(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                alive = false;
            }
            base.Update(gameTime);
        }
    }
}
