/*
 * A player shot that launches from a rotating start direction that alternates each shot, then
 * steers toward the first enemy EnemyManager reports, keeping a constant speed. Shoot takes its
 * per-shot state from two static fields shared by every FireSpark, so each shot changes how the
 * next one launches. Update blends the heading toward the target and emits a fire particle
 * whenever the cooldown reaches zero. Draw is empty, so only those particles show the shot on
 * screen.
 */
using Element.Enemies;
using Element.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Bullets
{
    class FireSpark : Bullet
    {
        /// <summary>
        /// Shared by all instances. Shoot flips its sign on every shot, so consecutive shots launch
        /// in opposite directions.
        /// </summary>
        private static float speed = 10;
        /// <summary>
        /// Launch angle in radians for the next shot. It advances by 0.1 per shot and wraps by
        /// Bullet.Tau.
        /// </summary>
        private static float initRotation = 0;

        private bool homing;
        private float currentSpeed;
        /// <summary>
        /// Steering weight for the pull toward the enemy. It starts at 0.1 each shot and grows 1%
        /// per homing frame until it reaches 0.2.
        /// </summary>
        float scaleup;


        public FireSpark(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Bullets\\Missile");
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1; 
        }

        public override void Shoot(Microsoft.Xna.Framework.Vector2 origin)
        {
            scaleup = .1f;
            homing = true;
            currentHealth = 1;
            currentSpeed = speed;
            speed = -speed;
            Matrix rotationspeedmatrix = Matrix.CreateRotationZ(initRotation);
            // The matrix gives (sin θ, −cos θ) scaled by currentSpeed. The first shot, with θ = 0
            // and speed 10, gives (0, −10); the next has speed −10 and θ = 0.1, giving about
            // (−1.0, 9.95), the opposite way.
            velocity.X = rotationspeedmatrix.M12 * currentSpeed;
            velocity.Y = rotationspeedmatrix.M11 * -currentSpeed;
            drawRotation = initRotation + 3.14159f; 
            initRotation += .1f;
            if (initRotation > Bullet.Tau)
            {
                initRotation -= Bullet.Tau;
            }
          
            base.Shoot(origin);
        }  

        public override void Hit(Collidable that)
        {

            currentHealth--;
            base.Hit(that);
        }

        public override Bullet Clone()
        {
            return new FireSpark(Content);
        }        
         
        public override void Update(GameTime gameTime)
        {
            if (homing)
            {
                Enemy enemy = EnemyManager.FirstEnemy();
                if (enemy != null)
                {
                    velocity.Normalize();
                    if (scaleup < .2f)
                    {
                        scaleup *= 1.01f;
                    }
                    Vector2 tv = enemy.position - position;
                    tv.Normalize();
                    velocity += tv * scaleup;
                    scaleup *= 1.0000001f;
                    velocity.Normalize();
                    velocity *= currentSpeed;
                    // Velocity was multiplied by currentSpeed and the rebuild multiplies by it
                    // again, so a negative speed cancels out. With rotation at zero the shot moves
                    // along the steered direction at full speed either way; only drawRotation
                    // shifts by π.
                    float rot = (float)System.Math.Atan2(velocity.X, -velocity.Y);
                    Matrix rotationspeedmatrix = Matrix.CreateRotationZ(rotation + rot);
                    velocity.X = rotationspeedmatrix.M12 * currentSpeed;
                    velocity.Y = rotationspeedmatrix.M11 * -currentSpeed;
                    drawRotation = rotation + rot + 3.14159f; 
                }
            }
            particleCooldown--;
            // The particle fires only when the counter lands exactly on zero, after which it is
            // reset to particleMaxCooldown.
            if (particleCooldown == 0)
            {
                particleCooldown = particleMaxCooldown;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticleFireSpark, position, drawRotation, 1f);
            }
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
