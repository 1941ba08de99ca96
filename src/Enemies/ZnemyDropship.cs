/*
 * Handles a slow enemy that drifts at speed 2 with 10 health and, once its health is gone,
 * releases a health capsule through the bullet manager. Spawn resets health, velocity and
 * cooldown, then turns the sprite to match the spawn direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Enemies
{
    class ZnemyDropship : Znemy
    {
        public ZnemyDropship(ContentManager theContent)
            : base(theContent)
        {
            //sets texture, max fire rate, and velocity
            this.texture = Content.Load<Texture2D>("Enemies\\ZDropship");
            // A very large cooldown that is reset on each spawn; this class has no Shoot of its
            // own.
            this.shootingCooldownMax = 9999999;
            this.moveSpeed = 2;
            this.velocity = new Vector2(0, this.moveSpeed);
            this.hitbox = (this.texture.Width + this.texture.Height) / 4f;
            this.currentHealth = 10;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            this.currentHealth = 10;
            this.velocity = new Vector2(0, this.moveSpeed);
            this.shootingCooldown = this.shootingCooldownMax;
            base.Spawn(origin, dir);

            // Set after base.Spawn, so the rotation chosen here is the one kept: UP turns the
            // sprite half a turn, LEFT and RIGHT turn it a quarter each way, and any other
            // direction leaves it at 0.
            switch (dir)
            {
                case DIRECTION.UP:
                    this.drawRotation = Tau / 2;
                    break;
                case DIRECTION.LEFT:
                    this.drawRotation = Tau / 4;
                    break;
                case DIRECTION.RIGHT:
                    this.drawRotation = Tau * 3 / 4;
                    break;
                default:
                    this.drawRotation = 0;
                    break;
            }
        }

        public override Enemy Clone()
        {
            return new ZnemyDropship(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The capsule is fired on each update where health is zero or below, before
            // base.Update runs.
            if (this.currentHealth <= 0)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.ZCapsuleHealth, this.position, 0, 1);
            }

            base.Update(gameTime);
        }

    }
}
