/*
 * Makes a stationary trail segment that plays a 7-texture animation and then removes itself. Its
 * frame changes are driven by a tick counter. It deals damage on its first Hit only and spawns a
 * psychic particle there. Textures are loaded once into a static array shared by all instances.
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
using Element.Particles;

namespace Element.Bullets
{
    class PsychicDashTrail : Bullet
    {
        static int maxTicker = 3;
        private bool damaging;
        const int texturesLength = 7;
        private static float speed = 0;
        private static Texture2D[] textures = null;
        private int textureIndex;
        int ticker = 1;
        public PsychicDashTrail(ContentManager theContent)
            : base(theContent)
        {
            // The textures are loaded only by the first instance, and every later instance reuses
            // the static array.
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Bullets\\PsyDash" + i);
                }
            }
            velocity = new Vector2(0, speed);
            texture = textures[0];
            hitbox = (texture.Height + texture.Width) / 3f;
        }

        public override void Shoot(Vector2 origin)
        {
            damaging = true;
            currentHealth = 99999;
            damage = 2;
            textureIndex = 0;
            base.Shoot(origin);
            // Copies rotation into drawRotation after base.Shoot has run, so the sprite is drawn
            // with that angle.
            drawRotation = rotation;
        }

        public override Bullet Clone()
        {
            return new PsychicDashTrail(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Each texture shows for maxTicker (3) updates. ticker is not reset in Shoot, so the
            // first change of a reused instance can come early. After index 6, the next advance
            // reaches 7 and ends the trail, about 21 updates in all.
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
                }
            }
            base.Update(gameTime);
        }

        public override void Hit(Collidable that)
        {
            // damaging is cleared after the first Hit, so later contacts during the same shot do
            // nothing until Shoot sets it again.
            if (damaging)
            {
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePsychic, position, 0, 1);
                base.Hit(that);
                damaging = false;
            }
        }
    }
}
