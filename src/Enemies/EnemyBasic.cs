/*
 * A basic enemy that enters moving down at speed 15, brakes to a halt, then dives toward where the
 * player was at that moment, accelerating as it goes. Spawn resets speed, health, cooldown and the
 * dive flag. Shoot fires aimed bullets whose count and spread depend on difficulty.
 */
using System;
using Element.EnemyBullets;
using Microsoft.Xna.Framework;

namespace Element.Enemies
{
    class EnemyBasic : Enemy
    {
        private bool dive;

        public EnemyBasic(Microsoft.Xna.Framework.Content.ContentManager theContent)
            :base(theContent)
        {
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Enemies\\Basic");
            shootingCooldownMax = 30;
            moveSpeed = 15;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 4;
        }

        public override void Spawn(Microsoft.Xna.Framework.Vector2 origin, DIRECTION dir)
        {
            // On Easy the cooldown maximum becomes 60 before shootingCooldown is set from it
            // below, halving the fire rate.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                shootingCooldownMax = 60;
            }
            dive = false;
            currentHealth = 4;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            // Hard fires three aimed bullets that differ only in the last argument (1, 0.97,
            // 0.94). Lunatic fans three out at −0.2, 0 and +0.2 with 0.8, 0.9 and 0.8. Every other
            // difficulty fires one.
            if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, 0, 1f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, 0, 0.97f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, 0, 0.94f);
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, -0.2f, 0.8f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, 0, 0.9f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, +0.2f, 0.8f);
            }
            else
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position, 0, 1f); 
            }
            PlaySound(0);
        }

        public override Enemy Clone()
        {
            return new EnemyBasic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (!dive)
            {
                velocity *= .95f;
                // At 0.95 per frame, speed 15 falls below 1E-07 after about 368 frames, which is
                // how long the enemy hovers before diving.
                if (velocity.Length() < 1E-07f)
                {
                    dive = true;
                    // The dive target is fixed here; the enemy does not track the player
                    // afterwards.
                    velocity = Player.PlayerShip.GetInstance().position - position;
                    velocity.Normalize();
                    velocity *= 0.1f;
                }
            }
            else
            {
                // Starting from 0.1 and growing 5% per frame, the dive passes the entry speed of
                // 15 after about 103 frames and keeps accelerating.
                velocity *= 1.05f;
            }
            base.Update(gameTime);
        }
    }
}
