/*
 * Pickup orb marked as a powerup. It bursts upward in a random direction, loses 5% of its speed
 * each update while spinning in proportion to that speed, then drifts slowly downward. Once it is
 * near the ship, or the ship moves into the top quarter of the screen, it turns into an energy orb
 * if energy isn't full and a health orb otherwise, then vanishes. Touching it also adds one energy
 * point, up to the maximum.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;

namespace Element.EnemyBullets
{
    class PlayerCapsule : EBullet
    {
        private static float speed = 5;
        bool falling = false;
        bool suckIn = false;
        float scaleDown;
        float rotator;

        public PlayerCapsule(ContentManager theContent)
            : base(theContent)
        {
            this.powerup = true;
            texture = Content.Load<Texture2D>("Particles\\PlayerOrb");
            hitbox = (texture.Height + texture.Width) / 4f;
            
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            falling = false;
            suckIn = false;

            currentHealth = 1;
            scaleDown = .95f;
            // X speed is in [-5, 5) and Y speed in [-10, -5), so every launch goes upward with
            // some sideways spread.
            velocity = new Vector2((float)(TheGame.random.NextDouble()-.5)*2*speed, -(((float)TheGame.random.NextDouble() + 1) * speed));

            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            // Each touch adds one energy point, never beyond maxEnergy.
            PlayerShip ship = PlayerShip.GetInstance();
            if (ship.currentEnergy < ship.maxEnergy)
            {
                ship.currentEnergy++;
            }
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
        }

        public override EBullet Clone()
        {
            return new PlayerCapsule(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (!falling)
            {
                // Spin is half the current speed, so it winds down with the damping and keeps its
                // last small value once the orb starts falling.
                rotator = velocity.Length()*.5f;
                velocity *= scaleDown;
                // Starting at speed 10, repeated 0.95 damping drops below 0.1 after about 90
                // updates; the orb then falls at 2.5.
                if (velocity.Length() < .1)
                {
                    falling = true;
                    velocity = new Vector2(0, speed/2);
                }
            }
            else if ((PlayerShip.GetInstance().position - position).Length() < 75 || PlayerShip.GetInstance().position.Y < TheGame.screenHeight/4f)
            {
                // Reached only while falling, when the ship is within 75 pixels or above a quarter
                // of the screen height; the orb then converts into an energy orb or a health orb
                // and dies.
                if (PlayerShip.GetInstance().currentEnergy < PlayerShip.GetInstance().maxEnergy)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergyOrb, position,0, 1);
                }
                else
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.CapsuleHealthOrb, position, 0, 1);
                }
                alive = false;
            }
            drawRotation += rotator;
            base.Update(gameTime);
        }
        public override bool OutOfBounds(int width, int height)
        {
            // The 500-pixel margin above the top keeps the upward launch from counting as out of
            // bounds; below the bottom, only a 10-pixel margin is allowed.
            return (position.X - 100 > width ||
                position.X + 100 < 0 ||
                position.Y - 10 > height ||
                position.Y + 500 < 0);
        }
    }
}
