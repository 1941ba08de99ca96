/*
 * Grows a boulder on the player's ship, launches it upward on demand, and breaks it into pebbles
 * when it hits something. Shoot resets it to a tiny, stationary state. While held, each Update
 * moves it onto PlayerShip's position, enlarges it and recomputes its hitbox. Fly, called from
 * outside, ends the held phase by giving it health 1 and an upward velocity. In this phase Hit
 * scatters EarthPebbles through BulletManager, and the number of pebbles depends on how large the
 * boulder grew.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;

namespace Element.Bullets
{
    class EarthBoulder : Bullet
    {
        private bool shooting;
        private float spin;

        public EarthBoulder(ContentManager theContent) : base(theContent)
        {
            particleMaxCooldown = TheGame.random.Next(0, 2) + 5;

            texture = Content.Load<Texture2D>("Bullets\\EarthBoulder");
            // The radius is a quarter of width plus height, which is the average half-size, scaled
            // by sizeCounter. Update repeats this every held frame as the boulder grows.
            hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            damage = 1;
            // The very large health applies while the boulder is held. Fly lowers it to 1 when the
            // boulder is launched.
            currentHealth = 9999999;
        }

        public override void Shoot(Vector2 origin)
        {
            velocity = Vector2.Zero;
            shooting = false;
            damage = 1;
            spin = 0;
            sizeCounter = 0.02f;
            this.hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            this.currentHealth = 9999999;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            base.Hit(that);
            if (shooting)
            {
                // Pebble count is sizeCounter times 100, truncated. A fully grown boulder (about
                // 1.0) gives about 100 pebbles, and one launched at 0.3 gives 30.
                for (int i = (int)(sizeCounter * 100); i > 0; i--)
                {
                    // Each pebble starts at a random distance up to the hitbox radius, in a random
                    // direction from the centre.
                    float tempoffset = (float)TheGame.random.NextDouble() * this.hitbox;
                    float tempangle = (float)TheGame.random.NextDouble() * Tau;
                    Vector2 tempvector = new Vector2(tempoffset * (float)Math.Cos(tempangle), tempoffset * (float)Math.Sin(tempangle));
                    // Gives each pebble a small random rotation of up to ±0.125 radians.
                    float tempRotation = ((float)TheGame.random.NextDouble() - 0.5f) * 0.25f;
                    BulletManager.ShootBullet(BulletManager.BType.EarthPebbles, this.position + tempvector, tempRotation);
                }
            }
        }

        public override Bullet Clone()
        {
            return new EarthBoulder(Content);
        }

        public override void Update(GameTime gameTime)
        {
            drawRotation += spin;
            // Spin grows by 0.002 every update, so the boulder turns faster the longer it lives.
            spin += 0.002f;
            if (drawRotation > Tau)
            {
                drawRotation -= Tau;
            }
            if (!shooting)
            {
                // Growth of 0.02 per update from 0.02 reaches full size after about 50 held
                // updates, and then it stops.
                if (sizeCounter < 1f)
                {
                    sizeCounter += 0.02f;
                }
                // Keeps the held boulder on the ship until Fly sets shooting.
                position = PlayerShip.GetInstance().position;
                hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            }
            base.Update(gameTime);
        }

        public void Fly()
        {
            shooting = true;
            currentHealth = 1;
            velocity.Y = -10;
        }
    }
}
