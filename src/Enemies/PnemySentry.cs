/*
 * Sentry enemy that carries a separate shield enemy and fires at the player. Spawn sets speed and
 * laser timing by difficulty, spawns a PnemyShield at its position and turns the sprite to face
 * its entry direction. Shoot fires one stasis bullet per spawn. On Hard and Lunatic, Update
 * switches between moving and standing still to fire a burst of crystal bullets. The burst is
 * aimed where the player stood when the phase changed, and the shield is kept on the sentry's
 * position on each update.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.EnemyBullets;
using Element.Player;

namespace Element.Enemies
{
    class PnemySentry : Pnemy
    {
        /// <summary>
        /// Created in Spawn and dereferenced in Update, so Spawn must run before Update.
        /// </summary>
        private PnemyShield shield;
        /// <summary>
        /// Limits Shoot to one stasis bullet per spawn.
        /// </summary>
        private bool shot;
        private bool shooting;
        private int laserCooldown;
        private int laserCooldownMax;
        private float laserDirection;
        private bool alternator;

        /// <summary>
        /// Holds the movement velocity while the sentry stands still to fire.
        /// </summary>
        Vector2 tempVelocity;

        public PnemySentry(ContentManager theContent) : base(theContent) {
            texture = Content.Load<Texture2D>("Enemies\\PSentry");
            shootingCooldownMax = 90;
            moveSpeed = 4f;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 5;
        }
        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            shooting = false;

            // Easy and Medium slow the sentry from 4 to 2. The laser timing set below is used only
            // on Hard and Lunatic.
            if (TheGame.difficulty == TheGame.Difficulty.Easy ||
                TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                moveSpeed = 2f;
            }
            if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                laserCooldownMax = 60;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
            {
                laserCooldownMax = 30;
            }

            laserCooldown = laserCooldownMax;

            shot = false;
            currentHealth = 5;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);

            shield = (PnemyShield)EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyShield, position, Collidable.DIRECTION.NULL);

            // Turns the sprite to the entry side: LEFT gives π/2, UP gives π, RIGHT gives −π/2,
            // and any other direction gives 0.
            switch (dir)
            {
                case Collidable.DIRECTION.LEFT:
                    drawRotation = 3.14159f/2;
                    break;
                case Collidable.DIRECTION.UP:
                    drawRotation = 3.14159f;
                    break;
                case Collidable.DIRECTION.RIGHT:
                    drawRotation = -3.14159f/2;
                    break;
                default:
                    drawRotation = 0;
                    break;
            }
        }

        public override void Shoot()
        {
            if (!this.shot)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletStasis, position, 0, 1f);
                this.shot = true;
                Collidable.PlaySound(10);
            }
        }

        public override Enemy Clone()
        {
            return new PnemySentry(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The shield dies with the sentry, whether it was killed or left the screen.
            if (OutOfBounds(TheGame.screenWidth, TheGame.screenHeight) || !alive)
            {
                shield.alive = false;
            }
            shield.position = position;

            if (TheGame.difficulty == TheGame.Difficulty.Hard ||
                TheGame.difficulty == TheGame.Difficulty.Lunatic)
            {
                if (shooting)
                {
                    // While shooting, a bullet goes out on every other update.
                    alternator = !alternator;
                    if (alternator)
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, position, laserDirection, 1f);
                }
                laserCooldown--;
                if (laserCooldown <= 0)
                {
                    // On Hard (max 60) the sentry fires for 30 updates, which is 15 bullets, then
                    // moves for 60. On Lunatic it fires for 15 and moves for 30.
                    shooting = !shooting;
                    if (shooting)
                    {
                        Collidable.PlaySound(10);
                        laserCooldown = laserCooldownMax/2;
                        tempVelocity = velocity;
                        velocity = Vector2.Zero;
                    }
                    else
                    {
                        laserCooldown = laserCooldownMax;
                        velocity = tempVelocity;
                    }
                    // The aim is taken at each phase change and stays fixed through the burst.
                    Vector2 direction = PlayerShip.GetInstance().position - position;
                    laserDirection = (float)Math.Atan2(direction.X, -direction.Y);
                }
            }
        }
    }
}
