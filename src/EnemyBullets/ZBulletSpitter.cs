/*
 * Fires an enemy bullet aimed at where the player ship is at the moment of firing, offset by the
 * bullet's rotation. It then flies straight at speed 4 and is removed after one hit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;
using Element.Bullets;

namespace Element.EnemyBullets
{
    class ZBulletSpitter : EBullet
    {
        static float speed = 4f;

        public ZBulletSpitter(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>(@"Bullets\Spitter");
            hitbox = (float)(texture.Height + texture.Width) / 4;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 1;

            velocity = PlayerShip.GetInstance().position - origin;
            velocity.Normalize();

            // The angle is measured from straight up. A ship directly below gives a direction of
            // (0, 1) and atan2(0, -1) = pi.
            float otherRot = (float)Math.Atan2(velocity.X, -velocity.Y);

            Matrix theRotationMatrix = Matrix.CreateRotationZ(rotation + otherRot);

            // The result is (sin a, -cos a) * 4 with a = rotation + aim angle. For the ship below
            // and rotation 0 this gives (0, 4), straight at it. A nonzero rotation fans shots
            // around the aim line.
            velocity.X = theRotationMatrix.M12 * speed;
            velocity.Y = theRotationMatrix.M11 * -speed;

            drawRotation = rotation + otherRot;

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new ZBulletSpitter(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
