/*
 * Builds and runs one fixed, scripted sequence of level events, held as a single queue owned by
 * one shared instance. The private constructor fills the queue in play order: waits, dialogue,
 * songs, clouds, terrain changes, enemy spawns and boss sections. It also records the screen size
 * that several spawn positions are computed from. Instantiate creates the instance and must run
 * before the static Update, which touches only the entry at the head of the queue on each call.
 * The head is dequeued once it reports done and the shared bossCounter is zero or below, so each
 * entry is updated only after every entry ahead of it has been removed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using static Element.Enemies.EnemyManager;

namespace Element.Enemies
{
    /// <summary>
    /// Static members reach the queue through the instance field, so only the manager from the most
    /// recent Instantiate call is ever updated.
    /// </summary>
    class WaveManager
    {
        /// <summary>
        /// Set only by Instantiate and null until then; Update dereferences it without a check.
        /// </summary>
        private static WaveManager instance;
        /// <summary>
        /// The front entry is the only one being updated and the entries behind it wait, so the
        /// enqueue order in the constructor is the play order.
        /// </summary>
        public Queue<Wave> Waves;
        /// <summary>
        /// Gate on dequeuing: while it is above zero, a finished head entry stays at the front. It
        /// is public and static, so code outside this class can change it. The constructor and
        /// every dequeue set it back to zero, so a raised count only holds the entry that is at the
        /// head at that moment.
        /// </summary>
        public static int bossCounter;
        /// <summary>
        /// Copied from the constructor arguments before any wave is built, because several spawn
        /// positions below are computed from these fields.
        /// </summary>
        private static int screenWidth;
        private static int screenHeight;
        /// <summary>
        /// Read-only views of the size passed to the most recent Instantiate call.
        /// </summary>
        public static int ScreenWidth { get => screenWidth; }
        public static int ScreenHeight { get => screenHeight; }

        /// <summary>
        /// Private, so the queue is only built through Instantiate, and each build starts again
        /// from the first entry.
        /// </summary>
        private WaveManager(ContentManager Content, int width, int height)
        {
            // Reset here so a rebuilt queue does not start with a count left over from an earlier
            // run.
            bossCounter = 0;
            Waves = new Queue<Wave>();
            // Must come before the enqueues: values such as screenWidth + 400 are read at
            // construction time, and on the first run these static fields would still be 0.
            screenWidth = width;
            screenHeight = height;



            #region Beginning (No Boss), Waves 0 - 28
            //Wave 0: Start Music, Wave 1: Basic Intro
            Waves.Enqueue(new WaveSong(0, 0));
            // Positioned from TheGame's screen fields rather than the constructor's width and
            // height, so it follows those fields; at 800 by 600 the values passed are 400 and 300.
            Waves.Enqueue(new WaveSequenceVert(0, true, TheGame.screenWidth/2, 1, TheGame.screenHeight/2, Collidable.DIRECTION.DOWN, EType.EnemyTutorial) );
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue(new WaveDialogue(9));
            Waves.Enqueue(new WaveSong(0, 1));
            Waves.Enqueue(new WaveWait(400, 0));
            Waves.Enqueue(new WaveClouds(100));
            Waves.Enqueue(new WaveWait(300, 0));

            Waves.Enqueue(new WaveTerrainChange(0));

            
            Waves.Enqueue(new WaveWait(540, 0));
            Waves.Enqueue(new WaveSequenceVert(5, true, 75f, 100, -25f, Collidable.DIRECTION.DOWN, EType.EnemyBasic));

            //Wave 2: Basic Extension
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 2, -200f, Collidable.DIRECTION.RIGHT, EType.EnemySpeeder));

            //Wave 3: Speed Attack
            Waves.Enqueue(new WaveWait( 60, 0));
            // screenWidth + 400 is 1200 on an 800-wide screen; the next left-moving entry uses
            // screenWidth + 200, which is 1000 at that width.
            Waves.Enqueue(new WaveSequenceHor(0, false, 50f, 1, screenWidth+400, Collidable.DIRECTION.LEFT, EType.EnemyDropship));
            Waves.Enqueue(new WaveWait( 60, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 2, screenWidth+200, Collidable.DIRECTION.LEFT, EType.EnemySpeeder));
            // No wait separates this entry from the horizontal one above, so it is updated as soon
            // as that entry is done and dequeued.
            Waves.Enqueue( new WaveSequenceVert(60, true, 100f, 100, -50f, Collidable.DIRECTION.DOWN, EType.EnemyMissile));

            //Wave 4: Armored Extension
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue( new WaveSequenceVert(0, false, 75f, 100, 0f, Collidable.DIRECTION.DOWN, EType.EnemyBasic));
            // Same arguments as the entry above apart from the boolean, so the two differ only in
            // that flag.
            Waves.Enqueue( new WaveSequenceVert(0, true, 75f, 100, 0f, Collidable.DIRECTION.DOWN, EType.EnemyBasic)  );

            //Wave 5: Pincer Plight
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue( new WaveSequenceVert(30, true, 75f, 100, 0f, Collidable.DIRECTION.DOWN, EType.EnemyBasic)  );
            Waves.Enqueue(new WaveWait(30, 0));
            Waves.Enqueue( new WaveSequenceHor(30, false, 100f, 2, -200f, Collidable.DIRECTION.RIGHT, EType.EnemySpeeder));
            Waves.Enqueue(new WaveWait(30, 0));
            Waves.Enqueue( new WaveSequenceVert(30, true, 75f, 100, 0f, Collidable.DIRECTION.DOWN, EType.EnemyBasic));

            //Wave 6: Speed Pincer Shock 
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveSequenceVert(0, true, 100f, 100, 0f, Collidable.DIRECTION.DOWN, EType.EnemyBasic));
            Waves.Enqueue(new WaveWait( 120, 0));
            // Mirrored pair: one at 100 and one at screenWidth - 100 (700 on an 800-wide screen),
            // both starting from TheGame.screenHeight.
            Waves.Enqueue(new WaveSequenceVert(0, true, 100f, 1, TheGame.screenHeight, Collidable.DIRECTION.UP, EType.EnemySpeeder));
            Waves.Enqueue(new WaveSequenceVert(0, true, screenWidth - 100, 1, TheGame.screenHeight, Collidable.DIRECTION.UP,EType.EnemySpeeder));

            //Wave 7: Fortress Field
            Waves.Enqueue(new WaveWait(240, 0));
            Waves.Enqueue(new WaveVFormation(0, 2, 0, Collidable.DIRECTION.DOWN, EType.EnemyTankRing));
            Waves.Enqueue(new WaveWait(0, 2));
            // A right-moving entry from -100 and a left-moving one from screenWidth + 100 (900 at
            // 800 wide), so the two start values sit 100 beyond 0 and 100 beyond screenWidth.
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 3, - 100, Collidable.DIRECTION.RIGHT, EType.EnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 3, screenWidth+100, Collidable.DIRECTION.LEFT, EType.EnemyHoming));
            Waves.Enqueue(new WaveVFormation(0, 3, 0, Collidable.DIRECTION.DOWN, EType.EnemyHoming));

            //Wave 8: Bordering Bombard
            Waves.Enqueue(new WaveWait(480, 0));
            // Repeats the three entries of the previous block with identical arguments.
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 3, - 100, Collidable.DIRECTION.RIGHT, EType.EnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 3, screenWidth+100, Collidable.DIRECTION.LEFT, EType.EnemyHoming));
            Waves.Enqueue(new WaveVFormation(0, 3, 0, Collidable.DIRECTION.DOWN, EType.EnemyHoming));

            //Wave 9: Dissident Drop
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 50f, 1, -400, Collidable.DIRECTION.RIGHT, EType.EnemyDropship));
            Waves.Enqueue(new WaveVFormation(0, 5, 0, Collidable.DIRECTION.DOWN, EType.EnemyMissile));

            //Wave 10: Invasion Intercept
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 50, Collidable.DIRECTION.DOWN, EType.EnemyBasic));
            // The four homing entries pair vertical starts using both booleans with horizontal
            // starts at 0 and at screenWidth, all queued back to back with no wait between them.
            Waves.Enqueue(new WaveSequenceVert(0, false, 50, 3, 0, Collidable.DIRECTION.DOWN, EType.EnemyHoming));
            Waves.Enqueue(new WaveSequenceVert(0, true, 50, 3, 0, Collidable.DIRECTION.DOWN, EType.EnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 50, 3, 0, Collidable.DIRECTION.RIGHT, EType.EnemyHoming));
            Waves.Enqueue( new WaveSequenceHor(0, false, 50, 3, screenWidth, Collidable.DIRECTION.LEFT, EType.EnemyHoming));
            #endregion

            #region Wave "28": Boss - Siege Cruiser
            // Boss sections open with a wait, a dialogue and a song entry, in that order, before
            // the single boss spawn.
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveDialogue(12));
            //Wave 28: Boss - Siege Cruiser & Forever Field 
            Waves.Enqueue(new WaveSong(0, 6));
            // The entries after the boss spawn are reached only once it reports done while
            // bossCounter is not above zero.
            Waves.Enqueue(new WaveVFormation(0, 1, 0, Collidable.DIRECTION.DOWN, EType.EnemyBattleCruiser));
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue( new WaveSequenceHor(10, false, 100f, 1, -350, Collidable.DIRECTION.RIGHT, EType.EnemyDropship));
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue(new WaveSequenceHor(10, false, 50f, 1, -400, Collidable.DIRECTION.RIGHT, EType.EnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, -350, Collidable.DIRECTION.RIGHT, EType.EnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 150f, 1, -400, Collidable.DIRECTION.RIGHT, EType.EnemyDropship));
            Waves.Enqueue(new WaveWait(0, 1));
            #endregion

            #region Zurth; Waves 29 - 49
            //Wave 29: Zurth is introduced, Earth is invaded
            Waves.Enqueue(new WaveWait(300, 0));
            // Section changes repeat a dialogue, clouds, wait, song and terrain run; this one
            // passes 1 to WaveTerrainChange where the opening passed 0.
            Waves.Enqueue(new WaveDialogue(3));
            Waves.Enqueue(new WaveClouds(100));
            Waves.Enqueue(new WaveWait(300, 0));
            Waves.Enqueue(new WaveSong(0, 2));
            Waves.Enqueue(new WaveTerrainChange(1));
            
            Waves.Enqueue(new WaveWait(180, 0));
            //Wave 31: Dropship (China): Dropships and Navigate!
            Waves.Enqueue(new WaveSequenceHor(10, false, 100f, 1, -350, Collidable.DIRECTION.RIGHT, EType.ZnemyDropship));
            Waves.Enqueue(new WaveWait(180, 0));

            //Wave 32: Eggs(Lots of Eggs)
            Waves.Enqueue(new WaveCluster(0, 20, 1, EType.ZnemyEgg));

            //Wave 33: Chasers (Upper Atmosphere)
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceVert(0, false, 100f, 2, 0, Collidable.DIRECTION.DOWN, EType.ZnemyChaser));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, 0, Collidable.DIRECTION.RIGHT, EType.ZnemyChaser));

            //Wave 34: Give Em the Slip
            Waves.Enqueue(new WaveWait(180, 0));
            Waves.Enqueue(new WaveSequenceVert(0, true, 100f, 2, 0, Collidable.DIRECTION.DOWN, EType.ZnemyChaser));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, screenWidth, Collidable.DIRECTION.LEFT, EType.ZnemyChaser));

            //Wave 35: Basic Revisit
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 50, Collidable.DIRECTION.DOWN, EType.ZnemyBasic));

            //Wave 36: Eggs (Blueprints) - 20 eggs.
            Waves.Enqueue(new WaveWait(180, 0)); //waves should be around 180
            // Same cluster arguments as the earlier egg entry except .5f in place of 1.
            Waves.Enqueue(new WaveCluster(0, 20, .5f, EType.ZnemyEgg));

            //Wave 37: SpitterSqueeze
            Waves.Enqueue(new WaveWait(210, 0));
            Waves.Enqueue(new WaveSequenceVert(0, true, 100f, 2, screenHeight, Collidable.DIRECTION.UP, EType.ZnemySpitter));
            // The only horizontal entry in this block that passes true; its start is screenWidth,
            // paired with the vertical entry that starts at screenHeight.
            Waves.Enqueue(new WaveSequenceHor(0, true, 300f, 1, screenWidth, Collidable.DIRECTION.LEFT, EType.ZnemySpitter));

            //Wave 40: SpitterSqueeze 2
            Waves.Enqueue(new WaveWait(270, 0));
            // Mirror of the previous block: the starts move from screenHeight and screenWidth to
            // 0, and the directions reverse.
            Waves.Enqueue(new WaveSequenceVert(0, false, 100f, 2, 0, Collidable.DIRECTION.DOWN, EType.ZnemySpitter));
            Waves.Enqueue(new WaveSequenceHor(0, false, 300f, 1, 0, Collidable.DIRECTION.RIGHT, EType.ZnemySpitter));

            //Wave 41: Brick by Brick
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveSequenceVert(60, true, 75f, 100, 0f, Collidable.DIRECTION.DOWN, EType.ZnemyBasic));

            //Wave 42: Mass Swarm (North to South) - RapidFire of Chasers!
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveSequenceVert(0, true, 100f, 100,TheGame.screenHeight, Collidable.DIRECTION.UP, EType.ZnemyChaser));

            //Wave 42.5: Bunky Bulwark Bantz - 20 eggs
            Waves.Enqueue(new WaveCluster(0, 20, .5f, EType.ZnemyEgg));
            Waves.Enqueue(new WaveWait(60, 0));
            // On an 800 by 600 screen, integer division gives 2*800/3 = 533 and 600/6 = 100, so
            // the Vector2 is (533, 100). The multiplication runs first, so this differs from
            // 2*(800/3) = 532 when the width is not a multiple of 3.
            Waves.Enqueue(new WaveRandomPosition(10, 12, new Vector2(2*screenWidth/3, screenHeight / 6), 200, Collidable.DIRECTION.ZERO, EType.ZnemySpitter));

            //Wave 43: Surveillence Scrutiny
            Waves.Enqueue(new WaveWait(120, 0));
            Waves.Enqueue(new WaveSequenceVert(60, true, 75f, 100, 0f, Collidable.DIRECTION.DOWN, EType.ZnemyBasic));
            Waves.Enqueue(new WaveSequenceVert(60, false, 75f, 100, -50, Collidable.DIRECTION.DOWN, EType.ZnemyBasic));

            //Wave 44: Drop Party!
            Waves.Enqueue(new WaveCluster(0, 10, 3, EType.ZnemyEgg));
            Waves.Enqueue(new WaveWait(60, 0));
            Waves.Enqueue(new WaveSequenceHor(10, false, 100f, 1, -350, Collidable.DIRECTION.RIGHT, EType.ZnemyDropship));
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceVert(60, true, 100f, 100,TheGame.screenHeight, Collidable.DIRECTION.UP, EType.ZnemyChaser));

            //Wave 45: Plantation Protection: A sweeping corner crusher!
            Waves.Enqueue(new WaveWait(480, 0));
            // Three entries at a half, a quarter and three quarters of TheGame.screenWidth (400,
            // 200 and 600 at 800 wide). The middle one starts at -screenHeight/12 and the side
            // ones at -screenHeight/8, which are -50 and -75 at 600 high.
            Waves.Enqueue(new WaveSequenceVert(20, true, TheGame.screenWidth/2, 1, -TheGame.screenHeight/12, Collidable.DIRECTION.DOWN, EType.ZnemyTankSpray));
            Waves.Enqueue(new WaveSequenceVert(20, true, TheGame.screenWidth/4, 1, -TheGame.screenHeight/8, Collidable.DIRECTION.DOWN, EType.ZnemyTankSpray));
            Waves.Enqueue(new WaveSequenceVert(20, true, TheGame.screenWidth*3/4, 1, -TheGame.screenHeight/8, Collidable.DIRECTION.DOWN, EType.ZnemyTankSpray));

            //Wave 46: A Tempting Morsel...
            Waves.Enqueue(new WaveWait(0, 3));
            Waves.Enqueue(new WaveCluster(0, 10, 3, EType.ZnemyEgg));
            Waves.Enqueue(new WaveWait(60, 0));
            Waves.Enqueue(new WaveSequenceHor(10, false, 100f, 1, -350, Collidable.DIRECTION.RIGHT, EType.ZnemyDropship));

            //Wave 47: Fixed Failure: A fan of the formation from early on to encourage multiple moves! 
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 0, Collidable.DIRECTION.DOWN, EType.ZnemyBasic));
            // A right-moving entry from -200 and a left-moving one from screenWidth + 200, with
            // all other arguments matching.
            Waves.Enqueue(new WaveSequenceHor(0, false, 200f, 100, - 200, Collidable.DIRECTION.RIGHT, EType.ZnemyChaser));
            Waves.Enqueue(new WaveSequenceHor(0, false, 200f, 100, screenWidth+200, Collidable.DIRECTION.LEFT, EType.ZnemyChaser));
            #endregion

            #region Boss - Swarm Guardian
            //Wave 47.5: Boss - Swarm Guardian & Spawned Back Swarm (Eggs)
            Waves.Enqueue(new WaveWait(480, 0));
            // Same layout as the first boss section: wait, dialogue, a song entry with 6 as in
            // every boss section, a one-entry WaveVFormation boss, then supporting spawns
            // separated by WaveWait(0, 1).
            Waves.Enqueue(new WaveDialogue(9));
            Waves.Enqueue(new WaveSong(0, 6));
            Waves.Enqueue(new WaveVFormation(0, 1, 0, Collidable.DIRECTION.DOWN, EType.ZnemySwarmGuardian));
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue(new WaveCluster(0, 10, 3, EType.ZnemyEgg));
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue(new WaveSequenceHor(10, false, 50f, 1, -400, Collidable.DIRECTION.RIGHT, EType.ZnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, -350, Collidable.DIRECTION.RIGHT, EType.ZnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 150f, 1, -400, Collidable.DIRECTION.RIGHT, EType.ZnemyDropship));
            Waves.Enqueue(new WaveWait(0, 1));
            #endregion

            #region Timothy, Waves 48 - 74
            //Wave 48: Timothy is introduced, Earth is invaded
            Waves.Enqueue(new WaveWait(300, 0));
            Waves.Enqueue(new WaveDialogue(3));
            Waves.Enqueue(new WaveClouds(100));
            Waves.Enqueue(new WaveWait(300, 0));
            Waves.Enqueue(new WaveSong(0, 3));
            Waves.Enqueue( new WaveTerrainChange(2));

            //Wave 49: Dropships: Pnemy is very nice :)
            Waves.Enqueue(new WaveWait(240, 0));
            Waves.Enqueue(new WaveSequenceHor(10, false, 100f, 1, -50, Collidable.DIRECTION.RIGHT, EType.PnemyDropship));

            //Wave 50: Behind your back: Pnemy decides to stab you instead.
            Waves.Enqueue(new WaveWait(560, 0));
            // screenWidth * 1.05f is float arithmetic, giving 840 at 800 wide; the later cannon
            // entry's 1.2f gives 960.
            Waves.Enqueue(new WaveSequenceHor(60, false, 100f, 3, screenWidth*1.05f, Collidable.DIRECTION.LEFT, EType.PnemyCannon));
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceVert(50, true, 100f, 5, -25, Collidable.DIRECTION.DOWN, EType.PnemyBasic));
            Waves.Enqueue(new WaveSequenceVert(50, false, 100f, 5, -25, Collidable.DIRECTION.DOWN, EType.PnemyBasic));

            //Wave 51: Cannon Extension
            Waves.Enqueue(new WaveWait(180, 0));
            Waves.Enqueue(new WaveSequenceHor(0,false, 200f, 2, screenWidth*1.05f, Collidable.DIRECTION.LEFT, EType.PnemyCannon));
            Waves.Enqueue(new WaveWait(60, 0));
            Waves.Enqueue(new WaveSequenceHor(0,false, 200f, 2, screenWidth*1.2f, Collidable.DIRECTION.LEFT, EType.PnemyCannon));

            //Wave 52: Bad Relations
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, -30, Collidable.DIRECTION.DOWN, EType.PnemyHoming));

            //Wave 53 Fortified Forces
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 2, 0, Collidable.DIRECTION.DOWN, EType.PnemySentry));
            Waves.Enqueue(new WaveVFormation(0, 13, 200, Collidable.DIRECTION.DOWN, EType.PnemyBasic));

            //Wave 54: Holding Meat Shields Hostage - Belfry Front
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 1, 0, Collidable.DIRECTION.DOWN, EType.PnemySentry));

            //Wave 54.5, Midpoints: Hail Guns
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 2, 0, Collidable.DIRECTION.DOWN, EType.PnemySentry));
            Waves.Enqueue(new WaveVFormation(0, 7, 30, Collidable.DIRECTION.DOWN, EType.PnemyHoming));

            //Wave 55: Holding Meat Shields Hostage - Fortress Defenders
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 1, 0, Collidable.DIRECTION.DOWN, EType.PnemySentry));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 3, -200f, Collidable.DIRECTION.RIGHT, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 3, screenWidth+200f, Collidable.DIRECTION.LEFT, EType.PnemyHoming));

            //Wave 56: Basic Revisit
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 50, Collidable.DIRECTION.DOWN, EType.PnemyBasic));

            //Wave 57: Cannon Ring Fire
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveSequenceVert(0, false, 100f, 100, -25, Collidable.DIRECTION.DOWN, EType.PnemyCannon));

            //Wave 58: Dropship Delivery
            Waves.Enqueue(new WaveWait(360, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, -50, Collidable.DIRECTION.RIGHT, EType.PnemyDropship));
            // TheGame.screenWidth + 50 mirrors the -50 of the right-moving dropship above it.
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, TheGame.screenWidth+50, Collidable.DIRECTION.LEFT, EType.PnemyDropship));

            //Wave 60: Trio Tailing
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceVert(10, true, 100f, 100,-25, Collidable.DIRECTION.DOWN, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceVert(10, false, 100f, 100,-25, Collidable.DIRECTION.DOWN, EType.PnemyHoming));

            //Wave 61: Swarm and Bombard
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 0, Collidable.DIRECTION.DOWN, EType.PnemyBasic));
            Waves.Enqueue(new WaveWait(60, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 30, Collidable.DIRECTION.DOWN, EType.PnemyHoming));

            //Wave 62: Skirmish - TVTVTVTVTVT...
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, -50f, Collidable.DIRECTION.RIGHT, EType.PnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, TheGame.screenWidth+50, Collidable.DIRECTION.LEFT, EType.PnemyDropship));

            //Wave 65: Front Line Fight
            Waves.Enqueue(new WaveWait(600, 0));
            // Quarter and three-quarter positions of TheGame.screenWidth, both starting at
            // -screenHeight/8.
            Waves.Enqueue(new WaveSequenceVert(45, true, TheGame.screenWidth/4, 1, -TheGame.screenHeight/8, Collidable.DIRECTION.DOWN, EType.PnemyTemplar));
            Waves.Enqueue(new WaveSequenceVert(45, true, TheGame.screenWidth*3/4, 1, -TheGame.screenHeight/8, Collidable.DIRECTION.DOWN, EType.PnemyTemplar));
            Waves.Enqueue(new WaveWait(0, 1));

            //Gotta spice it up again... create a chokepoint at the bottom.
            Waves.Enqueue(new WaveWait(60, 0));
            Waves.Enqueue(new WaveVFormation(0, 7, 30, Collidable.DIRECTION.DOWN, EType.PnemyHoming));
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 50f, 1, -50f, Collidable.DIRECTION.RIGHT, EType.PnemySentry));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, TheGame.screenWidth+50, Collidable.DIRECTION.LEFT, EType.PnemySentry));

            //Reduce space
            Waves.Enqueue(new WaveWait( 60, 0));
            Waves.Enqueue(new WaveVertBothSides(90, 100, 100, -30, Collidable.DIRECTION.DOWN, EType.PnemyBasic));
            Waves.Enqueue(new WaveWait(420, 0));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, -50f, Collidable.DIRECTION.RIGHT, EType.PnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, TheGame.screenWidth+50, Collidable.DIRECTION.LEFT, EType.PnemyDropship));
            Waves.Enqueue(new WaveSequenceHor(0, false, 50f, 1, -100f, Collidable.DIRECTION.RIGHT, EType.PnemySentry));
            Waves.Enqueue(new WaveSequenceHor(0, false, 150f, 1, 0f, Collidable.DIRECTION.RIGHT, EType.PnemySentry));

            //Zig Zag Zinger
            Waves.Enqueue(new WaveWait(720, 0));
            // Three mirrored pairs whose starts step further out (0 and screenWidth, -100 and
            // screenWidth + 100, -200 and screenWidth + 200) while the third argument rises from
            // 100f to 200f to 300f.
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, 0f, Collidable.DIRECTION.RIGHT, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 100f, 1, screenWidth, Collidable.DIRECTION.LEFT, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 200f, 1, -100f, Collidable.DIRECTION.RIGHT, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 200f, 1, screenWidth+100, Collidable.DIRECTION.LEFT, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 300f, 1, -200f, Collidable.DIRECTION.RIGHT, EType.PnemyHoming));
            Waves.Enqueue(new WaveSequenceHor(0, false, 300f, 1, screenWidth+200, Collidable.DIRECTION.LEFT, EType.PnemyHoming));

            //Slightly stronger defense than last time!  Hoorah
            Waves.Enqueue(new WaveVFormation(0, 1, 30, Collidable.DIRECTION.DOWN, EType.PnemySentry));
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveVFormation(0, 9, 30, Collidable.DIRECTION.DOWN, EType.PnemyBasic));
            Waves.Enqueue(new WaveWait(60, 0));
            Waves.Enqueue(new WaveVFormation(0, 1, 30, Collidable.DIRECTION.DOWN, EType.PnemySentry));
            #endregion

            #region Boss - Carrier
            //Wave 68, Boss - Carrier and Niners... Dropships and Sentries
            Waves.Enqueue(new WaveWait(480, 0));
            Waves.Enqueue(new WaveDialogue(11));
            Waves.Enqueue(new WaveSong(0, 6));
            Waves.Enqueue(new WaveVFormation(0, 1, 0, Collidable.DIRECTION.DOWN, EType.PnemyCarrier));
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue(new WaveVFormation(0, 3, 30, Collidable.DIRECTION.DOWN, EType.PnemySentry));
            Waves.Enqueue(new WaveWait(0, 1));
            Waves.Enqueue(new WaveSequenceHor(10, false, 50f, 1, 0, Collidable.DIRECTION.RIGHT, EType.PnemyDropship));
            Waves.Enqueue(new WaveWait(0, 1));
            // The last entry: once it is dequeued the queue is empty, and later Update calls do
            // nothing.
            Waves.Enqueue(new WaveDialogue(2));
            #endregion
        }

        /// <summary>
        /// Replaces any previous instance and rebuilds the whole queue, which also resets
        /// bossCounter and the stored screen size; GetInstance and Update then use this new
        /// instance.
        /// </summary>
        public static WaveManager Instantiate(ContentManager theContent, int width, int height) {
            instance = new WaveManager(theContent, width, height);
            return instance;
        }

        /// <summary>
        /// Returns the instance from the latest Instantiate call, or null if Instantiate has not
        /// run yet.
        /// </summary>
        public static WaveManager GetInstance()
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

        /// <summary>
        /// Expects Instantiate to have run, because instance is dereferenced without a check. Only
        /// the head entry is updated, so a spawn queued behind a wait gets no updates until that
        /// wait is removed.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            if(instance.Waves.Count > 0)
            {
                // The head is updated before its done flag is read, so an entry that finishes
                // during this call is removed in the same call, and the next entry gets its first
                // update on the following call.
                instance.Waves.Peek().Update(gameTime);
                // For example, with bossCounter at 2 a finished head stays in place and is updated
                // again on each call until the count drops to 0 or below.
                if(instance.Waves.Peek().done == true && bossCounter <= 0)
                {
                    instance.Waves.Dequeue();
                    // Also clears a negative count, so the next head entry starts with the gate at
                    // exactly zero.
                    bossCounter = 0;
                }
            }
        }
    }
}
