/*
 * A ground enemy that walks in one direction with a looping animation, stops after 90 frames, then
 * turns to face the player and spits bullets in time with a shooting animation. The texture array
 * is static and is filled once by the first instance built: indices 0–8 form the walk loop and
 * 9–12 the shooting loop. Spawn resets the per-instance state and picks the facing from the
 * velocity the base spawn leaves. Update handles the state change, animation, firing, death and
 * movement itself instead of calling the base update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;
using Element.Bullets;
using Element.Particles;
using Element.EnemyBullets;
namespace Element.Enemies
{
    class ZnemySpitter : Znemy
    {
        /// <summary>
        /// Walk frames take indices 0 to 8, and the shooting frames follow them up to
        /// shootingTexturesLength.
        /// </summary>
        private static int texturesLength = 9;
        private static int shootingTexturesLength = 13;
        private static Texture2D[] textures = null;
        /// <summary>
        /// The cooldown is reset to 5 and the frame advances when it drops below zero, so each
        /// frame shows for 6 updates.
        /// </summary>
        private static int textureCooldownMax = 5;
        /// <summary>
        /// Set when stopCounter runs out; only Spawn clears it.
        /// </summary>
        private bool shooting;
        private int textureIndex;
        private int textureCooldown;
        /// <summary>
        /// Updates left to walk before stopping to shoot.
        /// </summary>
        private int stopCounter;
        public ZnemySpitter(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                // The walk frames run through the five walk images and back again; the shooting
                // frames end on ZSpitterShot2 before wrapping to ZSpitterShot1.
                textures = new Texture2D[shootingTexturesLength];
                textures[0] = Content.Load<Texture2D>("Enemies\\ZSpitter1");
                textures[1] = Content.Load<Texture2D>("Enemies\\ZSpitter2");
                textures[2] = Content.Load<Texture2D>("Enemies\\ZSpitter3");
                textures[3] = Content.Load<Texture2D>("Enemies\\ZSpitter4");
                textures[4] = Content.Load<Texture2D>("Enemies\\ZSpitter5");
                textures[5] = Content.Load<Texture2D>("Enemies\\ZSpitter4");
                textures[6] = Content.Load<Texture2D>("Enemies\\ZSpitter3");
                textures[7] = Content.Load<Texture2D>("Enemies\\ZSpitter2");
                textures[8] = Content.Load<Texture2D>("Enemies\\ZSpitter1");
                textures[9] = Content.Load<Texture2D>("Enemies\\ZSpitterShot1");
                textures[10] = Content.Load<Texture2D>("Enemies\\ZSpitterShot2");
                textures[11] = Content.Load<Texture2D>("Enemies\\ZSpitterShot3");
                textures[12] = Content.Load<Texture2D>("Enemies\\ZSpitterShot2");
            }
            texture = textures[0];
            shootingCooldownMax = 30;
            moveSpeed = 2f;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 3;
            // A constant downward drift added on every update on top of velocity, even after the
            // spitter has stopped.
            forcedVelocity = new Vector2(0, 1);
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            textureIndex = 0;
            stopCounter = 90;
            shooting = false;
            currentHealth = 3;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
            // The facing follows the direction base.Spawn gave velocity, checked in this order;
            // each value is a multiple of a quarter turn.
            if (velocity.Y < 0)
                drawRotation = 3.14159f;
            else if (velocity.X > 0)
                drawRotation = 4.712385f;
            else if (velocity.X < 0)
                drawRotation = 1.570795f;
            else if (velocity.Y > 0)
                drawRotation = 0;
            else
            {
                // A zero velocity means it emerges in place: it gets no walk, a burrow particle
                // and sound play, and the next update switches it to shooting.
                stopCounter = 0;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleBurrow, position, 0, 1);
                PlaySound(26);
            }
        }
        public override void Shoot()
        {
            // Fires only in the shooting state; Update calls this each time the shooting animation
            // wraps.
            if (shooting)
            {
                // Easy sends two straight bullets with last arguments 1 and 0.97, Hard a three-way
                // spread at ±0.1, and Lunatic a tighter five-way fan at ±0.01 and ±0.02; Medium
                // and any other value fire a single bullet.
                if(TheGame.difficulty == TheGame.Difficulty.Easy)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0, 1f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0, 0.97f);
                }else if (TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0, 1f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, -0.1f, 0.97f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0.1f, 0.97f);
                }else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, -0.02f, 0.97f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, -0.01f, 0.99f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0, 1f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0.01f, 0.99f);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0.02f, 0.97f);
                }
                else
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpitter, position, 0, 1f);
                }
                PlaySound(27);
            }
        }
        public override Enemy Clone()
        {
            return new ZnemySpitter(Content);
        }
        public override void Update(GameTime gameTime)
        {
            // The animation timer counts down in both states.
            textureCooldown--;
            if (!shooting)
            {
                if (textureCooldown < 0)
                {
                    textureCooldown = textureCooldownMax;
                    textureIndex++;
                    if (textureIndex >= texturesLength)
                        textureIndex = 0;
                }
                // Walking counts down toward the stop; at zero the spitter halts and starts the
                // shooting cycle.
                stopCounter--;
                if (stopCounter <= 0)
                {
                    shooting = true;
                    // Jumps to the last shooting frame, so the next advance wraps to index 9 and
                    // fires straight away.
                    textureIndex = shootingTexturesLength - 1;
                    velocity = Vector2.Zero;
                }
            }
            else
            {
                // While shooting, the sprite turns to track the player on every update.
                Vector2 targetVector = PlayerShip.GetInstance().position - position;
                float targetAngle = (float)Math.Atan2(targetVector.X, -targetVector.Y);
                drawRotation = targetAngle + 3.14159f;
                if (textureCooldown < 0)
                {
                    textureCooldown = textureCooldownMax;
                    textureIndex++;
                    if (textureIndex >= shootingTexturesLength)
                    {
                        // The wrap from 13 back to 9 marks one full shooting cycle: one volley
                        // every 4 frame advances, which is every 24 updates, skipped while the
                        // player is dead.
                        textureIndex = texturesLength;
                        if(PlayerShip.GetInstance().alive)
                        Shoot();
                    }
                }
            }
            // Applies whichever frame the state logic above selected.
            texture = textures[textureIndex];
            if (currentHealth <= 0)
            {
                DeathParticle();
                DropPowerUp();
                alive = false;
            }
            // Movement is velocity scaled by speedModifier and speedDebuff, plus forcedVelocity;
            // once stopped, only the 1 px downward drift per update remains.
            position += velocity * speedModifier * speedDebuff + forcedVelocity;
            if (OutOfBounds(TheGame.screenWidth, TheGame.screenHeight))
                alive = false;
        }
        /// <summary>
        /// Returns true only after the spitter has been inside the 10 px margin at least once, so
        /// one spawned off screen is not removed before it walks in.
        /// </summary>
        public override bool OutOfBounds(int width, int height)
        {
            bool output = false;
            if (position.X - 10 > width || position.X + 10 < 0 || position.Y - 10 > height || position.Y + 10 < 0)
                output = true;
            else
                if (!entered)
                    entered = true;
            return output && entered;
        }
    }
}
