/*
 * Swarm enemy bullet that starts still, speeds up downward and emits booster particles on a
 * countdown. Its one health is removed on a hit before the base hit handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;

namespace Element.EnemyBullets
{
    class ZBulletSwarm : EBullet
    {
        static float speed = 0;
        float currentSpeed = speed;

        public ZBulletSwarm(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\Swarm");
            // Gives each instance a random sprite angle in [0, 6) radians.
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            hitbox = (texture.Height + texture.Width) / 6f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentSpeed = speed;
            velocity = new Vector2(0, speed);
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
            return new ZBulletSwarm(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // With speed 0, only the +.001 term gets motion started. Then v = 1.015 * v + .001
            // grows geometrically: Y reaches 5 after about 291 updates and stops speeding up. X
            // stays 0.
            if (velocity.Y < 5)
            {
                velocity *= 1.015f;
                velocity.Y += .001f;
            }
            // Counts down to exactly zero, then spawns a MissileBooster particle at the bullet's
            // position and rewinds to particleMaxCooldown.
            particleCooldown--;
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.MissileBooster, position, rotation, 1);
            }

            base.Update(gameTime);
        }
    }
}
