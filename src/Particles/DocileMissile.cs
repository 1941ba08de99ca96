/*
 * Launches a missile along its rotation with a small random jitter. It slows and spins each
 * update, and once nearly stopped it turns into a homing enemy bullet at its spot, plays a sound
 * and removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    class DocileMissile : Bullet
    {
        private static float speed = 5;
        float scaleDown, rotator;
        public DocileMissile(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            scaleDown = 0.95f;
            // For a Z rotation, M12 is sin and M11 is cos, so the launch is (-sin θ, cos θ) * 5. A
            // rotation of 0 launches straight down at (0, 5).
            Matrix rotationmatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationmatrix.M12 * -speed;
            velocity.Y = rotationmatrix.M11 * speed;
            // Each component gets a jitter of up to ±0.5, so missiles fired at the same angle
            // spread slightly.
            velocity += new Vector2((float)(TheGame.random.NextDouble() - 0.5),
                (float)(TheGame.random.NextDouble() - 0.5));
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new DocileMissile(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Spin comes from the speed before damping, so a speed of 5 gives 2.5 radians on the
            // first update and then slows.
            rotator = velocity.Length() * 0.5f;
            velocity *= scaleDown;
            // At 0.95 per update, a speed of about 5 falls below 0.1 in roughly 76 updates.
            if (velocity.Length() < 0.1)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position, 0f, 0.8f);
                PlaySound(1);
                alive = false;
            }
            drawRotation += rotator;
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            if (position.X - 100 > width || position.X + 100 < 0
            || position.Y - 10 > height || position.Y + 500 < 0)
            {
                return true;
            }
            return false;
        }
    }
}
