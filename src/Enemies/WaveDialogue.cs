/*
 * A wave whose only spawn is a null enemy due at once. When it fires, it starts the dialogue
 * animation, sets the game's dialogue flag and adds the given amount to WaveManager.bossCounter
 * before the base spawn runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Element.Dialogue;

namespace Element.Enemies
{
    class WaveDialogue : Wave
    {
        private int bossCounterIncrementer;

        public WaveDialogue(int bci)
        {
            spawns.Enqueue(new Wave.Spawn(0, EnemyManager.EType.EnemyNull, Vector2.Zero, false, Collidable.DIRECTION.DOWN));
            bossCounterIncrementer = bci;
            LoadNext();
        }

        protected override void SpawnEnemy()
        {
            DialogueManager.Animate();
            TheGame.dialogue = true;
            WaveManager.bossCounter += bossCounterIncrementer;
            base.SpawnEnemy();
        }
    }
}
