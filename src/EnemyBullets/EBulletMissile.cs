/*
 * An enemy missile that leaves slowly along the rotation given by ShootBullet, then speeds up
 * while it puffs booster particles. Shoot turns that rotation into a starting velocity of length
 * 1. Update multiplies the speed by 1.025 each frame until it reaches 10.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;

namespace Element.EnemyBullets
{
    class EBulletMissile : EBullet
    {
        private static float speed = 1f;
        private float currentSpeed;

        public EBulletMissile(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentSpeed = speed;
            Matrix tempRotMatrix = Matrix.CreateRotationZ(rotation);
            // The velocity is (-sin r, cos r). Rotation 0 therefore fires straight down as (0, 1).
            velocity.X = tempRotMatrix.M12 * -speed;
            velocity.Y = tempRotMatrix.M11 * speed;
            currentHealth = 1;
            base.Shoot(origin);
        }

        /// <summary>
        /// Health from Shoot is 1, so the first hit brings it to zero before base.Hit runs.
        /// </summary>
        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new EBulletMissile(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Going from 1 to 10 at 2.5% per update takes about 93 updates. The last step can
            // overshoot 10 slightly, up to about 10.25.
            if (velocity.Length() < 10)
            {
                velocity *= 1.025f;
            }
            // The sprite keeps the launch angle even while the velocity changes.
            drawRotation = rotation;
            particleCooldown--;
            // When the countdown hits zero it restarts from particleMaxCooldown. The exhaust
            // particle is given the missile's rotation.
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.MissileBooster, position, rotation);
            }
            base.Update(gameTime);
        }
    }
}
