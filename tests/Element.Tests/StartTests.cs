/*
 * Checks how a run begins: a living ship at (320, 720) carrying the Fire power. After five frames
 * the first song must be playing and the tutorial enemy must be first.
 */
using Element.Enemies;
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Element.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsWithTheShipAndRunsTheTutorialWave()
        {
            Play.Restart();
            PlayerShip ship = PlayerShip.GetInstance();
            Assert.True(ship.alive);
            Assert.Equal(new Vector2(320, 720), ship.position);
            Assert.Same(PowerManager.Get(PowerManager.PowerName.Fire), ship.power);

            Play.Frames(5);
            Assert.Same(TheGame.songs[0], MediaPlayer.Queue.ActiveSong);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.IsType<EnemyTutorial>(EnemyManager.FirstEnemy());
        }
    }
}
