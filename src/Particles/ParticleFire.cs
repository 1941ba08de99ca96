/*
 * A booster flame particle launched along the inherited rotation with random jitter, which slows
 * each frame and plays five flame frames before dying. The frames come from a static array loaded
 * on the first construction. Shoot sets a velocity from the rotation and rewinds the animation.
 * Update moves to the next frame every two ticks and scales velocity by 0.9.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class ParticleFire : Bullet
    {
        private static int maxTicker = 2;
        private int ticker = maxTicker;
        private static float speed = 15f;
        private static int texturesLength = 5;
        private static Texture2D[] textures = null;
        private float randomness = 2;
        private float slowdown = 0.9f;
        private float xrand;
        private float yrand;
        private int textureIndex;

        public ParticleFire(ContentManager theContent) : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>(@"Particles/FireBooster" + i);
                }
            }
            velocity = new Vector2(0, -speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // drawRotation is random in [0, 6).
            drawRotation = (float)TheGame.random.NextDouble() * 6;
            // Each jitter component is in [-2, 2).
            xrand = (float)TheGame.random.NextDouble() * (2 * randomness) - randomness;
            yrand = (float)TheGame.random.NextDouble() * (2 * randomness) - randomness;
            // For a Z rotation, M11 is cos(r) and M12 is sin(r), so the launch velocity is (15 sin
            // r, -15 cos r) plus jitter. With r = 0 this gives straight up, (0, -15).
            Matrix rotationMatrix = Matrix.CreateRotationZ(rotation);
            velocity.X = rotationMatrix.M12 * speed + xrand;
            velocity.Y = rotationMatrix.M11 * -speed + yrand;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleFire(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            // The check is for exactly zero. A fresh particle, starting with ticker 2, changes
            // frame on every second update and dies on its 10th update, when the index reaches 5.
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
            }

            // After n updates, speed is 0.9^n of the launch speed. After 10 updates that is about
            // 35%.
            velocity *= slowdown;

            base.Update(gameTime);
        }
    }
}
