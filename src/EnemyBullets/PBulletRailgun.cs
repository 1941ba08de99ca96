/*
 * An enemy shot aimed at the player ship's position at the moment it is fired, with speed and
 * spark interval set by difficulty. It draws nothing and ignores hits. While the boss counter is
 * above zero, it leaves storm particles along its path every few updates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Particles;
using Element.Bullets;
using Element.Enemies;

namespace Element.EnemyBullets
{
    class PBulletRailgun : EBullet
    {
        /// <summary>
        /// This is static, like speed, so each Shoot rewrites both values for every railgun shot.
        /// All instances therefore use the values from the latest difficulty check.
        /// </summary>
        static int shootCooldownMax = 10;
        int shootCooldown;

        static float rotationIncrement = .3f;
         static float speed = 10f;

        public PBulletRailgun(ContentManager theContent) :base(theContent)
        {
            this.color = Color.SkyBlue;
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\BulletArchon");            
            hitbox = (float)(texture.Height + texture.Width) / 4;

            this.damage = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            // Easy gives speed 4 with sparks every 20 updates, Medium 8 and 10, Hard 16 and 5, and
            // any other difficulty 32 and 3.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                PBulletRailgun.speed = 4f;
                shootCooldownMax = 20;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                PBulletRailgun.speed = 8f;
                shootCooldownMax = 10;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                PBulletRailgun.speed = 16f;
                shootCooldownMax = 5;
            }
            else
            {
                PBulletRailgun.speed = 32f;
                shootCooldownMax = 3;
            }

            this.shootCooldown = shootCooldownMax;
            currentHealth = 10000;
            // The aim vector runs from origin to the ship and is scaled to length 1.
            velocity = Player.PlayerShip.GetInstance().position - origin;
            velocity.Normalize();
            // The angle is measured with negative y (straight up) as 0. The Z rotation's M12 is
            // the sine and M11 the cosine, so the next lines rebuild (sin, -cos) times speed. For
            // example, a ship straight below gives an angle of π and a velocity of (0, speed). A
            // nonzero rotation turns the aim by that many radians.
            float direction = (float)Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + direction);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;

            // The sprite angle matches the direction of motion.
            drawRotation =rotation + direction ;
            base.Shoot(origin);
        }

       

        public override void Hit(Collidable that)
        {
        }
        public override EBullet Clone()
        {
            return new PBulletRailgun(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // One storm particle spawns within 15 units of the shot every shootCooldownMax
            // updates, for example every 10 updates on Medium.
            shootCooldown--;
            if (shootCooldown <= 0)
            {
                Vector2 thePos = new Vector2((float)(TheGame.random.NextDouble() - .5) * 30f, (float)(TheGame.random.NextDouble() - .5) * 30f);
                if (WaveManager.bossCounter > 0)
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePStorm, this.position + thePos, 0, 1);
                shootCooldown = shootCooldownMax;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Left empty, so the shot itself is never drawn; only its storm particles show where it
        /// is.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
