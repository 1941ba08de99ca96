/*
 * A short-lived laser shot that copies the player ship's velocity and speed settings on every
 * update, so it moves with the ship. It also swaps among three textures according to the player's
 * current energy. Shoot sets a one-update pulse and picks the power level, and Update then ends
 * the shot on its second call. Every instance shares one static texture array, which the first
 * constructor call fills.
 */
#region using
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Enemies;
using Element.Bullets;
using Element.EnemyBullets;
#endregion

namespace Element.Bullets
{
    /// <summary>
    /// A laser
    /// </summary>
    class BulletPsychic : Bullet
    {
        private static float speed = 0f;

        /// <summary>
        /// Must match the number of textures SetPower indexes, which are 0, 1 and 2.
        /// </summary>
        private static int laserTexturesLength = 3;
        /// <summary>
        /// Shared by every instance and by every Clone, so the textures load only once, from
        /// "Bullets\\Psychic1" to "Bullets\\Psychic3".
        /// </summary>
        private static Texture2D[] laserTextures = null;

        /// <summary>
        /// Countdown that Shoot sets to 1; Update ends the shot when it reads 0.
        /// </summary>
        int pulse;

        /// <summary>
        /// Constructor, JIT Loads textures
        /// </summary>
        /// <param name="theContent"></param>
        public BulletPsychic(ContentManager theContent) :base(theContent)
        {
            //JIT texture loading
            if (laserTextures == null)
            {
                laserTextures = new Texture2D[laserTexturesLength];
                for (int i = 1; i <= laserTexturesLength; i++)
                {
                    laserTextures[i - 1] = Content.Load<Texture2D>
                        ("Bullets\\Psychic" + i);
                }
            }
            
            // speed is 0, so the shot starts still; Update then overwrites the velocity with the
            // ship's velocity.
            velocity = new Vector2(0, -speed);

            texture = laserTextures[0];

            // The hitbox grows with texture size: a 30 by 60 texture gives (60 + 30) / 6 = 15.
            hitbox = (float)(texture.Height + texture.Width) / 6;

            this.damage = 1;
            currentHealth = 100;
        }

        /// <summary>
        /// Sets the laser's power from the player's current energy
        /// </summary>
        void SetPower()
        {
            float energy = Player.PlayerShip.GetInstance().currentEnergy;
            // Energy 20 picks the first texture, 33 or 50 picks the second, and 66 or more picks
            // the third. The hitbox is recomputed after each swap so it tracks whichever texture
            // is current.
            if (energy < 33)
            {
                texture = laserTextures[0];
                hitbox = (float)(texture.Height + texture.Width) / 6;
            }
            else if (energy < 66)
            {
                texture = laserTextures[1];
                hitbox = (float)(texture.Height + texture.Width) / 6;
            }
            else
            {
                texture = laserTextures[2];
                hitbox = (float)(texture.Height + texture.Width) / 6;
            }
        }

        /// <summary>
        /// Shoots laser and sets the power
        /// </summary>
        /// <param name="origin"></param>
        public override void Shoot(Vector2 origin)
        {
            currentHealth = 100;
            // With pulse at 1, the first Update only decrements it to 0. The second Update sees 0
            // and sets alive to false, so the shot lasts two updates unless base code ends it
            // sooner.
            pulse = 1;

            // Power is chosen before base.Shoot, so the texture and hitbox are already in place
            // when the shot starts.
            SetPower();
            base.Shoot(origin);

            // This is an exact float comparison: the two sparkles spawn only when the ship's
            // modifier is exactly 0.5.
            if ((Player.PlayerShip.GetInstance().speedModifier == 0.5f))
            {
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.ParticlePsySparkle, position, 0, 1);
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.ParticlePsySparkle, position, 0, 1);
            }
        }

        /// <summary>
        /// Handles a hit
        /// </summary>
        /// <param name="that"></param>
        public override void Hit(Collidable that)
        {
            base.Hit(that);
        }

        /// <summary>
        /// Cloning
        /// </summary>
        /// <returns></returns>
        public override Bullet Clone()
        {
            return new BulletPsychic(Content);
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Taking the ship's motion every update makes the laser travel with the ship rather
            // than on its own path.
            velocity = Player.PlayerShip.GetInstance().velocity;
            speedModifier = Player.PlayerShip.GetInstance().speedModifier;
            speedDebuff = Player.PlayerShip.GetInstance().speedDebuff;
            
            if (pulse == 0)
            {
                alive = false;
            }
            // On the final call the decrement still runs after alive is cleared, and SetPower and
            // base.Update also still run.
            pulse--;
            SetPower();
            base.Update(gameTime);
        }
    }
}
