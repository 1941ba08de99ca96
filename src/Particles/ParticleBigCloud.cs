/*
 * A large cloud particle that drifts down at a fixed speed and is drawn at double size. Update
 * removes it once it has fallen a full texture height below the screen. Its OutOfBounds override
 * reports out of bounds only when the cloud is far past the given area.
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
    class ParticleBigCloud : Bullet
    {
        private static float speed = 4f;

        public ParticleBigCloud(ContentManager theContent) : base(theContent)
        {
        }

        public override void Shoot(Vector2 origin)
        {
            velocity = new Vector2(0, speed);
            color = Microsoft.Xna.Framework.Color.White;
            base.Shoot(origin);
            // The texture is loaded in Shoot, after base.Shoot, because the constructor sets none.
            // Until Shoot runs, texture holds no cloud image.
            texture = Content.Load<Texture2D>(@"Particles/BigCloud");
        }

        public override Bullet Clone()
        {
            return new ParticleBigCloud(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // For example, with a screen height of 720 and a texture 300 tall, the cloud dies once
            // Y reaches 1020.
            if (position.Y >= TheGame.screenHeight + texture.Height)
            {
                alive = false;
            }
            base.Update(gameTime);
        }

        //this overridden function extends the outofbounds on ParticleBigCloud.
        public override bool OutOfBounds(int width, int height)
        {
            // The margins are 500 units past the left and right edges and 1000 past the top and
            // bottom. For example, with width 800, X must be above 1300 or below -500.
            if (position.X - 500 > width || position.X + 500 < 0 || position.Y - 1000 > height || position.Y + 1000 < 0)
            {
                return true;
            } else
            {
                return false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // An origin at width / 2.3 puts the pivot left of centre. The scale is fixed at 2, and
            // sizeCounter is not used.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2.3f, texture.Height / 2), 2, SpriteEffects.None, 0);
        }
    }
}
