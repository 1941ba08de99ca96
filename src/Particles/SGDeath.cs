/*
 * A death sequence played as a bullet. Every 10 frames it sets off a pair of death particles at a
 * random point inside its texture's bounds, with sound 19. After 20 such bursts it ends with two
 * large explosions, a strong screen shake, 24 energy orb bullets, stopped music and sound 7.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Particles;
using Microsoft.Xna.Framework.Media;

namespace Element.Particles
{
    class SGDeath : Bullet
    {
        private int cooldown;
        private int cooldownMax = 10;
        private int explosionCount = 20;
        
        public SGDeath(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Enemies\\SwarmGuardian1");
        }

        public override void Shoot(Microsoft.Xna.Framework.Vector2 origin)
        {
            cooldown = cooldownMax;
            // Both counters are reset here, so every shot lasts 20 bursts, about 200 frames.
            explosionCount = 20;
            base.Shoot(origin);
        }


        public override Bullet Clone()
        {
            return new SGDeath(Content);
        }

        public override void Update(GameTime gameTime)
        {
            cooldown--;
            if (cooldown <= 0)
            {
                // Random.Next excludes the upper bound, so offsets fall in [−width/2, width/2),
                // and likewise for height.
                Vector2 randomvector = new Vector2(
                    TheGame.random.Next(-texture.Width / 2, texture.Width / 2),
                    TheGame.random.Next(-texture.Height / 2, texture.Height / 2));
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZDeath, position + randomvector, 0f, 1f);
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZDeath2, position + randomvector, 0f, 1f);
                cooldown = cooldownMax;

                explosionCount--;
                PlaySound(19);
            }
            // This check runs in the same Update as the twentieth burst, so the finale follows it
            // at once.
            if (explosionCount <= 0)
            {
                alive = false;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZDeathBig, position, 0f, 1f);
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZDeathBig, position, 3.14159f, 1f);
                TheGame.ShakeItUp(30, 60);

                for (int i = 0; i < 24; i++)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergyOrb, position, 0, 1f);
                }
                MediaPlayer.Stop();
                PlaySound(7);
            }
            base.Update(gameTime);
        } 
    }
}
