/*
 * Moves a terrain sprite straight down at a shared speed, and the first time its Y reaches zero it
 * spawns a TerrainT particle just above itself through ParticleManager. Shoot clears the trigger
 * flag, so each shot spawns at most one particle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Particles;

namespace Element.Particles
{
    class TerrainT : Element.Bullets.Bullet
    {
        /// <summary>
        /// Static and shared by every instance; it is read only in Shoot, so a change affects only
        /// later shots.
        /// </summary>
        public static float speed = 1f;
        bool triggered;

        /// <summary>
        /// Uses the tutorial terrain sprite.
        /// </summary>
        public TerrainT(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Particles\\terrainTutorial");
        }

        /// <summary>
        /// Fires a bullet.
        /// </summary>
        /// <param name="origin">Center of the bullet.</param>
        public override void Shoot(Vector2 origin)
        {
            velocity = new Vector2(0, speed);
            color = Color.White;
            triggered = false;
            base.Shoot(origin);
        }

        /// <summary>
        /// Clones the bullet
        /// </summary>
        /// <returns>A new bullet.</returns>
        public override Element.Bullets.Bullet Clone()
        {
            return new TerrainT(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (position.Y >= 0 && !triggered)
            {
                triggered = true;
                // Spawns texture height minus 10 above the sprite, so a 64-pixel-tall texture
                // gives a point 54 pixels higher.
                Vector2 newPlace = new Vector2(position.X,position.Y-(texture.Height-10));
                ParticleManager.SpawnParticle(ParticleManager.BType.TerrainT, newPlace, 0);
            }

            if (position.Y >= TheGame.screenHeight)
            {
                alive = false;
            }
            
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            // Never out of bounds, so removal depends only on the screen-height check in Update.
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin is top-centre, so position marks the sprite's top edge, and the shake
            // offset moves only the drawn image.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, 0), 1f, SpriteEffects.None, 0f);
        }

    }
}
