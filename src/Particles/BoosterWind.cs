/*
 * Booster flame puffs that play five fire frames, one per update, and then vanish. The frames are
 * loaded once into a static array that all instances share. Shoot randomizes orientation and
 * jitters the initial downward velocity. Update darkens the tint, damps the vertical speed, and
 * replaces horizontal speed with half the player's, so the flame follows the ship sideways.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Element.Player;
using Element.Bullets;

namespace Element.Particles
{
    class BoosterWind : Bullet
    {
        private static int maxTicker = 1;
        private int ticker = 1;
        private float randomness = 3f;
        float slowdown = 0.9f;
        private static float speed = 3f;
        private float xrand;
        private float yrand;
        private static int texturesLength = 5;
        private static Texture2D[] textures = null;
        private int textureIndex;

        public BoosterWind(ContentManager theContent)
            : base(theContent)
        {
            // Only the first instance loads the five frames. Clones reuse them.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = this.Content.Load<Texture2D>("Particles\\Fire" + i.ToString());
                }
            }

            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            this.drawRotation = (float)TheGame.random.NextDouble() * 6;
            this.color = Color.White;
            textureIndex = 0;
            this.texture = textures[0];
            // Jitter lies in [-3, 3), so the starting Y speed is between 0 and 6 and always points
            // downward or is zero.
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            velocity = new Vector2(xrand, yrand + speed);
            base.Shoot(origin);

        }

        public override Bullet Clone()
        {
            return new BoosterWind(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Because maxTicker is 1, ticker drops to 0 and resets to 1 on every update, so it
            // needs no reset in Shoot.
            ticker--;
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;
                // Frames 1–4 are shown on updates 1–4, and the fifth update kills the particle.
                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    // Over four steps red and blue fall from 255 to 135 while green stays at 255.
                    color.R -= 30;
                    color.B -= 30;
                    texture = textures[textureIndex];
                }
            }

            // Only the Y damping has any effect, because the next line overwrites X.
            velocity *= slowdown;

            velocity.X = PlayerShip.GetInstance().velocity.X / 2;
            base.Update(gameTime);
        }
    }
}
