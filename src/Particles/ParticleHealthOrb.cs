/*
 * Plays a ten-frame health-orb animation in place, one frame per update, and then removes itself.
 * The frames are loaded once into a static array. Its members are protected, so derived types can
 * use the shared frames and index.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Element.Player;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleHealthOrb : Bullet
    {
        /// <summary>
        /// Speed is 0, so the constructor leaves the orb with zero velocity.
        /// </summary>
        protected static float speed = 0f;

        protected static int texturesLength = 10;
        protected static Texture2D[] textures = null;
        protected int textureIndex;

        public ParticleHealthOrb(ContentManager theContent)
            : base(theContent)
        {
            // Only the first instance loads the frames. Clones share them.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = this.Content.Load<Texture2D>("Particles\\HealthOrb" + i.ToString());
                }
            }

            velocity = new Vector2(0, -speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            this.texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleHealthOrb(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Frames 1–9 are shown on updates 1–9, and the tenth update kills the orb. Frame 0
            // appears only between Shoot and the first update.
            textureIndex++;
            if (textureIndex >= texturesLength)
            {
                this.alive = false;
            }
            else
            {
                texture = textures[textureIndex];
            }
            base.Update(gameTime);
        }
    }
}
