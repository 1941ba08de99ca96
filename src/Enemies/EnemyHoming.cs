/*
 * An enemy that homes in on the player while braking, then turns and flees while speeding up,
 * firing from two points beside its nose. Spawn resets speed, health and the retreat flag so a
 * pooled instance starts like a new one, and Clone builds a fresh instance from the same
 * ContentManager. Update steers velocity toward or away from PlayerShip each frame and then hands
 * off to the base update. Shoot places two muzzles either side of drawRotation and fires a pattern
 * from each that depends on the difficulty.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;
using Element.Bullets;
using Element.Particles;
using Element.EnemyBullets;

namespace Element.Enemies
{
    class EnemyHoming : Enemy
    {
        /// <summary>
        /// Distance from the centre to each muzzle; Shoot places both muzzles 30 px out from the
        /// centre, one on each side of the facing.
        /// </summary>
        private static float shot = 30;
        /// <summary>
        /// False while approaching; set once the braking speed drops under 0.005 and cleared again
        /// only by Spawn.
        /// </summary>
        bool retreat;
        /// <summary>
        /// Length the heading is rescaled to each frame; it shrinks by 3% per frame while
        /// approaching and grows by 3% per frame while retreating.
        /// </summary>
        float currentSpeed;
        public EnemyHoming(ContentManager theContent)
            : base(theContent)
        {
            this.texture = Content.Load<Texture2D>("Enemies\\Homing");
            shootingCooldownMax = 50;
            moveSpeed = 10;
            velocity = new Vector2(0, moveSpeed);
            // Collision radius is one third of the mean of the texture's width and height.
            this.hitbox = (texture.Width + texture.Height) / 6f;
        }
        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            currentSpeed = moveSpeed;
            retreat = false;
            currentHealth = 3;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }
        public override void Shoot()
        {
            Vector2 vectorFromEnemy = new Vector2();
            // First muzzle: an XNA Z rotation has M11 = cos θ and M12 = sin θ, so the offset is
            // (-30 sin θ, 30 cos θ); at drawRotation 0, θ = 0.41887867 gives about (-12.2, 27.4).
            Matrix rotationMatrix = Matrix.CreateRotationZ(drawRotation + 0.41887867f);
            vectorFromEnemy.X = rotationMatrix.M12 * -shot;
            vectorFromEnemy.Y = rotationMatrix.M11 * shot;
            // Any difficulty other than Easy, Medium or Hard falls to the last branch, which pairs
            // an angled missile with a homing bullet.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletMissile, position + vectorFromEnemy, drawRotation, 1f);
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position + vectorFromEnemy, 0, 1f);
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                // Hard fires a pair from each muzzle: one along drawRotation and one turned 0.1
                // rad toward this muzzle's side.
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + vectorFromEnemy, drawRotation, 1.5f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + vectorFromEnemy, drawRotation + 0.1f, 1.5f);
            }else
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + vectorFromEnemy, drawRotation + 0.1f, 1.5f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position + vectorFromEnemy, 0, 1f);
            }
            // The second muzzle mirrors the first across the facing, and every angle offset below
            // is negated to match.
            rotationMatrix = Matrix.CreateRotationZ(drawRotation - 0.41887867f);
            vectorFromEnemy.X = rotationMatrix.M12 * -shot;
            vectorFromEnemy.Y = rotationMatrix.M11 * shot;
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletMissile, position + vectorFromEnemy, drawRotation, 1f);
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position + vectorFromEnemy, 0, 1f);
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + vectorFromEnemy, drawRotation, 1.5f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + vectorFromEnemy, drawRotation - 0.1f, 1.5f);
            }else
            {
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletMissile, position + vectorFromEnemy, drawRotation - 0.1f, 1.5f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletHoming, position + vectorFromEnemy, 0, 1f);
            }
            // One sound plays per volley, after both muzzles have fired.
            PlaySound(1);
        }
        public override Enemy Clone()
        {
            return new EnemyHoming(Content);
        }
        public override void Update(GameTime gameTime)
        {
            if (!retreat)
            {
                // Braking: from a speed of 10, 10 × 0.97^250 ≈ 0.0049, so the retreat starts about
                // 250 frames after spawning.
                currentSpeed *= 0.97f;
                velocity.Normalize();
                Vector2 vectorToPlayer = PlayerShip.GetInstance().position - position;
                // The sprite faces the player: this is the atan2(x, -y) angle toward the player,
                // plus a half turn.
                drawRotation = (float)Math.Atan2(vectorToPlayer.X, -vectorToPlayer.Y) + 3.14159f;
                vectorToPlayer.Normalize();
                // Adds 0.3 of the unit vector toward the player to the unit heading, so each frame
                // turns the enemy only part of the way.
                velocity += vectorToPlayer * 0.3f;
                velocity.Normalize();
                velocity *= currentSpeed;
                // Rebuilds velocity from its own heading angle a: with rotation 0 it gives (sin a,
                // -cos a) × currentSpeed, the same direction at length currentSpeed; a non-zero
                // rotation turns the heading by that angle.
                float targetAngle = (float)Math.Atan2(velocity.X, -velocity.Y);
                Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + targetAngle);
                velocity.X = (rotationMatrix.M12 * currentSpeed);
                velocity.Y = (rotationMatrix.M11 * -currentSpeed);
                // After the rebuild the length equals currentSpeed, so this tests the decayed
                // speed.
                if (velocity.Length() < 0.005f)
                    retreat = true;
            }else
            {
                // Retreat mirrors the approach, but the vector points away from the player and the
                // speed grows 3% per frame with no cap.
                currentSpeed *= 1.03f;
                velocity.Normalize();
                Vector2 vectorToPlayer = position - PlayerShip.GetInstance().position;
                // No half turn is added here because the vector already points away from the
                // player.
                drawRotation = (float)Math.Atan2(vectorToPlayer.X, -vectorToPlayer.Y);
                vectorToPlayer.Normalize();
                velocity += vectorToPlayer * 0.3f;
                velocity.Normalize();
                velocity *= currentSpeed;
                float targetAngle = (float)Math.Atan2(velocity.X, -velocity.Y);
                Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + targetAngle);
                velocity.X = (rotationMatrix.M12 * currentSpeed);
                velocity.Y = (rotationMatrix.M11 * -currentSpeed);

            }
            base.Update(gameTime);
        }
    }
}
