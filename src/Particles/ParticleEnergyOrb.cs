/*
 * A one-shot animation built on Bullet. Ten textures, EnergyOrb1 to EnergyOrb10, are loaded once
 * into a static array shared by all instances. Shoot rewinds to the first, and each Update shows
 * the next until the sequence runs out.
 */
using Element.Bullets;
using Element.Player;
using Element.EnemyBullets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Particles
{
    class ParticleEnergyOrb : Bullet
    {
        /// <summary>
        /// Zero, so the constructor gives the orb no velocity.
        /// </summary>
        protected static float speed = 0f;
        protected int textureIndex;
        protected static int texturesLength = 10;
        protected static Texture2D[] textures = null;

        public ParticleEnergyOrb(Microsoft.Xna.Framework.Content.ContentManager theContent)
            : base(theContent)
        {

            if (ParticleEnergyOrb.textures == null)
            {
                ParticleEnergyOrb.textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    ParticleEnergyOrb.textures[i - 1] = Content.Load<Texture2D>("Particles\\EnergyOrb"+i);
                }
            }
            velocity =new Vector2(0, -speed);
            texture = ParticleEnergyOrb.textures[0];
        }

        public override void Shoot(Microsoft.Xna.Framework.Vector2 origin)
        {
            textureIndex = 0;
            texture = ParticleEnergyOrb.textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleEnergyOrb(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Frame 0 shows at Shoot and Updates 1 to 9 show frames 1 to 9. The tenth Update marks
            // the orb dead instead of indexing past the array.
            textureIndex++;
            if (textureIndex >= texturesLength)
            {
                alive = false;
            }
            else
            {
                texture = textures[textureIndex];
            }
            base.Update(gameTime);
        }
    }
}
