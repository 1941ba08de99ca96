/*
 * Water shot fired by the player. Each shot leaves upward at 20 units per update plus a random
 * spread, then slows by a factor tied to the player's energy until it is slower than 0.9 and dies.
 * The constructor cycles the six water textures through a shared index, so consecutive instances
 * look different. Shoot reads the player's speedModifier to choose a narrow or a wide spread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Player;

namespace Element.Bullets
{
    class BulletWater : Bullet
    {
        static float speed = 20;
        float xrand, yrand;
        float randomness = 5;
        static int texturesLength = 6;
        static Texture2D[] textures = null;
        static int textureIndex = 0;

        float slowdown = .9f;

        public BulletWater(ContentManager theContent)
            : base(theContent)
        {
            // The static textureIndex moves on by one for each instance built and wraps with % 6,
            // so textures are handed out 0, 1, 2, 3, 4, 5, 0, and so on.
            textures = new Texture2D[texturesLength];
            for (int i = 1; i <= texturesLength; i++)
                textures[i - 1] = Content.Load<Texture2D>("Bullets\\Water" + i);
            texture = textures[textureIndex];
            textureIndex = (textureIndex + 1) % texturesLength;

            velocity = new Vector2(0, -speed);
            // Half the mean of width and height, used as a collision radius.
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
            currentHealth = 0;
        }

        public override void Shoot(Vector2 origin)
        {

            // More player energy makes slowdown closer to 1, so the shot decays more slowly and
            // travels farther.
            slowdown = .9f + (PlayerShip.GetInstance().currentEnergy / 2500);
            if (PlayerShip.GetInstance().speedModifier == .5f)
            {
                // When speedModifier is exactly .5, with randomness 5, x lies in [-2.5, 2.5) and y
                // in [-10, 5). Otherwise x lies in [-7.5, 7.5) and y in [-7.5, 2.5).
                xrand = (float)TheGame.random.NextDouble() * randomness - .5f * randomness;
                yrand = (float)TheGame.random.NextDouble() * 3 * randomness - 2 * randomness;
            }
            else
            {
                xrand = (float)TheGame.random.NextDouble() * 3 * randomness - 1.5f * randomness;
                yrand = (float)TheGame.random.NextDouble() * 2 * randomness - 1.5f * randomness;
            }
            // Subtracting speed gives the shot its upward (negative Y) base motion on top of the
            // jitter.
            velocity = new Vector2(xrand, yrand - speed);
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            base.Hit(that);
        }

        public override Bullet Clone()
        {
            return new BulletWater(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The decay is geometric. At slowdown .9 and a start near 20, 20 * .9^n drops below .9
            // after about 30 updates.
            velocity *= slowdown;
            base.Update(gameTime);
            if (velocity.Length() < .9)
                alive = false;
        }
    }
}
