/*
 * Runs the player's ship as a singleton. Each Update reads the arrow keys, Shift, Z and X, moves
 * and clamps the ship, and fires and updates the current power, or all six from PowerManager under
 * elementalStorm; it also switches the power on or off within the energy budget. Enemy bullets
 * raise shock and imHit through EBullet.Hit; shock drains over time and, once past maxHealth,
 * converts all energy into capsules. At zero health the ship stops responding, spins and shrinks,
 * then triggers the game-over particle. Draw places the ship and sets barOrigin, which
 * DrawPowerPortrait reads for the bars.
 */
using System;
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Particles;

namespace Element.Player
{
    class PlayerShip : Collidable
    {
        /// <summary>
        /// Pixels per update on each axis, before the diagonal scale and speedModifier are applied.
        /// </summary>
        internal const float baseSpeed = 10;
        private static PlayerShip instance;

        internal int maxEnergy = 100;
        internal float currentEnergy;
        public Vector2 shakeVector = Vector2.Zero;


        /// <summary>
        /// Shock meter, raised by EBullet.Hit at 7 per damage point. It drains by 1 every 10
        /// updates and is kept at 0 or above.
        /// </summary>
        internal int shock;
        /// <summary>
        /// Cycles through 0 to 9 so shock drains once per 10 updates.
        /// </summary>
        private int shockSwitch;

        private Texture2D hitBoxTexture;

        /// <summary>
        /// Draw calls left for the hit shake and hit portrait. EBullet.Hit sets it to 30, and each
        /// Draw lowers it by one.
        /// </summary>
        internal int imHit;

        /// <summary>
        /// Static, so it is reset by Instantiate and shown by DrawPowerPortrait.
        /// </summary>
        public static long score;

        Rectangle healthBar;
        Rectangle shockBar;
        Rectangle energyBar;
        Rectangle backBar;

        Rectangle barBorder;

        /// <summary>
        /// A full bar is barWidth pixels, so health, shock and energy each map their maximum onto
        /// 50 pixels.
        /// </summary>
        int barHeight = 5;
        int barWidth = 50;
        int borderThickness = 1;

        Vector2 barOrigin;
        Texture2D hbTexture;
        Texture2D sbTexture;
        Texture2D ebTexture;
        Texture2D bbTexture;
        Texture2D bBorderTexture;

        Texture2D PowerPortrait;

        SpriteFont ScoreText;

        /// <summary>
        /// True between Activate and Deactivate, so each of them is called once per press of X.
        /// </summary>
        bool powerActive;
        public EarthBoulder earthBoulder;
        public WaterShield waterShield;
        public LaserShow laserShow;
        public PsychicDash psychicDash;

        public Power power;

        public bool elementalStorm;
        /// <summary>
        /// The ship's draw scale; after death it shrinks to 0 while the ship spins, and then the
        /// GameOver particle is spawned.
        /// </summary>
        float timeAlive = 1;

        



        SoundEffect[] hitSounds;


        /// <summary>
        /// Replaces the singleton with a new ship and resets the static score to 0.
        /// </summary>
        public static PlayerShip Instantiate(Vector2 pos, ContentManager theContent, Power thePower)
        {
            instance = new PlayerShip(pos, theContent, thePower);
            instance.alive = true;
            score = 0;
            return instance;
        }
        /// <summary>
        /// Returns the ship from the last Instantiate, or null before any.
        /// </summary>
        public static PlayerShip GetInstance()
        {
            try
            {
                return instance;
            }
            catch (System.NullReferenceException)
            {
                return null;
            }
        }

