/*
 * Defines a pooled enemy with 4 health and move speed 5. It resets its state on each spawn, turns
 * its sprite to match the direction it ends up moving, and fires a canister enemy bullet from its
 * position with a sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Element;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Enemies
{
    class EnemySpeeder : Enemy
    {

        public EnemySpeeder(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Enemies\\Speeder");
            shootingCooldownMax = 60;
            moveSpeed = 5;

            velocity = new Vector2(0, moveSpeed);
            // One third of the sprite's average side: (w + h) / 2 / 3.
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 4;

            forcedVelocity = new Vector2(0, 1);
            
        }

        /// <summary>
        /// Health, velocity and shooting cooldown are reset before base.Spawn because pool members
        /// are reused. The rotation is then chosen from the velocity that base.Spawn leaves: upward
        /// gives π, rightward 3π/2, leftward π/2, and anything else 0.
        /// </summary>
        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            currentHealth = 4;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;

            base.Spawn(origin, dir);

            if (velocity.Y < 0)
            {
                drawRotation = 3.14159f;
            }
            else if (velocity.X > 0)
            {
                drawRotation = 3.14159f * (3f / 2);
            }
            else if (velocity.X < 0)
            {
                drawRotation = 3.14159f / 2;
            }
            else
            {
                drawRotation = 0;
            }

        }

        public override void Shoot()
        {
            EBulletManager.ShootBullet(EBulletManager.BType.EBulletCanister, position, 0, 1);
            PlaySound(0);
        }

        /// <summary>
        /// Builds a new instance; EnemyArray calls this once per pool slot.
        /// </summary>
        public override Enemy Clone()
        {
            return new EnemySpeeder(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

    }
}
