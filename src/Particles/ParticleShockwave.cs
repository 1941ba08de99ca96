/*
 * A stationary red ring that expands quickly for 240 updates and then dies. It is drawn centered
 * on its position and offset by the screen shake.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Particles
{
    class ParticleShockwave : Bullets.Bullet
    {
        private static int maxTicker = 240;
        private float scalar;
        private int ticker;
        private static float speed = 0;
        private float scale;

        public ParticleShockwave(ContentManager theContent) : base(theContent) 
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Particles\\Shockwave");
        }

        public override void Shoot(Vector2 origin)
        {
            scale = 1f;
            scalar = 0.25f;
            ticker = maxTicker;
            base.Shoot(origin);
        }

        public override Bullets.Bullet Clone()
        {
            return new ParticleShockwave(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            // scalar halves before each use, so growth per update starts at 1.125 and settles
            // toward 1: scale goes 1, 2.125, 3.1875, and reaches about 241.25 after all 240
            // updates.
            scalar *= 0.5f;
            scale += 1 + scalar;

            ticker--;
            if (ticker <= 0)
            {
                alive = false;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Passes the scale to SpriteBatch.Draw, so the ring grows without changing its
            // texture.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, Color.Red, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), scale, SpriteEffects.None, 0);
        }//end Draw

    }//end class
}//end namespace
