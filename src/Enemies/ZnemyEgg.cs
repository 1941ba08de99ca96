/*
 * Runs an egg enemy that drifts down, pulses in size and hatches when the player comes within 300
 * pixels. Hatching sprays bullets through Explode, spawns a hatchling enemy in its place and marks
 * the egg dead; the egg never fires on its own because Shoot is empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Particles;
using Element.Player;

namespace Element.Enemies
{
    class ZnemyEgg : Znemy
    {
        private float currentScale;
        /// <summary>
        /// Per-update size factors just above and just below 1; Update squares the active one on
        /// each step.
        /// </summary>
        private float scaleUp = 1 + 0.000005f;
        private float scaleDown = 1 - 0.000005f;

        public ZnemyEgg(ContentManager theContent)
            : base(theContent)
        {
            //sets texture, max fire rate, and velocity
            this.texture = Content.Load<Texture2D>("Enemies\\ZEgg");
            this.shootingCooldownMax = 15;
            this.moveSpeed = 1.5f;
            this.velocity = new Vector2(0, this.moveSpeed);
            this.hitbox = (this.texture.Width + this.texture.Height) / 6f;
            this.currentHealth = 30;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            this.currentScale = this.scaleUp;
            this.sizeCounter = 1;
            this.currentHealth = 30;
            this.velocity = new Vector2(0, this.moveSpeed);
            this.shootingCooldown = this.shootingCooldownMax;
            base.Spawn(origin, dir);
        }

		public override void Shoot()
        {

        }

        public override Enemy Clone()
        {
            return new ZnemyEgg(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if ((PlayerShip.GetInstance().position - this.position).Length() < 300)
            {
                // Spawns two hatch particles at random angles between 0 and 6.
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch, this.position, (float)(TheGame.random.NextDouble()*6), 1);
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch, this.position, (float)(TheGame.random.NextDouble() * 6), 1);
                Explode();
                EnemyManager.SpawnEnemy(EnemyManager.EType.ZnemyHatchling, this.position, Collidable.DIRECTION.DOWN);
                this.alive = false;
                Collidable.PlaySound(20);
            }

            // Squaring the factor doubles its distance from 1 each update (1.000005, 1.00001,
            // 1.00002, 1.00004), so growth speeds up until sizeCounter passes 1.1. It is then
            // clamped and switches to shrinking, which speeds up the same way until it drops below
            // 1.
            this.sizeCounter *= currentScale;
            currentScale *= currentScale;
            if (this.sizeCounter > 1.1f)
            {
                this.sizeCounter = 1.1f;
                currentScale = scaleDown;
            }
            else if (this.sizeCounter < 1)
            {
                this.sizeCounter = 1;
                currentScale = scaleUp;
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public void Explode()
        {
            // A random start angle from 0 to 1 rotates the whole ring, so each hatch sprays at
            // different angles.
            float offset = (float)TheGame.random.NextDouble();
            // The ring grows with difficulty: Easy fires three spray bullets a third of a turn
            // apart, Medium five, Hard ten spinning bullets, and any other difficulty sixteen
            // spinning bullets as eight pairs offset by Tau / 16.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, this.position, offset, 1);
                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, this.position, offset + (Tau / 3), 1);
                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, this.position, offset - (Tau / 3), 1);
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                for (int i = 0; i < 5; i++)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, this.position, offset + i * Tau / 5, 1);
                }
            }

            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                for (int i = 0; i < 10; i++)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpin, this.position, offset + i * Tau / 10, 1);
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpin, this.position, (offset + i * Tau / 8), 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpin, this.position, (offset + i * Tau / 8) + Tau/16, 1);
                }
            }
		}
    }
}
