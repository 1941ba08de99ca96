/*
 * Defines a slow ship with 10 health that does not fire; its only effect on the player is a health
 * capsule, released through the enemy bullet manager at its position once its health runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Element.Enemies
{
    class EnemyDropship : Enemy
    {
        public EnemyDropship(ContentManager theContent) :
            base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Enemies\Dropship");
            // A cooldown this long keeps the ship from firing in normal play.
            shootingCooldownMax = 9999999;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            // The radius is the mean of half the width and half the height: a 40 by 60 texture
            // gives (40 + 60) / 4 = 25.
            hitbox = (texture.Width + texture.Height) / 4.0f;
            currentHealth = 10;
        }

        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            currentHealth = 10;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
            // The texture faces down, so other directions turn it by half, quarter and
            // three-quarter turns in radians, while DOWN leaves drawRotation as it was.
            switch (dir)
            {
                case DIRECTION.DOWN:
                    {
                        break;
                    }
                case DIRECTION.UP:
                    {
                        drawRotation = 3.14159f;
                        break;
                    }
                case DIRECTION.LEFT:
                    {
                        drawRotation = 3.14159f / 2.0f;
                        break;
                    }
                case DIRECTION.RIGHT:
                    {
                        drawRotation = 3.14159f / 2.0f * 3.0f;
                        break;
                    }
            }
        }

        public override Enemy Clone()
        {
            return new EnemyDropship(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // This check runs before base.Update, so the capsule appears where the ship was when
            // its health ran out.
            if (currentHealth <= 0)
            {
                EnemyBullets.EBulletManager.ShootBullet(EnemyBullets.EBulletManager.BType.CapsuleHealth, position, 0.0f, 1.0f);
            }
            base.Update(gameTime);
        }
    }
}
