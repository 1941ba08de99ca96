using Element.Enemies;
using Microsoft.Xna.Framework;

namespace Element.Enemies
{
    class WaveSequenceVert : Wave
    {
        public WaveSequenceVert(int cooldown, bool left, float spacing, int num, float height, Collidable.DIRECTION dir, EnemyManager.EType type)
        {
            Vector2 pos = Vector2.Zero;
            float posx2 = EnemyManager.ScreenWidth -spacing*2;
            float x, x2;
            pos.Y = height;
            if (left)
            {
                pos = new Vector2(EnemyManager.ScreenWidth, height);
                posx2 = spacing*2;
                spacing *= -1;
            }
            
            if(posx2 > pos.X)
            {
                x = pos.X;
                x2 = posx2;
            }
             else{
                 x= posx2;
                 x2 = pos.X;
             }
            while ((pos.X >= x && pos.X <= x2) && num > 0)
            {

                pos.X += spacing;
                spawns.Enqueue(new Wave.Spawn(cooldown, type, pos, false, dir));
                num--;
            }
            LoadNext();
        } 
    }
}
