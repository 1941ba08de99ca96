/*
 * Fixed beam effect that starts a screen shake when fired and expires after 120 updates. Draw
 * pivots the sprite at its horizontal centre, 10 pixels down from its top, so drawRotation swings
 * the beam around a point near its top edge.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleYamatoBeam : Bullet
    {
        static int maxTicker = 120;
        static float speed = 0;
        int ticker;

        public ParticleYamatoBeam(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Particles\\YamatoBeam");
        }

        public override void Shoot(Vector2 origin)
        {
            ticker = maxTicker;
            base.Shoot(origin);
            // Called after base.Shoot.
            TheGame.ShakeItUp(20, 120);
        }

        public override Bullet Clone()
        {
            return new ParticleYamatoBeam(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
                alive = false;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, 10), 1, SpriteEffects.None, 0);
        }
    }
}
