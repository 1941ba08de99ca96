/*
 * A stationary particle that plays a ten-frame game-over animation and then sets the global
 * game-over flag. The frames are loaded once into a static array shared by every instance. Shoot
 * rewinds to the first frame. Update moves to the next frame every ten ticks and holds the last
 * frame far longer, for 90 + 570 = 660 updates in total before the flag is set.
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
    class GameOver : Bullet
    {
        private static int tickerMax = 10;
        private int ticker;
        private static float speed = 0f;
        private static int texturesLength = 10;
        private static Texture2D[] textures = null;
        private int textureIndex;

        public GameOver(ContentManager theContent) : base(theContent)
        {
            // The array is loaded on the first construction only, and later instances and clones
            // reuse it.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    // Asset names are numbered from 1, while array slots start at 0.
                    textures[i - 1] = Content.Load<Texture2D>(@"Particles/GameOver" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            color = Microsoft.Xna.Framework.Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
            // The countdown and size are set after base.Shoot, so these values win.
            ticker = tickerMax;
            sizeCounter = 1.0f;
        }

        public override Bullet Clone()
        {
            return new GameOver(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                textureIndex++;
                // Moving past the last frame ends the particle and sets the flag in the same
                // update.
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                    TheGame.gameOver = true;
                }
                else
                {
                    texture = textures[textureIndex];
                }
                ticker = tickerMax;
                // When the last frame (index 9) appears, it is held for 570 ticks instead of 10.
                if (textureIndex == texturesLength-1)
                {
                    ticker = 570;
                }
            }
            
            base.Update(gameTime);
        }
    }
}
