/*
 * Shared base for the Z enemies. It gives them a common death effect of two randomly rotated death
 * particles with sound 19, and a drop that launches an energy capsule bullet from the enemy's
 * position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Element.EnemyBullets;
using Element.Player;
using Element.Particles;

namespace Element.Enemies
{
    class Znemy: Enemy
    {
       
        public Znemy(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            
        }

        public override void DeathParticle()
        {
            // Rotation is drawn from [0, 6) radians.
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZDeath,
                position, (float)(TheGame.random.NextDouble() * 6), 1);
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZDeath2,
                position, (float)(TheGame.random.NextDouble() * 6), 1);
            PlaySound(19);
        }

        public override void DropPowerUp()
        {
            EBulletManager.ShootBullet(EBulletManager.BType.ZCapsuleEnergy, position, 0, 1f);
        }
    }
}
