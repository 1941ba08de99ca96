/*
 * Plays a portal animation: 15 frames at 3 updates each, then a loop over frames 9 to 14 that
 * repeats seven times, growing a little each loop. When the pulses run out, it spawns a basic
 * enemy heading down at its position and removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Player;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    class ParticlePGate : Bullet
    {
        /// <summary>
        /// tickerMax is the updates per frame and pulseMax the number of wraps before the enemy
        /// spawns; both are shared statics.
        /// </summary>
        static int tickerMax = 3;
        static int pulseMax = 7;
        static float speed = 0;
        const int texturesLength = 15;
        static Texture2D[] textures = null;
        private int textureIndex;
        int ticker = 1, pulse;
        public ParticlePGate(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\PGate" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            pulse = pulseMax;
            drawRotation = (float)(TheGame.random.NextDouble() * 6);
            color = Color.White;
            textureIndex = 0;
            texture = textures[0];
            base.Shoot(origin);
            // Set after base.Shoot, restarting the three-update frame timer for the new shot.
            ticker = tickerMax;
            // Reset because each pulse enlarges sizeCounter.
            sizeCounter = 1f;
        }

        public override Bullet Clone()
        {
            return new ParticlePGate(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                textureIndex++;

                if (textureIndex >= textures.Length)
                {
                    // Wrapping jumps back to index 9 rather than 0, so only the last six frames
                    // loop. Trace: 45 updates for the first pass, then six more 18-update loops.
                    // Pulse reaches 0 after about 153 updates, at size 2.05.
                    textureIndex = 9;
                    pulse--;
                    sizeCounter += 0.15f;
                }

                texture = textures[textureIndex];
                ticker = tickerMax;

                if (pulse <= 0)
                {
                    alive = false;
                    // The enemy appears at the portal's centre and is always sent DOWN.
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyBasic, position, DIRECTION.DOWN);
                }
            }
            base.Update(gameTime);
        }
    }
}
