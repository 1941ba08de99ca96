/*
 * Enemy canister that flies toward a point near the player and arcs under a growing downward push.
 * Once within 200 pixels of the player it bursts into a ring of EBulletCansplosion shots. The
 * canister itself deals no damage; the ring carries the threat, and difficulty sets how dense the
 * ring is.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;
using Element.Particles;
using Element.Player;

namespace Element.EnemyBullets
{
    class EBulletCanister : EBullet
    {
        static float speed = 10;
        float rotator;

        public EBulletCanister(ContentManager theContent)
            : base(theContent)
        {
            particleMaxCooldown = 30;
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            particleCooldown = particleMaxCooldown;
            // The aim point is the player's position offset by up to 150 pixels on each axis, so
            // canisters do not all converge on one spot. The direction is then normalized and
            // scaled to speed 10.
            Vector2 random = new Vector2(TheGame.random.Next(-150, 150), TheGame.random.Next(-150, 150));
            velocity = PlayerShip.GetInstance().position - origin + random;
            velocity.Normalize();
            velocity *= speed;
            base.Shoot(origin);
            // Starts with an upward push of 2.5. Update adds 0.1 downward each frame, so the push
            // reverses after 25 updates.
            forcedVelocity = new Vector2(0, -2.5f);
        }

        public override EBullet Clone()
        {
            return new EBulletCanister(Content);
        }

        public override void Update(GameTime gameTime)
        {

            rotator = .5f;

            // The burst check runs every update, before movement. The ring is spawned at the
            // canister's current position, and then the canister removes itself by clearing alive.
            if (Vector2.Distance(PlayerShip.GetInstance().position, this.position) < 200)
            {
                float step;
                // The step is the angle between ring shots. It is a fifth of a turn (72 degrees)
                // for Easy and Hard, and pi/5 (36 degrees) for Medium and Lunatic.
                if (TheGame.difficulty == TheGame.Difficulty.Easy)
                {
                    step = 2 * (float)Math.PI * .2f;
                }
                else if (TheGame.difficulty == TheGame.Difficulty.Medium)
                {
                    step = (float)Math.PI / 5;
                }
                else if (TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    step = 2 * (float)Math.PI * .2f;
                }
                else
                {
                    step = (float)Math.PI / 5;
                }
                for (float angle = 0; angle < Tau; angle += step)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletCansplosion, position, angle, 1);
                    // On Hard and Lunatic, each shot gets a partner halfway to the next one, fired
                    // with 0.8 instead of 1. For example, on Hard the shots at 0, 72 and 144
                    // degrees gain partners at 36, 108 and 180 degrees.
                    if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.EBulletCansplosion, position, angle + (step / 2), .8f);
                    }
                }
                PlaySound(2);
                this.alive = false;
            }

            drawRotation += rotator;
            forcedVelocity.Y += .1f;
            base.Update(gameTime);
        }

        /// <summary>
        /// The 500-pixel margin above the top keeps a canister in play while its upward push
        /// carries it off the top of the screen.
        /// </summary>
        public override bool OutOfBounds(int width, int height)
        {
            return ((this.position.X - 100 > width) || //RIGHT
                    (this.position.X + 100 < 0) ||   //LEFT
                    (this.position.Y - 10 > height) ||    //BOTTOM
                    (this.position.Y + 500 < 0));      //TOP  
        }
    }
}
