/*
 * Fires an enemy bullet at speed 3 along a spiralling path. Each Update it turns by a shrinking
 * angle step and rebuilds its velocity from the new angle. It drops a psionic particle every 2
 * updates and dies after 90 updates. Draw renders nothing, so the particle trail is all that
 * shows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Element.EnemyBullets
{
    class PBulletPsionic : EBullet
    {
        static float speed = 3f;
        float rotIncrement;
        int counter;
        public PBulletPsionic(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\ZBasic");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
            particleMaxCooldown = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            counter = 90;
            rotIncrement = .4f;
            // The matrix gives velocity (-3·sin r, 3·cos r), so rotation 0 fires straight down at
            // (0, 3). The heading is set before base.Shoot, which then clears the EBullet per-shot
            // state.
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * -speed;
            velocity.Y = rotationMatrix.M11 * speed;
            currentHealth = 1;
            drawRotation = (float)System.Math.Atan2(velocity.X, -velocity.Y);
            particleCooldown = particleMaxCooldown;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            // Health drops here and again in EBullet.Hit, so with the 1 health set in Shoot the
            // bullet dies on its first hit.
            currentHealth--;
            base.Hit(that);
        }
        public override EBullet Clone()
        {
            return new PBulletPsionic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The step decays by 5% before use, giving turns of 0.38, 0.361, ... radians. Over the
            // 90-update life they add up to about 7.5 radians, a little over one full turn, most
            // of it early.
            rotIncrement *= .95f;
            rotation += rotIncrement;

            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * -speed;
            velocity.Y = rotationMatrix.M11 * speed;
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleMaxCooldown;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.ParticlePsionic, position, 0, 1);
            }
            counter--;
            if (counter <= 0)
            {
                alive = false;
            }
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            // Uses a 100-pixel margin, wider than EBullet's 10, so a looping bullet can swing off
            // screen and come back.
            if (position.X - 100 > width || position.X + 100 < 0 || position.Y - 100 > height || position.Y + 100 < 0)
            {
                return true;
            }

            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            
        }
    }
}
