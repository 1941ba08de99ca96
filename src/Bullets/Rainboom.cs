/*
 * A short visual burst built on the bullet base that stays at its origin, deals no damage and
 * grows each frame until a countdown ends it. Shoot resets its scale, its extra growth term and
 * the countdown. Update grows it and counts down before the base update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;

namespace Element.Bullets
{
    class Rainboom : Bullet
    {
        /// <summary>
        /// Zero speed keeps the burst where it was shot.
        /// </summary>
        private static float speed = 0f;
        
        private float scalar;
        private static int maxTicker = 15;
        private int ticker;

        public Rainboom(ContentManager theContent) : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>(@"Particles/Rainboom");
            damage = 0;
            hitbox = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            sizeCounter = 1.0f;
            scalar = 0.25f;
            ticker = maxTicker;
            base.Shoot(origin);
            // Set after base.Shoot, so this value replaces anything the base assigns to
            // currentHealth.
            currentHealth = 99999;
        }

        public override void Hit(Collidable that)
        {
            base.Hit(that);
        }

        public override Bullet Clone()
        {
            return new Rainboom(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The extra growth halves each frame. It starts at 0.25, so the first frame adds 0.59
            // + 0.125 = 0.715, the next 0.59 + 0.0625, and growth soon settles near 0.59. Over 15
            // frames the size ends near 1 + 8.85 + 0.25 ≈ 10.1.
            scalar *= 0.5f;
            sizeCounter += 0.59f + scalar;
            // Starting from 15, the burst is marked dead on its 15th Update.
            ticker--;
            if (ticker <= 0)
            {
                alive = false;
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sprite is centred on its texture and scaled by sizeCounter, and the shared shake
            // offset is added to its position.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, Color.White, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), sizeCounter, SpriteEffects.None, 0);
        }
    }
}
