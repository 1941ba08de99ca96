/*
 * Plays a stationary five-frame laser flash oriented to its rotation. Each frame lasts two
 * updates, except the first, which lasts one. The effect dies after the last frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Enemies;
using Element.Player;

namespace Element.Particles
{
    class ParticlePHoming : Bullet
    {
        static int maxTicker = 2;
        /// <summary>
        /// Speed 0 keeps the flash fixed where it was shot.
        /// </summary>
        static float speed = 0;
        /// <summary>
        /// Starting at 1 makes the first frame change on the very first update. Frames then advance
        /// at updates 3, 5 and 7, and the index reaches 5 at update 9, which ends the effect.
        /// </summary>
        int ticker = 1;

        static int texturesLength = 5;
        static Texture2D[] textures = null;

        int textureIndex = 0;

        public ParticlePHoming(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>(@"Bullets\PLaser" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            ticker = 1;
            texture = textures[0];
            base.Shoot(origin);
            // The draw angle is set from the rotation the flash was shot with.
            drawRotation = rotation;
        }

        public override Bullet Clone()
        {
            return new ParticlePHoming(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;

            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;

                if (textureIndex >= textures.Length)
                {
                    alive = false;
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
