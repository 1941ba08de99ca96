/*
 * Intro animation run as a particle: a ten-frame sequence that stays hidden for 300 updates, then
 * advances one frame every 10 updates, holds the last frame for another 300 and dies. The textures
 * are static and loaded once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Particles
{
    class Intro : Bullet
    {
        static int tickerMax = 10;
        static float speed = 0f;
        static int texturesLength = 10;
        static Texture2D[] textures = null;

        int ticker;
        int textureIndex;

        bool drawMe;

        public Intro(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i-1] = Content.Load<Texture2D>("Particles\\Intro" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // Hidden until the first countdown ends; because drawMe turns on only as the index
            // moves to 1, frame 0 is never drawn.
            drawMe = false;

            color = Color.White;
            textureIndex = 0;
            texture = textures[textureIndex];
            base.Shoot(origin);

            ticker = 300;

            sizeCounter = 1f;
        }

        public override Bullet Clone()
        {
            return new Intro(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Trace: frame 1 appears at update 300, frames 2 to 9 follow every 10 updates up to
            // update 380, and the index reaches 10 at update 680, which kills it.
            ticker--;
            if (ticker <= 0)
            {
                drawMe = true;
                textureIndex = textureIndex + 1;
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
                ticker = tickerMax;

                // Holds the final frame 300 updates instead of 10.
                if (textureIndex == texturesLength - 1)
                {
                    ticker = 300;
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if(drawMe)
                base.Draw(spriteBatch);
        }
    }
}
