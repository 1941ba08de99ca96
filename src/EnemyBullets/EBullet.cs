/*
 * Forms the base for enemy bullets. Each firing clears per-shot state, and a bullet counts as gone
 * once it is more than 10 pixels past any screen edge. On a hit it pushes the bullet back, spawns
 * a hit particle and applies damage, shock, shake and a hit sound to the player ship.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Element;
using Element.Bullets;
using Element.Player;
using Element.Particles;

namespace Element.EnemyBullets
{
    class EBullet : Bullet
    {

        public bool waterSlowed;
        public bool powerup;
        public bool grazed;
        
        public EBullet(ContentManager theContent)
            : base(theContent)
        {
            
        }

        public override void Shoot(Vector2 origin)
        {
            // The reset follows base.Shoot so a reused pool bullet starts unslowed, ungrazed and
            // with no forced push.
            base.Shoot(origin);
            waterSlowed = false;
            speedDebuff = 1;
            forcedVelocity = Vector2.Zero;
            grazed = false;
        }

        public override bool OutOfBounds(int width, int height)
        {
            // - 10 and + 10 to factor out the bullet's Width/Height because the Origin is at a diff. place / size.
            if (position.X - 10 > width || position.X + 10 < 0 || position.Y - 10 > height || position.Y + 10 < 0)
            {
                return true;
            }

            return false;
        }

        public virtual EBullet Clone()
        {
            return new EBullet(Content);
        }

        /// <summary>
        /// Normalizing first makes the pushback exactly 20 pixels against the direction of travel.
        /// Shock, shake and sound always go to the PlayerShip singleton, whatever that is; with
        /// damage 1, shock rises by 7 and the ship shakes for 30 draws. The bullet loses one health
        /// per hit and dies at 0.
        /// </summary>
        public override void Hit(Collidable that)
        {
            velocity.Normalize();
            position -= velocity * 20;
            ParticleManager.SpawnParticle(PlayerShip.GetInstance().power.HitParticle, position, 0, 1);
            PlayerShip.GetInstance().shock += damage * 7;
            PlayerShip.GetInstance().imHit = 30;
            PlayerShip.GetInstance().playHitSound();
            that.currentHealth -= damage;
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }

        }
        
    }
}
