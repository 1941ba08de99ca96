/*
 * Emits a fog puff that flies off in a random direction and slows 10% per update. It steps through
 * five fire textures, one per update, while its yellow-green tint lightens, and removes itself
 * after the last texture.
 */
using System;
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
    class ParticleGreenFog : Bullet
    {
        static int maxTicker = 1;
        static float speed = 0;
        const int texturesLength = 5;
        static Texture2D[] textures = null;
        private int textureIndex;
        int ticker = 1;
        /// <summary>
        /// randomness sets the launch range: each velocity component is in [-3, 3). slowdown is the
        /// per-update damping factor.
        /// </summary>
        private float xrand, yrand, randomness = 3, slowdown = 0.9f;
        public ParticleGreenFog(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Particles\\Fire" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            color = Color.YellowGreen;
            textureIndex = 0;
            texture = textures[0];
            xrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            yrand = (float)TheGame.random.NextDouble() * 2 * randomness - randomness;
            velocity = new Vector2(xrand, yrand + speed);
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleGreenFog(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // maxTicker is 1, so the texture advances on every update and the puff lasts five
            // updates.
            ticker--;
            if (ticker == 0)
            {
                ticker = maxTicker;
                textureIndex++;

                if (textureIndex >= textures.Length)
                {
                    alive = false;
                }
                else
                {
                    texture = textures[textureIndex];
                    // Starting from YellowGreen (154, 205, 50), after the four steps R is 255, G
                    // is 255 and B is 90. R and G are clamped at 255; B is not clamped but stays
                    // well under 255 here.
                    color.R = (byte)Math.Min(255, color.R + 30);
                    color.G = (byte)Math.Min(255, color.G + 30);
                    color.B += 10;
                }
            }
            // Damping compounds per update: a speed of 3 falls to about 1.77 after five updates.
            velocity *= slowdown;
            base.Update(gameTime);
        }
    }
}
