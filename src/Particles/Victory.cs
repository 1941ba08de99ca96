/*
 * A delayed victory animation driven by draw calls rather than updates. After Shoot it stays
 * hidden for 300 draws. It then steps through its frames every 10 draws, holds the last frame for
 * 300 draws, dies, and spawns the End particle at the right edge, halfway down the screen. In
 * total it runs about 680 draws from Shoot to End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Element.Player;
using Element.Bullets;

namespace Element.Particles
{
    class Victory : Bullet
    {
        private static int tickerMax = 10;
        private static float speed = 0f;

        private static int texturesLength = 10;
        private static Texture2D[] textures = null;
        private int ticker;
        private int textureIndex;
        /// <summary>
        /// Drawing stays off until the first 300-draw delay ends.
        /// </summary>
        private bool drawMe;

        public Victory(ContentManager theContent)
            : base(theContent)
        {
            // Only the first instance loads the frames. Clones share them.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = this.Content.Load<Texture2D>("Particles\\Victory" + i.ToString());
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            this.drawMe = false;
            this.color = Color.White;
            textureIndex = 0;
            this.texture = textures[0];
            base.Shoot(origin);
            // These are set after base.Shoot, so they stand whatever base.Shoot assigns.
            ticker = 300;
            sizeCounter = 1;
        }

        public override Bullet Clone()
        {
            return new Victory(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The countdown runs here because the sequence is timed in rendered frames. Update
            // only calls base.Update.
            ticker--;
            if (ticker <= 0)
            {
                drawMe = true;
                textureIndex++;
                if (textureIndex >= textures.Length)
                {
                    this.alive = false;
                    // End is spawned once, as this particle dies after the final hold.
                    ParticleManager.SpawnParticle(ParticleManager.BType.End, new Vector2(TheGame.screenWidth, TheGame.screenHeight / 2), 0, 1);
                }
                else
                {
                    texture = textures[textureIndex];
                }
                ticker = tickerMax;
                // Reaching the last frame swaps the normal 10-draw step for a 300-draw hold.
                if (textureIndex == texturesLength - 1)
                {
                    ticker = 300;
                }
            }
            if (drawMe)
            {
                base.Draw(spriteBatch);
            }
        }
    }
}
