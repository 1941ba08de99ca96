/*
 * Drives a three-phase boss that steps through a fixed list of states, each either a move to a
 * fixed screen point or a timed attack. SetState loads the cooldown, shot budget and velocity for
 * a state. Shoot fires the current state's attack and spends one of numShots on every call. Update
 * checks the current state's exit condition (arrival, numShots used up, or the open/close frame
 * index out of range) and calls NextState, which steps cyclically through currentPattern. When
 * health reaches zero, Update swaps to the next pattern at full health, and after the third
 * pattern it spawns the death particle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Element.Bullets;
using Element.Player;
using Element.EnemyBullets;
using Element.Enemies;
using Element.Particles;

namespace Element.Enemies
{
    /// <summary>
    /// Difficulty is read from TheGame.difficulty at each shot, so a change mid-fight takes effect
    /// on the next volley.
    /// </summary>
    class EnemyBattleCruiser : Enemy
    {

        // stuff for variations in state, position, and formation
        enum State { Front, Back, Left, Right, Lasers, Missiles, Open, Yamato, Close, Unload };
        State state;
        /// <summary>
        /// The three arrays are the phases: Update moves from initialPattern to cautionPattern to
        /// berserkPattern as health runs out, and each phase loops until then. Attack states hold
        /// velocity at zero, so they fire from wherever the preceding state stopped.
        /// </summary>
        State[] initialPattern = { State.Front, State.Lasers, State.Right, State.Missiles, State.Front, State.Lasers, State.Left, State.Missiles };
        State[] cautionPattern = { State.Back, State.Open, State.Yamato, State.Close, State.Right, State.Lasers, State.Back, State.Lasers, State.Left, State.Lasers };
        State[] berserkPattern = { State.Back, State.Unload, State.Open, State.Yamato, State.Close, State.Unload, State.Front,State.Open, State.Yamato, State.Close, State.Missiles };
        /// <summary>
        /// Index into currentPattern; NextState wraps it with a modulo, and every phase change and
        /// Spawn reset it to 0.
        /// </summary>
        int patternIndex = 0;
        /// <summary>
        /// Update tells phases apart by comparing this with the three arrays by reference, so it
        /// must always point at one of them.
        /// </summary>
        State[] currentPattern;

        // laser variables
        int numShots = 0;
        /// <summary>
        /// numShots is the shot budget of the current attack state: SetState loads it, Shoot
        /// decrements it on every call, and Update leaves Lasers, Missiles, Yamato and Unload once
        /// it reaches zero. laserOffset.Y stays 40 while X is re-randomised before each aimed shot.
        /// </summary>
        Vector2 laserOffset = new Vector2(0, 40);

        // missile variables
        int burstCounter = 0;
        /// <summary>
        /// Angular step between missile pairs. Spawn sets it to PI/4, or to 0 on Easy, where every
        /// missile leaves at the same angle.
        /// </summary>
        float podAngle = 0;
        const float PI = MathHelper.Pi;
        /// <summary>
        /// Each offset launches two mirrored pairs: ±1 and ±4 times podAngle from the first, ±2 and
        /// ±5 from the second, ±3 and ±6 from the third.
        /// </summary>
        Vector2 MissileOffset1 = new Vector2(0, 20);
        Vector2 MissileOffset2 = new Vector2(0, 30);
        Vector2 MissileOffset3 = new Vector2(0, 40);

        // yamato variables
        Vector2 shootOffset1 = new Vector2(-50, 0);
        /// <summary>
        /// Left and right fan emitters, 50 px either side of the centre, used by Unload and by the
        /// side-move fans.
        /// </summary>
        Vector2 shootOffset2 = new Vector2(50, 0);
        
        // movement variables
        Vector2 destination;
        /// <summary>
        /// Fixed waypoints computed from screen size when the object is built. Back and front lie
        /// on the centre line at 20% and 40% of the height. Left and right lie at a quarter and
        /// three quarters of the width, at 30% of the height.
        /// </summary>
        Vector2 backPosition = new Vector2(TheGame.screenWidth * 0.5f, TheGame.screenHeight * 0.2f);
        Vector2 frontPosition = new Vector2(TheGame.screenWidth * 0.5f, TheGame.screenHeight * 0.4f);
        Vector2 leftPosition = new Vector2(TheGame.screenWidth * 0.25f, TheGame.screenHeight * 0.3f);
        Vector2 rightPosition = new Vector2(TheGame.screenWidth * 0.75f, TheGame.screenHeight * 0.3f);

        // graphic variables
        static int texturesLength = 6;
        /// <summary>
        /// Shared by all instances and loaded only by the first constructor that finds it null.
        /// </summary>
        static Texture2D[] textures = null;
        /// <summary>
        /// Frame shown during Open and Close. It starts at 0 and Spawn does not reset it.
        /// </summary>
        int textureIndex;

        // health bar variables
        int barWidth = 0;
        int barHeight = 5;
        int borderThickness = 1;
        /// <summary>
        /// Draw uses these rectangles as source rectangles at scale 1, so their Width and Height
        /// set the drawn size. Only healthBar.Width changes after construction.
        /// </summary>
        Rectangle healthBar;
        Rectangle backBar;
        Rectangle barBorder;
        Vector2 barOrigin;
        Texture2D hbTexture;
        Texture2D bbTexture;
        Texture2D bBorderTexture;

        /// <summary>
        /// The textures must be loaded before texture is read, because the hitbox and barWidth both
        /// come from textures[0]'s size.
        /// </summary>
        public EnemyBattleCruiser(ContentManager theContent) : base(theContent)
        {
            boss = true;

            // pattern
            currentPattern = initialPattern;
            // Spawn repeats this and also resets patternIndex and health.
            SetState(currentPattern[0]);

            // setting textures, position, velocity, and dimensions
            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                // Files numbered 1 to 6 fill slots 0 to 5.
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Enemies\\BattleCruiser" + i);
                }
            }

            velocity = new Vector2(0, moveSpeed);
            texture = textures[0];
            moveSpeed = 2;
            // A third of the mean of width and height.
            hitbox = (texture.Width + texture.Height) / 6f;
            // Each of the three phases starts from this value, so the fight takes three full bars
            // of damage.
            maxHealth = 200;

            // health bar necessities
            barWidth = texture.Width;
            hbTexture = Content.Load<Texture2D>("Misc\\Red");
            bbTexture = Content.Load<Texture2D>("Misc\\Black");
            bBorderTexture = Content.Load<Texture2D>("Misc\\Gray");
            backBar = new Rectangle(TheGame.screenWidth/2, TheGame.screenHeight, barWidth, barHeight);
            // The border is 2 * borderThickness larger each way. Together with the origin offset
            // in Draw, it sticks out borderThickness px on every side of the bar, for example 7 px
            // tall around the 5 px bar.
            barBorder = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth + (2 * borderThickness), barHeight + (borderThickness * 2));
            healthBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth, barHeight);
            // Overwritten every Update to follow the ship.
            barOrigin = new Vector2(TheGame.screenWidth/2, TheGame.screenHeight);
        }

        /// <summary>
        /// Restarts the fight from the first phase at full health, so a reused instance does not
        /// keep a later phase.
        /// </summary>
        override public void Spawn(Vector2 origin, DIRECTION dir)
        {
            podAngle = PI / 4;
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                podAngle = 0;
            }
            currentPattern = initialPattern;
            patternIndex = 0;
            SetState(currentPattern[0]);
            currentHealth = maxHealth;

            base.Spawn(origin, dir);
        }

        /// <summary>
        /// Movement cases aim velocity at their waypoint with length moveSpeed. Attack cases stop the
        /// ship. Every case reloads the cooldown, and timed cases also reload numShots. state is
        /// assigned only after the case has run.
        /// </summary>
        private void SetState(State theState)
        {
            switch (theState)
            {
                case State.Front:
                    destination = frontPosition;
                    shootingCooldownMax = 5;
                    shootingCooldown = shootingCooldownMax;
                    // The direction is normalised and scaled by moveSpeed. For example, a gap of
                    // (0, 120) becomes (0, 1) and then (0, 2).
                    velocity = frontPosition - position;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    break;
                case State.Back:
                    destination = backPosition;
                    shootingCooldownMax = 5;
                    shootingCooldown = shootingCooldownMax;
                    velocity = backPosition - position;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    break;
                case State.Left:
                    destination = leftPosition;
                    shootingCooldownMax = 10;
                    shootingCooldown = shootingCooldownMax;
                    velocity = leftPosition - position;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    break;
                case State.Right:
                    destination = rightPosition;
                    shootingCooldownMax = 10;
                    shootingCooldown = shootingCooldownMax;
                    velocity = rightPosition - position;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    break;
                case State.Lasers:
                    shootingCooldownMax = 5;
                    // Update leaves Lasers after 50 Shoot calls.
                    numShots = 50;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    break;
                case State.Missiles:
                    // With numShots 10 and burstCounter 3, volleys fire only on calls 1 to 3 and 8
                    // to 9 (see the burst logic in Shoot).
                    burstCounter = 3;
                    numShots = 10;
                    shootingCooldownMax = 20;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    break;
                case State.Open:
                    shootingCooldownMax = 20; // adding delay from transition
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    Collidable.PlaySound(3);
                    break;
                case State.Yamato:
                    // The beam lasts 120 Shoot calls. During them, Shoot fires nothing and only
                    // counts down, while Update applies the damage.
                    shootingCooldownMax = 0;
                    numShots = 120;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    // The beam particle is spawned once, on entry to the state.
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleYamatoBeam, position, 0, 1);
                    Collidable.PlaySound(4);
                    break;
                case State.Close:
                    shootingCooldownMax = 20; // adding delay from transition
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    break;
                case State.Unload:
                    shootingCooldownMax = 10;
                    numShots = 20;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    break;
            }

            state = theState;
        }

        /// <summary>
        /// Dispatches on state. Every branch, including the empty Yamato one, reaches the numShots
        /// decrement at the end, and that decrement is what ends the timed states.
        /// </summary>
        public override void Shoot()
        {
            // shoot laser
            if (state == State.Lasers)
            {
                // X offset falls in [-25, 25) and spread in [-0.25, 0.25). Easy and Hard double
                // the spread to [-0.5, 0.5).
                laserOffset.X = (float)(TheGame.random.NextDouble() - 0.5) * 50f;
                float spread = (float)(TheGame.random.NextDouble() * 0.5 - 0.25);
                if (TheGame.difficulty == TheGame.Difficulty.Easy || TheGame.difficulty == TheGame.Difficulty.Hard)
                {
                    spread *= 2;
                }
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, spread, 0.9f);
                // Hard and Lunatic add a mirrored shot from the same point with the opposite
                // spread.
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, -spread, 0.9f);
                }
                Collidable.PlaySound(0);
            }
            // shoot missiles
            else if (state == State.Missiles)
            {
                // burstCounter fires a volley at 3, 2 and 1, then stays silent at 0, -1 and -2. At
                // -3 it is reset to 3 and decremented to 2 in the same call without firing, so
                // every later cycle is two volleys after four silent calls.
                if (burstCounter > 0)
                {
                    float speedScale = 1;
                    // Six missiles in mirrored pairs at ±1, ±2 and ±3 podAngle. With podAngle PI/4
                    // these are ±45, ±90 and ±135 degrees.
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, podAngle);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, -podAngle);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, 2 * podAngle);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, -2 * podAngle);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, 3 * podAngle);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, -3 * podAngle);
                    // Hard and Lunatic add pairs at ±4 to ±6 podAngle (±180 to ±270 degrees at
                    // PI/4) and pass speedScale as a fourth argument: 1 on Hard, 2 on Lunatic.
                    if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    {
                        if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                        {
                            speedScale = 2;
                        }
                        ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, 4 * podAngle, speedScale);
                        ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, -4 * podAngle, speedScale);
                        ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, 5 * podAngle, speedScale);
                        ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, -5 * podAngle, speedScale);
                        ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, 6 * podAngle, speedScale);
                        ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, -6 * podAngle, speedScale);
                    }
                    Collidable.PlaySound(2);
                }
                else if (burstCounter < -2)
                {
                    burstCounter = 3;
                }
                burstCounter--;
            }
            // yamato damage is handled in Update
            else if (state == State.Yamato)
            {

            }
            // unload slowly
            else if (state == State.Unload)
            {
                // Offset in [-25, 25). Both aimed shots then draw their own spread in [-0.2, 0.2).
                laserOffset.X = (float)TheGame.random.NextDouble() * 50f - 25;
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, (float)TheGame.random.NextDouble() * 0.4f - 0.2f, 0.9f);
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, (float)TheGame.random.NextDouble() * 0.4f - 0.2f, 0.9f);

                // The left fan steps up from PI while below end, and the right fan steps down from
                // PI while above start. Medium uses PI/8 steps over two half turns. Easy doubles
                // the step, halving the bullets. Hard and Lunatic halve the step but narrow each
                // fan to a quarter turn (up to 3PI/2, down to PI/2), so each fan keeps Medium's
                // number of steps in a tighter arc.
                float spread = PI / 8;
                float end = Tau;
                float start = 0;
                if (TheGame.difficulty == TheGame.Difficulty.Easy)
                {
                    spread *= 2;
                }
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    spread /= 2;
                    end = 3 * PI / 2;
                    start = PI / 2;
                }
                float i = PI; //bottom left firing
                while (i < end)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position+shootOffset1, i);
                    i += spread;
                }

                i = PI;
                while (i > start)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position + shootOffset2, i);
                    i -= spread;
                }
                Collidable.PlaySound(0);
            }
            // open from open state
            else if (state == State.Open)
            {
                // Each Open shot advances one frame. The index can reach texturesLength (6), which
                // is never drawn but is the value Update waits for before moving to Yamato.
                textureIndex++;
                if (textureIndex < texturesLength)
                {
                    texture = textures[textureIndex];
                }
                // Every Open and Close step fires the same missile ring as a Missiles volley, with
                // sound 0 instead of 2.
                float speedScale = 1;
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, -podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, 2 * podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, -2 * podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, 3 * podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, -3 * podAngle);
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    {
                        speedScale = 2;
                    }
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, 4 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, -4 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, 5 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, -5 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, 6 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, -6 * podAngle, speedScale);
                }
                Collidable.PlaySound(0);
            }
            // close from close state
            else if (state == State.Close)
            {
                // Counts the frames back down, and the index ends at -1, which is what Update
                // waits for to leave Close. Spawn does not reset it, so the next Open starts from
                // -1, shows textures[0] on its first step, and takes one step more than the first
                // Open.
                textureIndex--;
                if (textureIndex >= 0)
                {
                    texture = textures[textureIndex];
                }
                float speedScale = 1;
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, -podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, 2 * podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, -2 * podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, 3 * podAngle);
                ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, -3 * podAngle);
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    {
                        speedScale = 2;
                    }
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, 4 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset1, -4 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, 5 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset2, -5 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, 6 * podAngle, speedScale);
                    ParticleManager.SpawnParticle(ParticleManager.BType.DocileMissile, position + MissileOffset3, -6 * podAngle, speedScale);
                }
                Collidable.PlaySound(0);
            }
            // aimed shots while moving to the front
            else if (state == State.Front)
            {
                laserOffset.X = (float)(TheGame.random.NextDouble() - 0.5) * 50f;
                float spread = (float)(TheGame.random.NextDouble() * 0.5 - 0.25);
                // The spread is doubled on every difficulty except Medium. The first bullet passes
                // 1f where every other aimed shot passes 0.9f.
                if (TheGame.difficulty != TheGame.Difficulty.Medium)
                {
                    spread *= 2;
                }
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, spread, 1f);
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, -spread, 0.9f);
                }
                Collidable.PlaySound(0);
            }
            // aimed shots while moving to the back
            else if (state == State.Back)
            {
                laserOffset.X = (float)(TheGame.random.NextDouble() - 0.5) * 50f;
                float spread = (float)(TheGame.random.NextDouble() * 0.5 - 0.25);
                if (TheGame.difficulty != TheGame.Difficulty.Medium)
                {
                    spread *= 2;
                }
                EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, spread, 0.9f);
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletToPlayer, position + laserOffset, -spread, 0.9f);
                }
                Collidable.PlaySound(0);
            }
            // shoot fans while moving to the sides
            else
            {
                // Reached only in Left and Right, the only states not matched above. Unlike
                // Unload, the fans keep their full half turn on every difficulty, so the halved
                // step on Hard and Lunatic doubles the bullets.
                float end = Tau;
                float start = 0;
                float spread = PI / 8;
                if(TheGame.difficulty == TheGame.Difficulty.Easy)
                {
                    spread *= 2;
                }
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    spread /= 2;
                }
                float i = PI; //bottom left firing
                while (i < end)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position + shootOffset1, i);
                    i += spread;
                }

                i = PI;
                while (i > start)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position + shootOffset2, i);
                    i -= spread;
                }
                Collidable.PlaySound(2);
            }
            // Runs in every state, including movement states, where the value is not read.
            numShots--;
        }

        /// <summary>
        /// Builds a fresh instance from the same content manager. The static textures are not
        /// reloaded, and Spawn then sets the pattern and health.
        /// </summary>
        public override Enemy Clone()
        {
            return new EnemyBattleCruiser(Content);
        }

        /// <summary>
        /// Calls NextState at most once per call for the current state's exit condition, then
        /// handles phase changes and resizes the bar before base.Update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Within 3 px counts as arrived for the movement states.
            bool arrived = (position - destination).Length() < 3;
            Vector2 playerPosition;
            switch (state)
            {
                case State.Front:
                    if (arrived == true)
                    {
                        NextState();
                    }
                    break;
                case State.Back:
                    if (arrived == true)
                    {
                        NextState();
                    }
                    break;
                case State.Left:
                    if (arrived == true)
                    {
                        NextState();
                    }
                    break;
                case State.Right:
                    if (arrived == true)
                    {
                        NextState();
                    }
                    break;
                case State.Lasers:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                case State.Missiles:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                case State.Open:
                    // Leaves once the opening has stepped past the last frame. Until the index
                    // reaches texturesLength - 2, a charge particle is spawned 40 px below the
                    // centre on every Update.
                    if (textureIndex >= texturesLength)
                    {
                        NextState();
                    }
                    else if (textureIndex < texturesLength - 2)
                    {
                        ParticleManager.SpawnParticle(ParticleManager.BType.ParticleYamato, position + new Vector2(0, 40), 0, 1);
                    }
                    break;
                case State.Yamato:
                    playerPosition = PlayerShip.GetInstance().position;
                    // The player is hit when within 20 px horizontally and at a larger Y than the
                    // ship, that is below it on screen, and only while alive and not invisible.
                    // Each such Update costs 2 health and sets imHit to 30 for as long as the
                    // player stays in the strip.
                    if (playerPosition.X > position.X - 20 && playerPosition.X < position.X + 20 && playerPosition.Y > position.Y && PlayerShip.GetInstance().invisible == false && PlayerShip.GetInstance().alive == true)
                    {
                        PlayerShip.GetInstance().currentHealth -= 2;
                        PlayerShip.GetInstance().imHit = 30;
                        PlayerShip.GetInstance().playHitSound();
                    }
                    if (numShots <= 0)
                    {
                            NextState();
                    }
                    break;
                case State.Close:
                    if (textureIndex < 0)
                    {
                        NextState();
                    }
                    break;
                case State.Unload:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
            }
            // Arrays do not override Equals, so these are reference checks against the phase
            // arrays. Each of the first two phase changes clears bullets, restarts the next
            // pattern at index 0 and restores full health. The third phase only spawns the death
            // particle.
            if (currentHealth <= 0)
            {
                if (currentPattern.Equals(initialPattern))
                {
                    EBulletManager.ClearBullets(true);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleShockwave, position, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.BCPortrait, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0);
                    currentPattern = cautionPattern;
                    patternIndex = 0;
                    SetState(currentPattern[0]);
                    currentHealth = maxHealth;
                    Collidable.PlaySound(21);
                }
                else if (currentPattern.Equals(cautionPattern))
                {
                    EBulletManager.ClearBullets(true);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleShockwave, position, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.BCPortrait, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0);
                    currentPattern = berserkPattern;
                    patternIndex = 0;
                    SetState(currentPattern[0]);
                    currentHealth = maxHealth;
                    Collidable.PlaySound(21);
                }
                else
                {
                    ParticleManager.SpawnParticle(ParticleManager.BType.BCDeath, position, 0);
                }
                // Decremented on every pass through this block, including the two phase changes.
                WaveManager.bossCounter--;
            }

            // Puts the bar's bottom-left corner 20 px above the sprite's top edge, level with its
            // left edge, using integer halves of the size.
            barOrigin = position + new Vector2(-texture.Width / 2, -texture.Height / 2 - 20);
            // Scales with the health ratio and truncates toward zero. For example, with barWidth
            // 120 and 50 of 200 health the width is 30.
            healthBar.Width = (int)(currentHealth * ((float)barWidth / maxHealth));
            base.Update(gameTime);
        }

        /// <summary>
        /// Border, black back bar and red fill share one anchor and shake offset, so the fill
        /// shrinks toward the left edge over the black bar. The ship is drawn last, by base.Draw.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin (0, Height) used for the bars pins their bottom-left to barOrigin. The
            // border's origin is shifted by borderThickness so it surrounds them evenly.
            spriteBatch.Draw(bBorderTexture, barOrigin + TheGame.shakeVector, barBorder, Color.White, 0, new Vector2(borderThickness, barBorder.Height - borderThickness), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(bbTexture, barOrigin + TheGame.shakeVector, backBar, Color.White, 0, new Vector2(0, backBar.Height), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(hbTexture, barOrigin + TheGame.shakeVector, healthBar, Color.White, 0, new Vector2(0, healthBar.Height), 1, SpriteEffects.None, 0);
            base.Draw(spriteBatch);
        }

        /// <summary>
        /// Wraps to index 0 after the last state. The LINQ Count() on an array gives its length.
        /// </summary>
        private void NextState()
        {
            patternIndex = (patternIndex + 1) % currentPattern.Count();
            SetState(currentPattern[patternIndex]);
        }

        /// <summary>
        /// The empty override means the base drop logic never runs for this boss.
        /// </summary>
        override public void DropPowerUp()
        {
        }
    }
}
