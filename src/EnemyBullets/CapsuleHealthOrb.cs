/*
 * A health orb that bursts away from the player and then curves back to be collected. Shoot
 * launches it away from the player with random jitter. Update speeds it up and raises the weight
 * of its pull toward the player each frame, leaving a particle trail. Hit restores one health
 * point, adds score and removes the orb.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;
using Element.Particles;

namespace Element.EnemyBullets
{
    class CapsuleHealthOrb : EBullet
    {
        private static float speed = 5;
        /// <summary>
        /// Weight of the steering toward the player; it grows 20% per update from 0.01, staying
        /// tiny at first and reaching about 0.95 after 25 updates.
        /// </summary>
        private float scaleUp;
        private float currentSpeed;
        public CapsuleHealthOrb(ContentManager theContent)
            : base(theContent)
        {
            this.texture = Content.Load<Texture2D>("Particles\\HealthOrb1");
            powerup = true;
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }
        public override void Shoot(Vector2 origin)
        {
            currentSpeed = speed;
            currentHealth = 1;
            scaleUp = 0.01f;
            // The launch points away from the player at 5 px, plus up to ±1.5 of random jitter on
            // each axis.
            velocity = position - PlayerShip.GetInstance().position;
            velocity.Normalize();
            velocity *= speed;
            velocity += new Vector2((float)(TheGame.random.NextDouble() - 0.5), (float)(TheGame.random.NextDouble() - 0.5)) * 3f;
            base.Shoot(origin);
        }
        public override void Hit(Collidable that)
        {
            PlayerShip player = PlayerShip.GetInstance();
            //Health recovery
            if (player.currentHealth < player.maxHealth)
                player.currentHealth++;
            // The orb has a single health point, so the first hit removes it.
            currentHealth--;
            if (currentHealth <= 0)
                alive = false;
            // Score is added whether or not the player's health was already full.
            PlayerShip.score += 8500;
            PlaySound(25);
        }
        public override EBullet Clone()
        {
            return new CapsuleHealthOrb(Content);
        }
        public override void Update(GameTime gameTime)
        {
            // 5 × 1.04^n passes 30 after 46 updates, and the speed stops growing from then on.
            if (currentSpeed < 30)
                currentSpeed *= 1.04f;
            // While the player is invisible, the orb keeps its last velocity and scaleUp stops
            // growing.
            if (!PlayerShip.GetInstance().invisible)
            {
                scaleUp *= 1.2f;
                velocity.Normalize();
                Vector2 vectorToPlayer = PlayerShip.GetInstance().position - position;
                vectorToPlayer.Normalize();
                velocity += vectorToPlayer * scaleUp;
                velocity.Normalize();
                velocity *= currentSpeed;
            }
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleHealthOrb, position, 0, 1);
            base.Update(gameTime);
        }

        protected virtual void doParticle()
        {
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleHealthOrb, position, 0, 1);
        }
        public override bool OutOfBounds(int width, int height)
        {
            // The wide 500 px margin lets the orb swing off screen and return before it is culled.
            return position.X - 500 > width || position.X + 500 < 0 || position.Y - 500 > height || position.Y + 500 < 0;
        }
    }
}
