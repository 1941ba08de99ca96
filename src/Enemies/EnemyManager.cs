using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Element.Enemies
{
    class Wave
    {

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

        public int NextSpawn;
        public bool done;

        public Queue<Spawn> spawns;

        public Wave()
        {
            spawns = new Queue<Spawn>();
        }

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
            WaveManager.bossCounter += bossCounterIncrementer;
            base.SpawnEnemy();
        }
    }

    class WaveSequenceHor : Wave
    {
        public WaveSequenceHor(int cooldown, bool up, float spacing, int num, float hShift, Collidable.DIRECTION dir, EnemyManager.EType type)
        {
            Vector2 spawn = Vector2.Zero;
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

            while (spawn.Y >= min && spawn.Y <= max && num > 0)
            {
                spawn.Y += spacing;
                spawns.Enqueue(new Wave.Spawn(cooldown, type, spawn, false, dir));
                num--;
            }
            LoadNext();
        }
    }
}
