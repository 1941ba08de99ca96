/*
 * A zap shot that travels straight up at a fixed speed and deals no damage. Hits never use it up,
 * since Hit is empty and its health is set very high. Update picks a random offset each frame and
 * uses it to scatter lightning particles around the shot every fifth frame.
 */
using Element.Particles;
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Bullets
{
    class LightningCannon : Bullet
    {
        public static int speed = 10;
        private Vector2 randomvector;
        public int capacity;
        private float opacity;

        public LightningCannon(Microsoft.Xna.Framework.Content.ContentManager theContent)
            :base(theContent)
        {
            particleMaxCooldown = 5;
            texture = Content.Load<Texture2D>("Bullets\\ZapCannon");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 0;
            currentHealth = 9999999;
        }

        public override void Shoot(Microsoft.Xna.Framework.Vector2 origin)
        {
            opacity = 0.5f;
            // Restarting the cooldown here makes each shot's first particle appear five frames
            // after launch and keeps the exact-zero check in Update reachable.
            particleCooldown = particleMaxCooldown;
            currentHealth = 9999999;
            velocity = new Vector2(0, -speed);
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
           
        }

        public override Bullet Clone()
        {
            return new LightningCannon(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Each offset component lies in [−5, 5). The particle's rotation is their sum, so it
            // varies too.
            randomvector.X = (float)(TheGame.random.NextDouble() - .5) * 10;
            randomvector.Y = (float)(TheGame.random.NextDouble() - .5) * 10;
            particleCooldown--;
            if (particleCooldown == 0)
            {
                opacity += 0.1f;
                if (opacity > 1)
                {
                    opacity = 0.5f;
                }
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleLightning, position+randomvector, randomvector.X+randomvector.Y, 1f);
            }
            base.Update(gameTime);
        } 
    }
}
