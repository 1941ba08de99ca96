/*
 * Runs an energy capsule that bursts out with a random upward velocity, then slows and spins until
 * nearly still, then drifts down. It converts into an energy orb once the player is within 75 px
 * or in the top quarter of the screen and not invisible. When it hits the player, it adds one
 * energy, capped at maxEnergy.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.EnemyBullets
{
    class PCapsuleEnergy : EBullet
    {
        private static float speed = 5;
        bool falling, suckIn;
        float scaleDown, rotator;
        public PCapsuleEnergy(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Bullets\\PEnergyCapsule");
            powerup = true;
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            falling = false;
            suckIn = false;
            currentHealth = 1;
            scaleDown = 0.95f;
            // X is in [-5, 5) and Y in [-10, -5), so it always starts moving upward.
            velocity = new Vector2(((float)TheGame.random.NextDouble() - 0.5f) * 2 * speed,
                -((float)TheGame.random.NextDouble() + 1) * speed);
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            PlayerShip player = PlayerShip.GetInstance();
            // Energy rises only while below maxEnergy, so a full bar is not pushed past its limit.
            if (player.currentEnergy < player.maxEnergy)
            {
                player.currentEnergy++;
            }
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
        }

        public override EBullet Clone()
        {
            return new PCapsuleEnergy(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (!falling)
            {
                // Spin is taken from the speed before damping, so it slows along with the capsule.
                rotator = velocity.Length() * 0.5f;
                // Damping of 0.95 per update takes a speed of 10 below 0.1 in about 90 updates.
                velocity *= scaleDown;
                if (velocity.Length() < 0.1)
                {
                    falling = true;
                    // It falls at 2.5 px per update. rotator is no longer updated, so it keeps its
                    // last small spin.
                    velocity = new Vector2(0, speed / 2);
                }
            }
            else if ((PlayerShip.GetInstance().position - position).Length() < 75 || PlayerShip.GetInstance().position.Y < TheGame.screenHeight / 4)
            {
                // While the player is invisible, the capsule just keeps falling and is checked
                // again next update.
                if (!PlayerShip.GetInstance().invisible)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergyOrb, position, 0f, 1f);
                    alive = false;
                }
            }
            drawRotation += rotator;
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            // The wide margins (100 px at the sides, 500 px above) let the upward burst leave the
            // screen without being culled. Below, it is culled 10 px past the edge.
            if (position.X - 100 > width || position.X + 100 < 0
            || position.Y - 10 > height || position.Y + 500 < 0)
            {
                return true;
            }
            return false;
        }
    }
}
