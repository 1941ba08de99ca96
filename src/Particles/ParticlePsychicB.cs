/*
 * A particle that moves with the player ship by copying its velocity and speed modifiers each
 * update. Its texture and hitbox switch among three sizes according to the ship's current energy.
 * currentHealth is used as a five-update countdown rather than as hit points. The textures are
 * loaded once into a static array shared by every instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Player;

namespace Element.Particles
{
    class ParticlePsychicB : Bullet
    {
        private static float speed = 0f;
        private static int texturesLength = 3;
        private static Texture2D[] textures = null;

        public ParticlePsychicB(ContentManager theContent) : base(theContent)
        {
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>(@"Particles/PsychicB" + i);
                }
            }
            // With zero speed the starting velocity is zero, and Update replaces it every frame
            // anyway.
            velocity = new Vector2(0, -speed);
            texture = textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            // The countdown starts at 5, so the particle is marked dead on its 5th update.
            currentHealth = 5;
            texture = textures[0];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticlePsychicB(Content);
        }

        public override void Update(GameTime gameTime)
        {
            currentHealth--;
            if (currentHealth == 0)
            {
                alive = false;
            }

            // The texture, hitbox and motion are still refreshed in the update that clears alive.
            SetPower();
            // The ship's velocity, speedModifier and speedDebuff are copied before base.Update, so
            // the particle moves using the same inputs as the ship.
            velocity = PlayerShip.GetInstance().velocity;
            speedModifier = PlayerShip.GetInstance().speedModifier;
            speedDebuff = PlayerShip.GetInstance().speedDebuff;
            base.Update(gameTime);
        }

        private void SetPower()
        {
            var energy = PlayerShip.GetInstance().currentEnergy;
            // Below 33 energy the particle uses frame 0, from 33 to under 66 frame 1, and from 66
            // up frame 2. For example, energy 50 selects textures[1].
            if (energy < 33f)
            {
                texture = textures[0];
                // The hitbox is recomputed from the chosen texture as one third of the average of
                // its width and height.
                hitbox = (texture.Height + texture.Width) / 6f;
            }
            else if (energy < 66f)
            {
                texture = textures[1];
                hitbox = (texture.Height + texture.Width) / 6f;
            }
            else
            {
                texture = textures[2];
                hitbox = (texture.Height + texture.Width) / 6f;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin sits at the horizontal centre and at 95% of the height, so the sprite
            // rises up from the position. Rotation is 0 and scale is 1, so drawRotation and
            // sizeCounter are not used.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, 0, new Vector2(texture.Width / 2, texture.Height * 0.95f), 1, SpriteEffects.None, 0);
        }
    }
}
