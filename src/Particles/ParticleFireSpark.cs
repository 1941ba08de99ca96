/*
 * Fixed fire spark (speed 0) that plays five shared spark textures and dies after the last. On a
 * fresh instance, ticker starts at 1, so the first frame change happens on the first update. After
 * that, frames change every three updates, so it expires on update 13. Shoot copies rotation into
 * drawRotation after the base call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;

namespace Element.Particles
{
    /// <summary>
    /// This is a special Bullet (and not enemy bullet)
    /// </summary>
    class ParticleFireSpark : Bullet
    {
        /// <summary>
        /// ticker is reset to this value after each frame change.
        /// </summary>
        static int maxTicker = 3;
        static float speed = 0;
        int ticker = 1;
        static int texturesLength = 5;
        static Texture2D[] textures = null;
        int textureIndex;

        public ParticleFireSpark(ContentManager theContent)
            : base(theContent)
        {
            // The first instance built loads the five textures into the static array shared by all
            // sparks.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                    textures[i - 1] = Content.Load<Texture2D>("Bullets\\Spark" + i);
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            base.Shoot(origin);
            // Set after base.Shoot, so rotation wins over anything base.Shoot writes to
            // drawRotation.
            drawRotation = rotation;
        }

        public override Bullet Clone()
        {
            return new ParticleFireSpark(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;
                if (textureIndex >= textures.Length)
                    alive = false;
                else
                    texture = textures[textureIndex];
            }
            base.Update(gameTime);
        }
    }
}
