/*
 * A falling cloud particle that picks one of sixteen shared textures at random each time it is
 * fired. It dies after passing a full texture height below the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Particles
{
    class ParticleCloud : Bullets.Bullet
    {
        private static int texturesLength = 16;
        private static Texture2D[] textures = null;

        public static float speed = 2;

        public ParticleCloud(ContentManager theContent) : base(theContent) 
        {
            // The static array is shared by every cloud and is refilled from Cloud1 through
            // Cloud16 by each constructor.
            textures = new Texture2D[texturesLength];
            for (int i = 1; i <= texturesLength; i++)
            {
                textures[i - 1] = Content.Load<Texture2D>("Particles\\Cloud" + i);
            }
        }

        public override void Shoot(Vector2 origin)
        {
            // Falls at a random speed from 2 up to, but not including, 4.
            velocity = new Vector2(0, ParticleCloud.speed + ((float)TheGame.random.NextDouble() * ParticleCloud.speed));
            color = Color.White;
            base.Shoot(origin);
            // Next(0, 16) yields an index from 0 to 15, covering every loaded texture.
            texture = ParticleCloud.textures[TheGame.random.Next(0, texturesLength)];
        }

        public override Bullets.Bullet Clone()
        {
            return new ParticleCloud(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (position.Y >= TheGame.screenHeight + texture.Height)
            {
                alive = false;
            }
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            // Reports out of bounds only when the center is more than 500 pixels past an edge.
            return (position.X - 500 > width || position.X + 500 < 0 || position.Y - 500 > height || position.Y + 500 < 0);
        }

    }//end class
}//end namespace
