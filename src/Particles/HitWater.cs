/*
 * Plays a short water-splash animation at a point and pulls it toward the player when close. Shoot
 * restarts it from the first of eight static textures with zero velocity, and each Update advances
 * one frame until the frames run out and alive goes false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class HitWater : Bullet
    {
        static float speed = 0;
        static int texturesLength = 8;
        /// <summary>
        /// Loaded once and shared by all splashes.
        /// </summary>
        static Texture2D[] textures = null;

        float xrand;
        float yrand;
        float randomness = 2;
        float slowdown = 0.5f;

        int textureIndex;

        public HitWater(ContentManager theContent)
            : base(theContent)
        {
            //static texture loaded if it hasn't been already
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\HitWater" + i);
                }
            }

            //sets texture, max fire rate, and velocity
            this.velocity = new Vector2(0, speed);
            this.texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            this.textureIndex = 0;
            this.texture = textures[0];
            this.xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            this.yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            this.velocity = Vector2.Zero;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new HitWater(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The index is advanced before the texture is set, so the splash shows texture 0 until
            // the first update, textures 1 to 7 over the next seven updates, and dies on the
            // eighth update.
            this.textureIndex++;
            if (this.textureIndex >= textures.Length)
            {
                this.alive = false;
            }
            else
            {
                this.texture = textures[textureIndex];
            }

            // Within 50 pixels the velocity is half the offset to the player, so a splash 40
            // pixels away moves at 20 toward the player.
            if ((PlayerShip.GetInstance().position - this.position).Length() < 50)
            {
                this.velocity = (PlayerShip.GetInstance().position - this.position) * slowdown;
            }
            base.Update(gameTime);
        }
    }
}
