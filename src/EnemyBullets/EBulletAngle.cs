/*
 * Enemy bullet that flies in a straight line at speed 4 along the rotation it was given before
 * Shoot, with one hit's worth of health.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;
using Element.Particles;

namespace Element.EnemyBullets
{
    class EBulletAngle : EBullet
    {
        static float speed = 4f;

        public EBulletAngle(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\Angle");
            hitbox = (texture.Height + texture.Width) / 6f;
            damage = 2;
        }

        /// <summary>
        /// The Z rotation matrix turns the rotation into a direction: M11 is the cosine and M12 the
        /// sine, so velocity = (4 sin r, -4 cos r). Rotation 0 moves up the screen at 4 per update,
        /// and pi/2 moves right.
        /// </summary>
        public override void Shoot(Vector2 origin)
        {
            // Health is reset on every shot, so a reused bullet starts again with one hit's worth
            // of health.
            currentHealth = 1;
            Matrix transform = Matrix.CreateRotationZ(rotation);
            velocity.X = transform.M12 * speed;
            velocity.Y = transform.M11 * -speed;
            drawRotation = rotation;
            base.Shoot(origin);
        }
        public override void Hit(Collidable that)
        {
            // Each hit takes one point, which uses up the single point set in Shoot.
            currentHealth--;
            base.Hit(that);
        }
        public override EBullet Clone()
        {
            return new EBulletAngle(Content);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
