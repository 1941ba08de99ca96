/*
 * A short-lived water particle that plays eight frames, one per update, and is drawn toward the
 * player when near. The frames are loaded once into a static array that all instances share.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;
using Element.Bullets;

namespace Element.Particles
{
    class BoosterWater : Bullets.Bullet
    {
        private static float speed = 0;
        private static int texturesLength = 8;
        private static Texture2D[] textures = null;
        private float randomness = 2f;
        private float slowdown = 0.5f;
        private float xrand, yrand;
        private int textureIndex;
        public BoosterWater(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\BoosterWater" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }
        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            texture = textures[0];
            xrand = (float)TheGame.random.NextDouble() * 2f * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2f * randomness - randomness;
            // Starts at rest and only gains velocity when the player comes near.
            velocity = Vector2.Zero;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new BoosterWater(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Advances before anything else: the 7th update shows the last frame and the 8th
            // removes the particle.
            textureIndex++;
            if (textureIndex >= textures.Length)
                this.alive = false;
            else
                this.texture = textures[textureIndex];
            // Within 50 px, velocity becomes half the offset to the player; for example, a player
            // 40 px to the right gives a velocity of 20 px to the right.
            if ((PlayerShip.GetInstance().position - position).Length() < 50)
                velocity = (PlayerShip.GetInstance().position - position) * slowdown;
            base.Update(gameTime);
        }
    }
}
