/*
 * Plays a seven-frame portrait animation that drifts up 2 px per update. Each frame is shown for a
 * shorter time than the one before it, and the sprite is drawn white at double size. It removes
 * itself after the last frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    class BCPortrait : Bullet
    {
        /// <summary>
        /// maxTicker is static, so it is shared by every instance. Any Shoot resets it to 15 for
        /// all of them, and every frame change in any instance shortens it.
        /// </summary>
        static int maxTicker = 20;
        private static float speed = -2;
        const int texturesLength = 7;
        private static Texture2D[] textures = null;
        private int textureIndex;
        int ticker;
        public BCPortrait(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\BCPortrait" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // Trace: frames last 15, 15, 13, 11, 9, 7 and 5 updates, 75 in all. ticker takes the
            // old maxTicker before it drops by 2.
            maxTicker = 15;
            textureIndex = 0;
            texture = textures[0];
            ticker = maxTicker;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new BCPortrait(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                textureIndex++;

                // Past the seventh texture the portrait is marked dead, and the current texture
                // stays.
                if (textureIndex >= texturesLength)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }

                ticker = maxTicker;
                maxTicker -= 2;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The colour field is ignored and White is used, with a fixed scale of 2 about the
            // texture centre.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null,
                Color.White, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 2, SpriteEffects.None, 0);
        }
    }
}
