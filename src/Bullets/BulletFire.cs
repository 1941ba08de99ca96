/*
 * Runs the player's fire shot, which flies along its rotation at 15 and leaves a trail of fire
 * particles. On contact, if the ship has at least 25 energy it spawns a fire explosion at the
 * bullet. Otherwise it takes one health from the target and adds to the score.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Particles;

namespace Element.Bullets
{
    class BulletFire : Bullet
    {
        static float speed = 15;

        public BulletFire(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Bullets\Fire");
            velocity = new Vector2(0, -speed);
            hitbox = (float)(texture.Height + texture.Width) / 4;

            // Damage is left at 0 because Hit deals damage itself.
            damage = 0;

            currentHealth = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            Matrix theRotationMatrix = Matrix.CreateRotationZ(rotation);

            // This is (sin r, -cos r) * 15, so rotation 0 flies straight up at (0, -15).
            velocity.X = theRotationMatrix.M12 * speed;
            velocity.Y = theRotationMatrix.M11 * -speed;

            currentHealth = 1;

            // The trail timer restarts with each shot, so the first particle appears
            // particleMaxCooldown updates after firing.
            particleCooldown = particleMaxCooldown;

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            //Explode instead of hitting Enemy - if enough energy
            if (PlayerShip.GetInstance().currentEnergy >= 25f)
            {
                // The explosion replaces direct damage, and the target's health is not touched in
                // this branch. Energy is only compared here, not spent.
                BulletManager.ShootBullet(BulletManager.BType.BulletFireExplosion, position, 0);
            }
            else
            {
                that.currentHealth--;

                PlayerShip.score += 8125;
            }

            //End burst
            base.Hit(that);
        }

        public override Bullet Clone()
        {
            return new BulletFire(Content);
        }

        public override void Update(GameTime gameTime)
        {
            particleCooldown--;
            // The exact-zero test relies on the resets here and in Shoot, which keep the counter
            // from skipping past zero.
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleFire, position, rotation, 1);
            }

            base.Update(gameTime);
        }
    }
}
