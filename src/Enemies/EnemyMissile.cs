/*
 * An enemy that runs through three phases: it moves down, stops to fire missile volleys, then
 * flies back up. Spawn resets the phase, timers, health and velocity so a reused instance starts
 * fresh. Update counts movementCooldown down to switch phases, and Shoot emits bullets only during
 * the shooting phase. Difficulty sets both the fire cooldown and how many missiles each volley
 * has.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.EnemyBullets;
using Element.Player;
using Element.Particles;

namespace Element.Enemies
{
    class EnemyMissile : Enemy
    {
        /// <summary>
        /// Update has no transition out of retreating, so the enemy keeps its upward velocity from
        /// then on.
        /// </summary>
        private enum State
        {
            advancing, shooting, retreating
        };

        private State state;
        private int movementCooldown;
        /// <summary>
        /// Left and right launch points, 15 units either side of the enemy's position.
        /// </summary>
        private Vector2 shootOffset1 = new Vector2(-15, 0);
        private Vector2 shootOffset2 = new Vector2(15, 0);

        public EnemyMissile(ContentManager theContent) : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Enemies/Missile");
            shootingCooldownMax = 30;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            // The hitbox is one third of the average of the texture's width and height, because (w
            // + h) / 6 equals ((w + h) / 2) / 3.
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 10;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            // Medium lowers the fire cooldown from 30 to 15. Other difficulties keep whatever
            // value the field already holds.
            if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                shootingCooldownMax = 15;
            }
            state = State.advancing;
            // The enemy advances for 120 Update calls before it stops.
            movementCooldown = 120;
            currentHealth = 10;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            // Shoot may be called in any phase, but volleys happen only while the enemy is
            // stopped.
            if (state == State.shooting)
            {
                // Easy and Medium fire two side missiles, each at a random angle in [-0.05, 0.05).
                // Other difficulties add a straight centre missile and widen the spread to [-0.1,
                // 0.1).
                if (TheGame.difficulty == TheGame.Difficulty.Easy || TheGame.difficulty == TheGame.Difficulty.Medium)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + shootOffset1, (float)(TheGame.random.NextDouble() - 0.5) * 0.1f);
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + shootOffset2, (float)(TheGame.random.NextDouble() - 0.5) * 0.1f);
                }
                else
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position, 0);
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + shootOffset1, (float)(TheGame.random.NextDouble() - 0.5) * 0.2f);
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + shootOffset2, (float)(TheGame.random.NextDouble() - 0.5) * 0.2f);
                }
                PlaySound(1);
            }
        }

        public override Enemy Clone()
        {
            return new EnemyMissile(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The phases run as follows: 120 ticks advancing, then 300 ticks stopped and shooting,
            // then a retreat with Y velocity -5.
            if (state == State.advancing)
            {
                movementCooldown--;
                if (movementCooldown <= 0)
                {
                    movementCooldown = 300;
                    state = State.shooting;
                    velocity = Vector2.Zero;
                }
            }
            else if (state == State.shooting)
            {
                movementCooldown--;
                if (movementCooldown <= 0)
                {
                    movementCooldown = 300;
                    state = State.retreating;
                    // Only Y is set here. X is still zero from the shooting phase.
                    velocity.Y = -5;
                }
            }
            base.Update(gameTime);
        }
    }
}
