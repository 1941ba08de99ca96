/*
 * Runs a boss enemy that works through a fixed list of behaviour states, with one list per health
 * phase. SetState sets the velocity, fire cooldown and shot count for a state. Shoot fires that
 * state's bullets and decrements numShots. Update calls NextState once the boss reaches its
 * waypoint in a movement state, or once numShots runs out in the other states. When health reaches
 * zero in the first or second phase, Update clears bullets, swaps in the next pattern and refills
 * health; in the last phase it spawns the death particle. A health bar is positioned above the
 * sprite in Update and drawn in Draw before the sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Particles;
using System.Linq;

namespace Element.Enemies
{
    class PnemyCarrier : Pnemy
    {
        /// <summary>
        /// Front, Back, Left and Right move the boss to a fixed point and end on arrival; the other
        /// four keep the boss still and end when numShots reaches zero.
        /// </summary>
        enum State
        {
            Front,
            Back,
            Left,
            Right,
            Interceptors,
            Homing,
            Storm,
            Unload
        }

        /// <summary>
        /// First phase, used from spawn until health first reaches zero; NextState cycles through
        /// it, wrapping from the last entry back to the first.
        /// </summary>
        State[] initialPattern = { State.Front, 
                                     State.Interceptors, 
                                     State.Right, 
                                     State.Homing, 
                                     State.Front, 
                                     State.Interceptors, 
                                     State.Left, 
                                     State.Homing };

        /// <summary>
        /// Second phase, swapped in by Update when the first phase's health runs out; it starts
        /// from index 0 with full health.
        /// </summary>
        State[] cautionPattern = { State.Back, 
                                     State.Homing, 
                                     State.Storm, 
                                     State.Right,
                                     State.Interceptors, 
                                     State.Back,  
                                     State.Homing, 
                                     State.Storm, 
                                     State.Left,
                                     State.Interceptors};

        /// <summary>
        /// Last phase; when its health runs out, Update spawns the death particle instead of
        /// switching patterns.
        /// </summary>
        State[] berserkPattern = { State.Back,
                                     State.Interceptors,
                                     State.Storm,
                                     State.Unload,
                                     State.Storm,
                                     State.Homing };

        State state;
        /// <summary>
        /// Static, so one value is shared by every carrier, and the difficulty check in Spawn
        /// overwrites it for all of them; each movement-state shot adds it to crystalRotation.
        /// </summary>
        static float crystalRotationIncrement = 0.1f;
        int patternIndex;
        State[] currentPattern;
        /// <summary>
        /// Decremented by every Shoot call; in the non-movement states Update advances the pattern
        /// once it is zero or below.
        /// </summary>
        int numShots;
        /// <summary>
        /// Burst timer for the Homing state; Shoot shows how its positive and negative values map
        /// to firing and pausing.
        /// </summary>
        int burstCounter;
        /// <summary>
        /// Half-angle between the two crystal bullets of a movement state; it is reset to Tau / 6
        /// on each move and widened after every shot.
        /// </summary>
        float crystalRotation;

        /// <summary>
        /// Waypoint of the current movement state; Update measures the distance to it to decide
        /// arrival.
        /// </summary>
        Vector2 destination;

        Vector2 sprayOffset = new Vector2(0, 40);
        Vector2 MissileOffset1 = new Vector2(0, -20);
        Vector2 MissileOffset2 = new Vector2(0, 0);
        Vector2 MissileOffset3 = new Vector2(0, 20);
        Vector2 shootOffset1 = new Vector2(-50, 0);
        Vector2 shootOffset2 = new Vector2(50, 0);

        /// <summary>
        /// Waypoints as fractions of the screen: on an 800 by 600 screen, back is (400, 120), front
        /// (400, 240), left (200, 180) and right (600, 180).
        /// </summary>
        Vector2 backPosition = new Vector2(TheGame.screenWidth * 0.5f, TheGame.screenHeight * 0.2f);
        Vector2 frontPosition = new Vector2(TheGame.screenWidth * 0.5f, TheGame.screenHeight * 0.4f);
        Vector2 leftPosition = new Vector2(TheGame.screenWidth * 0.25f, TheGame.screenHeight * 0.3f);
        Vector2 rightPosition = new Vector2(TheGame.screenWidth * 0.75f, TheGame.screenHeight * 0.3f);

        //the health bar
        int barWidth;
        int barHeight = 5;
        int borderThickness = 1;
        Rectangle healthBar, backBar, barBorder;
        Vector2 barOrigin;
        Texture2D hbTexture, bbTexture, bBorderTexture;

        public PnemyCarrier(ContentManager theContent)
            : base(theContent)
        {
            boss = true;
            currentPattern = initialPattern;
            SetState(currentPattern[0]);
            this.velocity = new Vector2(0, this.moveSpeed);

            //sets texture, max fire rate, and velocity
            this.texture = Content.Load<Texture2D>("Enemies\\PCarrier");
            this.moveSpeed = 2;
            // The hitbox is a third of the average of the texture's width and height.
            this.hitbox = (this.texture.Width + this.texture.Height) / 6f;
            this.maxHealth = 200;

            // At full health the bar is as wide as the sprite; Update scales healthBar.Width down
            // from this value.
            barWidth = texture.Width;
            //initialize textures and rectangles for health bar
            this.hbTexture = Content.Load<Texture2D>("Misc\\Red");
            this.bbTexture = Content.Load<Texture2D>("Misc\\Black");
            this.bBorderTexture = Content.Load<Texture2D>("Misc\\Gray");
            // These rectangles are passed to SpriteBatch.Draw as source rectangles, so their width
            // and height set the drawn size; the border is 2 * borderThickness larger in each
            // dimension, so a frame of that thickness shows around the bar.
            backBar = new Rectangle( TheGame.screenWidth/2, TheGame.screenHeight, barWidth, barHeight);
            barBorder = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth + 2 * borderThickness, barHeight + borderThickness*2);
            healthBar = new Rectangle(TheGame.screenWidth/2, TheGame.screenHeight, barWidth, barHeight);
            barOrigin = new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight);
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            // On Easy the widening step is doubled, so crystal pairs spread apart twice as fast:
            // starting from Tau / 6, the half-angle gains 0.2 per shot instead of 0.1.
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                crystalRotationIncrement = 0.2f;
            }
            else
            {
                crystalRotationIncrement = 0.1f;
            }
            //sets initial position and currentHealth
            currentPattern = initialPattern;
            patternIndex = 0;
            position = origin;
            SetState(currentPattern[0]);
            currentHealth = maxHealth;
            base.Spawn(origin, dir);
        }

        void SetState(State theState)
        {
            // Each movement case aims the velocity at its waypoint at moveSpeed and restarts the
            // crystal spread; the firing cases stop the boss and set how many Shoot calls the
            // state lasts.
            switch(theState)
            {
                case State.Front:
                    crystalRotation = Tau / 6;
                    destination = frontPosition;
                    this.shootingCooldownMax = 2;
                    this.shootingCooldown = shootingCooldownMax;
                    // The direction to the waypoint is normalised and then scaled, so the boss
                    // travels in a straight line at moveSpeed; from (400, 120) to the front point
                    // (400, 240) this gives (0, 2).
                    this.velocity = frontPosition - position;
                    this.velocity.Normalize();
                    this.velocity *= moveSpeed;
                    break;
                case State.Back:
                    crystalRotation = Tau / 6;
                    destination = backPosition;
                    this.shootingCooldownMax = 2;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = backPosition - position;
                    this.velocity.Normalize();
                    this.velocity *= moveSpeed;
                    break;
                case State.Left:
                    crystalRotation = Tau / 6;
                    destination = leftPosition;
                    this.shootingCooldownMax = 2;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = leftPosition - position;
                    this.velocity.Normalize();
                    this.velocity *= moveSpeed;
                    break;
                case State.Right:
                    crystalRotation = Tau / 6;
                    destination = rightPosition;
                    this.shootingCooldownMax = 2;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = rightPosition - position;
                    this.velocity.Normalize();
                    this.velocity *= moveSpeed;
                    break;
                case State.Interceptors:
                    // Six interceptors, two at each missile offset, are spawned once on entering
                    // the state rather than from Shoot.
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyInterceptor, this.position + MissileOffset1, DIRECTION.NULL);
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyInterceptor, this.position + MissileOffset1, DIRECTION.NULL);
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyInterceptor, this.position + MissileOffset2, DIRECTION.NULL);
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyInterceptor, this.position + MissileOffset2, DIRECTION.NULL);
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyInterceptor, this.position + MissileOffset3, DIRECTION.NULL);
                    EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyInterceptor, this.position + MissileOffset3, DIRECTION.NULL);
                    // With one shot, the state lasts until a single Shoot call, which fires
                    // nothing here, brings numShots to zero; the 300 cooldown sets how long that
                    // wait is.
                    this.shootingCooldownMax = 300;
                    this.numShots = 1;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = Vector2.Zero;
                    Collidable.PlaySound(2);
                    break;
                case State.Homing:
                    // Ten Shoot calls at a cooldown of 20; the burst counter decides which of them
                    // actually fire.
                    this.burstCounter = 3;
                    numShots = 10;
                    this.shootingCooldownMax = 20;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = Vector2.Zero;
                    break;
                case State.Storm:
                    // One railgun shot after a cooldown of 90, after which numShots is zero and
                    // Update moves on.
                    this.shootingCooldownMax = 90;
                    numShots = 1;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = Vector2.Zero;
                    break;
                default:
                    // Unload is the only state without its own case and lands here: one shot after
                    // a cooldown of 120.
                    this.shootingCooldownMax = 120;
                    numShots = 1;
                    this.shootingCooldown = shootingCooldownMax;
                    this.velocity = Vector2.Zero;
                    break;
            }
            state = theState;
        }

        public override void Shoot()
        {
            switch (state)
            {
                case State.Interceptors:
                    break;
                case State.Left:
                case State.Right:
                case State.Front:
                case State.Back:
                    // Every movement state fires a mirrored pair at plus and minus
                    // crystalRotation; Hard adds a slower pair at the same angles, and Lunatic
                    // adds a pair half a step inside them.
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, this.position, crystalRotation, 1);
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, this.position, -crystalRotation, 1);
                    if (TheGame.difficulty == TheGame.Difficulty.Hard)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, this.position, crystalRotation, 0.8f);
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, this.position, -crystalRotation, 0.8f);
                    }
                    if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, this.position, crystalRotation - crystalRotationIncrement / 2, 0.9f);
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletCrystal, this.position, -crystalRotation + crystalRotationIncrement / 2, 0.9f);
                    }
                    // The pair widens after each shot: with the 0.1 step the half-angle goes Tau /
                    // 6, then Tau / 6 + 0.1, then Tau / 6 + 0.2, until the next movement state
                    // resets it.
                    crystalRotation += crystalRotationIncrement;
                    Collidable.PlaySound(10);
                    break;
                case State.Homing:
                    // Fires while burstCounter is positive, then idles until the counter drops
                    // below -2 and is reset. Starting from 3, the ten calls go: fire, fire, fire,
                    // idle, idle, idle, reset to 3 (then 2) without firing, fire, fire, idle,
                    // which gives five volleys.
                    if (burstCounter > 0)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset1, 0, 1);
                        // Volleys grow with difficulty: Easy fires one missile, Medium three, Hard
                        // five and Lunatic seven; each extra mirrored pair is wider than the last
                        // and fired from the next offset down.
                        if (TheGame.difficulty != TheGame.Difficulty.Easy)
                        {
                            EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset1, Tau / 10, 0.9f);
                            EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset1, -Tau / 10, 0.9f);
                            if (TheGame.difficulty != TheGame.Difficulty.Medium)
                            {
                                EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset2, Tau / 8, 1f);
                                EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset2, -Tau / 8, 1f);
                                if (TheGame.difficulty != TheGame.Difficulty.Hard)
                                {
                                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset3, Tau / 6, 1.1f);
                                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletHoming, this.position + MissileOffset3, -Tau / 6, 1.1f);
                                }
                            }
                        }
                        Collidable.PlaySound(11);
                    }
                    else if (burstCounter < -2)
                    {
                        burstCounter = 3;
                    }
                    burstCounter--;
                    break;
                case State.Storm:
                    EBulletManager.ShootBullet(EBulletManager.BType.PBulletRailgun, this.position, 0, 1);
                    Collidable.PlaySound(4);
                    break;
                case State.Unload:
					// The straight shot always fires; Medium adds two at plus and minus Tau / 3,
					// Hard three at quarter and half turns, and Lunatic four at fifths of a turn.
					EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, 0, 1);

					if (TheGame.difficulty == TheGame.Difficulty.Medium)
					{
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, Tau / 3, 1);
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, -Tau / 3, 1);
					}
					else if (TheGame.difficulty == TheGame.Difficulty.Hard)
					{
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, Tau / 4, 1);
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, Tau / 2, 1);
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, -Tau / 4, 1);
					}
					else if (TheGame.difficulty == TheGame.Difficulty.Lunatic)
					{
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, -Tau / 5, 1);
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, Tau / 5, 1);
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, -Tau * 2 / 5, 1);
						EBulletManager.ShootBullet(EBulletManager.BType.PBulletArchon, this.position, Tau * 2 / 5, 1);
					}
                    Collidable.PlaySound(2);
                    break;
                default:
                    for (float i = Tau / 2; i < Tau; i += Tau/16)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, this.position + shootOffset1, i, 1);
                    }
                    for (float i = Tau / 2; i > 0; i -= Tau / 16)
                    {
                        EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, this.position + shootOffset2, i, 1);
                    }
                    break;
            }
            // Decremented in every state, including the movement ones; Update only reads it in the
            // non-movement states, and each of those sets it afresh in SetState.
            numShots--;
        }

        public override Enemy Clone()
        {
            return new PnemyCarrier(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // Arrival means being within 3 pixels; at moveSpeed 2, a straight approach cannot step
            // over that 6-pixel-wide zone.
            bool reached = (position - destination).Length() < 3;
            switch (state)
            {
                case State.Front:
                    if (reached)
                    {
                        NextState();
                    }
                    break;
                case State.Back:
                    if (reached)
                    {
                        NextState();
                    }
                    break;
                case State.Left:
                    if (reached)
                    {
                        NextState();
                    }
                    break;
                case State.Right:
                    if (reached)
                    {
                        NextState();
                    }
                    break;
                case State.Interceptors:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                case State.Homing:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                case State.Storm:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
                default:
                    if (numShots <= 0)
                    {
                        NextState();
                    }
                    break;
            }
            // When health reaches zero in the first or second phase, the next phase starts:
            // bullets are cleared, shockwave and portrait particles are spawned, the pattern is
            // switched, the index is reset and health is refilled to maxHealth.
            if (this.currentHealth <= 0)
            {
                // Array Equals is reference equality, which is enough here because currentPattern
                // only ever holds one of the three pattern fields.
                if (currentPattern.Equals(initialPattern))
                {
                    EBulletManager.ClearBullets(true);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleShockwaveP, this.position);
                    ParticleManager.SpawnParticle(ParticleManager.BType.CarrierPortrait, new Vector2(TheGame.screenWidth/2, TheGame.screenHeight/2));
                    currentPattern = cautionPattern;
                    patternIndex = 0;
                    SetState(currentPattern[0]);
                    currentHealth = maxHealth;
                    Collidable.PlaySound(23);
                }
                else if (currentPattern.Equals(cautionPattern))
                {
                    EBulletManager.ClearBullets(true);
                    ParticleManager.SpawnParticle(ParticleManager.BType.ParticleShockwaveP, this.position);
                    ParticleManager.SpawnParticle(ParticleManager.BType.CarrierPortrait, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2));
                    currentPattern = berserkPattern;
                    patternIndex = 0;
                    SetState(currentPattern[0]);
                    currentHealth = maxHealth;
                    Collidable.PlaySound(23);
                }
                else
                {
                    ParticleManager.SpawnParticle(ParticleManager.BType.CarrierDeath, this.position);
                }
                WaveManager.bossCounter--;
            }

            // Anchors the bar half the texture size up and left of position, plus a further 20
            // pixels up.
            this.barOrigin = position + new Vector2(-texture.Width/2, -texture.Height/2 - 20);
            // Scales the red bar to the remaining health, truncating to whole pixels: with a
            // 120-pixel-wide texture, 50 of 200 health gives a width of 30.
            this.healthBar.Width = (int)(currentHealth * ((float)barWidth / maxHealth));

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The border is drawn first, then the black background, then the red health, so each
            // layer covers the one before. The origins put each bar's bottom-left at barOrigin,
            // with the border shifted by borderThickness to frame the bars, and every layer
            // follows the screen shake.
            spriteBatch.Draw(bBorderTexture, barOrigin + TheGame.shakeVector, barBorder, Color.White, 0, new Vector2(borderThickness,this.barBorder.Height-borderThickness), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(this.bbTexture, barOrigin + TheGame.shakeVector, backBar, Color.White, 0, new Vector2(0, this.backBar.Height), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(this.hbTexture, barOrigin + TheGame.shakeVector, healthBar, Color.White, 0, new Vector2(0, this.healthBar.Height), 1, SpriteEffects.None, 0);

            base.Draw(spriteBatch);
		}

        void NextState()
        {
            // Wraps to 0 after the last entry, so index 7 of the eight-entry first pattern goes
            // back to 0 and each pattern repeats until its phase ends.
            patternIndex = (patternIndex + 1) % currentPattern.Count();
            SetState(currentPattern[patternIndex]);
        }

        public override void DropPowerUp()
        {
            //Dont need to drop any powerup for this
        }
    }
}
