/*
 * Controls an enemy that moves at its spawn speed and fires no bullets. Each Shoot opens a portal
 * particle at a random vertical offset from itself and plays a sound. On any update where its
 * health is at or below zero, it releases a health capsule before the base update runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Particles;
using Element.Player;
using Element.EnemyBullets;
using Element.Enemies;

namespace Element.Enemies
{
    class PnemyDropship : Pnemy
    {
        /// <summary>
        /// The full vertical spread for portal placement, so offsets fall between -100 and +100 px.
        /// </summary>
        private int warpRange = 200;
        public PnemyDropship(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Enemies\\PDropship");
            shootingCooldownMax = 45;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 4f;
            currentHealth = 10;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            currentHealth = 10;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
            // Chooses the sprite angle from the spawn direction rather than from velocity. Any
            // direction not listed, such as DOWN, draws unrotated.
            switch (dir)
            {
                case DIRECTION.UP:
                    drawRotation = (float)Math.PI;
                    break;
                case DIRECTION.LEFT:
                    drawRotation = (float)Math.PI / 2;
                    break;
                case DIRECTION.RIGHT:
                    drawRotation = (float)Math.PI * 3f / 2;
                    break;
                default:
                    drawRotation = 0;
                    break;
            }
        }

        public override void Shoot()
        {
            // NextDouble() - 0.5 lies in [-0.5, 0.5), and times 200 this gives a y offset in
            // [-100, 100). The x offset is always 0.
            Vector2 coordinateMod = new Vector2(0, (float)((TheGame.random.NextDouble() - 0.5) * warpRange));
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePGate, position + coordinateMod,
            0f, 1f);
            PlaySound(12);
        }

        public override Enemy Clone()
        {
            return new PnemyDropship(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Checked before base.Update, on any frame where health is zero or below.
            if (currentHealth <= 0)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PCapsuleHealth, position, 0f, 1f);
            }
            base.Update(gameTime);
        }
    }
}
