/*
 * Queues num spawns of one enemy type, each at a random x at least 10 pixels inside the screen
 * edges and a random y in a band just above the top, then loads the first spawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Element.Enemies;

namespace Element.Enemies
{
    class WaveCluster : Wave
    {
        public WaveCluster(int cooldown, float num, float density, EnemyManager.EType type)
        {
            int padding = 10;
            int minX = padding;
            int maxX = TheGame.screenWidth - padding;
            int minY = 0;
            // The band height is screenHeight / density, so on a 600-pixel screen at density 2 the
            // spawns lie between y -300 and -1.
            int maxY = (int)(TheGame.screenHeight / density);
            Vector2 spawnOffset = new Vector2(0, -maxY);
            for (int i = 0; i < num; i++)
            {
                Vector2 spawnPosition = new Vector2(TheGame.random.Next(minX, maxX), TheGame.random.Next(minY, maxY));
                spawns.Enqueue(new Spawn(cooldown, type, spawnPosition + spawnOffset, true, Collidable.DIRECTION.DOWN));
            }
            LoadNext();
        }
    }
}
