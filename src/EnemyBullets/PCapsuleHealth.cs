/*
 * A power-up capsule that pops upward, bounces around the top half of the screen and is pulled to
 * the player once close. Until it is pulled in, Update copies the current power from PowerManager
 * and trails that power's hit particle. Hit heals the player, then either tops up energy when the
 * capsule's power matches the player's, or loads the capsule's power onto the player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;

namespace Element.EnemyBullets
{
    class PCapsuleHealth : EBullet
    {
        private static float speed = 2;
        private bool suckIn;
        private float rotator;
        /// <summary>
        /// Follows PowerManager.currentPowerup until suckIn is set, then stays fixed.
        /// </summary>
        public Power power;
        private int particleCooldownMax = 5;
        public PCapsuleHealth(ContentManager theContent)
            : base (theContent)
        {
            powerup = true;
            this.texture = Content.Load<Texture2D>("Bullets\\PHealthCapsule");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }
        public override void Shoot(Vector2 origin)
        {
            particleCooldown = particleCooldownMax;
            suckIn = false;
            currentHealth = 1;
            // The launch is up to ±2 sideways and 2 to 4 upward, since negative Y points up the
            // screen.
            velocity = new Vector2(((float)(TheGame.random.NextDouble() - 0.5)) * 2f * speed,-(((float)TheGame.random.NextDouble()) + 1f) * speed);
            // Spin per update is 1% of the launch speed; for example, a 3 px launch turns 0.03 rad
            // on each update.
            rotator = velocity.Length() * 0.01f;
            base.Shoot(origin);
        }
        public override void Hit(Collidable that)
        {
            PlayerShip player = PlayerShip.GetInstance();
            // Adds 25 health, clamped to maxHealth.
            player.currentHealth += 25;
            if (player.currentHealth > player.maxHealth)
                player.currentHealth = player.maxHealth;
            // Powers are compared by their HitParticle: a match grants 5 energy up to maxEnergy,
            // and otherwise the player switches to this capsule's power.
            if(power.HitParticle == PlayerShip.GetInstance().power.HitParticle)
            {
                player.currentEnergy += 5;
                if (player.currentEnergy > player.maxEnergy)
                    player.currentEnergy = player.maxEnergy;
            }else
                PlayerShip.GetInstance().LoadPower(power, true);
            currentHealth--;
            if (currentHealth <= 0)
                alive = false;
        }

        public override EBullet Clone()
        {
            return new PCapsuleHealth(Content);
        }
        public override void Update(GameTime gameTime)
        {
            if (!suckIn)
                power = PowerManager.currentPowerup;
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleCooldownMax;
                // Every 5 updates a particle appears within ±20 px of the centre on each axis.
                Vector2 randomPos = new Vector2((float)((TheGame.random.NextDouble() - 0.5) * 40), (float)((TheGame.random.NextDouble() - 0.5) * 40));
                Particles.ParticleManager.SpawnParticle(power.HitParticle, position + randomPos, 0, 1);
            }
            Vector2 vectorFromTo = PlayerShip.GetInstance().position - position;
            // Within 75 px the capsule locks on for good and flies straight at the player at 15 px
            // per update.
            if (vectorFromTo.Length() < 75f)
                suckIn = true;
            if (suckIn)
            {
                vectorFromTo.Normalize();
                vectorFromTo *= 15;
                velocity = vectorFromTo;
            }
            drawRotation += rotator;
            base.Update(gameTime);
            // Bounces within the screen width and the top half of the screen: each edge crossed
            // clamps the position back inside and flips that velocity component.
            bool[] bounds = LeavingBounds(TheGame.screenWidth, TheGame.screenHeight / 2);
            if (bounds[0])
            {
                position.X = texture.Width/2;
                velocity.X *= -1;
            }
            if (bounds[1])
            {
                position.X = TheGame.screenWidth - texture.Width/2;
                velocity.X *= -1;
            }
            if (bounds[2])
            {
                position.Y = texture.Height / 2;
                velocity.Y *= -1;
            }
            if (bounds[3])
            {
                position.Y = TheGame.screenHeight/2 - texture.Height / 2;
                velocity.Y *= -1;
            }
        }
        public override bool[] LeavingBounds(int width, int height)
        {
            // Flags in order: left, right, top, bottom edge, each measured from the texture's half
            // size.
            return new bool[4] { position.X - texture.Width/2 < 0, position.X + texture.Width/2 > width, position.Y - texture.Height/2 < 0, position.Y + texture.Height /2 > height };
        }
    }
}
