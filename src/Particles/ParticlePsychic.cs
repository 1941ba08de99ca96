/*
 * A ten-frame psychic effect that plays at half rate and stays on the player while the player is
 * visible. The frames are loaded once into a static array. Its Draw override draws the sprite
 * centred, unrotated and at scale 1, offset by the screen shake.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class ParticlePsychic : Bullet
    {
        private static float speed = 0f;

        private static int texturesLength = 10;
        private static Texture2D[] textures = null;
        private int textureIndex;



        public ParticlePsychic(ContentManager theContent)
            : base(theContent)
        {
            // Only the first instance loads the frames. Clones share them.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = this.Content.Load<Texture2D>("Particles\\Psychic" + i.ToString());
                }
            }

            velocity = new Vector2(0, -speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            textureIndex = 0;
            this.texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticlePsychic(Content);
        }

        public override void Update(GameTime gameTime)
        {
            textureIndex++;
            // textureIndex counts updates, and dividing by 2 shows each frame for two updates.
            // Index 5 shows frame 2. Index 20 is reached on the twentieth update and ends the
            // effect.
            if (textureIndex >= texturesLength * 2)
            {
                alive = false;
            }
            else
            {
                texture = textures[textureIndex / 2];
            }

            // While the player is invisible, the effect stays where it last was.
            if (!PlayerShip.GetInstance().invisible)
            {
                position = PlayerShip.GetInstance().position;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Ignores drawRotation and sizeCounter, so the effect never spins or scales.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                texture,
                this.position + TheGame.shakeVector,
                null,
                color,
                0,
                new Vector2(texture.Width / 2, texture.Height / 2),
                1f,
                SpriteEffects.None,
                0.0f);
        }
    }
}
