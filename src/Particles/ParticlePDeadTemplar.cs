/*
 * A particle that flies from its spawn point toward the centre of the play area, leaving a
 * ParticlePTemplar puff every 10 updates, and waits there once it arrives. All instances share a
 * static arrival count. When two have arrived, the arrived templars remove themselves on their
 * following updates, and the one that brings the count back to zero spawns a ParticlePArchonWarp
 * at the centre and plays a sound. It follows the Bullet lifecycle: Shoot starts it, Update steps
 * it, and Clone makes a fresh copy.
 */
using System;
using Microsoft.Xna.Framework;
using Element.EnemyBullets;
using Element.Bullets;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

/*
 * Drifts slowly to (WIDTH/2, HEIGHT/2) and stays there until one Archon is ready to come fly in
 * Once two of them are there, they vanish and an Archon warp is spawned in their place
 */
namespace Element.Particles
{
    class ParticlePDeadTemplar : Bullet
    {
        /// <summary>
        /// Shared by every instance and cleared when a run builds its pool. archonCount counts
        /// templars that have arrived and not yet vanished, and archonTime stays set while they are
        /// being removed, until the count returns to zero.
        /// </summary>
        private static int archonCount = 0;
        private static bool archonTime = false;
        float alpha;

        /// <summary>
        /// The static initializer reads the screen size once, when the type is first used, so
        /// TheGame.Initialize must already have set it. With a 640 by 800 play area this is (320,
        /// 400).
        /// </summary>
        private static Vector2 destination = new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2);
        private static float speed = 2;
        /// <summary>
        /// Per-instance flag, so each templar adds itself to archonCount only once.
        /// </summary>
        private bool archonWaiting;

        public ParticlePDeadTemplar(ContentManager theContent)
            : base(theContent)
        {
            particleMaxCooldown = 10;
            archonCount = 0;
            archonTime = false;
            texture = Content.Load<Texture2D>("Particles\\ParticlePTemplar");
        }

        public override void Shoot(Vector2 origin)
        {
            color = Color.White;
            base.Shoot(origin);
            alpha = 1;
            // Velocity is the unit vector toward the destination, scaled by speedDebuff inherited
            // from Bullet.
            velocity = destination - position;
            velocity.Normalize();
            velocity *= speedDebuff;
        }

        public override Bullet Clone()
        {
            return new ParticlePDeadTemplar(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // check if it's arrived
            if (!archonWaiting)
            {
                // Arriving means coming within 10 pixels of the centre. The templar then stops and
                // is counted.
                if ((position - destination).Length() < 10)
                {
                    velocity = Vector2.Zero;
                    archonCount++;
                    archonWaiting = true;
                }
            }
            if (archonCount >= 2)
            {
                archonTime = true;
            }

            // While archonTime is set, any arrived templar that updates with the count above zero
            // dies and lowers the count. Starting from 2, the first one to update goes to 1 and the
            // second goes to 0, clears archonTime and spawns the warp.
            if (archonTime && archonCount > 0 && archonWaiting)
            {
                alive = false;
                archonCount--;

                if (archonCount <= 0)
                {
                    archonTime = false;
                    ParticleManager.SpawnParticle(
                        ParticleManager.BType.ParticlePArchonWarp,
                        destination,
                        0,
                        1);
                    Collidable.PlaySound(14);
                }
            }
            // A trail puff spawns every particleMaxCooldown (10) updates at the current position,
            // including while the templar waits.
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(
                    ParticleManager.BType.ParticlePTemplar,
                    position,
                    0,
                    1);
            }

            base.Update(gameTime);
        }
    }
}
