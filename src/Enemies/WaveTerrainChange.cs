/*
 * A wave whose only spawn is a null enemy, used as a trigger. When that spawn fires, the
 * background turns black and the terrain switches to the given type, and terrain 2 also removes
 * clouds and turns on the space background.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Enemies
{
    class WaveTerrainChange : Wave
    {
        private int bossCounterIncrementer;
        int terrain;

        public WaveTerrainChange(int tn)
        {
            terrain = tn;
            spawns.Enqueue(new Wave.Spawn(0, EnemyManager.EType.EnemyNull, Vector2.Zero, false, Collidable.DIRECTION.DOWN));
            this.LoadNext();
        }

        protected override void SpawnEnemy()
        {
            TheGame.BackgroundColor = Color.Black;
            Backgrounds.BackgroundManager.SetTerrainType(terrain);
            if (terrain == 2)
            {
                Particles.ParticleManager.NoClouds();
                TheGame.spaceBackground = true;
            }
            base.SpawnEnemy();
        }
    }//end class
}//end namespace
