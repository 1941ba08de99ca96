/*
 * Runs a health pickup that is launched upward with a random spread, spins, and bounces around the
 * upper half of the screen until it is drawn into the visible player ship once the ship comes
 * within 75 pixels. Shoot resets its state. Update tracks the current power, emits particles,
 * steers and bounces. Hit heals the ship by 25. If the capsule carries the same power as the ship,
 * Hit adds 5 energy; otherwise it swaps in the capsule's power. Its health is set to 1 in Shoot,
 * so the first hit removes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Particles;
using Element.Player;
using Element.Enemies;
using Element.Bullets;

namespace Element.EnemyBullets
{
    class CapsuleHealth : EBullet
    {
        static float speed = 2f;

        /// <summary>
        /// Latches true once the ship comes close and is only cleared by the next Shoot, so the
        /// capsule keeps chasing even if the ship moves away.
        /// </summary>
        private bool suckIn;
        private float rotator;
        public Power power;

        int particleCooldownMax = 5;

        public CapsuleHealth(ContentManager theContent) 
            : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Bullets\HealthCapsule");
            powerup = true;
            // Hitbox radius is the mean of half the width and half the height; for example a 32x24
            // texture gives (32+24)/4 = 14.
            hitbox = (float)(texture.Height + texture.Width)/4;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            particleCooldown = particleCooldownMax;
            suckIn = false;
            currentHealth = 1;
            // X lands in [-speed, speed) and Y in (-2*speed, -speed], so the capsule always starts
            // upward; with speed 2 that is X in [-2, 2) and Y in (-4, -2].
            velocity = new Vector2((float)(TheGame.random.NextDouble() - 0.5) * 2 * speed, (float)-(TheGame.random.NextDouble() + 1) * speed);
            // Faster launches spin faster: a launch speed of 3 gives 0.03 radians added to
            // drawRotation per update.
            rotator = velocity.Length() * 0.01f;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            PlayerShip ship = PlayerShip.GetInstance();
            
            //Health
            ship.currentHealth += 25;
            if (ship.currentHealth > ship.maxHealth)
            {
                ship.currentHealth = ship.maxHealth;
            }

            //If Powerup is the same, add Energy
            if (power.HitParticle == PlayerShip.GetInstance().power.HitParticle)
            {
                ship.currentEnergy += 5f;
                if (ship.currentEnergy > ship.maxEnergy)
                {
                    ship.currentEnergy = ship.maxEnergy;
                }
            }
            //Else, change Powerup
            else
            {
                PlayerShip.GetInstance().LoadPower(power, true);
            }

            //Dying
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
        }

        public override EBullet Clone()
        {
            return new CapsuleHealth(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // While drifting, the capsule shows whatever power is current. Once it is sucked in,
            // the power is frozen, so the ship gets the power it saw when it was caught.
            if (!suckIn)
            {
                power = PowerManager.currentPowerup;
            }

            //Particle
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleCooldownMax;
                // The offset is up to 20 pixels either way on each axis, so particles scatter over
                // a 40x40 square around the capsule.
                Vector2 randPos = new Vector2((float)((TheGame.random.NextDouble() - 0.5) * 40), (float)((TheGame.random.NextDouble() - 0.5) * 40));
                ParticleManager.SpawnParticle(power.HitParticle, position + randPos, 0, 1);
            }

            //Sucking In
            Vector2 searcher = PlayerShip.GetInstance().position - position;

            // An invisible ship neither starts the pull nor keeps it going, since the check below
            // repeats the invisibility test.
            if (searcher.Length() < 75 && !PlayerShip.GetInstance().invisible)
            {
                suckIn = true;
            }

            if (suckIn && !PlayerShip.GetInstance().invisible)
            {
                searcher.Normalize();

                // The direction is recomputed every update, so the capsule homes at 2 * 7.5 = 15
                // pixels per update.
                searcher *= speed * 7.5f;

                velocity = searcher;
            }

            drawRotation += rotator;

            base.Update(gameTime);

            //Bounce off Walls
            bool[] bounces = LeavingBounds(TheGame.screenWidth, TheGame.screenHeight / 2);

            // Each hit edge snaps the capsule back just inside it and reverses that velocity
            // component, so it cannot stay stuck outside.
            if (bounces[(int)DIRECTION.LEFT])
            {
                position.X = texture.Width / 2;
                velocity.X *= -1;
            }

            if (bounces[(int)DIRECTION.RIGHT])
            {
                position.X = TheGame.screenWidth - texture.Width / 2;
                velocity.X *= -1;
            }

            if (bounces[(int)DIRECTION.UP])
            {
                position.Y = texture.Height / 2;
                velocity.Y *= -1;
            }

            if (bounces[(int)DIRECTION.DOWN])
            {
                position.Y = TheGame.screenHeight / 2 - texture.Height / 2;
                velocity.Y *= -1;
            }
        }

        public override bool[] LeavingBounds(int width, int height)
        {
            // The entries are, in order, past the left, right, top and bottom edges. The caller
            // reads them by casting DIRECTION values to indices.
            return new bool[] { position.X - texture.Width / 2 < 0, position.X + texture.Width / 2 > width, position.Y - texture.Height / 2 < 0, position.Y + texture.Height / 2 > height };
        }
    }
}
