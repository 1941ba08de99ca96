/*
 * Runs an enemy shot fired along its rotation at a fixed direction whose speed swings back and
 * forth. It starts at 4 and slows first, oscillating between roughly 1 and 7. It is removed after
 * one hit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;

namespace Element.EnemyBullets
{
    class PBulletCrystal : EBullet
    {
        static float speed = 4f;
        static float speedFlux = 3;

        float currentSpeed;
        float speedIncrementor = 1f;

        public PBulletCrystal(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>(@"Bullets\Crystal");
            hitbox = (float)(texture.Height + texture.Width) / 4;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentSpeed = speed;
            // The negative step makes the first swing a slowdown.
            speedIncrementor = -0.1f;
            currentHealth = 1;

            Matrix theRotationMatrix = Matrix.CreateRotationZ(rotation);

            // This is (sin r, -cos r) * 4, so rotation 0 flies up at (0, -4).
            velocity.X = theRotationMatrix.M12 * speed;
            velocity.Y = theRotationMatrix.M11 * -speed;

            drawRotation = rotation;

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new PBulletCrystal(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The check comes before the step, so the speed can pass a bound by one step before
            // reversing. From 4 it falls about 30 updates to 1, then rises about 60 to 7, and so
            // on.
            if (currentSpeed <= speed - speedFlux || currentSpeed >= speed + speedFlux)
            {
                speedIncrementor *= -1;
            }

            currentSpeed += speedIncrementor;

            // Normalizing keeps the direction from Shoot while setting its length to the current
            // speed. The speed stays near 1 or above, so the vector is never zero here.
            velocity.Normalize();
            velocity *= currentSpeed;

            base.Update(gameTime);
        }
    }
}
