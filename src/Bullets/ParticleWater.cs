/*
 * Sprays water particles that leave upward, curve to one side and slow down until they die.
 * Construction toggles a static flag, so consecutive instances curve in opposite directions. Shoot
 * sets the damping from the player's energy and gives a jittered starting speed. Update turns the
 * velocity to follow an ever-growing rotation and shrinks it each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Element.Bullets
{
    class ParticleWater : Bullet
    {
        float randomness = 5f;
        float slowdown = 0.9f;
        private static float speed = 20f;
        private float xrand;
        private float yrand;
        private float defaultRotation;
        private static bool flip;

        public ParticleWater(ContentManager theContent)
            : base(theContent)
        {
            // Base curve strength lies between 0 and 0.2 radians. It is negated for every other
            // instance.
            defaultRotation = (float)TheGame.random.NextDouble() * 0.2f;
            texture = Content.Load<Texture2D>("Particles\\Water");
            velocity = new Vector2(0, -speed);
            particleMaxCooldown = 5;
            flip = !flip;
            if (flip)
            {
                defaultRotation *= -1;
            }
        }

        public override void Shoot(Vector2 origin)
        {
            this.rotation = defaultRotation;
            // More energy means weaker damping and a longer spray. Energy 0 gives 0.88, and energy
            // 100 gives 0.93.
            this.slowdown = 0.88f + (Player.PlayerShip.GetInstance().currentEnergy / 2000f);
            // Both jitters lie in [-5, 5), so the starting speed varies around 20.
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            velocity = new Vector2(xrand, yrand - speed);
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleWater(Content);
        }

        public override void Update(GameTime gameTime)
        {
            Matrix tempRotMatrix = Matrix.CreateRotationZ(rotation);

            // Rebuilds the velocity as (sin r, -cos r) times its current length. Rotation 0 points
            // straight up. After the first update the jitter from Shoot affects only speed, not
            // direction.
            float length = velocity.Length();
            velocity.X = tempRotMatrix.M12 * length;
            velocity.Y = tempRotMatrix.M11 * -length;

            // Rotation grows by 10% per update, so the curve tightens. Starting at 0.1, it passes
            // 0.25 after about ten updates.
            rotation *= 1.1f;

            velocity *= slowdown;

            base.Update(gameTime);

            // Damping alone at 0.88 takes a speed of 20 below 1.1 in about 23 updates.
            if (velocity.Length() < 1.1)
            {
                alive = false;
            }
        }
    }
}
