/*
 * A stationary credits image that counts down 600 updates after it is shot and then sets
 * TheGame.gameOver, which makes TheGame restart through Initialize.
 */
using Element.Bullets;
using Element.Enemies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

/*
 * This is used in the ending of the game.  Once the boss dies, the End() spawns and the credits are shown.
 * When its ticker runs out, the game is over and starts again.
 */
namespace Element.Particles
{
    class End : Bullet
    {
        /// <summary>
        /// 600 updates is about ten seconds at the default 60 updates per second.
        /// </summary>
        private static int tickerMax = 600;
        private static float speed = 0;
        int ticker;
        float alpha;

        public End(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Particles\\End");
        }

        public override void Shoot(Vector2 origin)
        {
            color = Color.White;
            base.Shoot(origin);
            // The ticker is reset on each Shoot, so a reused instance gets the full countdown.
            ticker = tickerMax;
            alpha = 1;
        }

        public override Bullet Clone()
        {
            return new End(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;

            if (ticker <= 0)
            {
                alive = false;
                // gameOver stays set until the next unpaused TheGame.Update calls Initialize,
                // which resets it.
                TheGame.gameOver = true;
            }
            base.Update(gameTime);
        }
    }
}
