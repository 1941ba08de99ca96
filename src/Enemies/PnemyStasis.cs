/*
 * A Pnemy that never shoots, acts as a shield, and dies when its update timer runs out or its
 * health reaches zero. When it comes within 1.5 hitboxes of the player, it locks onto the ship,
 * halves PlayerShip.speedDebuff, restarts its timer at 120 and raises its health to 25. If it dies
 * while attached, it doubles speedDebuff back. It leaves no death particle and drops no power-up.
 */
using Microsoft.Xna.Framework;
using Element.Player;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Element.Particles;

/*
 * Slow moving disc that acts as a shield to other Pnemies, absorbs damage
 * Once it reaches the player, the pnemystasis sticks to the player and slows them down
 */
namespace Element.Enemies
{
    class PnemyStasis : Pnemy
    {
        private bool stuckOnPlayer;
        int timer;

        public PnemyStasis(ContentManager theContent)
            : base(theContent)
        {
            imaShield = true;
            texture = Content.Load<Texture2D>("Particles\\Stasis");
            // The cooldown is far beyond the timer, which ends within 120 updates of a spawn or a
            // lock, so no shot ever comes due.
            shootingCooldownMax = 9999999; // STOP IT! I've already told you I don't want to shoot...
            moveSpeed = 0;
            velocity = new Vector2(0, moveSpeed);
            // The hitbox is a third of the average side length: (w + h) / 6.
            hitbox = (texture.Width + texture.Height) / 6f;

            currentHealth = 5;
        }

        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            stuckOnPlayer = false;
            currentHealth = 5;
            velocity = new Vector2(0, moveSpeed); // Reset velocity when needed
            shootingCooldown = shootingCooldownMax; // REST IN PEACE NO SHOOT!
            base.Spawn(origin, dir);
            timer = 120;      // Stasis lasts 2 seconds
        }

        public override Enemy Clone()
        {
            return new PnemyStasis(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The timer counts down on every update, attached or not, and restarts at 120 when the
            // disc attaches.
            timer--;
            base.Update(gameTime);

            // lock to player
            if ((PlayerShip.GetInstance().position - position).Length() < hitbox*1.5)
            {
                if (!stuckOnPlayer)       // Once on the player, the stasis gets a big health boost to protect us for a while
                {
                    stuckOnPlayer = true;
                    // Halving and later doubling are exact in floating point, so the debuff
                    // returns to its earlier value as long as nothing else changed it in between.
                    PlayerShip.GetInstance().speedDebuff /= 2;
                    timer = 120;
                    currentHealth = 25;
                }
                // While attached, the disc is moved onto the player after base.Update on each
                // frame, overriding any movement the base applied.
                position = PlayerShip.GetInstance().position;
            }

            if (timer <= 0 || currentHealth <= 0)
            {
                alive = false;
            }
            if (stuckOnPlayer && !alive)
            {
                // Restores the player's speed when an attached disc dies, whether from the timer
                // or health here or from base.Update clearing alive.
                PlayerShip.GetInstance().speedDebuff *= 2;
            }
        }

        /// <summary>
        /// Left empty, so this enemy leaves no death particle.
        /// </summary>
        public override void DeathParticle()
        {
        }

        /// <summary>
        /// Left empty, so it never drops a power-up.
        /// </summary>
        public override void DropPowerUp()
        {
        }
    }
}
