/*
 * A basic enemy bullet aimed at the player's position at the moment it is fired, then left to the
 * base bullet logic.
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
    class EBulletToPlayer : EBullet
    {
        private static float speed = 5;
        public EBulletToPlayer(ContentManager theContent)
            : base (theContent)
        {
            velocity = new Vector2(0, speed);
            this.texture = Content.Load<Texture2D>("Bullets\\Basic");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 2;
        }
        public override void Shoot(Vector2 origin)
        {
            currentHealth = 1;
            // Aims from the firing origin toward where the player is at this moment.
            velocity = (PlayerShip.GetInstance().position - origin);
            velocity.Normalize();
            float targetAngle = (float)Math.Atan2(velocity.X, -velocity.Y);
            // Rebuilds velocity at length 5 from the aim angle, turned by rotation; with rotation
            // 0, a player straight below gives angle π and velocity (0, 5).
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + targetAngle);
            velocity.X = (rotationMatrix.M12 * speed);
            velocity.Y = (rotationMatrix.M11 * -speed);
            // The sprite is drawn along the same angle the bullet flies.
            drawRotation = rotation + targetAngle;
            base.Shoot(origin);
        }
        //Basic bullet does 2 damage and has 5 speed
        public override void Hit(Collidable that)
        {
            // The bullet loses its single health point before the base hit handling runs.
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new EBulletToPlayer(Content);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
