/*
 * Warp gate that precedes an Archon. It plays fifteen shared gate textures at one frame per five
 * updates, then loops indices 9 to 14 while pulse counts down from 5, adding .15 to sizeCounter on
 * each wrap. On the fifth wrap, after 39 frame changes (195 updates), it dies and spawns a
 * PnemyArchon facing down at its position. Shoot randomises rotation and resets colour, frame,
 * pulse, ticker and sizeCounter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.Enemies;

namespace Element.Particles
{
    class ParticlePArchonWarp : Bullet
    {
        static int tickerMax = 5;
        static int pulseMax = 5;
        static float speed = 0;
        static int texturesLength = 15;
        static Texture2D[] textures = null;
        int ticker;
        int pulse;
        int textureIndex;

        public ParticlePArchonWarp(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\PGate" + i);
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
            // ticker and sizeCounter are set after base.Shoot, so these values override anything
            // it assigns.
            ticker = tickerMax;
            sizeCounter = 3;
        }

        public override Bullet Clone()
        {
            return new ParticlePArchonWarp(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                // Wraps come at frame changes 15, 21, 27, 33 and 39, each loop covering six
                // frames. sizeCounter ends at 3 + 5 * .15 = 3.75.
                textureIndex++;
                if (textureIndex >= textures.Length)
                {
                    // Goes back to index 9, so the last six frames repeat as a pulse.
                    textureIndex = 9;
                    pulse--;
                    sizeCounter += .15f;
                }
                texture = textures[textureIndex];
                ticker = tickerMax;

                // Checked after the frame is set, so the Archon spawns on the same update as the
                // last wrap.
                if (pulse <= 0)
                {
                    alive = false;
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyArchon, position, DIRECTION.DOWN);
                }
            }
            base.Update(gameTime);
        }
    }
}
