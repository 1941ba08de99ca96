using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Particles;

namespace Element.EnemyBullets
{
    class ZBulletRiccochet : EBullet
    {
        private static float speed = 3f;

        public ZBulletRiccochet(ContentManager theContent) : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\ZRiccochet");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 3;
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 1;
            Matrix transformMatrix = Matrix.CreateRotationZ(rotation + 3.14159f);
            velocity.X = transformMatrix.M12 * speed;
            velocity.Y = transformMatrix.M11 * -speed;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new ZBulletRiccochet(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (OutOfBounds(TheGame.screenWidth, TheGame.screenHeight)) // If it goes out of bounds
            {
                bool[] bounds = LeavingBounds(TheGame.screenWidth, TheGame.screenHeight);
                
                /* Sets the projectiles entering angle in the variable directionAway by checking
                the direction it left the screen, and setting the velocity value.*/
                Vector2 directionAway = Vector2.Zero;
                if (bounds[3])
                    directionAway.Y = -1f;
                if (bounds[2])
                    directionAway.Y = 1f;
                if (bounds[0])
                    directionAway.X = 1f;
                if (bounds[1])
                    directionAway.X = -1f;

                /* Uses tan to determine the angle it left the screen and sets it in the variable angleAway.
                atan2 switches the X and Y and uses negative Y because the screen is inverse for the Y axis.*/
                float angleAway = (float)Math.Atan2(directionAway.X, -directionAway.Y);

                float angleIncrement, largest;
                if (TheGame.difficulty == TheGame.Difficulty.Easy) { angleIncrement = 3.14159f / 8f; largest = 1; }
                else if (TheGame.difficulty == TheGame.Difficulty.Medium) { angleIncrement = 3.14159f / 8f; largest = 2; }
                else if (TheGame.difficulty == TheGame.Difficulty.Hard) { angleIncrement = 3.14159f / 12.5f; largest = 2; }
                else { angleIncrement = 3.14159f / 12.5f; largest = 3; }


                for (float i = -largest * angleIncrement; i <= largest * angleIncrement; i += angleIncrement)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position, angleAway + 3.14159f + i, 1f);
                }
                Element.Collidable.PlaySound(2);
            }
        }

        public override bool[] LeavingBounds(int width, int height)
        {
            return base.LeavingBounds(width, height);
        }

        public override bool OutOfBounds(int width, int height)
        {
            return position.X > width || position.X < 0 || position.Y > height || position.Y < 0;
        }
    }
}
