/*
 * Tank enemy that drives down at moveSpeed for 120 updates after it spawns, then stops and fires
 * ricochet bullets on each Shoot call, aimed according to difficulty. In any update where its
 * health is at or below zero, it releases four energy capsules and decrements the wave manager's
 * bossCounter, and only then calls the base update. Spawn resets the movement timer, shooting
 * flag, health, velocity and shooting cooldown.
 */
using Microsoft.Xna.Framework.Content;
using Element.EnemyBullets;
using System;

namespace Element.Enemies
{
    class ZnemyTankSpray : Znemy
    {
        bool shooting;
        int movementCooldown;

        public ZnemyTankSpray(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Enemies\\ZTankSpray");
            shootingCooldownMax = 60;
            moveSpeed = 2;
            velocity = new Microsoft.Xna.Framework.Vector2(0, moveSpeed);
            // A third of the mean of width and height, a tighter hitbox than the bullets' /4 rule.
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 100;
        }

        public override void Spawn(Microsoft.Xna.Framework.Vector2 origin, DIRECTION dir)
        {
            shooting = false;
            // The number of updates the tank moves before it halts and starts shooting.
            movementCooldown = 120;

            currentHealth = 100;
            velocity = new Microsoft.Xna.Framework.Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            // Shoot does nothing during the movement phase.
            if (shooting)
            {
                float aim = 0;
                // The vector points from the player to the tank.
                Microsoft.Xna.Framework.Vector2 direction = position - Player.PlayerShip.GetInstance().position;
                // Hard halves the Atan2 angle and Lunatic doubles it. Every other difficulty
                // ignores the player and uses a random angle in [-0.1, 0.1).
                if (TheGame.difficulty == TheGame.Difficulty.Hard)
                    aim = (float)(Math.Atan2(direction.X, -direction.Y)) / 2;
                else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    aim = (float)(Math.Atan2(direction.X, -direction.Y)) * 2;
                else
                    aim = (float)(TheGame.random.NextDouble() - .5) / 5;

                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletRiccochet, position, aim, 1);
                PlaySound(8);
            }
        }

        public override Enemy Clone()
        {
            return new ZnemyTankSpray(Content);
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (!shooting)
            {
                // The countdown runs only while the tank is moving. Once shooting is set, nothing
                // here clears it until the next Spawn.
                movementCooldown--;
                if (movementCooldown <= 0)
                {
                    shooting = true;
                    velocity = Microsoft.Xna.Framework.Vector2.Zero;
                }
            }

            // This is checked on every update before base.Update, whenever health is at or below
            // zero.
            if (currentHealth <= 0)
            {
                for (int i = 0; i < 4; i++)
                    EBulletManager.ShootBullet(EBulletManager.BType.ZCapsuleEnergy, position, 0, 1);
                WaveManager.bossCounter--;
            }
            base.Update(gameTime);
        }
    }
}
