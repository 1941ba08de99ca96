/*
 * Runs a small enemy that never shoots and hurts the ship by ramming it. On Easy it falls straight
 * down at 3. On Medium it is aimed at the ship at 3 when it spawns. On any other difficulty it
 * steers toward the ship with growing speed and turn strength until its speed passes 5, then keeps
 * that velocity. Touching a visible ship destroys it, spawns two hatch particles, and takes 2
 * health from the ship.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Player;
using Element.Particles;

namespace Element.Enemies
{
    class ZnemyHatchling : Znemy
    {
        float scaleUp;
        bool homing;
        float currentSpeed;

        public ZnemyHatchling(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Enemies\ZHatchling");
            shootingCooldownMax = 2;
            moveSpeed = 1f;
            velocity = new Vector2(0, moveSpeed);
            // Dividing by 6 instead of 4 gives a contact radius two thirds of the usual half-size
            // average.
            hitbox = (float)(texture.Width + texture.Height) / 6;
        }

        /// <summary>
        /// base.Spawn runs first, so the values set after it override whatever it set.
        /// </summary>
        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            base.Spawn(origin, dir);
            scaleUp = 0.01f;
            homing = true;
            currentSpeed = moveSpeed;
            currentHealth = 2;
            shootingCooldown = shootingCooldownMax;

            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                velocity = new Vector2(0, 3);
                drawRotation = 0;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                velocity = PlayerShip.GetInstance().position - position;
                velocity.Normalize();
                velocity *= 3;

                // The draw angle is the heading angle plus half a turn, matching the offset used
                // in Update.
                drawRotation = (float)Math.Atan2(velocity.X, -velocity.Y) + 3.14159f;
            }
        }

        /// <summary>
        /// Left empty, so this enemy never fires.
        /// </summary>
        public override void Shoot()
        {

        }

        public override Enemy Clone()
        {
            return new ZnemyHatchling(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (homing && TheGame.difficulty != TheGame.Difficulty.Easy && TheGame.difficulty != TheGame.Difficulty.Medium)
            {
                // Speed grows 4% per update from 1. Because 1.04^41 is about 4.99 and 1.04^42
                // about 5.19, homing stops on the 42nd update.
                currentSpeed *= 1.04f;
                // The pull weight grows 10% per update, from 0.011 to about 0.55 by the last
                // homing update, so turns get sharper as it speeds up.
                scaleUp *= 1.1f;

                // Normalizing first makes scaleUp a weight relative to a unit heading rather than
                // to the current speed.
                velocity.Normalize();

                Vector2 seekVelocity = PlayerShip.GetInstance().position - position;

                seekVelocity.Normalize();

                velocity += seekVelocity * scaleUp;

                velocity.Normalize();

                velocity *= currentSpeed;

                float otherRot = (float)Math.Atan2(velocity.X, -velocity.Y);

                Matrix theRotationMatrix = Matrix.CreateRotationZ(rotation + otherRot);

                // Velocity is rebuilt from the heading angle plus rotation, so its length stays
                // exactly currentSpeed.
                velocity.X = theRotationMatrix.M12 * currentSpeed;
                velocity.Y = theRotationMatrix.M11 * -currentSpeed;

                drawRotation = rotation + otherRot + 3.14159f;

                if (velocity.Length() > 5)
                {
                    homing = false;
                }
            }

            // Contact means the centers are closer than the two hitbox radii added together. An
            // invisible ship is ignored.
            if ((PlayerShip.GetInstance().position - position).Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible)
            {
                // Each particle gets a random angle in [0, 6) radians.
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch, position, (float)(TheGame.random.NextDouble() * 6), 1);
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch, position, (float)(TheGame.random.NextDouble() * 6), 1);
                alive = false;
                PlayerShip.GetInstance().currentHealth -= 2;
                PlayerShip.GetInstance().imHit = 30;
                PlayerShip.GetInstance().playHitSound();
            }

            base.Update(gameTime);
        }
    }
}
