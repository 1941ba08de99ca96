/*
 * Slow enemy cannon shell that, above Easy, throws off crystal bullets as it flies. Shoot turns
 * the velocity to the bullet's rotation. Update counts down the particle cooldown, 20 updates from
 * Shoot, and on each expiry fires one crystal whose angle depends on difficulty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Element.Particles;
using Element.Player;
using Element.Enemies;

namespace Element.EnemyBullets
{
    class PBulletCannon : EBullet
    {
        static float speed = 4;
        /// <summary>
        /// Static, so the left/right alternation is shared by every cannon shell in flight, not
        /// kept per shell.
        /// </summary>
        static bool leftOrRight = false;

        public PBulletCannon(ContentManager theContent)
            : base(theContent)
        {
            particleMaxCooldown = 20;
            velocity = new Vector2(0, speed);

            texture = Content.Load<Texture2D>("Bullets\\Cannon");
            hitbox = (texture.Height + texture.Width) / 6f;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            particleCooldown = particleMaxCooldown;
            currentHealth = 1;
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            // Velocity is 4 × (sin r, -cos r): rotation 0 moves straight up (negative y), and π
            // moves straight down.
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;

            drawRotation = rotation;

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new PBulletCannon(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (TheGame.difficulty != TheGame.Difficulty.Easy)
            {
                particleCooldown--;
                if (particleCooldown <= 0)
                {
                    leftOrRight = !leftOrRight;

                    particleCooldown = particleMaxCooldown;
                    Collidable.PlaySound(10);
                    // Medium fires along the shell's heading. Hard alternates ±π/16, about 11
                    // degrees. Any other level, which is Lunatic here, alternates ±π/2, straight
                    // out to either side.
                    if (TheGame.difficulty == TheGame.Difficulty.Medium)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, rotation, 0.9f);
                    }
                    else if (TheGame.difficulty == TheGame.Difficulty.Hard)
                    {
                        if(leftOrRight)
                            EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, rotation + 3.14159f / 16, 0.9f);
                        else
                            EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, rotation - 3.14159f / 16, 0.9f);
                    }
                    //Lunatic:
                    else
                    {
                        if(leftOrRight)
                            EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, rotation + 3.14159f / 2, 0.9f);
                        else
                            EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, rotation - 3.14159f / 2, 0.9f);
                    }
                }
            }
            base.Update(gameTime);
        }
    }
}
