/*
 * Defines a stationary enemy with 20 health that is marked as a shield. Its firing cooldown is so
 * long that it does not fire in normal play. It overrides the death particle with nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Particles;
using Element.Player;
using Element.EnemyBullets;
using Element.Enemies;

namespace Element.Enemies
{
    class PnemyShield : Pnemy
    {
        public PnemyShield(ContentManager theContent)
            : base(theContent)
        {
            imaShield = true;
            texture = Content.Load<Texture2D>("Enemies\\PShield");
            // 9,999,999 updates, so the shooting cooldown does not run out during play.
            shootingCooldownMax = 9999999;
            moveSpeed = 0;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 4f;
            currentHealth = 20;
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            // Spawn restores full health and zero speed, so a reused instance starts fresh.
            currentHealth = 20;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override Enemy Clone()
        {
            return new PnemyShield(Content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Left empty so that this enemy's death shows no particle.
        /// </summary>
        public override void DeathParticle()
        {
        }
    }
}
