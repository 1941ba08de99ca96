/*
 * Player rock projectile. Construction hands each new instance the next of five shared rock
 * textures in turn. Shoot aims the bullet by its rotation and scales its durability, size and
 * hitbox from the player's current energy. Update slowly brakes the upward flight and emits earth
 * particles on a cooldown. Clone builds a new instance, which also takes the next texture in the
 * shared rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Enemies;
using Element.Player;
using Element.Particles;

namespace Element.Bullets
{
    class BulletEarth : Bullet
    {
        private static float speed = 18f;
        private static int rockTexturesLength = 5;
        /// <summary>
        /// Shared by all instances: each constructor uses this index and then advances it, so
        /// successive bullets cycle through Earth1 to Earth5 and wrap back to the first after the
        /// fifth.
        /// </summary>
        private static int rockIndex = 0;
        private static Texture2D[] rockTextures = null;

        public BulletEarth(ContentManager theContent)
            : base(theContent)
        {
            // The textures load only on the first construction, and every later instance reuses
            // the same static array.
            if (rockTextures == null)
            {
                rockTextures = new Texture2D[rockTexturesLength];
                for (int i = 1; i <= rockTexturesLength; i++)
                {
                    rockTextures[i - 1] = Content.Load<Texture2D>("Bullets\\Earth" + i);
                }
            }
            texture = rockTextures[rockIndex];
            rockIndex = (rockIndex + 1) % rockTexturesLength;

            velocity = new Vector2(0, -speed);
            hitbox = (texture.Height + texture.Width) / 4f;

            damage = 2;
        }
        public override void Shoot(Vector2 origin)
        {
            particleCooldown = particleMaxCooldown;
            // With a Z rotation, M11 is the cosine and M12 the sine, so velocity becomes (sin r,
            // -cos r) * 18; rotation 0 gives (0, -18), straight up the screen.
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;

            // Durability grows with energy: energy 35 gives 2 + 5 = 7, and energy 75 gives
            // sizeCounter 2, which doubles the hitbox.
            currentHealth = (int)(2 +  (PlayerShip.GetInstance().currentEnergy / 7f));
            sizeCounter = 1 + (PlayerShip.GetInstance().currentEnergy/ 75f);
            hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            base.Shoot(origin);
            // The cast truncates, so energy 13 yields 2 + 1.857 = 3; this floor gives every shot
            // at least 4 health, and it is applied after base.Shoot.
            if (currentHealth < 4)
            {
                currentHealth = 4;
            }
        }
        public override void Hit(Collidable that)
        {
            // Every collision costs one point of health before the base class handles the hit.
            currentHealth--;
            base.Hit(that);
        }
        public override Bullet Clone()
        {
            return new BulletEarth(Content);
        }
        public override void Update(GameTime gameTime)
        {
            //MAKES PARTICLES
            particleCooldown--;
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleEarth, position, 0,1);
            }

            // Damps the whole vector by 2% per update, but only while the upward speed is above
            // 0.4, so the rock never drifts to a full stop through this step.
            if (velocity.Y < -.4f)
            {
                velocity *= 0.98f;
            }
            base.Update(gameTime);
        }
    }
}
