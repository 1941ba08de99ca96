/*
 * Base projectile that damages what it touches. Shoot revives it at a start point. Update moves it
 * through Collidable.Update and kills it once it passes a margin around the BulletManager screen
 * size. Hit charges damage to the target and treats the bullet's own currentHealth as the number
 * of hits it has left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;


namespace Element.Bullets
{
    /* 
     * an object that does damage upon impact. 
     */
    internal class Bullet : Collidable
    {
        protected int damage;
        public Bullet(ContentManager theContent) : base(theContent){}

        public virtual void Shoot(Vector2 origin)
        {
            alive = true;
            position = origin;
        }
        /// <summary>
        /// Each hit removes damage from the target, adds damage times 8125 to the shared score and
        /// spends one point of this bullet's health, so a bullet with currentHealth 3 dies on its
        /// third hit. Sound 16 is the EnemyHit row; row 17 plays only for a boss left at 30 health
        /// or less.
        /// </summary>
        public virtual void Hit(Collidable that)
        {
            that.currentHealth -= damage;
            PlayerShip.score += damage * 8125;

            if (that.currentHealth < 500)
                that.color = Color.Red;
            currentHealth--;
            if (currentHealth <= 0)
                alive = false;
            PlaySound(16);
            if (that.boss && that.currentHealth <= 30)
                PlaySound(17);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (OutOfBounds(BulletManager.ScreenWidth, BulletManager.ScreenHeight))
            {
                alive = false;
            }
        }
        public override bool OutOfBounds(int width, int height)
        {
            return (position.X - (500) > width || position.X + (500) < 0 ||
                position.Y - (200) > height || position.Y + (texture.Height / 2) < 0);
        }
        public virtual Bullet Clone()
        {
            return new Bullet(Content);
        }
    }
}
