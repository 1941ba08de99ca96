/*
 * Player lightning bolt that jitters as it flies and, after a hit, turns toward another enemy so
 * it can chain between targets. Shoot sets the bolt's size, hitbox and hit count from the player's
 * energy and speed modifier. Hit aims the velocity at the first or second enemy EnemyManager
 * reports, skipping the one just struck. Update adds random drift to the heading, cycles four
 * animation frames and leaves a particle on each update. The four textures are static and shared
 * by all bolts.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Particles;
using Element.Player;

namespace Element.Bullets
{
    class BulletLightning : Bullet
    {
        static float speed = 20f;
        static int litTexturesLength = 4;
        /// <summary>
        /// Shared by all bolts; filled by the first constructor call.
        /// </summary>
        static Texture2D[] litTextures = null;
        int litIndex;
        bool bounced;

        public BulletLightning(ContentManager theContent)
            : base(theContent)
        {
            particleMaxCooldown = 0;
            velocity = new Vector2(0, -speed);


            if (litTextures == null)
            {
                litTextures = new Texture2D[litTexturesLength];
                litTextures[0] = Content.Load<Texture2D>("Bullets\\Lightning1");
                litTextures[1] = Content.Load<Texture2D>("Bullets\\Lightning2");
                litTextures[2] = Content.Load<Texture2D>("Bullets\\Lightning3");
                litTextures[3] = Content.Load<Texture2D>("Bullets\\Lightning4");
            }
            texture = litTextures[1];

            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            drawRotation = 0;

            bounced = false;

            // The hit count grows with energy: at 25 energy it is 2 + 2.5 truncated to 4 before
            // the branch below.
            currentHealth = (int)(2 + (PlayerShip.GetInstance().currentEnergy/10));
            // Any modifier other than 0.5 gives a normal bolt, and 4 becomes 4 / 2 + 1 = 3. At 0.5
            // the bolt is drawn 1.5 times larger, its hitbox is a third rather than a quarter of
            // width plus height, and 4 becomes 5.
            if (PlayerShip.GetInstance().speedModifier != 0.5f)
            {
                sizeCounter = 1f;

                currentHealth /= 2;
                currentHealth++;

                hitbox = (texture.Height + texture.Width) / 4f;
            }
            else
            {
                sizeCounter = 1.5f;

                currentHealth++;
                hitbox = (texture.Height + texture.Width) / 3f;
            }

            adjustDamage();

            velocity = new Vector2(0, -speed);
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            // Tries the first enemy, then the second, skipping whichever was just hit; if neither
            // qualifies, the heading is left as it was.
            Enemy e = EnemyManager.FirstEnemy();
            Enemy f = EnemyManager.SecondEnemy();
            if (e != null && e != that)
            {
                Vector2 newRotation = position - e.position;
                // With r = Atan2(-dx, dy) on the enemy-to-bolt vector, (sin r, -cos r), which is
                // the direction Update turns into velocity, is the unit vector from the bolt to
                // the enemy.
                rotation = (float)Math.Atan2(-newRotation.X, newRotation.Y);
                Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
                velocity.X = rotationMatrix.M12 * speed;
                velocity.Y = rotationMatrix.M11 * -speed;
            }
            else if (f != null && f != that)
            {
                Vector2 newRotation = position - f.position;
                rotation = (float)Math.Atan2(-newRotation.X, newRotation.Y);
                Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
                velocity.X = rotationMatrix.M12 * speed;
                velocity.Y = rotationMatrix.M11 * -speed;
            }
            drawRotation = rotation;

            base.Hit(that);
            adjustDamage();
        }

        private void adjustDamage()
        {
                damage = 1;
        }

        public override Bullet Clone()
        {
            return new BulletLightning(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            // Drift is uniform in [-0.01, 0.01) radians per update. The matrix was built before
            // this line, so the velocity uses the previous heading.
            rotation += 0.02f * (float)(TheGame.random.NextDouble()) - 0.01f;
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;

            // Steps through frames 0 to 3, one per update.
            litIndex = (litIndex + 1) % litTexturesLength;
            texture = litTextures[litIndex];

            ParticleManager.SpawnParticle(ParticleManager.BType.ParticleLightning, position, 0, 1f);

            base.Update(gameTime);
        }
    }
}
