/*
 * Fires a rock pebble that travels at a fixed speed in the direction of its rotation. Every
 * instance shares one set of three rock textures, loaded once, and each new instance takes the
 * next texture in turn, so a pool filled by cloning cycles through the rocks. Shoot resets the
 * pebble's health and particle cooldown and turns its rotation into a velocity before handing off
 * to the base class.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Element.Bullets
{
    class EarthPebbles : Bullet
    {
        private static float speed = 13.0f;
        private static int rockTexturesLength = 3;
        /// <summary>
        /// This is shared across all instances, so it counts constructions, not shots.
        /// </summary>
        private static int rockIndex = 0;
        private static Texture2D[] rockTextures = null;

        public EarthPebbles(ContentManager theContent)
            : base(theContent)
        {
            // The check means only the first construction loads the textures, and later clones
            // reuse the same array.
            if (rockTextures == null)
            {
                rockTextures = new Texture2D[rockTexturesLength];
                for (int i = 1; i <= rockTexturesLength; i++)
                {
                    rockTextures[i - 1] = Content.Load<Texture2D>("Particles\\Earth" + i);
                }
            }
            texture = rockTextures[rockIndex];
            // The index moves in the cycle 0, 1, 2, 0, so the fourth pebble built uses the first
            // rock again.
            rockIndex = (++rockIndex) % rockTexturesLength;
            velocity = new Vector2(0, -speed);
            // This is the mean of half the height and half the width, so a 20×12 texture gives
            // (20+12)/4 = 8.
            hitbox = (texture.Height + texture.Width) / 4.0f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 1;
            particleCooldown = particleMaxCooldown;
            // For a Z rotation, M11 is the cosine and M12 the sine, so the velocity becomes (sin
            // r·13, −cos r·13); rotation 0 gives (0, −13), the same straight path the constructor
            // set.
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            base.Hit(that);
        }

        public override Bullet Clone()
        {
            return new EarthPebbles(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
