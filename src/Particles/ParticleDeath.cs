/*
 * A stationary 17-frame death animation that advances one frame every second update and then dies.
 * The frames are loaded once into a static array that all instances share. Shoot rewinds to frame
 * 0, resets the colour and picks a random orientation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Element.Player;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleDeath : Bullet
    {
        private static float speed = 0f;

        private static int texturesLength = 17;
        private static Texture2D[] textures = null;
        /// <summary>
        /// A toggle that halves the animation rate. It is not reset in Shoot, so it carries over
        /// between uses.
        /// </summary>
        private bool ticker;
        private int textureIndex;

        public ParticleDeath(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = this.Content.Load<Texture2D>("Particles\\Death" + i.ToString());
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            this.drawRotation = (float)(TheGame.random.NextDouble() * 6);
            this.color = Color.White;
            textureIndex = 0;
            this.texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleDeath(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Depending on the toggle left over from the previous use, frames advance on odd or
            // even updates. The particle therefore dies after 33 or 34 updates.
            ticker = !ticker;
            if (ticker)
            {
                textureIndex++;
                // The seventeenth advance reaches index 17 and kills the particle instead of
                // reading past the array.
                if (textureIndex >= textures.Length)
                {
                    this.alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
            }
            base.Update(gameTime);
        }
    }
}
