/*
 * Splatter particle that plays ten frames once, four updates each, at a random angle, then dies
 * after 40 updates. Draw tints it red and offsets it by the game's screen shake.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleZDeath2 : Bullet
    {
        static float speed = 0f;
        static int texturesLength = 10;
        static Texture2D[] textures = null;

        int ticker;
        int textureIndex;

        int tickermax = 4;

        public ParticleZDeath2(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i-1] = Content.Load<Texture2D>("Particles\\ZSplatter" + i);
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            ticker = tickermax;
            // Random rotation in [0, 6) radians, just under a full turn.
            drawRotation = (float)(TheGame.random.NextDouble() * 6);

            color = Color.White;
            textureIndex = 0;
            texture = textures[textureIndex];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleZDeath2(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            // The index reaches 10 on the 40th update, which kills the particle.
            if (ticker <= 0)
            {
                textureIndex=textureIndex + 1;
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                }
                ticker = tickermax;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture's bottom-left corner, so rotation pivots about that corner
            // at position, and the scale is fixed at 1 whatever sizeCounter holds.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, Color.Red, drawRotation, new Vector2(0, texture.Height), 1f, SpriteEffects.None, 0f);
        }
    }
}
