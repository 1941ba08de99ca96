/*
 * Queues enemy spawns in mirrored pairs at a fixed height, one a multiple of spacing from the left
 * edge and its twin the same distance from the right, then starts the wave with LoadNext.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace Element.Enemies
{
    /// <summary>
    /// Generates waves vertically from the ends of the screen
    /// </summary>
    class WaveVertBothSides : Wave
    {
        public WaveVertBothSides(int cooldown, float spacing, int num, float height, Collidable.DIRECTION dir, EnemyManager.EType type)
        {
            Vector2 gridPosition = Vector2.Zero;
            float other = EnemyManager.ScreenWidth - (spacing * 2);

            float smallest;
            float largest;
            gridPosition.Y = height;
            if (other > gridPosition.X) { smallest = gridPosition.X; largest = other; }
            else { smallest = other; largest = gridPosition.X; }
            // The bound is checked before X steps, so with spacing 50 and EnemyManager.ScreenWidth
            // 800, X can reach 750; num caps how many pairs are queued.
            while (gridPosition.X >= smallest && gridPosition.X <= largest && num > 0)
            {
                gridPosition.X += spacing;
                Vector2 otherGridPosition = new Vector2(TheGame.screenWidth - gridPosition.X, gridPosition.Y);
                spawns.Enqueue(new Spawn(cooldown, type, gridPosition, false, dir));
                spawns.Enqueue(new Spawn(cooldown, type, otherGridPosition, true, dir));
                num -= 1;
            }
            LoadNext();
        }
    }
}
