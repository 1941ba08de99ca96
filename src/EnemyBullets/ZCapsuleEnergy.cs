/*
 * An energy capsule that shoots upward, slows to a stop while spinning, then falls. When the
 * player comes near or moves into the top quarter of the screen, it turns into an energy orb
 * bullet. Touching it directly grants one energy point, up to the player's maximum.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Element.Player;

namespace Element.EnemyBullets
{
    class ZCapsuleEnergy : EBullet
    {
        private static float speed = 5;
        private bool falling;
        private bool suckIn;
        private float scaleDown;
        private float rotator;
        public ZCapsuleEnergy(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Bullets\\ZEnergyCapsule");
            powerup = true;
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Microsoft.Xna.Framework.Vector2 origin)
        {
            falling = false;
            suckIn = false;
            currentHealth = 1;
            scaleDown = .95f;
            // Horizontal speed lies in [−5, 5) and vertical speed in (−10, −5], so the capsule
            // always starts moving upward.
            velocity = new Vector2((float)(TheGame.random.NextDouble()-.5f)*2*speed, -((float)(TheGame.random.NextDouble()) + 1f) * speed);
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            PlayerShip ply = PlayerShip.GetInstance();
            if (ply.currentEnergy < ply.maxEnergy)
            {
                ply.currentEnergy++;
            }
            currentHealth--;
            if (currentHealth <= 0)
            {
                alive = false;
            }
        }

        public override EBullet Clone()
        {
            return new ZCapsuleEnergy(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (!falling)
            {
                // The spin rate is half the current speed and freezes at its last value once
                // falling starts, so the capsule keeps turning slowly as it falls.
                rotator = velocity.Length()*.5f;
                velocity *= scaleDown;
                // At 0.95 per frame, a launch speed of 8 drops below 0.1 after about 86 frames.
                if (velocity.Length() < .1)
                {
                    falling = true;
                    velocity = new Vector2(0,speed/2);
                }
            }
            else
            {
                // The pull toward the player triggers only while falling and while the player is
                // not invisible; otherwise the capsule keeps falling.
                if ((PlayerShip.GetInstance().position - position).Length() < 75
                    || PlayerShip.GetInstance().position.Y < TheGame.screenHeight / 4f)
                {
                    if(!PlayerShip.GetInstance().invisible)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergyOrb, position, 0, 1f);
                        alive = false;
                    }
                }
            }
            drawRotation += rotator;
            base.Update(gameTime);
        }
        public override bool OutOfBounds(int width, int height)
        {
            // The margins are uneven: 100 pixels at each side, 10 below the bottom and 500 above
            // the top, so the upward launch does not count as leaving the screen.
            return position.X - 100 > width || position.X + 100 < 0 || position.Y - 10 > height || position.Y + 500 < 0;
        } 
    }
}
