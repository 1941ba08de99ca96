/*
 * Enemy missile that steers toward the player while accelerating, then fixes its heading and flies
 * straight. Shoot points it at the player from the origin, turned by the bullet's rotation. While
 * homing is on, each Update blends the heading with the direction to the player, speeds up 4% and
 * re-aims the sprite. Once speed passes 10, homing stops for good.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Particles;
using Element.Player;

namespace Element.EnemyBullets
{
    class EBulletHoming : EBullet
    {
        private static float speed = 2f;
        private bool homing;
        private float currentSpeed;
        private float scaleUp;

        public EBulletHoming(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);

            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            homing = true;

            currentHealth = 1;
            currentSpeed = speed;
            scaleUp = 0.01f;
            velocity = PlayerShip.GetInstance().position - origin;
            velocity.Normalize();

            // Atan2(x, -y) matches the (sin, -cos) form used for velocity, so rotation offsets the
            // missile from a straight line at the player.
            float angle = (float)Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + angle);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;

            drawRotation = (rotation + angle);

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new EBulletHoming(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (homing)
            {
                // Starting from 2, speed passes 10 after about 42 updates, which ends homing.
                currentSpeed *= 1.04f;
                scaleUp *= 1.1f;
                velocity.Normalize();
                Vector2 homingVector = PlayerShip.GetInstance().position - this.position;
                homingVector.Normalize();
                // Adding two unit vectors bisects them, so the heading turns halfway toward the
                // player on each update.
                velocity += homingVector;
                velocity.Normalize();
                velocity *= currentSpeed;
                float angle = (float)Math.Atan2(velocity.X, -velocity.Y);
                Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + angle);
                velocity.X = rotationMatrix.M12 * currentSpeed;
                velocity.Y = rotationMatrix.M11 * -currentSpeed;

                // The sprite is drawn half a turn from the heading.
                drawRotation = rotation + angle + 3.14159f;

                if (velocity.Length() > 10f)
                {
                    homing = false;
                }
            }

            particleCooldown--;
            // Emits a booster particle when the countdown reaches zero, then restarts it.
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.MissileBooster, position, rotation, 1f);
            }

            base.Update(gameTime);
        }
    }
}
