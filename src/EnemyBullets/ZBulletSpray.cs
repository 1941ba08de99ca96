/*
 * Basic enemy spray bullet that moves at speed 3 in the direction set by rotation, with its sprite
 * turned to face its velocity. It has one health, removed on a hit before the base hit handling.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Element.EnemyBullets
{
    class ZBulletSpray : EBullet
    {
        static float speed = 3;

        public ZBulletSpray(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Bullets\\ZBasic");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            // This is the reverse sign of the Cansplosion: X = -sin * 3 and Y = cos * 3, so
            // rotation 0 moves straight down at (0, 3).
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * -speed;
            velocity.Y = rotationMatrix.M11 * speed;
            currentHealth = 1;
            // Atan2(x, -y) measures the angle clockwise from up. Velocity (0, 3) gives Atan2(0,
            // -3) = π, so the sprite points down.
            drawRotation = (float)Math.Atan2(velocity.X, -velocity.Y);
            base.Shoot(origin);
        }


        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new ZBulletSpray(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

        }
    }
}
