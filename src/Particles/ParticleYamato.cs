/*
 * A particle that starts at a random point near an origin, heads toward that origin and speeds up
 * by 10 percent each update. It dies once it comes within 10 units of the origin.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;
using Element.Bullets;
namespace Element.Particles
{
    class ParticleYamato : Bullet
    {
        private static float speed = 0.1f;

        /// <summary>
        /// The origin passed to Shoot, kept as the target and as the point for the death check.
        /// </summary>
        Vector2 center;
        public ParticleYamato(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Particles\\Yamato");            
        }
        public override void Shoot(Vector2 origin)
        {
            color = Color.White;
            base.Shoot(origin);
            center = origin;
            // The offset is added to wherever base.Shoot placed the particle. x spans -150 to 150
            // and y spans 0 to 150, so particles start only on the positive-y side.
            position += new Vector2((float)(TheGame.random.NextDouble() - .5) * 300f, (float)(TheGame.random.NextDouble()) * 150f);

            velocity = origin - position;
            velocity.Normalize();
            // atan2(x, -y) measures the angle from negative y. The rotation matrix then rebuilds a
            // unit direction, turned by rotation and scaled to speed 0.1.
            float direction = (float)Math.Atan2(velocity.X, -velocity.Y);
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation + direction);
            velocity.X = rotationMatrix.M12 * speed;
            velocity.Y = rotationMatrix.M11 * -speed;

            drawRotation = rotation + direction;
            
        }
        public override Bullet Clone()
        {
            return new ParticleYamato(Content);
        }
        public override void Update(GameTime gameTime)
        {

            if ((position - center).Length() < 10)
                alive = false;
            // Speed grows by a factor of 1.1 per update: starting at 0.1, it is about 1 after 24
            // updates and about 9.7 after 48.
            velocity *= 1.1f;
            
            base.Update(gameTime);
        }
    }
}
