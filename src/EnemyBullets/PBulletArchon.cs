/*
 * An enemy bullet fired toward the player's position at launch that then flies straight at speed
 * 4. Every second frame it emits a PBulletArchon2 bullet whose rotation argument grows by 0.3 each
 * time, forming a spiral, and plays sound 9 for each.
 */
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.EnemyBullets
{
    
    class PBulletArchon : EBullet
    {
        private static int shootCooldownMax = 2;
        private static float rotationIncrement = .3f;
        private static float speed = 4.0f;

        private float shootrotation;
        private int shootCooldown;

        public PBulletArchon(ContentManager theContent)
            : base(theContent)
        {
            color = Color.SkyBlue;
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\BulletArchon");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 5; 
        }

        public override void Shoot(Microsoft.Xna.Framework.Vector2 origin)
        {            
            shootCooldown = shootCooldownMax;
            shootrotation = 0;
            currentHealth = 1;
            // Aim is taken once from origin to the player; the bullet does not steer afterwards.
            velocity = PlayerShip.GetInstance().position - origin;
            velocity.Normalize();
            float rot = (float)System.Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationspeedmatrix = Matrix.CreateRotationZ(rotation +rot );
            // With rotation at zero this rebuilds the same unit aim direction, scaled to speed 4.
            velocity.X = rotationspeedmatrix.M12 * speed;
            velocity.Y = rotationspeedmatrix.M11 * -speed;
            drawRotation = rotation + rot;
            
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            currentHealth--;
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new PBulletArchon(Content);
        }

        public override void Update(GameTime gameTime)
        {
            shootCooldown--;
            if (shootCooldown <= 0)
            {
                // Emitted rotations run 0, 0.3, 0.6 and so on without wrapping; about 21 emissions
                // cover a full turn.
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon2, position, shootrotation, 1f);
                shootrotation += rotationIncrement;
                shootCooldown = shootCooldownMax;
                PlaySound(9);
            }
            base.Update(gameTime);
        } 
    }
}
