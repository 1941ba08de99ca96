/*
 * A wave holding a single null spawn plus its own countdown, which starts one of TheGame.songs
 * after a delay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace Element.Enemies
{
    class WaveSong: Wave
    {
        int cooldown;
        int index;
     

        public WaveSong(int cooldown, int theIndex)
        {
            index = theIndex;
            this.cooldown = cooldown;
            spawns.Enqueue(new Wave.Spawn(cooldown, EnemyManager.EType.EnemyNull, Vector2.Zero, false, Collidable.DIRECTION.DOWN));
            LoadNext();
        }

        protected override void SpawnEnemy()
        {
            base.SpawnEnemy();
        }

        public override void Update(GameTime gametime)
        {

            // This counter runs alongside the spawn's cooldown. Once it reaches zero,
            // MediaPlayer.Play is called again on every later Update.
            cooldown--;
            if (cooldown <= 0)
            {
                MediaPlayer.Play(TheGame.songs[index]);
            }
            base.Update(gametime);
        }
    }
}