        private PlayerShip(Vector2 pos, ContentManager theContent, Power thePower)
            : base(theContent)
        {
            maxHealth = 100;
            currentHealth = maxHealth;
            currentEnergy = 0;
            shock = 0;
            alive = true;

            // playSound must be false here: power is still null, and the sound check reads
            // power.name without a null test.
            LoadPower(thePower, false);

            position = pos;
            velocity = Vector2.Zero;
            hitBoxTexture = Content.Load<Texture2D>("Player\\HitBox");

            hbTexture = Content.Load<Texture2D>("Misc\\Red");
            sbTexture = Content.Load<Texture2D>("Misc\\Gradient");
            ebTexture = Content.Load<Texture2D>("Misc\\Blue");
            bbTexture = Content.Load<Texture2D>("Misc\\Black");
            bBorderTexture = Content.Load<Texture2D>("Misc\\Gray");
            ScoreText = Content.Load<SpriteFont>("Player\\Font");

            // Hitbox is half the average of the hitbox texture's two sides.
            hitbox = (hitBoxTexture.Width + hitBoxTexture.Height) / 4f;

            speedModifier = 1;

            // These serve as source rectangles in DrawPowerPortrait. Only the health, shock and
            // energy widths are recomputed each Update.
            backBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, 2 * barWidth, barHeight);
            barBorder = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, 2 * (barWidth + borderThickness), barHeight + borderThickness * 2);
            healthBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth, barHeight);
            shockBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth, barHeight);
            energyBar = new Rectangle(TheGame.screenWidth / 2, TheGame.screenHeight, barWidth, barHeight);
            barOrigin = new Vector2(TheGame.screenWidth/2, TheGame.screenHeight);



            hitSounds = new SoundEffect[5];
            for (int i = 1; i <= 5; i++)
                hitSounds[i - 1] = Content.Load<SoundEffect>("Sounds\\hit" + i);

        }

        /// <summary>
        /// Switching to a different power deactivates the old one first. The change sound plays
        /// only when requested and the name differs. Loading the same power again changes neither
        /// but still resets the ship's texture to it.
        /// </summary>
        public void LoadPower(Power powerToBeLoaded, bool playSound)
        {
            if (power != null && !power.name.Equals(powerToBeLoaded.name))
            {
                power.Deactivate();
            }
            if (playSound && !power.name.Equals(powerToBeLoaded.name))
            {
                powerToBeLoaded.changeSound.Play(TheGame.sfxVol, 0, 0);
            }
            this.power = powerToBeLoaded;
            texture = powerToBeLoaded.texture;
        }

        public void playHitSound()
        {
            // Random.Next(5) picks index 0 to 4, one of the five clips, at default volume.
            hitSounds[TheGame.random.Next(5)].Play();
        }

        /// <summary>
        /// Velocity is set from the keys before base.Update, and clamping comes after it, so the
        /// clamp applies to the position base.Update leaves. While invisible, movement, firing and
        /// the first health check are skipped, but powers, energy, shock and death still run.
        /// </summary>
        public virtual void Update(GameTime gameTime, KeyboardState keyboardState, KeyboardState previousKeyboardState, int screenWidth, int screenHeight)
        {
            if (alive == true)
            {
                if (!invisible)
                {
                    

                    if (currentHealth <= 0)
                    {
                        alive = false;
                        power.deathSound.Play();
                    }

                    // Each axis ends as -1, 0 or 1; opposite keys cancel out.
                    int xVel = 0, yVel = 0;

                    if (keyboardState.IsKeyDown(Keys.Up))
                    {
                        yVel--;
                    }
                    if (keyboardState.IsKeyDown(Keys.Down))
                    {
                        yVel++;
                    }
                    if (keyboardState.IsKeyDown(Keys.Left))
                    {
                        xVel--;
                    }
                    if (keyboardState.IsKeyDown(Keys.Right))
                    {
                        xVel++;

                    }

                    velocity.X = xVel * baseSpeed;
                    velocity.Y = yVel * baseSpeed;
                    // mag < sqrt(2)
                    if (xVel != 0 && yVel != 0)
                    {
                        // 0.707 is about 1/√2, so a diagonal (10, 10) becomes (7.07, 7.07) and
                        // keeps a speed of about 10, the same as straight movement.
                        velocity.X *= (.707f);
                        velocity.Y *= (.707f);
                    }

                    if (keyboardState.IsKeyDown(Keys.LeftShift))
                    {
                        // Shift halves movement through speedModifier and also makes Draw show the
                        // hitbox.
                        speedModifier = .5f;
                    }
                    else
                    {
                        speedModifier = 1f;
                    }

                    base.Update(gameTime);

                    bool[] leaveBounds = LeavingBounds(screenWidth, screenHeight);
                    if (leaveBounds[0]) //left
                    {
                        // Clamping puts the ship's centre half a sprite inside the edge, so the
                        // whole sprite stays on screen, and zeroes velocity on that axis.
                        position.X = (texture.Width / 2);
                        velocity.X = 0;

                    }
                    if (leaveBounds[1]) //right
                    {
                        position.X = screenWidth - texture.Width / 2;
                        velocity.X = 0;

                    }
                    if (leaveBounds[2]) //up
                    {
                        position.Y = (texture.Height / 2);
                        velocity.Y = 0;

                    }
                    if (leaveBounds[3]) //down
                    {
                        position.Y = screenHeight - (texture.Height / 2);
                        velocity.Y = 0;

                    }
                    if (keyboardState.IsKeyDown(Keys.Z))
                    {
                        // Under elementalStorm, Z fires all six powers from PowerManager instead
                        // of the ship's own power.
                        if (elementalStorm)
                        {
                            PowerManager.Get(PowerManager.PowerName.Fire).PrimaryFire();
                            PowerManager.Get(PowerManager.PowerName.Earth).PrimaryFire();
                            PowerManager.Get(PowerManager.PowerName.Lightning).PrimaryFire();
                            PowerManager.Get(PowerManager.PowerName.Wind).PrimaryFire();
                            PowerManager.Get(PowerManager.PowerName.Water).PrimaryFire();
                            PowerManager.Get(PowerManager.PowerName.Psychic).PrimaryFire();
                        }
                        else
                        {
                            power.PrimaryFire();
                        }

                    }
                    
                }
                // Powers update even while invisible. All six update under elementalStorm so their
                // own timers keep running.
                if (elementalStorm)
                {
                    PowerManager.Get(PowerManager.PowerName.Fire).Update(gameTime);
                    PowerManager.Get(PowerManager.PowerName.Earth).Update(gameTime);
                    PowerManager.Get(PowerManager.PowerName.Lightning).Update(gameTime);
                    PowerManager.Get(PowerManager.PowerName.Wind).Update(gameTime);
                    PowerManager.Get(PowerManager.PowerName.Water).Update(gameTime);
                    PowerManager.Get(PowerManager.PowerName.Psychic).Update(gameTime);
                }
                else
                {
                    power.Update(gameTime);
                }
                


                // Activation needs energy strictly above the power's minEnergy and happens on the
                // first update that X is down. It ends when X is released or, unless the power
                // sets ignoreNoEnergy, when energy reaches 0.
                if (keyboardState.IsKeyDown(Keys.X) && !powerActive && currentEnergy > power.minEnergy)
                {
                    powerActive = true;
                    power.Activate();
                }
                else if ((!keyboardState.IsKeyDown(Keys.X) && powerActive) || (currentEnergy <= 0 && powerActive && !power.ignoreNoEnergy))
                {
                    powerActive = false;
                    power.Deactivate();
                }

                // With shock at 70, draining takes 700 updates.
                shockSwitch++;
                shockSwitch %= 10;
                if (shockSwitch == 0)
                {
                    shock--;
                }


                // Going past maxHealth (100) resets shock and spends energy in 2-point steps, one
                // capsule each, 40 pixels below the ship. Energy 9 runs 7, 5, 3, 1, -1 → 0 for 5
                // capsules, so ceil(energy / 2) capsules in all.
                if (shock > maxHealth)
                {
                    shock = 0;
                    while (currentEnergy > 0)
                    {
                        Vector2 vec = new Vector2(0, 40f);
                        currentEnergy -= 2f;
                        EBulletManager.ShootBullet(EBulletManager.BType.PlayerCapsule, position + vec, 0, 1);
                        if (currentEnergy < 0)
                            currentEnergy = 0;
                    }
                    PlaySound(24);
                    
                }
                if (shock < 0)
                    shock = 0;

                // Each width scales its value to barWidth: health 60 of 100 gives 30 pixels,
                // energy 100 of 100 gives 50. The int cast truncates.
                healthBar.Width = (int)(currentHealth * ((float)barWidth / maxHealth));
                shockBar.Width = (int)(shock * ((float)barWidth / maxHealth));
                energyBar.Width = (int)(currentEnergy * ((float)barWidth / maxEnergy));

                // Death here plays the death sound, makes the ship visible again, clears enemy
                // bullets with ClearBullets(false), switches the music to TheGame.songs[4] and
                // turns the power off.
                if (currentHealth <= 0)
                {
                    alive = false;
                    power.deathSound.Play();
                    invisible = false;
                    EBulletManager.ClearBullets(false);
                    MediaPlayer.Play(TheGame.songs[4]);
                    power.Deactivate();
                }
            }
            else if(timeAlive > 0)
            {
                // After death, each update spins the ship 0.1 radians and shrinks its scale by
                // 0.0025, so the shrink takes about 400 updates. The GameOver particle spawns at
                // screen centre in the update that reaches 0; after that this branch no longer
                // runs.
                drawRotation += .1f;
                timeAlive -= .0025f;
                if (timeAlive <= 0)
                {
                    ParticleManager.SpawnParticle(ParticleManager.BType.GameOver, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0, 1);
                }
            }
        }

        /// <summary>
        /// Sets barOrigin 40 pixels above the ship, or above psychicDash while invisible. If
        /// DrawPowerPortrait runs first in a frame, the bars lag one frame behind.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!invisible)
            {
                barOrigin = position + new Vector2(0, -40);
            
                if (imHit > 0)
                {
                    imHit--;
                    // Random.Next(-2, 3) gives -2 to 2 per axis; this shake is added on top of the
                    // global TheGame.shakeVector.
                    shakeVector = new Vector2(TheGame.random.Next(-2, 3), TheGame.random.Next(-2, 3));
                }
                else
                {
                    shakeVector = Vector2.Zero;
                }

                // Scale is timeAlive, so the sprite shrinks during the death spin.
                spriteBatch.Draw(texture,
                             position + shakeVector + TheGame.shakeVector,
                             null,
                             color,
                             drawRotation,
                            new Vector2(texture.Width / 2, texture.Height / 2),
                            timeAlive,
                            SpriteEffects.None,
                            0);
                
                

                // The hitbox shows only while Shift is held and the ship is alive.
                if (speedModifier == .5f && alive)
                {
                    spriteBatch.Draw(hitBoxTexture,
                        position,
                        null,
                        Color.White,
                        drawRotation,
                        new Vector2(hitBoxTexture.Width / 2, hitBoxTexture.Height / 2),
                        1,
                        SpriteEffects.None,
                        0);
                }
            }
            else
            {
                barOrigin = psychicDash.position + new Vector2(0, -40);
            }
        }
        /// <summary>
        /// Bars are laid out around barOrigin. The back bar is 100 wide and centred. Health and
        /// shock use their own width as origin X, so they grow leftward from the centre, while
        /// energy uses origin X 0 and grows rightward. The portrait sits at X = screenWidth, right
        /// of the play area, and the score sits 50 pixels further in.
        /// </summary>
        public void DrawPowerPortrait(SpriteBatch spriteBatch)
        {
            
            if (alive)
            {
                spriteBatch.Draw(bBorderTexture,
                        barOrigin + TheGame.shakeVector,
                        barBorder,
                        Color.White,
                        0,
                        new Vector2(barBorder.Width / 2, barBorder.Height - borderThickness),
                        1,
                        SpriteEffects.None,
                        0);
                spriteBatch.Draw(bbTexture,
                        barOrigin + TheGame.shakeVector,
                        backBar,
                        Color.White,
                        0,
                        new Vector2(backBar.Width / 2, backBar.Height),
                        1,
                        SpriteEffects.None,
                        0);
                
                spriteBatch.Draw(hbTexture,
                        barOrigin + TheGame.shakeVector,
                        healthBar,
                        Color.White,
                        0,
                        new Vector2(healthBar.Width, healthBar.Height),
                        1,
                        SpriteEffects.None,
                        0);
                spriteBatch.Draw(sbTexture,
                        barOrigin + TheGame.shakeVector,
                        shockBar,
                        Color.White,
                        0,
                        new Vector2(shockBar.Width, shockBar.Height),
                        1,
                        SpriteEffects.None,
                        0);
                // + healthBar.Height covers up a black line
                spriteBatch.Draw(ebTexture,
                        barOrigin + TheGame.shakeVector,
                        energyBar,
                        Color.White,
                        0,
                        new Vector2(0, healthBar.Height),
                        1,
                        SpriteEffects.None,
                        0);

                // While hit, portraitHit is drawn over the portrait, bobbing by three times the
                // ship's vertical shake (up to 6 pixels), and the shock bar is drawn two more
                // times on top.
                if (imHit > 0)
                {
                    spriteBatch.Draw(power.portrait,
                        new Vector2(TheGame.screenWidth, 0),
                        null,
                        Color.White,
                        0,
                        Vector2.Zero,
                        1,
                        SpriteEffects.None,
                        0);
                    spriteBatch.Draw(power.portraitHit,
                        new Vector2(TheGame.screenWidth, 0) + new Vector2(0, 3 * shakeVector.Y),
                        null,
                        Color.White,
                        0,
                        Vector2.Zero,
                        1,
                        SpriteEffects.None,
                        0);


                    spriteBatch.Draw(sbTexture,
                        barOrigin + TheGame.shakeVector,
                        shockBar,
                        Color.White,
                        0,
                        new Vector2(shockBar.Width, shockBar.Height),
                        1,
                        SpriteEffects.None,
                        0);
                    spriteBatch.Draw(sbTexture,
                        barOrigin + TheGame.shakeVector,
                        shockBar,
                        Color.White,
                        0,
                        new Vector2(shockBar.Width, shockBar.Height),
                        1,
                        SpriteEffects.None,
                        0);
                }
                else
                {
                    spriteBatch.Draw(power.portrait,
                        new Vector2(TheGame.screenWidth, 0),
                        null,
                        Color.White,
                        0,
                        Vector2.Zero,
                        1,
                        SpriteEffects.None,
                        0);
                }
            }
            else
            {
                // Once the ship is dead, only the dead portrait and the score are drawn; the bars
                // are hidden.
                spriteBatch.Draw(power.portraitDead,
                        new Vector2(TheGame.screenWidth, 0),
                        null,
                        Color.White,
                        0,
                        Vector2.Zero,
                        1,
                        SpriteEffects.None,
                        0);
            }
            spriteBatch.DrawString(ScoreText, "Score: " + score, new Vector2(TheGame.screenWidth + 50, 50), Color.White);
            
        }
        
    }
}
