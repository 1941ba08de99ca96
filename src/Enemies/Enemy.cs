/*
 * Enemy behaviour built on Collidable. Enemy handles spawning in a chosen direction, removal once
 * an enemy that has entered the play area leaves it again, death effects and a power-up drop at
 * zero health, and a shot timer that calls Shoot only while the player ship is alive. Pnemy swaps
 * the death effect and the drop. PnemyHoming runs an advance, hover-and-fire, retreat cycle, and
 * PnemyInterceptor chases the player while firing and then steers back to its spawn point. The
 * subclass Spawn methods set velocity and counters before calling Enemy.Spawn, which keeps that
 * speed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Element;
using Element.Player;
using Element.EnemyBullets;
using Element.Particles;

namespace Element.Enemies
{
    internal class Enemy : Collidable
    {
        protected bool entered;

        protected int shootingCooldownMax, shootingCooldown;

        protected float moveSpeed;

        public Enemy(ContentManager theContent) : base(theContent) { }
        public virtual void Shoot() { }
        /// <summary>
        /// Keeps the magnitude of the current velocity and points it along the given direction:
        /// velocity (0, 2) spawned LEFT becomes (-2, 0). ZERO stops the enemy and NULL leaves
        /// velocity unchanged. Resetting entered restarts the removal rule in OutOfBounds.
        /// </summary>
        public virtual void Spawn(Vector2 origin, DIRECTION initialDirection)
        {
            color = Color.White;
            entered = false;
            alive = true;
            position = origin;
            float speed = velocity.Length();
            switch (initialDirection)
            {
                case DIRECTION.LEFT:
                    velocity.X = -speed;
                    velocity.Y = 0;
                    break;
                case DIRECTION.UP:
                    velocity.X = 0;
                    velocity.Y = -speed;
                    break;
                case DIRECTION.RIGHT:
                    velocity.X = speed;
                    velocity.Y = 0;
                    break;
                case DIRECTION.DOWN:
                    velocity.X = 0;
                    velocity.Y = speed;
                    break;
                case DIRECTION.ZERO:
                    velocity = Vector2.Zero;
                    break;
            }
        }

        /// <summary>
        /// Also updates entered: the first call that finds the enemy within 100 pixels of the
        /// screen sets it. Only an enemy that has entered and then moves more than 100 pixels
        /// outside counts as out, so one spawned off-screen is not removed before it arrives.
        /// </summary>
        public override bool OutOfBounds(int width, int height)
        {
            bool b = false;
            if (position.X - 100 > width || position.X + 100 < 0 || position.Y - 100 > height || position.Y + 100 < 0)
            {
                b = true;
            }
            else
                if (!entered) 
                    entered = true;
            return (b && entered);
        }

        public virtual Enemy Clone()
        {
            return new Enemy(Content);
        }
        public override void Update(GameTime gameTime)
        {
            // A dead enemy still moves and can still shoot this frame, because only alive changes.
            // The shot timer counts down only while the player is alive and then resets to
            // shootingCooldownMax, so with a maximum of 45, Shoot runs every 45 updates.
            if (currentHealth <= 0)
            {
                DeathParticle();
                DropPowerUp();
                alive = false;
            }
            base.Update(gameTime);
            if (OutOfBounds(TheGame.screenWidth, TheGame.screenHeight))
            {
                alive = false;
            }
            if (PlayerShip.GetInstance().alive)
            {
                shootingCooldown--;
                if (shootingCooldown <= 0)
                {
                    Shoot();
                    shootingCooldown = shootingCooldownMax;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // A non-white tint fades on each draw: red drops by 50 until it is 50 or less, then
            // the tint snaps back to white. Color.Red, set by Bullet.Hit, goes 255, 205, 155, 105,
            // 55, 5 and is white again after five draws.
            if (color != Color.White)
            {
                color.R -= 50;
                if (color.R <= 50)
                    color = Color.White;
            }
        }

        public virtual void DeathParticle()
        {
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleDeath, position, 0, 1);
            PlaySound(6);
        }
        
        public virtual void DropPowerUp()
        {
            EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergy, position, 0, 1);
        }

    }

    /// <summary>
    /// Variant with a different death particle, given a random rotation from 0 up to 6, and a
    /// different energy capsule drop.
    /// </summary>
    internal class Pnemy : Enemy
    {
        public Pnemy(ContentManager theContent) : base(theContent) { }

        public override void DeathParticle()
        {
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePDeath, position, (float)(TheGame.random.NextDouble() * 6), 1);
            PlaySound(6);
        }
        
        public override void DropPowerUp()
        {
            EBulletManager.ShootBullet(EBulletManager.BType.PCapsuleEnergy, position, 0, 1);
        }

    }

    internal class PnemyHoming : Pnemy
    {
        enum State { advancing, shooting, retreating }

        State state;
        int movementCooldown;
        Vector2 shootOffset1 = new Vector2(-15f, 0f), 
            shootOffset2 = new Vector2(15f, 0f);

        public PnemyHoming(ContentManager theContent) : base(theContent)
        {
            texture = Content.Load<Texture2D>("Enemies\\" + "PMissile");
            shootingCooldownMax = 45;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 4;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            state = State.advancing;
            movementCooldown = 120;
            currentHealth = 4;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        /// <summary>
        /// Fires only in the shooting state. Easy fires one bullet, Medium a mirrored pair, Hard
        /// two mirrored pairs and any other difficulty three mirrored pairs, alternating between
        /// the left and right offsets. One sound plays per volley.
        /// </summary>
        public override void Shoot()
        {
            if (state == State.shooting)
            {
                if (TheGame.difficulty == TheGame.Difficulty.Easy)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, 0, 1);
                }
                else if (TheGame.difficulty == TheGame.Difficulty.Medium)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, -1.570795f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset2, 1.570795f, 1);
                }
                else if (TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, -1.570795f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset2, 1.570795f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, -0.7853975f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset2, 0.7853975f, 1);
                }
                else
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, -3.14159f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset2, 3.14159f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, -2.0943935f, 0.9f);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset2, 2.0943935f, 0.9f);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset1, -1.570795f, 0.8f);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, position + shootOffset2, 1.570795f, 0.8f);
                }
                PlaySound(11);
            }
        }

        public override Enemy Clone()
        {
            return new PnemyHoming(Content);
        }
        /// <summary>
        /// The state machine runs before the base move. Advancing lasts 120 updates at a downward
        /// speed of 2; shooting holds still for 300 updates; retreating sets an upward speed of 5
        /// and stays in force until Enemy.OutOfBounds removes the enemy past the top.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            switch (state)
            {
                case State.advancing:
                    movementCooldown--;
                    if (movementCooldown <= 0)
                    {
                        movementCooldown = 300;
                        state = State.shooting;
                        velocity = Vector2.Zero;
                    }
                    break;

                case State.shooting:
                    movementCooldown--;
                    if (movementCooldown <= 0)
                    {
                        movementCooldown = 300;
                        state = State.retreating;
                        velocity.Y = -5;
                    }
                    break;

                case State.retreating:
                    break;
            }
            base.Update(gameTime);
        }
    }

    internal class PnemyInterceptor : Pnemy
    {
        Vector2 myOrigin;
        /// <summary>
        /// Both statics are shared by all interceptors. Every constructor resets speed to 4, and
        /// launchSide flips sign after each spawn, so successive interceptors launch in opposite
        /// horizontal directions.
        /// </summary>
        static float speed;
        static float launchSide = 1;
        bool shooting;
        int shot, maxShot = 8;

        public PnemyInterceptor(ContentManager theContent) : base(theContent)
        {
            texture = Content.Load<Texture2D>("Enemies\\" + "PInterceptor");
            shootingCooldownMax = 15;
            speed = 4;
            velocity = new Vector2(0, speed);
            hitbox = (texture.Width + texture.Height) / 6f;
        }

        /// <summary>
        /// Difficulty sets the shot count and the interval. The starting velocity is horizontal at
        /// full speed toward launchSide, plus a random vertical part from -5 up to 5.
        /// </summary>
        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                maxShot = 5;
                shootingCooldownMax = 20;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                maxShot = 8;
                shootingCooldownMax = 15;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                maxShot = 5;
                shootingCooldownMax = 20;
            }
            else
            {
                maxShot = 8;
                shootingCooldownMax = 15;
            }
            myOrigin = origin;
            shooting = true;
            shot = maxShot;
            currentHealth = 10;
            velocity = new Vector2(speed * launchSide, (float)(TheGame.random.NextDouble() - 0.5) * 10);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
            launchSide = -launchSide;
        }

        /// <summary>
        /// shot counts down on every call, and a bullet fires only while it is positive. When it
        /// runs out in the attack phase it is refilled with maxShot / 2 and shooting turns off, so
        /// the return leg fires half as many: maxShot 8 gives 8 shots out and 4 back, and maxShot 5
        /// gives 5 and 2. After that shot goes negative and nothing fires.
        /// </summary>
        public override void Shoot()
        {
            if (shot > 0)
            {
                if (TheGame.difficulty != TheGame.Difficulty.Hard && TheGame.difficulty != TheGame.Difficulty.Lunatic)
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, drawRotation + 3.14159f, 1);
                else
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, drawRotation + 3.49065570f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, drawRotation - 3.49065570f, 1);
                }
                PlaySound(10);
            }
            shot--;

            if (shot <= 0 && shooting)
            {
                shot = maxShot / 2;
                shooting = false;
            }
        }

        public override Enemy Clone()
        {
            return new PnemyInterceptor(Content);
        }
        public override void Update(GameTime gameTime)
        {
            // Steers gradually: the unit heading gets 0.07 of a unit vector toward the target
            // added (the player while shooting, the spawn point afterwards) and is then rescaled
            // to speed. rot is the heading angle, with 0 meaning up the screen (negative Y). The
            // rotation matrix rebuilds velocity as (sin, -cos) of rotation + rot, times speed,
            // which gives back the same vector when rotation is 0.
            velocity.Normalize();
            Vector2 delta;
            if (shooting)
            {
                delta = PlayerShip.GetInstance().position - position;
            }
            else
                delta = myOrigin - position;
            delta.Normalize();
            velocity += delta * .07f;
            velocity.Normalize();
            velocity *= speed;
            float rot = (float)Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + rot);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;
            drawRotation = rot + 3.14159f;
            if (!shooting)
            {
                // Once the interceptor is back within 20 pixels of its spawn point, it is removed
                // directly rather than through health, so no death particle or drop occurs.
                if ((position - myOrigin).Length() < 20)
                {
                    alive = false;
                }
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Empty, so a killed interceptor drops nothing.
        /// </summary>
        public override void DropPowerUp()
        {
        }
    }
}
