/*
 * A short-lived hit spark that plays five shared frames, one per update, and dies after the last
 * one. Shoot gives it a random velocity biased toward +Y. Update damps that velocity each step and
 * makes its horizontal motion follow half the player's horizontal velocity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class HitFire : Bullet
    {
        #region Fields
        private static int maxTicker = 1;
        private static float speed = 5f;

        private static int texturesLength = 5;
        /// <summary>
        /// Shared by every instance and loaded once, by the first constructor that finds it null.
        /// </summary>
        private static Texture2D[] textures = null;
        private float xrand, yrand;
        private int textureIndex;
        private int ticker = 1;
        private float randomness = 3f;
        private float slowdown = .9f;
        #endregion

        #region Constructor
        public HitFire(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\HitFire" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }
        #endregion

        #region Functions
        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;  
            texture = textures[0];

            // Each random component lies in [-3, 3). Y then gets speed 5 added, so the starting Y
            // velocity is between 2 and 8.
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;

            velocity = new Vector2(xrand, yrand + speed);
        
            base.Shoot(origin);
        }
        public override Bullet Clone()
        {
            return new HitFire(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            // With maxTicker 1 the frame advances every update. After Shoot resets to frame 0, the
            // fifth update steps past frame 4 and sets alive to false.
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

            // Y shrinks by 10% per update; for example, 5 becomes 4.5, then 4.05.
            velocity *= slowdown;
            velocity.X = PlayerShip.GetInstance().velocity.X / 2;

            base.Update(gameTime);
        }
        #endregion
    }
}
