/*
 * A three-phase boss that steps through a looping list of states. Each state either moves it to a
 * fixed screen spot or fires a set number of volleys. SetState loads the movement, firing interval
 * and shot count for a state, and Shoot acts on the current state and decrements numShots. Update
 * calls NextState when a move arrives or the shots run out, and switches to the next pattern with
 * full health when a bar empties in the first two phases. It also cycles five shared animation
 * frames, releases pairs of kamikazes on a timer and draws its own health bar.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.EnemyBullets;
using Element.Player;
using Element.Particles;

namespace Element.Enemies
{
    class ZnemySwarmGuardian : Znemy
    {
        #region Fields
        private static int texturesLength = 5;
        /// <summary>
        /// Shared by all instances and loaded once, by the first constructor call that finds it
        /// null.
        /// </summary>
        private static Texture2D[] textures = null;

        private static int textureCooldownMax = 5;

        // state control
        private State state;
        /// <summary>
        /// Index into currentPattern; NextState advances it and wraps it to 0.
        /// </summary>
        private int patternIndex;
        /// <summary>
        /// Holds one of the three pattern arrays below; Update compares it by reference to choose
        /// the next phase.
        /// </summary>
        private State[] currentPattern;

        // misc vars
        private int numShots;
        /// <summary>
        /// Used by Chasers and Back shots to space out bursts; see Shoot.
        /// </summary>
        private int burstCounter;
        /// <summary>
        /// Decreases every update and again on each animation tick. When it reaches zero while the
        /// player is alive, two kamikazes spawn and it resets to broodlingCooldownMax.
        /// </summary>
        private int broodlingCooldown;
        private int broodlingCooldownMax = 150;
        private Vector2 broodlingOffset = new Vector2(30, 0);
        private Vector2 destination;
        private int textureIndex;
        private int textureCooldown;
        private int barWidth;
        private int barHeight =5;
        private int borderThickness = 1;
        private Rectangle healthBar, backBar, barBorder;
        private Vector2 barOrigin;
        private Texture2D hbTexture, bbTexture, bBorderTexture;

        // state contents
        private State[] initialPattern = { State.Front, State.Spray, State.Right, 
                                                      State.Chasers, State.Front, 
                                                      State.Spray, State.Left, State.Chasers };

        /// <summary>
        /// Second phase, used after the first health bar empties; it adds Back moves and swarm
        /// bullets.
        /// </summary>
        private State[] cautionPattern = { State.Back, State.SwarmBullets, 
                                                      State.Right, State.Spray, 
                                                      State.Back, State.Spray, 
                                                      State.Left, State.Spray };

        /// <summary>
        /// Final phase; its 7 entries mix Unload kamikaze bursts with swarm bullets and chasers.
        /// </summary>
        private State[] berserkPattern = { State.Back, State.Unload, State.SwarmBullets, 
                                                      State.Unload, State.Front, State.SwarmBullets, 
                                                      State.Chasers };
        
        private Vector2 sprayOffset = new Vector2(0, 40);
        private Vector2 MissileOffset1 = new Vector2(0,20);
        private Vector2 MissileOffset2 = new Vector2(0,30);
        private Vector2 MissileOffset3 = new Vector2(0,40);
        /// <summary>
        /// Move targets are fractions of the screen size, read when the instance is built; for
        /// example, backPosition is the horizontal centre at 20% of the screen height.
        /// </summary>
        private Vector2 backPosition = new Vector2(TheGame.screenWidth * .5f, TheGame.screenHeight * .2f);
        private Vector2 frontPosition = new Vector2(TheGame.screenWidth * .5f, TheGame.screenHeight * .4f);
        private Vector2 leftPosition = new Vector2(TheGame.screenWidth * .25f, TheGame.screenHeight * .3f);
        private Vector2 rightPosition = new Vector2(TheGame.screenWidth * .75f, TheGame.screenHeight * .3f);
        private Vector2 shootOffset1 = new Vector2(-50, 0);
        private Vector2 shootOffset2 = new Vector2(50, 0);
        #endregion

        #region StateEnum
        private enum State
        {
            Front,
            Back,
            Left, 
            Right,
            Spray,
            Chasers,
            SwarmBullets,
            Unload
        };
        #endregion

        #region Constructors

        public ZnemySwarmGuardian(ContentManager theContent)
            : base(theContent)
        {
            // Field initializers have already run, so initialPattern is set here. Spawn repeats
            // this first SetState once the real position is known.
            boss = true;
            currentPattern = initialPattern;
            SetState(currentPattern[0]);

            if (textures == null)
            {
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    // Frames SwarmGuardian1 to SwarmGuardian5 fill indices 0 to 4.
                    textures[i - 1] = Content.Load<Texture2D>("Enemies\\SwarmGuardian" + i);
                }
            }
            velocity = new Vector2(0, moveSpeed);
            texture = textures[0];
            moveSpeed = 2f;
            hitbox = (texture.Width + texture.Height) / 6f;
            maxHealth = 200;

            // The bar is as wide as the first frame; healthBar.Width later shrinks in proportion
            // to health.
            barWidth = texture.Width;

            hbTexture = Content.Load<Texture2D>("Misc\\Red");
            bbTexture = Content.Load<Texture2D>("Misc\\Black");
            bBorderTexture = Content.Load<Texture2D>("Misc\\Gray");

            // Draw passes these rectangles as source rectangles, so only their width and height
            // shape what is drawn; the screen position comes from barOrigin. The border is one
            // borderThickness larger on every side.
            backBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth, barHeight);
            barBorder = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth + 2 * borderThickness, barHeight + borderThickness * 2);
            healthBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth, barHeight);

            barOrigin = new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight);

        }
        #endregion

        #region Initialization
        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            broodlingCooldown = broodlingCooldownMax;
            currentPattern = initialPattern;
            patternIndex = 0;
            // Position must be set before SetState, so the first move's velocity points from the
            // spawn point to frontPosition.
            position = origin;
            SetState(currentPattern[0]);
            currentHealth = maxHealth;

            base.Spawn(origin, dir);
        }

        /// <summary>
        /// Movement states set destination and a velocity of length moveSpeed toward it. Attack
        /// states stop and set numShots, the number of Shoot calls before Update moves on. Every
        /// state restarts shootingCooldown from its own shootingCooldownMax.
        /// </summary>
        private void SetState(State theState)
        {
            switch (theState)
            {
                case State.Front:
                    destination = frontPosition;
                    shootingCooldownMax = 40;
                    shootingCooldown = shootingCooldownMax;
                    // Direction to the target, scaled to moveSpeed: for example, going from (300,
                    // 100) to (300, 300) gives (0, 2) at moveSpeed 2.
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
                    shootingCooldownMax = 20;
                    shootingCooldown = shootingCooldownMax;
                    velocity = leftPosition - position;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    break;

                case State.Right:
                    destination = rightPosition;
                    shootingCooldownMax = 20;
                    shootingCooldown = shootingCooldownMax;
                    velocity = rightPosition - position;
                    velocity.Normalize();
                    velocity *= moveSpeed;
                    break;

                case State.Spray:
                    shootingCooldownMax = 20;
                    numShots = 15;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;        
                    break;
                case State.Chasers:
                    // The burst counter is reset only here; Back keeps whatever value Chasers left
                    // behind.
                    burstCounter = 3;
                    numShots = 10;
                    shootingCooldownMax = 20;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    break;

                case State.SwarmBullets:
                    shootingCooldownMax = 0;
                    
                    if (TheGame.difficulty == TheGame.Difficulty.Easy)
                    {
                        numShots = 20;
                    }
                    else
                    {
                        numShots = 35;
                    }
                    
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero;
                    break;

                // Reached only by Unload, the one enum value without its own case: two Shoot
                // calls, 3 apart.
                default: //Unload
                    shootingCooldownMax = 3;
                    numShots = 2;
                    shootingCooldown = shootingCooldownMax;
                    velocity = Vector2.Zero; 
                    break;
            }

            state = theState;
        }
        #endregion

        #region Functions
        public override void Shoot()
        {
            
            if (state == State.Spray || state == State.Left || state == State.Right)
            {
                // The step is π/8, so the loop sweeps from -5π/8 to about +5π/8, a fan of up to 11
                // bullets centred on angle 0.
                float offset = 5 * 3.14159f / 40f;

                for (float i = -5 * offset; i <= 5 * offset; i += offset)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSpray, position + sprayOffset, i);
                }

                PlaySound(8);
            }
            else if (state == State.Chasers ||  state == State.Back)
            {
                // Trace from 3: the first three calls burst and the next four are silent. On the
                // seventh call the counter is below -2, so it is reset to 3 and drops to 2 in the
                // same call. After that, each cycle gives two bursts every six calls.
                if (burstCounter > 0)
                {
                    // Each burst is four chaser spawners, two at each of two offsets, plus an
                    // egg-hatch particle at sprayOffset.
                    ParticleManager.SpawnParticle(ParticleManager.BType.ChaserSpawner, position + MissileOffset1, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ChaserSpawner, position + MissileOffset1, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ChaserSpawner, position + MissileOffset2, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ChaserSpawner, position + MissileOffset2, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleZEggHatch, position + sprayOffset, 0);
                    PlaySound(2);
                }
                else if(burstCounter < -2){
                    burstCounter = 3;
                }
                burstCounter--;

            }
            else if (state == State.SwarmBullets)
            {
                // Random.Next excludes its upper bound. The bullet therefore lands within [-3w,
                // 3w) horizontally and [-w/2, 3w) vertically around the spray point, where w is
                // the current frame's width.
                Vector2 randomOffset = new Vector2(TheGame.random.Next(-texture.Width * 3, texture.Width * 3), TheGame.random.Next(-(texture.Width / 2), texture.Width * 3));
                EBulletManager.ShootBullet(EBulletManager.BType.ZBulletSwarm, position + sprayOffset + randomOffset, 0);
                PlaySound(10);

            }
            else if(state == State.Unload)
            {
                // Unload drops one kamikaze 30 units to each side.
                EnemyManager.SpawnEnemy(EnemyManager.EType.ZnemyKamikaze, position + broodlingOffset, Collidable.DIRECTION.NULL);
                EnemyManager.SpawnEnemy(EnemyManager.EType.ZnemyKamikaze, position - broodlingOffset, Collidable.DIRECTION.NULL);
                PlaySound(8);
            }
            else if (state == State.Front)
            {
                // Easy and Medium fire one straight ricochet shot, Hard fires two at ±π/4, and
                // Lunatic fires all three.
                if (TheGame.difficulty != TheGame.Difficulty.Hard)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletRiccochet, position + sprayOffset, 0);
                }
                if (TheGame.difficulty == TheGame.Difficulty.Hard || TheGame.difficulty == TheGame.Difficulty.Lunatic)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletRiccochet, position + sprayOffset, 3.14159f / 4);
                    EBulletManager.ShootBullet(EBulletManager.BType.ZBulletRiccochet, position + sprayOffset, -3.14159f / 4);
                }
                PlaySound(8);
            }
            else
            {
                for (float i = 3.14159f; i < Tau; i += 3.14159f / 8)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position + shootOffset1, i);
                }
                for (float i = 3.14159f; i > 0; i -= 3.14159f / 8)
                {
                    EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, position + shootOffset2, i);
                }
            }
            numShots--;
        }

        public override Enemy Clone()
        {
            return new ZnemySwarmGuardian(Content);
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime)
        {

            // Uses a tolerance instead of exact equality because float positions rarely match the
            // target exactly.
            bool atDestination = (position - destination).Length() < 3;
            broodlingCooldown--;

            // Move states advance on arrival and attack states once numShots reaches zero. Both go
            // through NextState, which also loads the next state's settings.
            switch (state)
            { 
                case State.Front:
                    if (atDestination)
                    {
                        NextState();
                    }
                    break;

                case State.Back:
                    if (atDestination)
                    {
                        NextState();
                    }
                    break;

                case State.Left:
                    if (atDestination)
                    {
                        NextState();
                    }
                    break;

                case State.Right:
                    if (atDestination)
                    {
                        NextState();
                    }
                    break;

                case State.Spray:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                case State.Chasers:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                case State.SwarmBullets:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                default: //unload
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
            }

            if (currentHealth <= 0)
            {
                // Equals on arrays compares references, so this checks which pattern array is
                // current. The first phase goes to caution, caution goes to berserk, and only in
                // berserk is the death particle spawned.
                if (currentPattern.Equals(initialPattern))
                {
                    EBulletManager.ClearBullets(true);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleShockwaveZ, position, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.SGPortrait, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0);
                    currentPattern = cautionPattern;
                    patternIndex = 0;
                    SetState(currentPattern[0]);
                    // Health refills to maxHealth, so the fight takes three full bars in total.
                    currentHealth = maxHealth;
                    PlaySound(22);
                }
                else if (currentPattern.Equals(cautionPattern))
                {
                    EBulletManager.ClearBullets(true);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleShockwaveZ, position, 0);
                    ParticleManager.SpawnParticle(ParticleManager.BType.SGPortrait, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0);
                    currentPattern = berserkPattern;
                    patternIndex = 0;
                    SetState(currentPattern[0]);
                    currentHealth = maxHealth;
                    PlaySound(22);
                }
                else
                {
                    ParticleManager.SpawnParticle(ParticleManager.BType.SGDeath, position, 0);
                }

                // Decremented in every branch, including both phase changes.
                WaveManager.bossCounter--;
            }

            // Places the bar's bottom-left corner half a frame width left of position and 20 units
            // above half the frame height.
            barOrigin = position + new Vector2(-texture.Width / 2, -texture.Height / 2 - 20);
            // Sets the width in proportion to health; for example, 100 of 200 health fills half of
            // barWidth.
            healthBar.Width = (int)(currentHealth * ((float)barWidth / maxHealth));

            textureCooldown--;
            if (textureCooldown <= 0)
            {
                textureCooldown = textureCooldownMax;
                // Cycles through 0, 1, 2, 3, 4, 0, one step every textureCooldownMax (5) updates.
                textureIndex = ++textureIndex % texturesLength;
                texture = textures[textureIndex];

                // With the decrement at the top of Update, broodlingCooldown drops by 6 every 5
                // updates, so 150 runs out after about 125 updates. It is checked only here, on
                // animation ticks.
                broodlingCooldown--;
                if (broodlingCooldown <= 0 && PlayerShip.GetInstance().alive)
                {
                    broodlingCooldown = broodlingCooldownMax;
                    EnemyManager.SpawnEnemy(EnemyManager.EType.ZnemyKamikaze, position + broodlingOffset, Collidable.DIRECTION.NULL);
                    EnemyManager.SpawnEnemy(EnemyManager.EType.ZnemyKamikaze, position - broodlingOffset, Collidable.DIRECTION.NULL);
                }
            }

            base.Update(gameTime);
        }
        #endregion

        #region FunctionsDraw
        /// <summary>
        /// The bar is drawn as border, black backing, then red fill, all at layer depth 0 and
        /// offset by TheGame.shakeVector, before the boss sprite itself.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Origin (1, 6) on the 7-high border puts it 1 unit outside the 5-high bar on each
            // side. The other two bars use origin (0, height), which anchors their bottom-left
            // corner at barOrigin.
            spriteBatch.Draw(bBorderTexture, barOrigin + TheGame.shakeVector, barBorder, Color.White, 0,
                  new Vector2(borderThickness, barBorder.Height - borderThickness), 1, SpriteEffects.None, 0);

            spriteBatch.Draw(bbTexture, barOrigin + TheGame.shakeVector, backBar, Color.White, 0,
                new Vector2(0, backBar.Height), 1, SpriteEffects.None, 0);

            spriteBatch.Draw(hbTexture, barOrigin + TheGame.shakeVector, healthBar, Color.White, 0,
                new Vector2(0, healthBar.Height), 1, SpriteEffects.None, 0);


            base.Draw(spriteBatch);
        }
        #endregion
        #region FunctionsState
        private void NextState()
        {
            // Wraps to the start of the current pattern; for example, index 7 in the 8-entry first
            // pattern becomes 0.
            patternIndex = ++patternIndex % currentPattern.Count();
            SetState(currentPattern[patternIndex]);
        }
        #endregion

        /// <summary>
        /// Empty override: no power-up comes from this call.
        /// </summary>
        public override void DropPowerUp()
        {
            //Do nothing
        }
    }
}
