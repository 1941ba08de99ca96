/*
 * A Z enemy that chases the player at constant speed while cycling through a six-frame animation.
 * It either bursts against the player or self-destructs after 600 updates, and it never shoots or
 * drops anything. Its textures, speed, timing limits and damage are static fields shared by every
 * instance. The first constructor loads the texture array once, and every Spawn flips the sign of
 * the one shared speed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Element.Particles;
using Element.Player;

namespace Element.Enemies
{
    class ZnemyKamikaze: Znemy
    {
        private static int deathCooldownMax = 600;
        private int deathCooldown;

        private static int texturesLength = 6;
        /// <summary>
        /// Loaded lazily from ZKamikaze1 to ZKamikaze6 on the first construction and reused by all
        /// later instances.
        /// </summary>
        private static Texture2D[] textures = null;
        private static float speed;
        private int textureIndex, textureCooldown;
        private static int textureCooldownMax = 5;
        public static int damage = 2;

        public ZnemyKamikaze(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {
            if (ZnemyKamikaze.textures == null)
            {
                ZnemyKamikaze.textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    ZnemyKamikaze.textures[i - 1] = Content.Load<Texture2D>("Enemies\\ZKamikaze"+i);
                }
            }

            // On the very first construction speed is still 0 here; the velocity is set again
            // after speed becomes 5.
            velocity = new Vector2(0, speed);
            texture = ZnemyKamikaze.textures[0];
            shootingCooldownMax = 50;
            speed = 5;
            velocity = new Vector2(0, speed);
            hitbox = (texture.Width + texture.Height) / 6f;
        }

        public override void Spawn(Microsoft.Xna.Framework.Vector2 origin, DIRECTION dir)
        {
            deathCooldown = deathCooldownMax;
            textureCooldown = textureCooldownMax;
            currentHealth = 1;
            // Launches sideways at the current shared speed with a random vertical component in
            // [−5, 5).
            velocity = new Vector2(speed, (float)(TheGame.random.NextDouble() - .5) * 10);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
            // Flipping after base.Spawn means the next kamikaze launches to the opposite side.
            speed = -speed;
        }

        public override void Shoot()
        {
           
        }

        public override Enemy Clone()
        {
            return new ZnemyKamikaze(Content);
        }

        public override void Update(GameTime gameTime)
        {
            deathCooldown--;            
            velocity.Normalize();
            Vector2 tv = PlayerShip.GetInstance().position - position;
            tv.Normalize();
            // Each frame the unit heading takes in 5% of the unit direction to the player, so the
            // turn is gradual.
            velocity +=  tv* .05f;
            velocity.Normalize();
            velocity *= speed;
            // With rotation at zero, the rebuilt velocity points along the steered heading at full
            // speed for either sign of speed, since the multiply above and the rebuild each flip
            // it. The sign only turns drawRotation by π.
            float rot = (float)System.Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationspeedmatrix = Matrix.CreateRotationZ(rotation + rot);
            velocity.X = rotationspeedmatrix.M12 * speed;
            velocity.Y = rotationspeedmatrix.M11 * -speed;
            drawRotation = rot + 3.14159f;

            textureCooldown--;
            if (textureCooldown <= 0)
            {
                textureCooldown = textureCooldownMax;
                // Advances one frame every 5 updates and wraps after the sixth, so a full cycle
                // takes 30 updates. The index is not reset on Spawn.
                textureIndex = (textureIndex + 1) % texturesLength;
                texture = textures[textureIndex];
            }

            // Contact is a circle test against the sum of the two hitboxes, skipped while the
            // player is invisible. On contact the enemy dies, takes the static damage of 2
            // straight off the player's currentHealth, shakes the screen and sets imHit to 30.
            if ((PlayerShip.GetInstance().position - position).Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible)
            {
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch,
                position, (float)(TheGame.random.NextDouble() * 6), 1);
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch,
                position, (float)(TheGame.random.NextDouble() * 6), 1);
                alive = false;
                PlayerShip.GetInstance().currentHealth-=damage;
                TheGame.ShakeItUp(10, 20);
                PlayerShip.GetInstance().imHit = 30;
                PlayerShip.GetInstance().playHitSound();
            }
            else if(deathCooldown <= 0)
            {
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch,
                position, (float)(TheGame.random.NextDouble() * 6), 1);
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch,
                position, (float)(TheGame.random.NextDouble() * 6), 1);
                alive = false;
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// This empty override means the enemy does not inherit Znemy's energy capsule drop.
        /// </summary>
        public override void DropPowerUp()
        {

        }
    }
}
