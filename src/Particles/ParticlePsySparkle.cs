/*
 * Sparkle particle that bursts sideways from its spawn point and spins as it slows. It rides along
 * with the player ship's movement until its own speed fades out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class ParticlePsySparkle : Bullet
    {
        static float speed = 5;
        float rotator;

        /// <summary>
        /// The textures are static and loaded by the first constructor only. Each new instance
        /// takes the next texture in turn, so the seventh sparkle created reuses the first texture.
        /// </summary>
        static int texturesLength = 6;
        static int texturesIndex = 0;
        static Texture2D[] textures = null;

        float scaleDown;

        public ParticlePsySparkle(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\PsySparkle" + i);
                }
            }
            texture = textures[texturesIndex];
            texturesIndex = (texturesIndex + 1) % texturesLength;

            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }

        public override void Shoot(Vector2 origin)
        {
            scaleDown = .85f;
            velocity = new Vector2((speed / 2f) * (float)TheGame.random.NextDouble() + speed, (float)TheGame.random.NextDouble());
            // speed is static and flipped after every shot, so consecutive sparkles alternate
            // direction. With speed 5 the X velocity falls in [5, 7.5), and on the next shot in
            // (-7.5, -5]. Y is always in [0, 1).
            speed *= -1;
            base.Shoot(origin);
        }
        public override Bullet Clone()
        {
            return new ParticlePsySparkle(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Carries the sparkle with the ship by copying the ship's velocity, scaled by the same
            // debuff and modifier factors.
            forcedVelocity = PlayerShip.GetInstance().velocity * PlayerShip.GetInstance().speedDebuff * PlayerShip.GetInstance().speedModifier;
            // Spin follows the sparkle's own speed, so it slows down as the sparkle drifts to a
            // stop.
            rotator = velocity.Length() * .5f;
            // Speed drops 15% per update, and the sparkle dies once it falls below 0.1. A sparkle
            // starting at speed 5 dies on its 25th update, since 5 × 0.85^25 ≈ 0.09.
            velocity *= scaleDown;
            if (velocity.Length() < .1)
            {
                alive = false;
            }
            drawRotation += rotator;
            base.Update(gameTime);
        }

        /// <summary>
        /// The 500-pixel margin above the top keeps sparkles alive above the screen while the
        /// bottom allows only 10.
        /// </summary>
        public override bool OutOfBounds(int width, int height)
        {
            return ((this.position.X - 100 > width) || //RIGHT
                    (this.position.X + 100 < 0) ||   //LEFT
                    (this.position.Y - 10 > height) ||    //BOTTOM
                    (this.position.Y + 500 < 0));      //TOP  
        }
    }
}
