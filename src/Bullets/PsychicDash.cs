/*
 * Steers a dash projectile with the arrow keys after it is fired from the ship, keeping it inside
 * the screen. It drops a trail bullet behind it whenever it moves fast enough, passing along a
 * heading smoothed from frame to frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;
using Element.Particles;

namespace Element.Bullets
{
    class PsychicDash : Bullet
    {
        /// <summary>
        /// Speed per axis in units per update, shared by every dash.
        /// </summary>
        public static int speed = 20;
        private float previousDirection;
        private float direction;
        private Vector2 previousVelocity = Vector2.Zero;

        public PsychicDash(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Bullets\PsyDashBall");
            velocity = Vector2.Zero;
            hitbox = (texture.Height + texture.Width) / 4.0f;
            damage = 1;
            currentHealth = 9999999;
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 9999999;
            velocity = Vector2.Zero;
            base.Shoot(origin);
            // The initial heading comes from the ship's velocity, measured from straight up and
            // turning clockwise with screen y pointing down: (0, -5) gives 0 and (5, 0) gives π/2.
            direction = (float)Math.Atan2(PlayerShip.GetInstance().velocity.X, -PlayerShip.GetInstance().velocity.Y);
        }

        /// <summary>
        /// Left empty, so contact runs nothing on the dash's side.
        /// </summary>
        public override void Hit(Collidable that)
        {
        }

        public override Bullet Clone()
        {
            return new PsychicDash(Content);
        }

        public override void Update(GameTime gameTime)
        {
            int screenWidth = TheGame.screenWidth;
            int screenHeight = TheGame.screenHeight;
            // Steering reads TheGame.previousKeyboardState, and opposite keys cancel to 0 on their
            // axis.
            KeyboardState previousKeyboardState = TheGame.previousKeyboardState;
            int horizontalMovement = 0;
            int verticalMovement = 0;
            if (previousKeyboardState.IsKeyDown(Keys.Up))
                verticalMovement--;
            if (previousKeyboardState.IsKeyDown(Keys.Down))
                verticalMovement++;
            if (previousKeyboardState.IsKeyDown(Keys.Left))
                horizontalMovement--;
            if (previousKeyboardState.IsKeyDown(Keys.Right))
                horizontalMovement++;
            velocity.X = horizontalMovement * speed;
            velocity.Y = verticalMovement * speed;
            // Diagonal input is scaled by 0.707, so two keys give (±14.14, ±14.14), a length of
            // about 20, matching the speed of a single key.
            if (horizontalMovement != 0 && verticalMovement != 0)
            {
                velocity.X *= 0.707f;
                velocity.Y *= 0.707f;
            }

            base.Update(gameTime);

            // LeavingBounds flags the left, right, top and bottom edges in that order. Each flag
            // pins the dash half a texture width (height, for top and bottom) from that edge and
            // stops its motion along that axis.
            bool[] leave = LeavingBounds(screenWidth, screenHeight);
            if (leave[0])
            {
                position.X = texture.Width / 2;
                velocity.X = 0;
            }
            if (leave[1])
            {
                position.X = screenWidth - texture.Width / 2;
                velocity.X = 0;
            }
            if (leave[2])
            {
                position.Y = texture.Height / 2;
                velocity.Y = 0;
            }
            if (leave[3])
            {
                position.Y = screenHeight - texture.Height / 2;
                velocity.Y = 0;
            }

            // The heading is averaged with last frame's value the short way round: turning from 0
            // toward π/2 gives π/4, and from π toward -3π/4 gives 9π/8 rather than π/8, which
            // smooths turns in the trail.
            direction = previousDirection + MathHelper.WrapAngle((float)Math.Atan2(velocity.X, -velocity.Y) - previousDirection) / 2.0f;
            previousDirection = direction;

            if (previousVelocity.Equals(Vector2.Zero))
                direction = previousDirection = (float)Math.Atan2(velocity.X, -velocity.Y);

            // With no keys held, or with both axes stopped in a corner, the speed is 0 and no
            // trail is laid; any input gives about 14 or 20, well above 5.
            if (velocity.Length() > 5)
                BulletManager.ShootBullet(BulletManager.BType.PsychicDashTrail, position, direction);
            
            previousVelocity = velocity;
        }
    }
}
