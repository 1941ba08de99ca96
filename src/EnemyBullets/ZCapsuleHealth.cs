/*
 * A pickup capsule that drifts and bounces in the top half of the screen, then homes in on the
 * player's ship once it comes within 75 pixels. While free it tracks the current powerup and shows
 * it through particles; once pulled in, that power is frozen. On contact it heals the ship by 25,
 * then either adds 5 energy, if the ship's power has the same hit particle, or switches the ship
 * to the capsule's power.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.EnemyBullets
{
    class ZCapsuleHealth : EBullet
    {
        private static float speed = 2;
        private bool suckIn;
        private float rotator;
        public Player.Power power;
        private int particleCooldownMax = 5;

        public ZCapsuleHealth(ContentManager theContent) : base(theContent) 
        {
            texture = Content.Load<Texture2D>("Bullets\\ZHealthCapsule");
            powerup = true;
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            particleCooldown = particleCooldownMax;
            suckIn = false;
            currentHealth = 1;
            // Horizontal speed is random in [-2, 2) and vertical in (-4, -2], so the capsule
            // always starts moving upward.
            velocity = new Vector2((float)(TheGame.random.NextDouble() - .5) * 2f * speed, -((float)TheGame.random.NextDouble() + 1) * speed);
            // Faster capsules spin faster: a speed of 3 gives 0.03 radians per update.
            rotator = velocity.Length() * .01f;
            base.Shoot(origin);
        }//end Shoot

        public override void Hit(Collidable that)
        {
            Player.PlayerShip ship = Player.PlayerShip.GetInstance();

            ship.currentHealth += 25;
            if (ship.currentHealth > ship.maxHealth)
            {
                ship.currentHealth = ship.maxHealth;
            }

            // Powers are compared by their hit particle type, not by reference.
            if (power.HitParticle == Player.PlayerShip.GetInstance().power.HitParticle)
            {
                ship.currentEnergy += 5;
                if (ship.currentEnergy > ship.maxEnergy)
                {
                    ship.currentEnergy = ship.maxEnergy;
                }
            }
            else
            {
                Player.PlayerShip.GetInstance().LoadPower(power, true);
            }

            this.currentHealth -= 1;
            if (currentHealth <= 0)
            {
                this.alive = false;
            }
        }//end Hit

        public override EBullet Clone()
        {
            return new ZCapsuleHealth(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (!suckIn)
            {
                power = Player.PowerManager.currentPowerup;
            }

            //update particles
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleCooldownMax;
                // Each particle appears at a random offset of up to 20 pixels either way on each
                // axis.
                Vector2 particleOffset = new Vector2((float)((TheGame.random.NextDouble() - 0.5) * 40), (float)((TheGame.random.NextDouble() - 0.5) * 40));
                Particles.ParticleManager.SpawnParticle(power.HitParticle, position + particleOffset, 0f, 1f);
            }

            Vector2 toShip = Player.PlayerShip.GetInstance().position - this.position;
            // suckIn is set only here and cleared only in Shoot, so once the ship comes within 75
            // pixels the capsule keeps homing until it is fired again.
            if (toShip.Length() < 75)
            {
                suckIn = true;
            }

            if (suckIn)
            {
                toShip.Normalize();
                // A fixed 15 pixels per update toward the ship, replacing the drift velocity.
                toShip *= 15;
                velocity = toShip;
            }
            drawRotation += rotator;
            
            base.Update(gameTime);


            // Bounds use half the screen height, confining the capsule to the top half; on each
            // crossed edge it is moved back inside and that velocity component is reversed. While
            // homing, the next Update overwrites the reversed velocity.
            bool[] leave = this.LeavingBounds(TheGame.screenWidth, TheGame.screenHeight / 2);
            if (leave[0]) //Left
            {
                position.X = texture.Width / 2;  
                velocity.X *= -1;
            }
            if (leave[1]) //Right
            {
                position.X = TheGame.screenWidth - texture.Width / 2;
                velocity.X *= -1;
            }
            if (leave[2]) //Top
            {
                position.Y = texture.Height / 2;
                velocity.Y *= -1;
            }
            if (leave[3]) //Bottom
            {
                position.Y = TheGame.screenHeight/2 - texture.Height / 2;
                velocity.Y *= -1;
            }
        }

        public override bool[] LeavingBounds(int width, int height)
        {
            // Returns left, right, top and bottom in that order, each testing the sprite's edge;
            // with a 32-pixel-wide texture, X = 10 reports left because 10 - 16 < 0.
            return new bool[] { position.X - texture.Width / 2 < 0, 
                                position.X + texture.Width / 2 > width,
                                position.Y - texture.Height/2 < 0,
                                position.Y + texture.Height/2 > height };
        }

    }//end class
}//end namespace
