/*
 * An enemy that steers toward a point above the player, leaves a particle trail and fires a fan of
 * bullets that depends on difficulty on each Shoot call. Update first nudges the heading toward
 * that point. It then rebuilds velocity from the heading plus the inherited rotation before
 * calling the base update. Once health is at or below zero, it decrements WaveManager.bossCounter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.EnemyBullets;
using Element.Particles;
using Element.Player;

namespace Element.Enemies
{
    class PnemyArchon : Pnemy
    {
        public static int damage = 2;
        
        
        /// <summary>
        /// Aim point is 300 units in negative Y from the player's position; the offset is shared by
        /// every instance.
        /// </summary>
        private static Vector2 vectorOffset = new Vector2(0, -300);

        public PnemyArchon(ContentManager theContent) : base(theContent)
        {
            particleMaxCooldown = 5;

            particleCooldown = particleMaxCooldown;
            texture = Content.Load<Texture2D>("Enemies\\PArchon");
            shootingCooldownMax = 120;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
        }

        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            currentHealth = 100;
            // Each spawn starts it moving in negative Y with no shooting delay; Update steers it
            // from there.
            velocity = new Vector2(0, -moveSpeed);
            shootingCooldown = 0;

            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {

                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, -3.14159f / 2);
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, 3.14159f / 2);
            }
            else if(TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, -3.14159f / 4);
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, 3.14159f / 4);
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, 0);
            }
            else
            {
                // Any difficulty not matched above, such as Lunatic, gets three bullets spaced
                // 2π/3 apart.
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, 0);
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, -2 * 3.14159f / 3);
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, position, 2 * 3.14159f / 3);
            }
            PlaySound(2);
        }

        public override Enemy Clone()
        {
            return new PnemyArchon(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Emits one trail particle every particleMaxCooldown (5) updates.
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePArchon, position, 0);
            }
            velocity.Normalize();
            Vector2 vectorToPlayer = PlayerShip.GetInstance().position - position + vectorOffset;
            vectorToPlayer.Normalize();
            // Adds 0.1 of the unit direction toward the aim point to the unit heading, then
            // rescales to moveSpeed, so the enemy turns gradually instead of snapping toward the
            // player.
            velocity += vectorToPlayer * .1f;
            velocity.Normalize();
            velocity *= moveSpeed;

            // Rebuilds velocity from the heading angle turned by rotation. The Z-rotation matrix
            // has M11 = cos and M12 = sin, which gives (sin, -cos) times moveSpeed. With rotation
            // 0, velocity (0, 2) gives angle atan2(0, -2) = π, so X = sin π·2 = 0 and Y = -cos π·2
            // = 2, which is unchanged.
            float angle = (float)Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + angle);
            velocity.X = rotationMatrix.M12 * moveSpeed;
            velocity.Y = rotationMatrix.M11 * -moveSpeed;

            base.Update(gameTime);
            if (currentHealth <= 0)
            {
                WaveManager.bossCounter--;
            }
        }

        /// <summary>
        /// Reports in bounds whatever width and height are passed in.
        /// </summary>
        public override bool OutOfBounds(int width, int height)
        {
            return false;
        }
    }
}
