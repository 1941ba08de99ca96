/*
 * Runs an enemy bullet that starts heading along its rotation and then keeps turning with a spin
 * that fades out. The result is a curved path. Its speed stays 4, and it is removed after one hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;
using Element.Bullets;

namespace Element.EnemyBullets
{
    class ZBulletSpin : EBullet
    {
        static float speed = 4f;
       
        private float rotIncrement;

        public ZBulletSpin(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>(@"Bullets\ZBasic");
            hitbox = (float)(texture.Height + texture.Width)/4;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            rotIncrement = 0.1f;

            // CreateRotationZ gives M11 = cos(r) and M12 = sin(r), so velocity is (-sin r, cos r)
            // * 4. Rotation 0 sends the bullet straight down at (0, 4).
            Matrix theRotationMatrix = Matrix.CreateRotationZ(rotation);

            velocity.X = theRotationMatrix.M12 * -speed;
            velocity.Y = theRotationMatrix.M11 * speed;

            currentHealth = 1;

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new ZBulletSpin(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The turn per update shrinks by 5% each time (0.095, 0.09025, ...). The total extra
            // turn therefore approaches 0.095 / 0.05 = 1.9 radians, and the path straightens out.
            rotIncrement *= 0.95f;

            rotation += rotIncrement;

            Matrix theRotationMatrix = Matrix.CreateRotationZ(rotation);

            // The sprite turns with the heading because velocity is rebuilt from the same
            // rotation.
            drawRotation = rotation;

            velocity.X = theRotationMatrix.M12 * -speed;
            velocity.Y = theRotationMatrix.M11 * speed;

            base.Update(gameTime);
        }
    }
}
