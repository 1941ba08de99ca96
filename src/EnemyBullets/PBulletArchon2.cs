/*
 * An enemy bullet that travels in a straight line at speed 3 in the direction of its rotation. It
 * starts each shot with one point of health, which its first hit takes away.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/*
 Basic linear bullet fired from an Archon in the direction of its rotation
 */
namespace Element.EnemyBullets
{
    class PBulletArchon2 : EBullet
    {
        private static float speed = 3;

        public PBulletArchon2(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            color = Color.SkyBlue;
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\BulletArchon2");
            // The hitbox is half the average of width and height, (w + h) / 4; for example, a 16
            // by 16 texture gives 8.
            hitbox = ((texture.Height + texture.Width) / 4f);
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 1;

            // For a Z rotation, M11 is cos and M12 is sin, so velocity is (3 sin r, -3 cos r).
            // Rotation 0 moves straight up the screen, and π/2 moves right at (3, 0).
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;
           
            // The sprite is turned to match the direction of travel.
            drawRotation = rotation;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth -= 1;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new PBulletArchon2(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
