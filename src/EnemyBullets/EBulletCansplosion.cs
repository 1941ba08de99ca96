/*
 * Large enemy bullet fired at speed 10 along its rotation. It loses 3% of its velocity per update
 * until its speed is 2 or less, then coasts. It has one health, removed on a hit before the base
 * hit handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Element.EnemyBullets
{
    class EBulletCansplosion : EBullet
    {
        static float speed = 10f;

        public EBulletCansplosion(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Bullets\\big");
            hitbox = (texture.Height + texture.Width) / 6f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 1;
            // For a Z rotation, M12 is sin and M11 is cos. So rotation 0 gives (0, -10), straight
            // up, and π/2 gives (10, 0).
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;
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
            return new EBulletCansplosion(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Decaying from 10 down to 2 takes about 53 updates (10 * .97^53 ≈ 2).
            if (velocity.Length() > 2)
                velocity *= .97f;
            
            base.Update(gameTime);
        }
    }
}
