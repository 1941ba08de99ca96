/*
 * Invisible, harmless enemy-side launcher that places stasis enemies. On its first update it stops
 * and spawns one enemy where it stands. Every ten updates after that it spawns a pair left and
 * right of that spot, each with random vertical jitter, and doubles the horizontal gap each time.
 * It dies once two pairs have been placed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Enemies;

namespace Element.EnemyBullets
{
    class PBulletStasis : EBullet
    {
        private static float speed = 400f;
        private static int stasisMaxCooldown = 10;

        int stasisCount;
        int stasisCooldown;

        /// <summary>
        /// Horizontal offset for the next pair; Update doubles it after each pair.
        /// </summary>
        Vector2 stasisDistance;

        public PBulletStasis(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            // Reset on every shot because Update doubles it in place.
            stasisDistance = new Vector2(70, 0);

            stasisCount = 2;
            velocity = new Vector2(0, speed);
            stasisCooldown = stasisMaxCooldown;
            currentHealth = 1;
            base.Shoot(origin);
        }

        /// <summary>
        /// Empty, so collisions neither damage this bullet nor end it.
        /// </summary>
        public override void Hit(Collidable that)
        {
        }

        public override EBullet Clone()
        {
            return new PBulletStasis(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Velocity is non-zero only on the first update after Shoot, so the central stasis
            // enemy spawns once and the launcher then stays fixed.
            if (velocity != Vector2.Zero)
            {
                EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyStasis,position, Collidable.DIRECTION.NULL); 
                velocity = Vector2.Zero;
            }
            stasisCooldown--;
            if (stasisCooldown <= 0 && stasisCount > 0)
            {
                stasisCooldown = stasisMaxCooldown;
                // Worked example: the first pair lands at x ± 70 and the second at x ± 140, each
                // shifted vertically by a random amount within ±35.
                EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyStasis, position + stasisDistance + new Vector2(0, (float)(TheGame.random.NextDouble()-.5)*70), Collidable.DIRECTION.NULL); 
                EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyStasis, position - stasisDistance + new Vector2(0, (float)(TheGame.random.NextDouble() - .5) * 70 ), Collidable.DIRECTION.NULL);
                stasisDistance *= 2;
                stasisCount--;
            }
            // Both pairs are placed by this point, so the launcher retires.
            if (stasisCount <= 0)
            {

                alive = false;
            }
        }

        /// <summary>
        /// Empty, so the launcher itself never appears on screen.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
