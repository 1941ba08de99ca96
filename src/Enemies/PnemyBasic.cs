/*
 * Basic enemy that drifts downward while steering sideways toward the player, and fires missiles
 * from both sides of its body. Spawn resets health, cooldown and the steering divisor. Update
 * pulls the horizontal velocity toward the player's x, clamps it to 3, and makes the pull stronger
 * over time. Shoot chooses missile types and counts by difficulty. On Easy the sprite is not
 * turned to face the player.
 */
using System;
using Element.Particles;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.EnemyBullets;

namespace Element.Enemies
{
    class PnemyBasic : Pnemy
    {
        /// <summary>
        /// Distance of each missile's spawn point from the enemy's centre.
        /// </summary>
        private static float shot = 15f;
        /// <summary>
        /// Divisor for the sideways pull toward the player; the smaller it is, the stronger the
        /// steering.
        /// </summary>
        private float zigzag;
        private float maxZigzag = 2000f;
        private static int maxhSpeed = 3;

        public PnemyBasic(ContentManager theContent) : base(theContent) {
            zigzag = maxZigzag;

            texture = Content.Load<Texture2D>("Enemies\\PBasic");
            shootingCooldownMax = 60;
            moveSpeed = 2f;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 4;
        }

        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            zigzag = maxZigzag;
            currentHealth = 4;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);

            if (TheGame.difficulty == TheGame.Difficulty.Easy)
                drawRotation = 0;
        }

        public override void Shoot()
        {
            Vector2 shotOffset;

            shotOffset = new Vector2();
            // Offsets sideways from the facing: with drawRotation 0 this gives (-15, 0), and the
            // second offset, at -π/2, gives (15, 0).
            Matrix rotationMatrix = Matrix.CreateRotationZ(drawRotation + (3.14159f / 2));
            shotOffset.X = rotationMatrix.M12 * -shot;
            shotOffset.Y = rotationMatrix.M11 * shot;

            // Easy fires one plain missile per side. Other levels fire a PBulletMissile; Hard adds
            // a second one at 0.8, and Lunatic instead adds a homing missile plus a DocileMissile
            // particle at the same point.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + shotOffset, 0, 1f);
            }
            else
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletMissile, position + shotOffset, 0, 1f);
                if (TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletMissile, position + shotOffset, 0, 0.8f);
                }
                else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {

                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + shotOffset, 0, 0f);
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position + shotOffset, 0, 0.8f);
                }
            }

            rotationMatrix = Matrix.CreateRotationZ(drawRotation - (3.14159f / 2));
            shotOffset.X = rotationMatrix.M12 * -shot;
            shotOffset.Y = rotationMatrix.M11 * shot;

            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + shotOffset, 0, 1f);
            }
            else
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletMissile, position + shotOffset, 0, 1f);
                if (TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletMissile, position + shotOffset, 0, 0.8f);
                }
                else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + shotOffset, 0, 0f);
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position + shotOffset, 0, 0.8f);
                }
            }
            Collidable.PlaySound(18);
        }

        public override Enemy Clone()
        {
            return new PnemyBasic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            Vector2 diff = position - Player.PlayerShip.GetInstance().position;
            // Example: with the player 200 pixels to the left, diff.X is 200, so -200 / 2000 =
            // -0.1 is added on each update until the -3 cap.
            velocity.X -= diff.X / zigzag;
            if (velocity.X > maxhSpeed)
            {
                velocity.X = maxhSpeed;
            }
            if (velocity.X < -maxhSpeed)
            {
                velocity.X = -maxhSpeed;
            }

            // Shrinking the divisor by 0.2% per update strengthens the pull; after about 350
            // updates it is roughly halved.
            zigzag *= 0.998f;

            if (TheGame.difficulty != TheGame.Difficulty.Easy)
                drawRotation = (float)Math.Atan2(diff.X, -diff.Y);

            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            bool result = false;

            // Only passing 100 pixels below the bottom edge counts; the sides and top never do.
            if (position.Y - 100 > height)
            {
                result = true;
            }
            else if (entered == false)
            {
                entered = true;
            }

            // A removal is reported only once entered is true; the branch above sets it on any
            // check made while the enemy is still above that line.
            return result && entered;
        }

    }
}
