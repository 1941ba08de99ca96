/*
 * Wind particle that swings around the player's X position. Each update it subtracts from its X
 * velocity the horizontal gap to the player divided by zigzag, which shrinks by 5% per update so
 * the pull grows stronger. It lives 30 updates. A static flag switches the initial sideways sign
 * on every shot across all instances, though with speed 0 that starting velocity is zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class ParticleWind : Bullet
    {
        float zigzag;
        float maxZigzag = 100;
        static bool direction = false;
        static float speed = 0;
        static int texturesLength = 2;
        static Texture2D[] textures = null;

        public ParticleWind(ContentManager theContent)
            : base(theContent)
        {
            zigzag = maxZigzag;
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Wind" + i);
            }
            // A random angle in [0, 6) radians. Next(0, 2) picks texture 0 or 1.
            drawRotation = (float)TheGame.random.NextDouble() * 6;
            velocity = new Vector2(0, -speed);
            texture = textures[TheGame.random.Next(0, 2)];
        }

        public override void Shoot(Vector2 origin)
        {
            currentHealth = 30;
            zigzag = maxZigzag;
            if (direction)
                velocity = new Vector2(1.5f * speed, -speed);
            else
                velocity = new Vector2(-1.5f * speed, -speed);
            direction = !direction;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleWind(Content);
        }

        public override void Update(GameTime gameTime)
        {
            currentHealth--;
            if (currentHealth <= 0)
                alive = false;
            // For example, a gap of 50 with zigzag at 100 subtracts 0.5. After 30 updates zigzag
            // is about 21.5, so the same gap would subtract about 2.3.
            velocity.X -= (position.X - PlayerShip.GetInstance().position.X) / zigzag;
            zigzag *= .95f;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at scale 1 around the texture centre, shifted by the screen shake.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), 1, SpriteEffects.None, 0);
        }
    }
}
