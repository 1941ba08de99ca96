/*
 * A scrolling background tile that moves down the screen at a fixed speed. When its top edge
 * reaches the top of the screen, it asks BackgroundManager for the next tile, exactly once. It
 * removes itself once it is fully below the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Backgrounds;
using Element.Bullets;

namespace Element.Particles
{
    class Terrain : Bullet
    {
        public static float speed = 1f;
        /// <summary>
        /// Set once the next tile has been requested. Shoot resets it, so a reused tile can request
        /// again.
        /// </summary>
        bool triggered;

        public Terrain(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Background\\Background");
            velocity = new Vector2(0, speed);
        }

        public override void Shoot(Vector2 origin)
        {
            // Does not call base.Shoot; only alive, position and triggered are reset.
            this.alive = true;
            this.position = origin;
            this.triggered = false;
        }

        public override Bullet Clone()
        {
            return new Terrain(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Position is the tile's bottom-left corner, as Draw's origin shows. So Y >= height
            // means the top edge has reached y = 0.
            if (position.Y >= texture.Height)
            {
                if (!triggered)
                {
                    BackgroundManager.GenerateTerrain();
                    triggered = true;
                }
            }
            // Dies when the top edge passes the bottom of the screen. OutOfBounds always returns
            // false, so this is the only way the tile is removed.
            if (position.Y >= TheGame.screenHeight + texture.Height)
            {
                this.alive = false;
            }
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(0, texture.Height), 1f, SpriteEffects.None, 0);
        }
    }
}
