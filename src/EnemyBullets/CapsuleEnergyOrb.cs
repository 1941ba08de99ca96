/*
 * Energy orb the player collects: it bursts away from the player, then curves back toward them
 * with rising speed and steering. On a hit the player gains one energy, up to the maximum, and
 * 4250 score, and the orb dies after its single hit.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Particles;
using Element.Player;

namespace Element.EnemyBullets
{
    class CapsuleEnergyOrb : EBullet
    {
        private static float speed = 5f;
        private float currentSpeed;
        private float scaleUp;

        public CapsuleEnergyOrb(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Particles\\EnergyOrb1");
            powerup = true;
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            currentSpeed = speed;

            currentHealth = 1;
            scaleUp = 0.01f;
            // Starts pointing away from the player, using position as it stands before base.Shoot,
            // plus jitter of up to ±0.5 on each axis.
            velocity = position - PlayerShip.GetInstance().position;
            velocity.Normalize();
            velocity *= speed;
            velocity += new Vector2((float)(TheGame.random.NextDouble() - 0.5), (float)(TheGame.random.NextDouble() - 0.5));

            // A rotation of magnitude 3 or more, about half a turn, flips the launch so it points
            // toward the player.
            if (rotation >= 3f || rotation <= -3f)
            {
                velocity *= -1;
            }

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            PlayerShip ps = PlayerShip.GetInstance();
            if (ps.currentEnergy < ps.maxEnergy)
            {
                ps.currentEnergy++;
            }
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }

            PlayerShip.score += 4250;

            Collidable.PlaySound(25);
        }

        public override EBullet Clone()
        {
            return new CapsuleEnergyOrb(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Speed grows 4% per update from 5 and stops once it passes 30, after about 46
            // updates.
            if (currentSpeed < 30)
            {
                currentSpeed *= 1.04f;
            }

            // The homing weight grows 20% per update from 0.01. After about 26 updates it
            // outweighs the unit current direction, so the turn back starts gently and then
            // tightens.
            scaleUp *= 1.2f;
            velocity.Normalize();
            Vector2 homingVector = PlayerShip.GetInstance().position - this.position;
            homingVector.Normalize();
            velocity += homingVector*scaleUp;
            velocity.Normalize();
            velocity *= currentSpeed;

            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleEnergyOrb, position, 0, 1f);
            base.Update(gameTime);
        }

        protected virtual void doParticle()
        {
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleEnergyOrb, position, 0, 1f);
        }

        public override bool OutOfBounds(int width, int height)
        {
            // A 500-pixel margin past every edge keeps the outward burst from removing the orb
            // before it turns back.
            return (position.X - 500 > width || position.X + 500 < 0 || position.Y - 500 > height || position.Y + 500 < 0);
        }
    }
}
