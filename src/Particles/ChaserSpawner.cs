/*
 * Runs an invisible spawner that drifts with a random downward velocity and slows 5% per update.
 * Once nearly stopped, it hatches a chaser enemy bullet and an egg-hatch particle, but only while
 * bossCounter is above zero. Either way it then dies and plays a sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    class ChaserSpawner : Bullet
    {
        private static float speed = 5;
        float scaleDown;
        public ChaserSpawner(ContentManager theContent)
            : base(theContent)
        {
            // The texture is loaded only to size the hitbox, because Draw below renders nothing.
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            scaleDown = 0.95f;
            // X is in [-10, 10) and Y in [0, 10), so it never starts moving upward.
            velocity = new Vector2(4 * speed * (float)TheGame.random.NextDouble() - 2 * speed, speed * 2 * (float)TheGame.random.NextDouble());
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ChaserSpawner(Content);
        }

        public override void Update(GameTime gameTime)
        {
            velocity *= scaleDown;
            // The largest start speed, about 14.1, falls below 0.1 in about 97 updates.
            if (velocity.Length() < 0.1)
            {
                if (WaveManager.bossCounter > 0)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletChaser, position, 0f, 1f);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch, position, 0f, 1f);
                }
                // Removal and the sound happen even when no chaser is hatched.
                alive = false;
                PlaySound(8);
            }
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            if (position.X - 100 > width || position.X + 100 < 0
            || position.Y - 10 > height || position.Y + 500 < 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty override, so the spawner is never visible.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
