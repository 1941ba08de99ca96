/*
 * Violet shockwave that stays in place while its draw scale grows on each update, expiring after
 * 240 updates. Draw overrides the base to apply this scale and tint, centred on the texture and
 * offset by the screen shake.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;

namespace Element.Particles
{
    class ParticleShockwaveZ : Bullet
    {
        static int maxTicker = 240;
        static float speed = 0;
        int ticker;
        float scale;
        float scalar;

        public ParticleShockwaveZ(ContentManager theContent)
            : base(theContent)
        {
            velocity = new Vector2(0, speed);
            texture = Content.Load<Texture2D>("Particles\\Shockwave");
        }

        public override void Shoot(Vector2 origin)
        {
            scale = 1;
            scalar = .25f;
            ticker = maxTicker;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleShockwaveZ(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The bonus halves each time (.125, .0625, ...) and adds at most .25 in total. So
            // scale grows by just over 1 per update: 2.125, 3.1875, ..., about 241.25 by the end.
            scalar *= .5f;
            scale += 1 + scalar;
            ticker--;
            if (ticker <= 0)
                alive = false;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, Color.Violet, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), scale, SpriteEffects.None, 0);
        }
    }
}
