/*
 * Builds a wave of up to num enemies lined up across the screen at one height, all with the same
 * cooldown, type and direction. The line starts from the left edge, or from the right edge when
 * left is set, and steps inward.
 */
using Element.Enemies;
using Microsoft.Xna.Framework;

namespace Element.Enemies
{
    class WaveSequenceVert : Wave
    {
        public WaveSequenceVert(int cooldown, bool left, float spacing, int num, float height, Collidable.DIRECTION dir, EnemyManager.EType type)
        {
            Vector2 pos = Vector2.Zero;
            float limit = EnemyManager.ScreenWidth -spacing*2;
            float min, max;
            pos.Y = height;
            if (left)
            {
                pos = new Vector2(EnemyManager.ScreenWidth, height);
                limit = spacing*2;
                spacing *= -1;
            }
            
            if(limit > pos.X)
            {
                min = pos.X;
                max = limit;
            }
             else{
                 min= limit;
                 max = pos.X;
             }
            // The range test runs before the step, so the last spawn can land one spacing past
            // limit. With width 800 and spacing 100, this yields x = 100 to 700, seven enemies,
            // from either side.
            while ((pos.X >= min && pos.X <= max) && num > 0)
            {

                pos.X += spacing;
                spawns.Enqueue(new Wave.Spawn(cooldown, type, pos, false, dir));
                num--;
            }
            LoadNext();
        } 
    }
}
