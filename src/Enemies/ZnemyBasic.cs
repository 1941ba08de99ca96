/*
 * A Z enemy that drifts down at speed 1 while swaying side to side, trailing a particle every
 * third frame and firing a spray that widens with difficulty. Spawn restores health, velocity,
 * sway direction and both cooldowns. Update flips the sway direction whenever the horizontal speed
 * reaches ±hSpeed, then nudges it by 0.03 toward the other side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Element.EnemyBullets;
using Element.Player;
using Element.Particles;

namespace Element.Enemies
{
    class ZnemyBasic : Znemy
    {
        private int hSpeed;
        /// <summary>
        /// Sign of the horizontal acceleration, either +1 or −1.
        /// </summary>
        private float direction = 1;
        /// <summary>
        /// Places the trail particle 5 pixels above the enemy's center.
        /// </summary>
        private Vector2 particleOffset = new Vector2(0, -5);
        

        public ZnemyBasic(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            particleMaxCooldown = 3;
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Enemies\\ZBasic");
            shootingCooldownMax = 60;
            moveSpeed = 1;
            hSpeed = 1;
            velocity = new Vector2(hSpeed, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 5;
        }

        public override void Spawn(Microsoft.Xna.Framework.Vector2 origin, DIRECTION dir)
        {
            particleCooldown = particleMaxCooldown;
            direction = 1;
            currentHealth = 5;
            velocity = new Vector2(hSpeed, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            // Spreads add up by difficulty: Easy fires 1 bullet, Medium adds ±π/16 for 3, Hard
            // adds ±π/2 for 5, and any other difficulty adds ±9π/16 and ±7π/16 for 9.
            EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, 0, 1f);
            if (TheGame.difficulty != TheGame.Difficulty.Easy)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, 3.14159f / 16, 1f);
                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, -3.14159f / 16, 1f);
                if (TheGame.difficulty != TheGame.Difficulty.Medium)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, 3.14159f / 2, 1f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, -3.14159f / 2, 1f);
                    if (TheGame.difficulty != TheGame.Difficulty.Hard)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, 3.14159f * 9 / 16, 1f);
                        EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, -3.14159f * 9 / 16, 1f);
                        EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, 3.14159f * 7 / 16, 1f);
                        EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, -3.14159f * 7 / 16, 1f);
                    }
                }
            }
             
            PlaySound(8);
        }
        public override Enemy Clone()
        {
            return new ZnemyBasic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Velocity.X starts at hSpeed = 1, so the first Update already turns the sway
            // leftward. Going from 1 to −1 in steps of 0.03 takes about 67 frames, so one full
            // sway lasts about 134.
            if(velocity.X >= hSpeed)
            {
                direction = -1;
            }
            if(velocity.X <= -hSpeed)
            {
                direction = 1;
            }
            particleCooldown--;
            // Because the test is <= 0, a counter already below zero still fires on the next
            // frame.
            if (particleCooldown <= 0)
            {
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZBasic, position + particleOffset, 0, 1f);
                particleCooldown = particleMaxCooldown;
            }
            velocity.X += .03f* direction;
            base.Update(gameTime);
            
        }
    }
}
