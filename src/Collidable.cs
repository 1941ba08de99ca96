/*
 * Shared base for everything that moves, draws and collides. It holds position, velocity, health,
 * hitbox radius and tint, moves by velocity on each Update, draws the texture centred on position,
 * and tests overlap as two circles. It also owns one static sound table, which the first
 * constructed instance fills from its ContentManager; after that any code can call PlaySound by
 * index. The bounds checks use half the texture size, so texture must be set before they or Draw
 * run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Player;

namespace Element
{
    class Collidable
    {
        public const int DIRECTION_SIZE = 4;
        internal bool alive;
        internal Vector2 position;
        internal Vector2 velocity;
        internal float hitbox;
        public float rotation;
        internal float drawRotation;
        public bool invisible, boss, imaShield;
        internal int maxHealth, currentHealth;
        public Color color = Color.White;
        protected ContentManager Content;
        public Texture2D texture;
        /// <summary>
        /// Indexed [sound, instance]: 50 sound rows with two instances each, but the constructor
        /// fills only rows 0 through 28, so the higher rows stay null. The table is static, so
        /// every Collidable and PlaySound share it.
        /// </summary>
        protected static SoundEffectInstance[,] sounds = null;
        protected static int numSounds = 50;
        protected static int numSoundInstances = 2;
        protected int particleMaxCooldown = 2;
        protected int particleCooldown = 2;
        internal float speedModifier = 1, speedDebuff = 1;
        internal Vector2 forcedVelocity = Vector2.Zero;
        protected float sizeCounter = 1;
        public const float Tau = 6.28318f;
        /// <summary>
        /// The table is built once: because of the null check, only the first instance's
        /// ContentManager loads the sounds, and later constructions just keep their own Content.
        /// </summary>
        public Collidable(ContentManager theContent)
        {
            Content = theContent;
            if (sounds == null)
            {
                sounds = new SoundEffectInstance[numSounds, numSoundInstances];
                for (int i = 0; i < numSoundInstances; i++)
                {
                    sounds[0, i] = Content.Load<SoundEffect>("Sounds\\" + "Laser").CreateInstance();
                    sounds[1, i] = Content.Load<SoundEffect>("Sounds\\" + "Missile").CreateInstance();
                    sounds[2, i] = Content.Load<SoundEffect>("Sounds\\" + "Pod").CreateInstance();
                    sounds[3, i] = Content.Load<SoundEffect>("Sounds\\" + "ChargeYamato").CreateInstance();
                    sounds[4, i] = Content.Load<SoundEffect>("Sounds\\" + "Yamato").CreateInstance();
                    sounds[5, i] = Content.Load<SoundEffect>("Sounds\\" + "BossSpellCardChange").CreateInstance();
                    sounds[6, i] = Content.Load<SoundEffect>("Sounds\\" + "Death").CreateInstance();
                    sounds[7, i] = Content.Load<SoundEffect>("Sounds\\" + "BossDead").CreateInstance();
                    sounds[8, i] = Content.Load<SoundEffect>("Sounds\\" + "Spew").CreateInstance();
                    sounds[9, i] = Content.Load<SoundEffect>("Sounds\\" + "ChangeDirection").CreateInstance();
                    sounds[10, i] = Content.Load<SoundEffect>("Sounds\\" + "Swarm").CreateInstance();
                    sounds[11, i] = Content.Load<SoundEffect>("Sounds\\" + "HomingLaser").CreateInstance();
                    sounds[12, i] = Content.Load<SoundEffect>("Sounds\\" + "WarpIn").CreateInstance();
                    sounds[13, i] = Content.Load<SoundEffect>("Sounds\\" + "Storm").CreateInstance();
                    sounds[14, i] = Content.Load<SoundEffect>("Sounds\\" + "ArchonWarp").CreateInstance();
                    sounds[15, i] = Content.Load<SoundEffect>("Sounds\\" + "PlayerShot").CreateInstance();
                    sounds[16, i] = Content.Load<SoundEffect>("Sounds\\" + "EnemyHit").CreateInstance();
                    sounds[17, i] = Content.Load<SoundEffect>("Sounds\\" + "EnemyHit2").CreateInstance();
                    sounds[18, i] = Content.Load<SoundEffect>("Sounds\\" + "PMissile").CreateInstance();
                    sounds[19, i] = Content.Load<SoundEffect>("Sounds\\" + "ZDeath").CreateInstance();
                    sounds[20, i] = Content.Load<SoundEffect>("Sounds\\" + "Egg").CreateInstance();
                    sounds[21, i] = Content.Load<SoundEffect>("Sounds\\" + "BCChange").CreateInstance();
                    sounds[22, i] = Content.Load<SoundEffect>("Sounds\\" + "SGChange").CreateInstance();
                    sounds[23, i] = Content.Load<SoundEffect>("Sounds\\" + "CarrierChange").CreateInstance();
                    sounds[24, i] = Content.Load<SoundEffect>("Sounds\\" + "DropItems").CreateInstance();
                    sounds[25, i] = Content.Load<SoundEffect>("Sounds\\" + "Get").CreateInstance();
                    sounds[26, i] = Content.Load<SoundEffect>("Sounds\\" + "Burrow").CreateInstance();
                    sounds[27, i] = Content.Load<SoundEffect>("Sounds\\" + "HydraShot").CreateInstance();
                    sounds[28, i] = Content.Load<SoundEffect>("Sounds\\" + "Cannon").CreateInstance();
                }
            }
        }
        /// <summary>
        /// Starts the first idle instance of the sound at the current effects volume, then stops
        /// the other instance if it is playing. The newest play therefore cuts off the older one,
        /// and the next call finds a free instance. Trace: with both idle, instance 0 plays; the
        /// next call finds 0 busy, plays 1 and stops 0. If both are playing, nothing starts. The
        /// table must already be loaded, and index must be a filled row.
        /// </summary>
        public static void PlaySound(int index)
        {
            for (int i = 0; i < numSoundInstances; i++)
            {
                if (sounds[index, i].State != SoundState.Playing)
                {
                    sounds[index, i].Volume = TheGame.sfxVol;
                    sounds[index, i].Play();
                    if (sounds[index, (i + 1) % numSoundInstances].State == SoundState.Playing)
                    {   //pre-choosing the next one
                        sounds[index, (i + 1) % numSoundInstances].Stop();
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Returns four flags for the edges the sprite overlaps, in the order left, right, top,
        /// bottom, which is also the order of the first four DIRECTION values.
        /// </summary>
        public virtual bool[] LeavingBounds(int width, int height)
        {
            return new bool[] { (position.X - (texture.Width / 2) < 0), (position.X + (texture.Width / 2) > width),
                (position.Y - (texture.Height / 2) < 0), (position.Y + (texture.Height / 2) > height) };
        }
        /// <summary>
        /// True only when the whole sprite is past an edge, whereas LeavingBounds reports an edge
        /// as soon as half the texture crosses it.
        /// </summary>
        public virtual bool OutOfBounds(int width, int height)
        {
            return (position.X - (texture.Width / 2) > width || position.X + (texture.Width / 2) < 0 || position.Y - (texture.Height / 2) > height || position.Y + (texture.Height / 2) < 0);
        }
        /// <summary>
        /// Circle test: a hit when the centres are closer than the sum of the two hitbox radii, so
        /// radii 10 and 6 collide below a distance of 16. A dead caller or an invisible target
        /// never collides; the target's own alive flag is not checked.
        /// </summary>
        public virtual bool CollidingDesuKa(Collidable that)
        {
            if (!alive)
                return false;
            return (!that.invisible && Vector2.Distance(position, that.position) < hitbox + that.hitbox);
        }
        public enum DIRECTION { LEFT, RIGHT, UP, DOWN, ZERO, NULL };
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so position marks the sprite's middle. sizeCounter
            // scales the sprite, and the global shake vector moves only where it is drawn, not
            // position.
            spriteBatch.Draw(texture, position + TheGame.shakeVector, null, color, drawRotation, new Vector2(texture.Width / 2, texture.Height / 2), sizeCounter, SpriteEffects.None, 0);
        }

        public virtual void Update(GameTime gametime)
        {
            // forcedVelocity is added after the scaling, so the modifiers do not slow it: velocity
            // (0, 2) with speedDebuff 0.5 and forcedVelocity (1, 0) moves by (1, 1).
            position += velocity * speedModifier * speedDebuff 
                + forcedVelocity;
        }
    }
}
