/*
 * Runs the game. Initialize sets up a fullscreen 1280 by 800 back buffer and treats its left half
 * as the play area. It also loads shared content and creates the player and the static managers,
 * and then Update and Draw drive them once per frame. Update sends each frame down one of three
 * paths: the pause menu, which only edits volumes; dialogue, which only advances DialogueManager;
 * or normal play, which steps every manager and the player. Public static fields such as paused,
 * dialogue, gameOver, the shake values and the screen size carry state that other classes read and
 * set. Setting gameOver makes the next unpaused Update call Initialize again, which rebuilds
 * everything for a fresh run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.EnemyBullets;
using Element.Enemies;
using Element.Particles;
using Element.Player;
using Element.Backgrounds;
using Element.Dialogue;

namespace Element
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class TheGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Difficulty levels. Initialize starts every run on Lunatic, and the debug keys 1 to 4 can
        /// switch it.
        /// </summary>
        public enum Difficulty
        {
            Easy,
            Medium,
            Hard,
            Lunatic
        }

        /// <summary>
        /// Private switch for the debug key block in Update. Initialize sets it false.
        /// </summary>
        bool debugmode;

        /// <summary>
        /// One shared generator, used here for shake offsets, cloud timing and spawn positions, and
        /// read by particles such as BoosterPsychic.
        /// </summary>
        public static Random random;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Width of the play area, which is half the back buffer width (640 for the 1280 wide
        /// buffer), not the full screen. Managers receive this value and particles read it.
        /// </summary>
        public static int screenWidth;
        public static int screenHeight;

        /// <summary>
        /// Shake state. ShakeItUp sets it and Draw consumes it: shakeDuration counts down once per
        /// Draw call, and shakeVector holds the current frame's random offset, or zero when no
        /// shake is active.
        /// </summary>
        public static float shakeMagnitude;
        public static int shakeDuration = 0;
        public static Vector2 shakeVector;

        /// <summary>
        /// Updates left until the next cloud particle. It is reset to a random 5 to 119 after each
        /// spawn.
        /// </summary>
        public static int cloudCooldown;

        /// <summary>
        /// When true, Draw paints spaceTexture over spaceRect, which covers only the play area,
        /// before the other backgrounds.
        /// </summary>
        public static bool spaceBackground;
        public Rectangle spaceRect;
        private Texture2D spaceTexture;
        /// <summary>
        /// Clear colour for every frame, seen wherever nothing else is drawn.
        /// </summary>
        public static Color BackgroundColor;

        public static Difficulty difficulty;
        /// <summary>
        /// Keyboard state from the previous Update. It is compared with the current state to detect
        /// single presses and releases, and it is stored at the end of every Update, paused or not.
        /// </summary>
        public static KeyboardState previousKeyboardState;

        private PlayerShip player;

        public static bool windy;
        /// <summary>
        /// Set by other code, such as End when its ticker runs out, so that the next unpaused
        /// Update restarts the game through Initialize. Initialize resets it to false.
        /// </summary>
        public static bool gameOver;

        /// <summary>
        /// Twenty slots, of which Initialize fills only the first seven; the rest stay null.
        /// </summary>
        public static Song[] songs;
        public static bool paused = false;
        /// <summary>
        /// Volumes kept in the range 0 to 1. The arrow keys change them while paused, and the pause
        /// menu shows them as whole percentages.
        /// </summary>
        public static float sfxVol, bgmVol;
        private SpriteFont sfxText, bgmText;
        private Texture2D pauseMenu;
        /// <summary>
        /// Played when an arrow key is released in the pause menu, at the volume just set, so the
        /// player hears the new level.
        /// </summary>
        private SoundEffect volumeSound;

        //For the time being, this variable is public. But we likely want it to
        //be private, except with a public getter later on. For testing reasons, it's publically
        //and staticly accessable.
        public static bool dialogue = false;
        private Texture2D TestEnemyPortrait;

        /// <summary>
        /// Only creates the graphics device manager and sets the content root. Everything else is
        /// set up in Initialize, which a restart calls again.
        /// </summary>
        public TheGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            BackgroundColor = Color.RosyBrown;
            difficulty = Difficulty.Lunatic;
            // Content is loaded here rather than in LoadContent, so each restart loads these
            // assets again through the same ContentManager, which returns assets it already holds.
            // Both volume labels use the same font.
            sfxText = Content.Load<SpriteFont>("Player\\Pause");
            bgmText = Content.Load<SpriteFont>("Player\\Pause");
            // A restart resets both volumes to full, discarding any changes made in the pause
            // menu.
            sfxVol = 1.0f;
            bgmVol = 1.0f;
            MediaPlayer.Volume = bgmVol;

            debugmode = false;
            random = new Random();
            pauseMenu = Content.Load<Texture2D>("Misc\\Pause");
            volumeSound = Content.Load<SoundEffect>("Sounds\\Swarm");

            paused = false;
            // ApplyChanges must run before the size is read back from PresentationParameters
            // below.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 800;
            graphics.IsFullScreen = true;
            graphics.ApplyChanges();
            Window.Title = "Element";

            spaceBackground = false;
            spaceTexture = Content.Load<Texture2D>("Background\\Background");
            
            // Only half the width becomes the play area: 1280 / 2 gives 640, while the height
            // keeps the full 800.
            screenWidth = GraphicsDevice.PresentationParameters.BackBufferWidth / 2;
            screenHeight = GraphicsDevice.PresentationParameters.BackBufferHeight;

            spaceRect = new Rectangle(
                0,
                0,
                screenWidth,
                screenHeight);

            // Seeding the previous state with the keys held now stops a key that is already down
            // at start or restart from counting as a fresh press.
            previousKeyboardState = Keyboard.GetState();
            
            // PowerManager receives the player field by reference before PlayerShip is created, so
            // on the first run the field is still null at this call.
            PowerManager.Instantiate(ref player, Content);

            // The ship starts centred in the play area near the bottom, at (320, 720) for a 640 by
            // 800 area, with the Fire power loaded.
            PlayerShip.Instantiate(
                new Vector2(
                    screenWidth / 2,
                    screenHeight * 0.9f),
                Content,
                PowerManager.Get(PowerManager.PowerName.Fire)
                );
            // Cached reference used by Update and Draw for the per-frame player calls.
            player = PlayerShip.GetInstance();
            

            shakeVector = Vector2.Zero;

            windy = false;
            gameOver = false;

            // Managers are created after screenWidth and screenHeight are known, because they
            // receive the play-area size rather than the full back buffer.
            BulletManager.Instantiate(Content, screenWidth, screenHeight);
            ParticleManager.Instantiate(Content, screenWidth, screenHeight);
            EnemyManager.Instantiate(Content, screenWidth, screenHeight);
            EBulletManager.Instantiate(Content, screenWidth, screenHeight);
            WaveManager.Instantiate(Content, screenWidth, screenHeight);
            BackgroundManager.Instantiate(Content);
            DialogueManager.Instantiate(Content);

            songs = new Song[20];

            songs[0] = Content.Load<Song>("Songs\\MLPTheme");
            songs[1] = Content.Load<Song>("Songs\\SoManyWonders");
            songs[2] = Content.Load<Song>("Songs\\CutieMarkCrusaders");
            songs[3] = Content.Load<Song>("Songs\\WinterWrapUp");
            songs[4] = Content.Load<Song>("Songs\\GameOverGala");
            songs[5] = Content.Load<Song>("Songs\\VictoryGala");
            songs[6] = Content.Load<Song>("Songs\\GTGWE");

            // Songs loop until another one is played. Nothing in this class starts playback.
            MediaPlayer.IsRepeating = true;

            // base.Initialize runs LoadContent, which creates the SpriteBatch, so a restart also
            // builds a new one.
            base.Initialize();
            // Random.Next excludes its upper bound, so the first cloud comes after 5 to 119
            // updates.
            cloudCooldown = random.Next(5, 120);
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content asw well.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures, and release the one a
            // restart replaces.
            spriteBatch?.Dispose();
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Read once and used by every branch below, then saved as previousKeyboardState at the
            // end.
            KeyboardState ksCurrent = Keyboard.GetState();

            //Allows the game to exit
            if (ksCurrent.IsKeyDown(Keys.Escape))
            {
                // Exit is requested, but the rest of this update still runs.
                this.Exit();
            }
            // P toggles pause only on the update it goes down, so holding it does nothing more. It
            // works only while the player is alive and no dialogue is showing, which means a dead
            // player or an open dialogue cannot be paused.
            if (PlayerShip.GetInstance().alive && !dialogue && ksCurrent.IsKeyDown(Keys.P) && !previousKeyboardState.IsKeyDown(Keys.P))
            {
                paused = !paused;
                if (paused)
                {
                    // Music pauses and resumes with the game. Sound effects are not touched.
                    MediaPlayer.Pause();
                }
                else
                {        
                    MediaPlayer.Resume();
                }
            }

            // Paused frames skip all game logic and base.Update, and run only the volume controls
            // below.
            if (!paused)
            {
                // During dialogue the world is frozen: no manager, wave or player update runs,
                // only DialogueManager, which gets both keyboard states so it can detect presses.
                if (dialogue)
                {
                    DialogueManager.Update(gameTime, ksCurrent, previousKeyboardState);

                    // Dialogue ends once the boss counter drops to zero or below. The same check
                    // also runs at the end of every update.
                    if (WaveManager.bossCounter <= 0)
                    {
                        dialogue = false;
                    }
                }
                else
                {
                    // Updates all managers
                    BulletManager.Update(gameTime);
                    ParticleManager.Update(gameTime);
                    EnemyManager.Update(gameTime);
                    EBulletManager.Update(gameTime);
                    PowerManager.Update(gameTime);
                    BackgroundManager.Update(gameTime);
                    
                    // Waves and clouds advance only while the player is alive. The managers above
                    // and the player update keep running after death, so bullets and particles
                    // keep moving.
                    if (PlayerShip.GetInstance().alive)
                    {
                        WaveManager.Update(gameTime);

                        //------------Clouds
                        cloudCooldown--;
                        // Clouds spawn only when no boss is counted. The cooldown keeps counting
                        // down in the meantime, so a cloud appears on the first update after the
                        // boss counter falls below 1.
                        if (cloudCooldown <= 0 && WaveManager.bossCounter < 1)
                        {
                            // Each cloud enters 50 pixels above the top edge, at a random x across
                            // the play area.
                            ParticleManager.SpawnParticle(
                                ParticleManager.BType.ParticleCloud,
                                new Vector2(random.Next(0, screenWidth), -50),
                                0,
                                1);
                            cloudCooldown = random.Next(5, 120);
                        }
                    }

                    // Runs on every frame outside dialogue, whether the player is alive or dead,
                    // and receives both keyboard states and the play-area size.
                    player.Update(gameTime, ksCurrent, previousKeyboardState, screenWidth, screenHeight);
                }

                // if we are in debugmode, we can change difficulty, add fire, etc
                if (debugmode)
                {
                    // Debug keys act on every update they are held, not once per press.
                    if (ksCurrent.IsKeyDown(Keys.D1))
                    {
                        difficulty = Difficulty.Easy;
                    }
                    if (ksCurrent.IsKeyDown(Keys.D2))
                    {
                        difficulty = Difficulty.Medium;
                    }
                    if (ksCurrent.IsKeyDown(Keys.D3))
                    {
                        difficulty = Difficulty.Hard;
                    }
                    if (ksCurrent.IsKeyDown(Keys.D4))
                    {
                        difficulty = Difficulty.Lunatic;
                    }

                    if (ksCurrent.IsKeyDown(Keys.Q))
                    {
                        player.LoadPower(PowerManager.Get(PowerManager.PowerName.Fire), true);
                    }
                    if (ksCurrent.IsKeyDown(Keys.W))
                    {
                        player.LoadPower(PowerManager.Get(PowerManager.PowerName.Earth), true);
                    }
                    if (ksCurrent.IsKeyDown(Keys.E))
                    {
                        player.LoadPower(PowerManager.Get(PowerManager.PowerName.Lightning), true);
                    }
                    if (ksCurrent.IsKeyDown(Keys.R))
                    {
                        player.LoadPower(PowerManager.Get(PowerManager.PowerName.Wind), true);
                    }
                    if (ksCurrent.IsKeyDown(Keys.T))
                    {
                        player.LoadPower(PowerManager.Get(PowerManager.PowerName.Water), true);
                    }
                    if (ksCurrent.IsKeyDown(Keys.Y))
                    {
                        player.LoadPower(PowerManager.Get(PowerManager.PowerName.Psychic), true);
                    }
                    if (ksCurrent.IsKeyDown(Keys.A))
                    {
                        // A, S, D, F and G set energy in steps of 25, from 0 up to 100.
                        player.currentEnergy = 0;
                    }
                    if (ksCurrent.IsKeyDown(Keys.S))
                    {
                        player.currentEnergy = 25;
                    }
                    if (ksCurrent.IsKeyDown(Keys.D))
                    {
                        player.currentEnergy = 50;
                    }
                    if (ksCurrent.IsKeyDown(Keys.F))
                    {
                        player.currentEnergy = 75;
                    }
                    if (ksCurrent.IsKeyDown(Keys.G))
                    {
                        player.currentEnergy = 100;
                    }
                    if (ksCurrent.IsKeyDown(Keys.V))
                    {
                        // Because held keys act on every update, holding V flips elementalStorm
                        // once per frame.
                        player.elementalStorm = !player.elementalStorm;
                    }
                    // DEBUG to randomly spawn a Speeder enemy
                    if (ksCurrent.IsKeyDown(Keys.C))
                    {
                        // A Speeder appears on every update C is held, at least 50 pixels in from
                        // either side edge and up to 300 pixels above the top.
                        EnemyManager.SpawnEnemy(
                            EnemyManager.EType.EnemySpeeder,
                            new Vector2(random.Next(50, screenWidth - 50), random.Next(-300, 0)),
                            Collidable.DIRECTION.DOWN);
                    }
                }

                // base.Update runs only when the game is not paused.
                base.Update(gameTime);

                // The restart check comes after this frame's updates, so whatever set gameOver
                // finishes its frame first. Initialize then rebuilds the managers, the player, the
                // volumes and the songs.
                if (gameOver)
                {
                    Initialize();
                }
            }
            else
            {
                // A held arrow key changes a volume by 0.01 per update: Left and Right change the
                // effects volume, Up and Down change the music volume. A full sweep from 0 to 1
                // takes about 100 updates.
                if (ksCurrent.IsKeyDown(Keys.Left))
                {
                    sfxVol -= 0.01f;
                }
                if (ksCurrent.IsKeyDown(Keys.Right))
                {
                    sfxVol += 0.01f;
                }
                if (ksCurrent.IsKeyDown(Keys.Up))
                {
                    bgmVol += 0.01f;
                }
                if (ksCurrent.IsKeyDown(Keys.Down))
                {
                    bgmVol -= 0.01f;
                }

                // Set volume to 100
                if (sfxVol > 1)
                {
                    sfxVol = 1;
                }
                if (bgmVol > 1)
                {
                    bgmVol = 1;
                }

                // Clamping keeps both volumes within 0 to 1. For example, 0.005 minus 0.01 lands
                // just below zero and is reset to 0.
                if (sfxVol < 0)
                {
                    sfxVol = 0;
                }
                if (bgmVol < 0)
                {
                    bgmVol = 0;
                }

                // Play sound when volume has changed
                if ((previousKeyboardState.IsKeyDown(Keys.Left) && ksCurrent.IsKeyUp(Keys.Left))
                        || (previousKeyboardState.IsKeyDown(Keys.Right) && ksCurrent.IsKeyUp(Keys.Right)))
                {
                    // Fires on the release edge of a key, so one tone plays per adjustment however
                    // long the key was held. Effect keys preview at sfxVol and music keys at
                    // bgmVol.
                    volumeSound.Play(sfxVol, 0, 0);
                }
                if ((previousKeyboardState.IsKeyDown(Keys.Up) && ksCurrent.IsKeyUp(Keys.Up))
                        || (previousKeyboardState.IsKeyDown(Keys.Down) && ksCurrent.IsKeyUp(Keys.Down)))
                {
                    volumeSound.Play(bgmVol, 0, 0);
                }

                // Music volume is applied from this paused branch, on every paused frame, and
                // by Initialize.
                MediaPlayer.Volume = bgmVol;
            }
            
            // Saved in every mode, so a key held across a pause toggle is not read as a new press
            // afterwards.
            previousKeyboardState = ksCurrent;

            // Runs in every mode, including paused frames.
            if (WaveManager.bossCounter <= 0)
            {
                dialogue = false;
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The shake ticks once per Draw, not per Update. Each frame picks a new offset for
            // each axis between -magnitude/2 and +magnitude/2; for example, magnitude 10 gives
            // offsets in [-5, 5).
            if (shakeDuration > 0)
            {
                shakeVector = new Vector2((float)(random.NextDouble() - 0.5) * shakeMagnitude, (float)(random.NextDouble() - 0.5) * shakeMagnitude);
                shakeDuration -= 1;
            }
            else
            {
                shakeVector = Vector2.Zero;
            }
            GraphicsDevice.Clear(BackgroundColor);
            // One SpriteBatch pass in the default deferred mode, so the call order below is the
            // layer order and later draws cover earlier ones.
            spriteBatch.Begin();

            if (spaceBackground)
            {
                drawSpaceBackground(spriteBatch);
            }

            // Layers from back to front: backgrounds, particles under bullets, player bullets,
            // particles over bullets, the player, enemy bullets, enemies, then particles over
            // ships.
            BackgroundManager.Draw(spriteBatch);
            
            ParticleManager.DrawUnderBullets(spriteBatch);
            BulletManager.Draw(spriteBatch);

            ParticleManager.DrawOverBullets(spriteBatch);
            player.Draw(spriteBatch);

            EBulletManager.Draw(spriteBatch);
            EnemyManager.Draw(spriteBatch);

            //------- Each manager's most layered particles for now, to cover ships
            ParticleManager.DrawOverShips(spriteBatch);

            // Dialogue is drawn over the playfield but under the power portrait.
            if (dialogue)
                DialogueManager.Draw(spriteBatch);

            player.DrawPowerPortrait(spriteBatch);

            //draws dead player on top of power portrait
            if (!PlayerShip.GetInstance().alive)
            {
                player.Draw(spriteBatch);
            }

            // Drawn after every layer except the pause menu.
            ParticleManager.DrawOverEverything(spriteBatch);

            if (paused)
            {
                // Volumes are shown truncated to whole percents, so 0.999 shows as 99. Each text
                // is measured so that its origin can be set to its centre.
                Vector2 sfxDimensions = sfxText.MeasureString(((int)(sfxVol * 100)).ToString());
                Vector2 bgmDimensions = bgmText.MeasureString(((int)(bgmVol * 100)).ToString());
                // The pause image is centred on the play area, at (320, 400) for 640 by 800.
                spriteBatch.Draw(pauseMenu, new Vector2(screenWidth / 2, screenHeight / 2), null, Color.White, 0, new Vector2(pauseMenu.Width / 2, pauseMenu.Height / 2), 1, SpriteEffects.None, 0);
                // The numbers sit at fixed fractions of the play area, computed with integer
                // arithmetic. For example, x = 77 * 640 / 128 = 385, and y = 135 * 800 / 256 = 421
                // for effects and 149 * 800 / 256 = 465 for music.
                spriteBatch.DrawString(sfxText, ((int)(sfxVol * 100)).ToString(), new Vector2((77 * screenWidth / 128), (135 * screenHeight / 256)), Color.White, 0, sfxDimensions / 2, 1, SpriteEffects.None, 0);
                spriteBatch.DrawString(bgmText, ((int)(bgmVol * 100)).ToString(), new Vector2((77 * screenWidth / 128), (149 * screenHeight / 256)), Color.White, 0, bgmDimensions / 2, 1, SpriteEffects.None, 0);
            }
            

            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Replaces any running shake instead of adding to it, so a later, weaker call cuts a
        /// stronger one short. Duration counts Draw calls.
        /// </summary>
        public static void ShakeItUp(float magnitude, int duration)
        {
            shakeDuration = duration;
            shakeMagnitude = magnitude;
        }

        /// <summary>
        /// Stretches spaceTexture over the play-area rectangle only.
        /// </summary>
        private void drawSpaceBackground(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(spaceTexture, spaceRect, Color.White);
        }
    }
}
