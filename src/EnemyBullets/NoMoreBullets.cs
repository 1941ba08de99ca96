/*
 * A zero-damage, zero-hitbox enemy bullet that uses currentHealth as a three-update lifetime,
 * showing the Misc\\Red texture where it was shot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Element.Particles;
using Element.Enemies;

/*
 * Harmless, short-lived bullet that flashes red over the screen for a few frames
 */
namespace Element.EnemyBullets
{
    class NoMoreBullets : EBullet
    {
        /// <summary>
        /// Never assigned, so it keeps the default 0 and the bullet stays where it was shot.
        /// </summary>
        static float speed;

        public NoMoreBullets(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Misc\\Red");
            hitbox = 0;
            damage = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            // Lifetime trace: 3 becomes 2, then 1, then 0 on the third update, when alive is
            // cleared; base.Update still runs on that update.
            currentHealth = 3;
            base.Shoot(origin);
        }

        /// <summary>
        /// Adds nothing to the base hit handling and does not lower its own health.
        /// </summary>
        public override void Hit(Collidable that)
        {
            base.Hit(that);
        }

        public override EBullet Clone()
        {
            return new NoMoreBullets(Content);
        }

        public override void Update(GameTime gameTime)
        {
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
            base.Update(gameTime);
        }
    }
}
