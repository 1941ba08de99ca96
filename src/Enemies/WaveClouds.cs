/*
 * A wave that queues one EnemyNull spawn after the given cooldown. When that spawn fires, it
 * launches a big cloud far above the screen, and it also scatters small clouds along the top edge.
 */
using Microsoft.Xna.Framework;
using Element.Particles;

namespace Element.Enemies
{
    class WaveClouds : Wave
    {
        private int cloudCooldown, cloudCooldownMax = 5;
        public WaveClouds(int cooldown)
        {
            spawns.Enqueue(new Spawn(cooldown, EnemyManager.EType.EnemyNull, Vector2.Zero, false, Collidable.DIRECTION.DOWN));
            LoadNext();
        }

        protected override void SpawnEnemy()
        {
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleBigCloud, new Vector2(TheGame.screenWidth / 2 - 100, -1000), 0);

            base.SpawnEnemy();
        }

        public override void Update(GameTime gametime)
        {
            // cloudCooldown starts at 0, so the first update emits a cloud, then one follows every
            // 5 updates.
            cloudCooldown--;
            if (cloudCooldown <= 0)
            {
                cloudCooldown = cloudCooldownMax;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleCloud, new Vector2(TheGame.random.Next(0, TheGame.screenWidth), -50), 0);
            }
            base.Update(gametime);
        }
    }
}
