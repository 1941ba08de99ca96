/*
 * Builds a V-shaped enemy wave. Spawn columns are spaced evenly across the screen width. Each
 * column's Y offset grows by vFormation per column up to the centre and shrinks after it. The
 * spawns are queued in left-to-right order, and LoadNext is then called. A negative vFormation
 * turns the V over, and the whole queue is shifted by vFormation * num / 2.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Element.Enemies
{
    class WaveVFormation : Wave
    {
        public WaveVFormation(int cooldown, float num, float vFormation, Collidable.DIRECTION dir, EnemyManager.EType type)
        {

            // num enemies sit between num + 1 equal gaps. For example, width 800 and num 3 give
            // mod 200 and columns at 200, 400 and 600.
            float mod = EnemyManager.ScreenWidth / (num + 1);
            float negNum = 0;
            Vector2 tempOrigin = Vector2.Zero;
            // Starts above Y = 0 by vFormation * (num + 1) / 2, so for a positive vFormation the
            // formation begins off the top edge.
            tempOrigin.Y = tempOrigin.Y - vFormation * (num + 1) / 2;
            tempOrigin.X += mod;
            List<Vector2> positions = new List<Vector2>();
            while (tempOrigin.X < EnemyManager.ScreenWidth)
            {
                positions.Add(new Vector2(tempOrigin.X, tempOrigin.Y));
                tempOrigin.X += mod;
            }
            foreach (Vector2 position in positions)
            {
                // Columns at or left of centre step negNum up, and columns right of it step it
                // down. With columns 200, 400, 600 on width 800 this gives 1, 2, 1, so the middle
                // enemy is offset by 2 * vFormation.
                if (position.X <= EnemyManager.ScreenWidth / 2)
                    negNum++;
                else
                    negNum--;
                Vector2 tempPosition = new Vector2(0, negNum * vFormation);
                spawns.Enqueue(new Spawn(cooldown, type, position + tempPosition, true, dir));
            }
            if (vFormation < 0)
            {
                // Runs spawns.Count times, dequeuing, shifting and re-enqueuing each spawn, so
                // every spawn is moved once and the queue order is kept.
                for (int i = spawns.Count; i > 0; i--)
                {
                    Spawn tempSpawn = spawns.Dequeue();
                    tempSpawn.position.Y += vFormation * num / 2;
                    spawns.Enqueue(tempSpawn);
                }
            }
            LoadNext();
        }
    }
}
