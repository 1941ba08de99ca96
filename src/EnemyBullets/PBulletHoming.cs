/*
 * Homing enemy missile: Shoot aims it along its rotation and resets its per-shot state, then each
 * Update bends its heading toward the player with a weight that grows every frame, speeding up
 * until its speed passes 10, after which it flies straight and only leaves a particle trail.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Player;
using Element.Particles;

namespace Element.EnemyBullets
{
    /// <summary>
    /// A missile that steers toward the player until it gets too fast.
    /// </summary>
    class PBulletHoming : EBullet
    {
        private static float speed = 5f;
        private bool homing;
        private float currentSpeed;
        private float scaleUp;

        public PBulletHoming(ContentManager theContent) : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            // The hitbox radius is the mean of half the width and half the height.
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            // Row one of a Z rotation holds cos and sin, so velocity becomes (sin r, -cos r) times
            // speed, and rotation 0 fires straight up the screen.
            Matrix transformMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = transformMatrix.M12 * speed;
            velocity.Y = transformMatrix.M11 * -speed;
            drawRotation = rotation;
            homing = true;
            currentHealth = 1;
            currentSpeed = speed;
            scaleUp = .01f;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new PBulletHoming(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (homing)
            {
                // Speed grows 1% and steering weight 10% per update; starting at 5, speed passes
                // 10 after about 70 updates (1.01^70 is about 2.007), by which time the weight is
                // about 7.9.
                currentSpeed *= 1.01f;
                scaleUp *= 1.1f;
                velocity.Normalize();
                Vector2 homingVector = PlayerShip.GetInstance().position - position;
                homingVector.Normalize();
                velocity += homingVector * scaleUp;
                velocity.Normalize();
                velocity *= currentSpeed;
                // The angle uses the same (x, -y) convention as Shoot, and the sprite is drawn
                // turned about half a turn from it.
                float angle = (float)Math.Atan2(velocity.X, -velocity.Y);
                Matrix transformMatrix = Matrix.CreateRotationZ(angle);
                velocity.X = transformMatrix.M12 * currentSpeed;
                velocity.Y = transformMatrix.M11 * -currentSpeed;
                drawRotation = angle + 3.14159f;
                if (velocity.Length() > 10)
                {
                    homing = false;
                }
            }
            
            particleCooldown--;
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePHoming, position, drawRotation, 1f);
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
