/*
 * An enemy missile that aims at the player's ship when fired, then speeds up along that line while
 * trailing booster particles. It has one point of health, which Hit takes away.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.EnemyBullets
{
    class PBulletMissile : EBullet
    {
        private static float speed = 3;
        private float currentSpeed;

        public PBulletMissile(ContentManager theContent) : base(theContent) 
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            // base.Shoot runs first, so the aim is taken from the position it leaves.
            base.Shoot(origin);
            currentSpeed = speed;
            Vector2 toShip = Player.PlayerShip.GetInstance().position - position;

            // Atan2(x, -y) measures the angle from straight up; a ship directly below, toShip (0,
            // 100), gives pi, so velocity comes out as about (0, 3), straight down.
            rotation = (float)Math.Atan2(toShip.X, -toShip.Y);                          //get the 
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);                   //angle of rotation
            velocity.X = rotationMatrix.M12 * currentSpeed;                                //rotate our
            velocity.Y = rotationMatrix.M11 * -currentSpeed;                                //movement vector

            // Adds half a turn to the sprite's rotation relative to the flight angle.
            drawRotation = rotation + 3.14159f;
            currentHealth = 1;
        }//end Shoot

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new PBulletMissile(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Multiplies speed by 1.025 each update while it is under 10; from 3 that takes about
            // 49 updates, and the last step can overshoot 10 slightly.
            if (velocity.LengthSquared() < 100)
            {
                velocity *= 1.025f;
            }

            particleCooldown--;
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.MissileBooster, position, rotation, 1f);
            }

            
            //finally call bullet update
            base.Update(gameTime);
        }

    }//end class
}//end namespace
