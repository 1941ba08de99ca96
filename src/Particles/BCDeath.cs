/*
 * Plays a large ship's death sequence. Every 10 updates it sets off a small explosion at a random
 * point on the ship sprite and plays a sound, 20 times in all. Then it spawns a big explosion,
 * shakes the screen, scatters 24 energy orbs, stops the music and plays a final sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Element.Particles
{
    class BCDeath : Bullets.Bullet
    {
        int cooldown;
        int cooldownMax = 10;
        int explosionCount = 20;

        public BCDeath(ContentManager theContent) 
            : base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Enemies\BattleCruiser1");
        }

        public override void Shoot(Vector2 origin)
        {
            cooldown = cooldownMax;
            // The count is reset here because Update counts it down.
            explosionCount = 20;

            base.Shoot(origin);
        }

        public override Bullets.Bullet Clone()
        {
            return new BCDeath(Content);
        }

        public override void Update(GameTime gameTime)
        {
            cooldown--;
            if (cooldown <= 0)
            {
                // Random.Next excludes its upper bound, so offsets lie in [-width/2, width/2) and
                // [-height/2, height/2).
                Vector2 randPos = new Vector2(TheGame.random.Next(-texture.Width / 2, texture.Width / 2), TheGame.random.Next(-texture.Height / 2, texture.Height / 2));
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleDeath, position + randPos, 0, 1);
                cooldown = cooldownMax;
                explosionCount--;
                PlaySound(6);
            }

            // This is checked in the same update as the countdown, so the finale runs on update
            // 200 (20 explosions * 10), right after the last small explosion.
            if (explosionCount <= 0)
            {
                alive = false;

                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleDeathBig, position, 0, 1);
                TheGame.ShakeItUp(30, 60);

                for (int i = 0; i < 24; i++)
                {
                    // All 24 orbs start at the ship's position with angle 0.
                    EnemyBullets.EBulletManager.ShootBullet(EnemyBullets.EBulletManager.BType.CapsuleEnergyOrb, position, 0, 1);
                }

                MediaPlayer.Stop();
                PlaySound(7);
            }

            base.Update(gameTime);
        }
    }
}
