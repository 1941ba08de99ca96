/*
 * Builds a wave of num spawns of one enemy type, each placed at a random point within radius of
 * location, all with the same cooldown and direction. It queues the spawns and then loads the
 * first one.
 */
using System;
using Microsoft.Xna.Framework;
using Element.Enemies;

namespace Element.Enemies
{
    class WaveRandomPosition : Wave
    {
        public WaveRandomPosition(int cooldown, int num, Vector2 location,
            float radius, Collidable.DIRECTION dir, EnemyManager.EType type)
        {
            for (int i = 0; i < num; i++)
            {
                // The distance is uniform in radius, not in area, so spawns cluster toward the
                // centre. With radius 100, half land within 50 px.
                float randRadius = (float)TheGame.random.NextDouble() * radius;
                double rand = TheGame.random.NextDouble() * Math.PI * 2;
                Vector2 randVector = new Vector2((float)(randRadius * Math.Cos(rand)),
                    (float)(randRadius * Math.Sin(rand)));
                spawns.Enqueue(new Wave.Spawn(cooldown, type, location + randVector, false, dir));
            }

            // Called after the queue is filled, so there is a spawn for it to load.
            LoadNext();
        }
    }
}
