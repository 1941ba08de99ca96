/*
 * An enemy that drifts down for a fixed number of updates, then stops and fires rings of angled
 * bullets whenever Shoot is called. Update counts down movementCooldown and sets the shooting
 * flag. Shoot reads that flag and the difficulty to pick ring density and extra rings. angleOffset
 * carries over between shots, so each ring is turned from the last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Element.EnemyBullets;

namespace Element.Enemies
{
    class EnemyTankRing : Enemy
    {
        /// <summary>
        /// False until movementCooldown runs out; Shoot does nothing while it is false.
        /// </summary>
        bool shooting;
        int movementCooldown;

        float angleOffset;
        public EnemyTankRing(ContentManager theContent) : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Enemies\Tankring");
            shootingCooldownMax = 30;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 100;
        }

        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            shooting = false;
            movementCooldown = 120;
            currentHealth = 50;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;

            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            if (shooting)
            {
                // Step between bullets in a ring: 2π/16 gives 16 directions per turn on Medium and
                // Lunatic, and 2π/10 gives 10 on Easy and Hard.
                float angle = 2f * 3.14159f / 16;

                if (TheGame.difficulty == TheGame.Difficulty.Easy || TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    angle = 2f * 3.14159f / 10;
                }

                for (float i = 0; i <= Tau; i += angle)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position, i + angleOffset);

                    if (TheGame.difficulty == TheGame.Difficulty.Hard)
                    {
                        // Hard adds a second set half a step behind each bullet, passing .9f as
                        // the extra argument; Lunatic's second set sits half a step ahead instead.
                        EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position, i + angleOffset - angle / 2, .9f);
                    }
                    else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position, i + angleOffset + angle / 2, .9f);
                    }
                }
                // Turning each new ring by π/32 makes successive rings spiral.
                angleOffset += 3.14159f / 32;
                // Resets the offset once it reaches this large bound, so the float does not keep
                // growing.
                if (angleOffset >= 62831.8f)
                {
                    angleOffset = 0;
                }
                PlaySound(2);
            }
        }

        public override Enemy Clone()
        {
            return new EnemyTankRing(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Spins the sprite by π/120 per update, a full turn every 240 updates.
            drawRotation += 3.14159f / 120;

            if (!shooting)
            {
                // Spawn sets this to 120, so the ring moves for about 120 updates before it halts
                // and starts firing.
                movementCooldown--;
                if (movementCooldown <= 0)
                {
                    shooting = true;
                    velocity = Vector2.Zero;
                }
            }
            if (currentHealth <= 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergy, position, 0);
                }
                WaveManager.bossCounter--;
            }
            base.Update(gameTime);
        }
    }
}
