/*
 * Fires the player's wind bullet, which weaves sideways around the player's current x position
 * instead of flying straight. Each Shoot starts it diagonally up and to the left or right,
 * alternating between shots. Each Update pulls velocity.X back toward the player by the bullet's
 * offset divided by zigzag, then shrinks or grows zigzag to tighten or loosen the weave. It also
 * emits a wind particle every few frames.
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

namespace Element.Bullets
{
    class BulletWind : Bullet
    {
        private static float speed = 10;
        /// <summary>
        /// Static, so the left and right alternation is shared by every BulletWind and flips on
        /// each Shoot of any instance.
        /// </summary>
        static bool direction = false;
        float zigzag;
        float maxZigzag = 50;

        public BulletWind(ContentManager theContent)
            : base(theContent)
        {
            // Next(0, 2) returns 0 or 1, so a particle is emitted every 5 or 6 updates.
            particleMaxCooldown = TheGame.random.Next(0, 2) + 5;
            zigzag = maxZigzag;
            velocity = new Vector2(0, -speed);
            texture = Content.Load<Texture2D>("Bullets\\Wind");
            hitbox = (texture.Height + texture.Width) / 5f;
            damage = 1;
            currentHealth = 0;
        }

        public override void Shoot(Vector2 origin)
        {
            // Update rescales zigzag every frame, so it must be restored before each new shot.
            zigzag = maxZigzag;
            if (direction)
            {
                velocity = new Vector2(2 * speed, -speed);
            }
            else
            {
                velocity = new Vector2(-2 * speed, -speed);
            }
            direction = !direction;
            base.Shoot(origin);

        }

        public override void Hit(Collidable that)
        {
            base.Hit(that);
        }

        public override Bullet Clone()
        {
            return new BulletWind(Content);
        }

        public override void Update(GameTime gameTime)
        {
            particleCooldown--;
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleWind, position, 0f, 1f);
            }
            // A spring-like pull toward the player's x. For example, 100 px right of the player
            // with zigzag 50 lowers velocity.X by 2 this frame. A smaller zigzag makes a stronger
            // pull and a tighter weave.
            velocity.X -= (position.X - PlayerShip.GetInstance().position.X) / zigzag;
            // This is an exact float comparison. When it matches, zigzag shrinks 5% per frame and
            // the weave tightens; otherwise it grows 2.5% per frame and the pull fades.
            if (PlayerShip.GetInstance().speedModifier == 0.5f)
            {
                zigzag *= 0.95f;
            }
            else
            {
                zigzag *= 1.025f;
            }
            base.Update(gameTime);
        }
    }
}
