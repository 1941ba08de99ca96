/*
 * Schedules and runs enemies. A Wave holds a queue of timed spawns. Ticked once per Update, it
 * counts a cooldown down and hands each due spawn to EnemyManager.SpawnEnemy. WaveWait is a
 * one-entry delay that also raises WaveManager.bossCounter, and WaveSequenceHor builds a vertical
 * column of spawns. EnemyManager is a singleton reached through static members; it keeps one
 * fixed-size pool of pre-built enemies per type and revives a dead pool member on each spawn. It
 * updates, draws, collides and picks targets only among alive members. Instantiate must run before
 * any static EnemyManager method, since each one reads the instance's pool dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Enemies
{
    /// <summary>
    /// Spawn cooldowns are counted in Update calls, and each entry's cooldown is the wait after the
    /// previous spawn, not the time from the start of the wave.
    /// </summary>
    class Wave
    {

        /// <summary>
        /// One queued entry. EType.EnemyNull spawns nothing and acts as a pure delay. dontWait
        /// makes the entry fire in the same tick as the one before it, ignoring its own cooldown.
        /// </summary>
        public struct Spawn
        {
            public int cooldown;
            public EnemyManager.EType enemy;
            public Vector2 position;
            public bool dontWait;
            public Collidable.DIRECTION direction;

            public Spawn(int cd, EnemyManager.EType e, Vector2 pos, bool noDelay, Collidable.DIRECTION dir)
            {
                cooldown = cd;
                enemy = e;
                position = pos;
                dontWait = noDelay;
                direction = dir;
            }
        }

        /// <summary>
        /// Update calls left before the front entry fires. It starts at 0, so a wave whose
        /// constructor never calls LoadNext spawns on its first Update.
        /// </summary>
        public int NextSpawn;
        /// <summary>
        /// Set once the queue is emptied; from then on Update does nothing.
        /// </summary>
        public bool done;

        public Queue<Spawn> spawns;

        public Wave()
        {
            spawns = new Queue<Spawn>();
        }

        /// <summary>
        /// Arms the timer from the front entry without removing it, or marks the wave done when
        /// nothing is left. Subclasses call it at the end of their constructors so the first
        /// cooldown is in place before Update.
        /// </summary>
        protected void LoadNext()
        {
            if (spawns.Count > 0)
            {
                NextSpawn = spawns.Peek().cooldown;
            }
            else
            {
                done = true;
            }
        }

        /// <summary>
        /// Removes and spawns the front entry, then recursively spawns each following dontWait
        /// entry in the same tick. For example, queue [A cd 30, B cd 30 dontWait, C cd 10] spawns A
        /// and B together and then waits 10 ticks for C. The chain only continues after a real
        /// enemy: a dontWait entry behind an EnemyNull waits its own cooldown. Queue.Dequeue throws
        /// on an empty queue, so this is only reached while spawns remain.
        /// </summary>
        protected virtual void SpawnEnemy()
        {
            Spawn spawn = spawns.Dequeue();
            if (spawn.enemy != EnemyManager.EType.EnemyNull)
            {
                EnemyManager.SpawnEnemy(spawn.enemy, spawn.position, spawn.direction);
                if (spawns.Count > 0 && spawns.Peek().dontWait)
                {
                    SpawnEnemy();
                }
            }
            LoadNext();
        }

        /// <summary>
        /// Lowers the timer by one per call and fires at zero or below. The cooldown is measured in
        /// calls, so its real time depends on how often the caller runs this.
        /// </summary>
        public virtual void Update(GameTime gametime)
        {
            if (!done)
            {
                NextSpawn--;
                if (NextSpawn <= 0)
                {
                    SpawnEnemy();
                }
            }
        }
    }

    /// <summary>
    /// Emits no enemy. After cooldown ticks it adds bci to WaveManager.bossCounter once and
    /// finishes.
    /// </summary>
    class WaveWait : Wave
    {
        int bossCounterIncrementer;

        public WaveWait(int cooldown, int bci)
        {
            spawns.Enqueue(new Wave.Spawn(cooldown, EnemyManager.EType.EnemyNull, Vector2.Zero, false, Collidable.DIRECTION.DOWN));
            this.bossCounterIncrementer = bci;
            LoadNext();
        }

        protected override void SpawnEnemy()
        {
            // The counter is raised before the base spawn, which dequeues the single EnemyNull
            // entry and then sets done.
            WaveManager.bossCounter += bossCounterIncrementer;
            base.SpawnEnemy();
        }
    }

    /// <summary>
    /// Queues up to num spawns of one type in a column at X = hShift. Each spawn comes cooldown
    /// ticks after the last, stepping spacing pixels along Y from the top edge, or from the bottom
    /// edge when up is true.
    /// </summary>
    class WaveSequenceHor : Wave
    {
        public WaveSequenceHor(int cooldown, bool up, float spacing, int num, float hShift, Collidable.DIRECTION dir, EnemyManager.EType type)
        {
            Vector2 spawn = Vector2.Zero;
            // Going down, stepping stops once the position passes ScreenHeight - 2 * spacing;
            // going up, the reversed limit below stops it near the top instead.
            float limit = EnemyManager.ScreenHeight - spacing * 2;
            float min = 0;
            float max = 0;
            spawn.X = hShift;
            if (up)
            {
                // Start from the bottom of the screen and move backwards for a descend wave
                spawn = new Vector2(hShift, EnemyManager.ScreenHeight);
                // Reverse the limit too
                limit = spacing * 2;

                // Switch signs so we move backwards. Clever eh?
                spacing *= -1;
            }
            // Set min and max based on your starting position and the limit
            // and make sense whether you're moving down the screen or up the screen
            if (limit > spawn.Y)
            {
                min = spawn.Y;
                max = limit;
            }
            else
            {
                min = limit;
                max = spawn.Y;
            }

            // Bounds are checked before the step, so the last spawn can land one spacing past the
            // limit. With ScreenHeight 600 and spacing 50 going down, Y passes the check at 0..500
            // and spawns at 50, 100, ..., 550, at most 11. Going up from 600 with spacing -50,
            // spawns land at 550 down to 50. A spacing of 0 keeps Y fixed, so only num ends the
            // loop.
            while (spawn.Y >= min && spawn.Y <= max && num > 0)
            {
                spawn.Y += spacing;
                spawns.Enqueue(new Wave.Spawn(cooldown, type, spawn, false, dir));
                num--;
            }
            // The start is always min or max, so the loop runs at least once unless num is 0 or
            // less. In that case the queue stays empty and LoadNext marks the wave done at once.
            LoadNext();
        }
    }

    class EnemyManager
    {
        /// <summary>
        /// Enum order is not used as an index. Each type's pool is looked up by key in enemyArrays,
        /// and EnemyNull has no pool.
        /// </summary>
        public enum EType { EnemyNull, EnemySpeeder, EnemyBasic, EnemyMissile, EnemyTankRing, EnemyHoming, EnemyDropship, EnemyBattleCruiser,  // Normal Enemies
                            ZnemySpitter, ZnemyEgg, ZnemyHatchling, ZnemyBasic, ZnemyChaser, ZnemyTankSpray, ZnemyDropship, ZnemySwarmGuardian, ZnemyKamikaze,  // Zergs
                            PnemyCannon, PnemyDropship, PnemyBasic, PnemyHoming, PnemySentry, PnemyShield, PnemyStasis, PnemyTemplar, PnemyArchon, PnemyCarrier, PnemyInterceptor, // Protoss
                            EnemyTutorial} 

        /// <summary>
        /// A fixed pool for one enemy type: num independent clones of the prototype, which itself
        /// is not kept. The array never grows, so num caps how many of that type can be alive at
        /// once.
        /// </summary>
        public struct EnemyArray
        {
            public Enemy[] enemyArray;
            public EnemyArray(Enemy Enemy, int num)
            {
                enemyArray = new Enemy[num];
                for (int i = 0; i < enemyArray.Length; i++)
                    enemyArray[i] = Enemy.Clone();
            }
        }

        /// <summary>
        /// The singleton every static member reads. It is null until Instantiate runs and is
        /// replaced by each later Instantiate call.
        /// </summary>
        private static EnemyManager instance;
        private static ContentManager Content;
        private Dictionary<EType, EnemyArray> enemyArrays;

        /// <summary>
        /// Cached targets checked by FirstEnemy and SecondEnemy. A cached enemy is returned while
        /// it is alive; otherwise a fresh scan answers.
        /// </summary>
        private static Enemy firstEnemy = null;
        private static Enemy secondEnemy = null;

        /// <summary>
        /// Play-area size set by Instantiate. WaveSequenceHor reads ScreenHeight while building its
        /// column.
        /// </summary>
        private static int screenWidth;
        private static int screenHeight;
        public static int ScreenWidth
        {
            get
            {
                return screenWidth;
            }
        }
        public static int ScreenHeight
        {
            get
            {
                return screenHeight;
            }
        }
        
        // Prevent creation of non-Instantiated Instances
        private EnemyManager(ContentManager theContent, int width, int height)
        {
            enemyArrays = new Dictionary<EType, EnemyArray>();
            Content = theContent;

            screenWidth = width;
            screenHeight = height;

            // Every EType except EnemyNull gets a pool here. Dictionary.Add throws on a repeated
            // key, so each type may appear only once. The counts are per-type caps, e.g. 100
            // ZnemyEgg but 1 EnemyBattleCruiser, so a second cruiser spawn returns null while the
            // first is alive.
            enemyArrays.Add(EType.EnemySpeeder, new EnemyArray(new EnemySpeeder(Content), 20));
            enemyArrays.Add(EType.EnemyDropship, new EnemyArray(new EnemyDropship(Content), 10));
            enemyArrays.Add(EType.EnemyBasic, new EnemyArray(new EnemyBasic(Content), 30));
            enemyArrays.Add(EType.EnemyMissile, new EnemyArray(new EnemyMissile(Content), 30));
            enemyArrays.Add(EType.EnemyHoming, new EnemyArray(new EnemyHoming(Content), 30));
            enemyArrays.Add(EType.EnemyTankRing, new EnemyArray(new EnemyTankRing(Content), 5));
            enemyArrays.Add(EType.EnemyBattleCruiser, new EnemyArray(new EnemyBattleCruiser(Content), 1));

            enemyArrays.Add(EType.ZnemySpitter, new EnemyArray(new ZnemySpitter(Content), 30));
            enemyArrays.Add(EType.ZnemyDropship, new EnemyArray(new ZnemyDropship(Content), 10));
            enemyArrays.Add(EType.ZnemyEgg, new EnemyArray(new ZnemyEgg(Content), 100));
            enemyArrays.Add(EType.ZnemyHatchling, new EnemyArray(new ZnemyHatchling(Content), 100));
            enemyArrays.Add(EType.ZnemyBasic, new EnemyArray(new ZnemyBasic(Content), 30));
            enemyArrays.Add(EType.ZnemyChaser, new EnemyArray(new ZnemyChaser(Content), 30));
            enemyArrays.Add(EType.ZnemyTankSpray, new EnemyArray(new ZnemyTankSpray(Content), 5));
            enemyArrays.Add(EType.ZnemyKamikaze, new EnemyArray(new ZnemyKamikaze(Content), 8));
            enemyArrays.Add(EType.ZnemySwarmGuardian, new EnemyArray(new ZnemySwarmGuardian(Content), 1));

            enemyArrays.Add(EType.PnemyCannon, new EnemyArray(new PnemyCannon(Content), 20));
            enemyArrays.Add(EType.PnemyDropship, new EnemyArray(new PnemyDropship(Content), 10));
            enemyArrays.Add(EType.PnemyBasic, new EnemyArray(new PnemyBasic(Content), 30));
            enemyArrays.Add(EType.PnemyHoming, new EnemyArray(new PnemyHoming(Content), 30));
            enemyArrays.Add(EType.PnemySentry, new EnemyArray(new PnemySentry(Content), 10));
            enemyArrays.Add(EType.PnemyShield, new EnemyArray(new PnemyShield(Content), 10));
            enemyArrays.Add(EType.PnemyStasis, new EnemyArray(new PnemyStasis(Content), 30));
            enemyArrays.Add(EType.PnemyTemplar, new EnemyArray(new PnemyTemplar(Content), 4));
            enemyArrays.Add(EType.PnemyArchon, new EnemyArray(new PnemyArchon(Content), 4));
            enemyArrays.Add(EType.PnemyInterceptor, new EnemyArray(new PnemyInterceptor(Content), 20));
            enemyArrays.Add(EType.PnemyCarrier, new EnemyArray(new PnemyCarrier(Content), 1));

            enemyArrays.Add(EType.EnemyTutorial, new EnemyArray(new EnemyTutorial(Content), 1));
        }
        
        /// <summary>
        /// Builds a fresh manager, loading every pool, and overwrites the static instance and
        /// screen size. Enemies in the previous pools are no longer updated or drawn.
        /// </summary>
        public static EnemyManager Instantiate(ContentManager theContent, int width, int height)
        {
            instance = new EnemyManager(theContent, width, height);
            return instance;
        }

        /// <summary>
        /// Returns the current singleton, or null before Instantiate.
        /// </summary>
        public static EnemyManager GetInstance()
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
        /// Returns the cached firstEnemy while it is alive. Otherwise it scans the pools in the
        /// dictionary's enumeration order and returns the first alive, on-screen enemy that is not
        /// a ZnemyEgg, or null when none qualifies. The on-screen test uses TheGame's screen size,
        /// not this manager's.
        /// </summary>
        public static Enemy FirstEnemy()
        {
            if (firstEnemy == null || !firstEnemy.alive)
            {
                foreach (var pair in instance.enemyArrays)
                {
                    foreach (Enemy e in pair.Value.enemyArray)
                    {
                        if (e.alive && pair.Key != EType.ZnemyEgg && !e.OutOfBounds(TheGame.screenWidth, TheGame.screenHeight))
                            return e;
                    }
                }

                return null;
            }
            else
            {
                return firstEnemy;
            }
        }

        /// <summary>
        /// Uses the same filter and scan order as FirstEnemy, but skips the first match and returns
        /// the second, so it is null whenever fewer than two enemies qualify.
        /// </summary>
        public static Enemy SecondEnemy()
        {
            bool firstHit = true;
            if (secondEnemy == null || !secondEnemy.alive)
            {
                foreach (var pair in instance.enemyArrays)
                {
                    foreach (Enemy e in pair.Value.enemyArray)
                    {
                        if (e.alive && pair.Key != EType.ZnemyEgg && !e.OutOfBounds(TheGame.screenWidth, TheGame.screenHeight))
                        {
                            if (!firstHit)
                                return e;
                            else
                                firstHit = false;
                        }
                    }
                }

                return null;
            }
            else
            {
                return secondEnemy;
            }
        }

        /// <summary>
        /// Revives the first dead member of the type's pool at origin, facing dir, and returns it.
        /// Returns null for EnemyNull, for a type with no pool, or when every member of the pool is
        /// alive, so callers must allow for a refused spawn.
        /// </summary>
        public static Enemy SpawnEnemy(EType EnemyType, Vector2 origin, Collidable.DIRECTION dir)
        {
            EnemyArray enemies;
            if (EnemyType != EType.EnemyNull && instance.enemyArrays.TryGetValue(EnemyType, out enemies))
            {
                foreach (Enemy enemy in enemies.enemyArray)
                {
                    if (!enemy.alive)
                    {
                        enemy.Spawn(origin, dir);
                        return enemy;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only alive members update, so a dead enemy sits idle in its pool until SpawnEnemy
        /// revives it.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            foreach (var pair in instance.enemyArrays)
            {
                foreach (Enemy e in pair.Value.enemyArray)
                {
                    if (e.alive)
                        e.Update(gameTime);
                }
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (var pair in instance.enemyArrays)
            {
                foreach (Enemy e in pair.Value.enemyArray)
                {
                    if (e.alive)
                        e.Draw(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Tests one bullet against every alive enemy in all pools and calls Hit for each overlap,
        /// so one call can hit several enemies.
        /// </summary>
        public static void DoCollisions(Bullet bullet)
        {
            foreach (var pair in instance.enemyArrays)
            {
                foreach (Enemy e in pair.Value.enemyArray)
                {
                    if (e.alive && bullet.CollidingDesuKa(e))
                        bullet.Hit(e);
                }
            }
        }
    }
}
