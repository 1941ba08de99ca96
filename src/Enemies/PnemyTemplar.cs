/*
 * An enemy that moves along positive y for 180 updates, then stops and switches into shooting
 * mode. In that mode each Shoot call drops a storm particle and plays a sound at a random point
 * near the player ship. Spawn sets the fire interval by difficulty and resets the movement timer.
 * Update counts down that timer and leaves a trail particle every 10 updates. It fires four energy
 * capsules while health is zero or less, and spawns a death particle once base.Update has left it
 * dead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;

namespace Element.Enemies
{
    class PnemyTemplar : Pnemy
    {
        /// <summary>
        /// False until movementCooldown runs out; while it is false, Shoot does nothing.
        /// </summary>
        bool shooting;
        int movementCooldown;

        public PnemyTemplar(ContentManager theContent)
            : base(theContent)
        {
            this.particleMaxCooldown = 10;
            particleCooldown = particleMaxCooldown;
            texture = Content.Load<Texture2D>("Enemies\\PTemplar");
            // Spawn replaces this with the value for the current difficulty.
            shootingCooldownMax = 90;
            moveSpeed = 2f;
            velocity = new Vector2(0,moveSpeed);
            hitbox = (float)(texture.Width + texture.Height) / 6;
            
            currentHealth = 100;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            // Easy gives 120, Medium 90 and Hard 70 updates between shots; any other difficulty
            // gives 60.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
                shootingCooldownMax = 120;
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
                shootingCooldownMax = 90;
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
                shootingCooldownMax = 70;
            else
                shootingCooldownMax = 60;

            shooting = false;
            // The Templar moves for 180 updates before shooting begins.
            movementCooldown = 180;
            currentHealth = 100;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }
        public override void Shoot()
        {
            if (shooting)
            {
                // The offset spans x from -150 to 150 and y from -250 to 250, measured around the
                // ship, so the strike lands near the player and not at the Templar.
                Vector2 thePos = new Vector2((float)(TheGame.random.NextDouble() - .5) * 300f, (float)(TheGame.random.NextDouble() - .5) * 500f);
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.ParticlePStorm, Player.PlayerShip.GetInstance().position + thePos, 0, 1);
                Collidable.PlaySound(12);
            }
        }
        public override Enemy Clone()
        {
            return new PnemyTemplar(Content);
        }
        public override void Update(GameTime gameTime)
        {
            if (!shooting)
            {
                movementCooldown--;
                if (movementCooldown <= 0)
                {
                    shooting = true;
                    // Nothing in this class restarts movement, so the Templar stays still from
                    // here until it dies or is respawned.
                    velocity = Vector2.Zero;
                }
            }

            // This runs before base.Update, so the four capsules come out at the Templar's current
            // position.
            if (this.currentHealth <= 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    EnemyBullets.EBulletManager.ShootBullet(EnemyBullets.EBulletManager.BType.PCapsuleEnergy, position, 0, 1);
                }
            }
            // The countdown reloads to particleMaxCooldown, which is 10, so one trail particle
            // appears every 10 updates.
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleMaxCooldown;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.ParticlePTemplar, position, 0, 1);
                
            }
            base.Update(gameTime);
            // Checked after base.Update, so the death particle appears on the same update in which
            // the Templar stops being alive.
            if (!alive)
            {
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.ParticlePDeadTemplar, position, 0, 1);
            }
        }
    }
}
