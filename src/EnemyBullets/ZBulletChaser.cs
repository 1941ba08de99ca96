/*
 * An enemy bullet that flies at the player and re-aims at the player's current position a limited
 * number of times, once every 60 updates, playing a sound at each re-aim. Shoot sets the number of
 * re-aims from difficulty: 1 on Easy, 2 on Medium and Hard, 3 on any other setting. The rotation
 * passed in by ShootBullet offsets only the first aim, and re-aims point straight at the player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;

namespace Element.EnemyBullets
{
    class ZBulletChaser : EBullet
    {
        int bounce;
        int bounceCounter;

        int bounceCounterMax = 60;
        private static float speed = 4f;

        public ZBulletChaser(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\ZChaser");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 2;
        }

        public override void Shoot(Vector2 origin)
        {
            bounceCounter = bounceCounterMax;
            if(TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                bounce = 1;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                bounce = 2;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                bounce = 2;
            }
            else
            {
                bounce = 3;
            }
            currentHealth = 1;
            velocity = PlayerShip.GetInstance().position - origin;
            velocity.Normalize();
            // atan2(x, -y) gives the angle measured from straight up. The velocity is rebuilt as
            // (sin a, -cos a) times speed. A target straight below gives a = π and a velocity of
            // (0, 4).
            float tempangle = (float)Math.Atan2(velocity.X, -velocity.Y);
            // Adding rotation to the aim angle turns the shot away from a direct line to the
            // player.
            Matrix tempmatrix = Matrix.CreateRotationZ(rotation + tempangle);
            velocity.X = tempmatrix.M12 * speed;
            velocity.Y = tempmatrix.M11 * -speed;
            drawRotation = rotation + tempangle;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            // Health from Shoot is 1, so one hit brings it to zero before base.Hit runs.
            currentHealth --;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new ZBulletChaser(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // With bounce 2, the bullet re-aims 60 and 120 updates after Shoot and then keeps its
            // last heading.
            bounceCounter--;
            if(bounceCounter <= 0 && bounce > 0)
            {
                bounceCounter = bounceCounterMax;
                bounce --;
                // Aims from the bullet's current position, not from its origin.
                velocity = PlayerShip.GetInstance().position - position;
                velocity.Normalize();
                float tempangle = (float)Math.Atan2(velocity.X, -velocity.Y);
                Matrix tempmatrix = Matrix.CreateRotationZ(tempangle);
                velocity.X = tempmatrix.M12 * speed;
                velocity.Y = tempmatrix.M11 * -speed;
                drawRotation = tempangle;
                Collidable.PlaySound(9);
            }
            base.Update(gameTime);
        }
    }
}
