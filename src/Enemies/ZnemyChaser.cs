/*
 * Drives an enemy that closes on the player, fires a limited number of shots and then flies off
 * upward with growing speed. Update steers toward the player until shots runs out and then
 * switches to retreating; Shoot fires and decrements shots only while not retreating. A six-frame
 * animation, shared by all instances through static textures, cycles in Update, and drawRotation
 * follows the velocity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Player;

namespace Element.Enemies
{
    class ZnemyChaser : Znemy
    {
        static int texturesLength = 6;
        /// <summary>
        /// Loaded once by the first constructor call and shared by every chaser.
        /// </summary>
        static Texture2D[] textures = null;
        static int textureCooldownMax = 5;
        bool retreating;
        int shots;
        int textureIndex;
        int textureCooldown;

        public ZnemyChaser(ContentManager theContent)
            : base(theContent)
        {
            //static texture loaded if it hasn't been already
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Enemies\\ZChaser" + i);
                }
            }

            //sets texture, max fire rate, and velocity
            this.velocity = new Vector2(0, this.moveSpeed);
            this.texture = textures[0];
            this.shootingCooldownMax = 50;
            this.moveSpeed = 10;
            this.velocity = new Vector2(0, this.moveSpeed);
            this.hitbox = (this.texture.Width + this.texture.Height) / 6f;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            this.retreating = false;
            // Five firing Shoot calls are allowed before the chaser retreats.
            this.shots = 5;
            this.textureCooldown = textureCooldownMax;
            this.currentHealth = 3;
            this.velocity = new Vector2(0, this.moveSpeed);
            this.shootingCooldown = this.shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            if (!retreating)
            {
                // Easy and Medium fire one straight shot, Hard fires two angled at plus and minus
                // 0.5, and Lunatic fires all three.
                if (TheGame.difficulty != TheGame.Difficulty.Hard)
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletChaser, this.position, 0, 1);
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletChaser, this.position, 0.5f, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletChaser, this.position, -0.5f, 1);
                }
                this.shots--;
                Collidable.PlaySound(8);
            }
        }

		public override Enemy Clone()
        {
            return new ZnemyChaser(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (!retreating)
            {
                // Speed scales with the distance beyond 150 pixels: at 350 pixels away m is 2, and
                // at 150 or closer it is 0, so the chaser stops. The old velocity plus the unit
                // direction is capped at length 1 before scaling, so speed is at most m and the
                // heading turns gradually toward the player.
                Vector2 v = PlayerShip.GetInstance().position - this.position;
                float m = v.Length() - 150;

                if (m <= 0.01f)
                {
                    m = 0;
                }
                else {
                    m /= 100f;
                }
                if (v.Length() > 1)
                {
                    v.Normalize();
                }
                this.velocity += v;
                if (this.velocity.Length() > 1)
                {
                    this.velocity.Normalize();
                }
                this.velocity *= m;
            }
            else
            {
                // Retreat speed grows by 2% per update from 1, roughly doubling every 35 updates.
                this.velocity *= 1.02f;
            }

            this.drawRotation = (float)Math.Atan2(this.velocity.X, -this.velocity.Y) + Tau / 2;

            // Each frame lasts 5 updates, so the six-frame loop repeats every 30 updates.
            textureCooldown--;
            if (textureCooldown <= 0)
            {
                textureCooldown = textureCooldownMax;
                textureIndex++;
                if (textureIndex >= texturesLength)
                    textureIndex -= texturesLength;
                texture = textures[textureIndex];
            }

            // Starts the retreat only once, straight up at speed 1, and the 1.02 multiplier then
            // grows that speed.
            if (shots <= 0 && !retreating)
            {
                this.retreating = true;
                this.velocity = new Vector2(0, -1);
            }

            base.Update(gameTime);
        }
    }
}
