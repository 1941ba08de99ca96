/*
 * Checks world-level flow through the shared game. This covers dialogue and pause freezing the
 * world, the wave script running in order, and particles that combine. It also covers enemy deaths
 * and drops, boss phases, the player's death, the ending and exit. Private fields such as the
 * dialogue index and current terrain are read by reflection. Long flows are stepped one frame at a
 * time in loops with frame caps, so a stuck state fails an assert instead of hanging.
 */
using System.Linq;
using System.Reflection;
using Element.Dialogue;
using Element.Enemies;
using Element.EnemyBullets;
using Element.Particles;
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Element.Tests
{
    public class WorldTests
    {
        static PlayerShip Ship => PlayerShip.GetInstance();

        static int LineShown => (int)typeof(DialogueManager).GetField("DialogueIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DialogueManager.GetInstance()) - 1;

        [Fact]
        public void DialogueFreezesTheWorldAndAdvancesOnePressALine()
        {
            Play.Quiet();
            Enemy enemy = EnemyManager.SpawnEnemy(EnemyManager.EType.EnemyBasic, new Vector2(100, 100), Collidable.DIRECTION.DOWN);
            // Quiet emptied the script, so this dialogue is the next wave and starts on the next
            // frame.
            WaveManager.GetInstance().Waves.Enqueue(new WaveDialogue(3));
            Play.Frames(1);
            Assert.True(TheGame.dialogue);
            Assert.Equal(0, LineShown);
            Vector2 frozen = enemy.position;

            // Holding Z for three frames advances only one line, so a line needs a new press. The
            // frame that holds Left instead releases Z, which lets the next Z count again.
            Play.Frames(3, Keys.Z);
            Assert.Equal(1, LineShown);
            Play.Frames(1, Keys.Left);
            // Neither the enemy nor arrow input moves while dialogue is up.
            Assert.Equal(frozen, enemy.position);
            Assert.True(TheGame.dialogue);

            Play.Frames(1, Keys.Z);
            Assert.Equal(2, LineShown);
            Assert.False(TheGame.dialogue);
            Play.Frames(1);
            Assert.NotEqual(frozen, enemy.position);
        }

        [Fact]
        public void WaveScriptRunsInOrder()
        {
            Play.Quiet();
            // Each wave must finish before the next starts. The song switches on frame 1, and the
            // two enemies of the first sequence appear one frame apart.
            var waves = WaveManager.GetInstance().Waves;
            waves.Enqueue(new WaveSong(0, 3));
            waves.Enqueue(new WaveSequenceVert(0, true, 100, 2, 50, Collidable.DIRECTION.DOWN, EnemyManager.EType.EnemyBasic));
            waves.Enqueue(new WaveWait(0, 0));
            waves.Enqueue(new WaveSequenceVert(0, true, 100, 1, 50, Collidable.DIRECTION.DOWN, EnemyManager.EType.EnemySpeeder));
            waves.Enqueue(new WaveClouds(1));
            waves.Enqueue(new WaveTerrainChange(2));
            Play.Frames(1);
            Assert.Same(TheGame.songs[3], MediaPlayer.Queue.ActiveSong);
            Play.Frames(1);
            Assert.Single(Play.Alive<EnemyBasic>(EnemyManager.GetInstance()));
            Assert.Empty(Play.Alive<EnemySpeeder>(EnemyManager.GetInstance()));
            Play.Frames(1);
            Assert.Equal(2, Play.Alive<EnemyBasic>(EnemyManager.GetInstance()).Count);
            // The wait and the speeder sequence take three more frames before the speeder appears.
            Play.Frames(3);
            Assert.Single(Play.Alive<EnemySpeeder>(EnemyManager.GetInstance()));
            int frames = 0;
            // One counter caps both loops: up to 5 frames for a big cloud, then up to 10 in all
            // for the terrain change.
            while (Play.Alive<ParticleBigCloud>(ParticleManager.GetInstance()).Count == 0 && frames++ < 5)
                Play.Frames(1);
            Assert.NotEmpty(Play.Alive<ParticleCloud>(ParticleManager.GetInstance()));
            Assert.False(TheGame.spaceBackground);
            while (!TheGame.spaceBackground && frames++ < 10)
                Play.Frames(1);
            // The terrain change must clear the clouds, switch to the space background with black
            // behind it, and set terrain 2.
            Assert.Empty(Play.Alive<ParticleCloud>(ParticleManager.GetInstance()));
            Assert.True(TheGame.spaceBackground);
            Assert.Equal(Color.Black, TheGame.BackgroundColor);
            Assert.Equal(2, typeof(Backgrounds.BackgroundManager).GetField("CurrentTerrain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Backgrounds.BackgroundManager.GetInstance()));
        }

        [Fact]
        public void SongAndCloudWavesKeepTheirCooldowns()
        {
            Play.Quiet();
            MediaPlayer.Play(TheGame.songs[0]);
            // The song switches on neither of the first two updates and has switched by the third,
            // from song 0 to song 2.
            var song = new WaveSong(3, 2);
            song.Update(new GameTime());
            Assert.Same(TheGame.songs[0], MediaPlayer.Queue.ActiveSong);
            song.Update(new GameTime());
            song.Update(new GameTime());
            Assert.Same(TheGame.songs[2], MediaPlayer.Queue.ActiveSong);

            int clouds = Play.Alive<ParticleCloud>(ParticleManager.GetInstance()).Count;
            var wave = new WaveClouds(10);
            for (int i = 0; i < 10; i++)
                wave.Update(new GameTime());
            // Ten updates of WaveClouds(10) must add exactly two clouds.
            Assert.Equal(clouds + 2, Play.Alive<ParticleCloud>(ParticleManager.GetInstance()).Count);
        }

        [Fact]
        public void DeadTemplarsFormAnArchonInANewRunToo()
        {
            // The point is 5 px below the screen centre.
            Vector2 centre = new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2 + 5);
            Play.Quiet();
            // A templar runs in the previous run first, so the merge is checked in a run that
            // follows one where a templar already existed.
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePDeadTemplar, centre, 0, 1);
            Play.Frames(2);

            Play.Quiet();
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePDeadTemplar, centre, 0, 1);
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePDeadTemplar, centre, 0, 1);
            // Two templars spawned at the same point must merge within three frames, leaving none
            // and exactly one archon warp.
            Play.Frames(3);
            Assert.Empty(Play.Alive<ParticlePDeadTemplar>(ParticleManager.GetInstance()));
            Assert.Single(Play.Alive<ParticlePArchonWarp>(ParticleManager.GetInstance()));
        }

        [Fact]
        public void DeadEnemiesLeaveTheirParticleScoreAndDrops()
        {
            Play.Quiet();
            Enemy basic = EnemyManager.SpawnEnemy(EnemyManager.EType.EnemyBasic, Ship.position - new Vector2(0, 60), Collidable.DIRECTION.ZERO);
            // At 1 health any hit kills, so twenty frames of fire are enough.
            basic.currentHealth = 1;
            Play.Frames(20, Keys.Z);
            Assert.False(basic.alive);
            Assert.True(PlayerShip.score > 0);
            Assert.NotEmpty(Play.Alive<ParticleDeath>(ParticleManager.GetInstance()));
            Assert.NotEmpty(Play.Alive<CapsuleEnergy>(EBulletManager.GetInstance()));

            Enemy dropship = EnemyManager.SpawnEnemy(EnemyManager.EType.EnemyDropship, new Vector2(320, 200), Collidable.DIRECTION.ZERO);
            // Zero health is enough: the dropship must die on the next frame and leave a health
            // capsule.
            dropship.currentHealth = 0;
            Play.Frames(1);
            Assert.False(dropship.alive);
            Assert.NotEmpty(Play.Alive<CapsuleHealth>(EBulletManager.GetInstance()));
        }

        [Theory]
        [InlineData((int)EnemyManager.EType.EnemyBattleCruiser, typeof(BCPortrait), typeof(BCDeath))]
        [InlineData((int)EnemyManager.EType.ZnemySwarmGuardian, typeof(SGPortrait), typeof(SGDeath))]
        [InlineData((int)EnemyManager.EType.PnemyCarrier, typeof(CarrierPortrait), typeof(CarrierDeath))]
        public void BossesGoThroughThreePhasesThenDie(int type, System.Type portrait, System.Type death)
        {
            Play.Quiet();
            Enemy boss = EnemyManager.SpawnEnemy((EnemyManager.EType)type, new Vector2(320, 200), Collidable.DIRECTION.DOWN);
            Play.Frames(1);
            // Each of the first two times health reaches 0, the boss stays alive and refills to
            // maxHealth. It adds a portrait, and portraits stay alive, so their count equals the
            // phase number.
            for (int phase = 1; phase < 3; phase++)
            {
                boss.currentHealth = 0;
                Play.Frames(1);
                Assert.True(boss.alive);
                Assert.Equal(boss.maxHealth, boss.currentHealth);
                Assert.Equal(phase, ParticlesOf(portrait));
            }
            // The third time health reaches 0 kills the boss and leaves exactly one death
            // particle.
            boss.currentHealth = 0;
            Play.Frames(1);
            Assert.False(boss.alive);
            Assert.Equal(1, ParticlesOf(death));
        }

        /// <summary>
        /// Particle pools hold Bullet objects. Matching the exact type keeps subclasses out of the
        /// count.
        /// </summary>
        static int ParticlesOf(System.Type type) => Play.Alive<Bullets.Bullet>(ParticleManager.GetInstance()).Count(p => p.GetType() == type);

        [Fact]
        public void EnemyBulletsHurtAndCapsulesArePickedUp()
        {
            Play.Quiet();
            EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, Ship.position, 0, 0);
            Play.Frames(1);
            Assert.True(Ship.currentHealth < Ship.maxHealth);
            // Shock grows by 7 for each point of health lost: losing 10 health gives 70 shock.
            Assert.Equal((Ship.maxHealth - Ship.currentHealth) * 7, Ship.shock);

            Play.Quiet();
            // Above the quarter line the ship pulls in every falling capsule, wherever its random
            // launch took it; launched from 250 px below, the capsule itself never touches the ship.
            Ship.position = new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 8);
            EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergy, Ship.position + new Vector2(0, 250), 0, 1);
            int frames = 0;
            // The loop stops once energy arrives, up to 300 frames. By then neither the capsule
            // nor any orb may be alive.
            while (Ship.currentEnergy == 0 && frames++ < 300)
                Play.Frames(1);
            Assert.Empty(Play.Alive<CapsuleEnergy>(EBulletManager.GetInstance()));
            Assert.Empty(Play.Alive<CapsuleEnergyOrb>(EBulletManager.GetInstance()));
            Assert.True(Ship.currentEnergy > 0);
        }

        [Fact]
        public void PauseFreezesTheWorldAndArrowsSetVolumes()
        {
            Play.Quiet();
            Enemy enemy = EnemyManager.SpawnEnemy(EnemyManager.EType.EnemyBasic, new Vector2(100, 100), Collidable.DIRECTION.DOWN);
            MediaPlayer.Play(TheGame.songs[0]);
            // P pauses the game and the music together.
            Play.Frames(1, Keys.P);
            Assert.True(TheGame.paused);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            Vector2 frozen = enemy.position;
            // Volume keys act on every held frame, not only on a new press. Three frames lower
            // both volumes by 0.01 each, from 1 to 0.97.
            Play.Frames(3, Keys.Left, Keys.Down);
            Assert.Equal(frozen, enemy.position);
            Assert.Equal(0.97f, TheGame.sfxVol, 3);
            Assert.Equal(0.97f, MediaPlayer.Volume, 3);
            // Five frames of raising stop at 1 instead of reaching 1.05.
            Play.Frames(5, Keys.Right, Keys.Up);
            Assert.Equal(1, TheGame.sfxVol);
            Assert.Equal(1, TheGame.bgmVol);
            // 0.005 minus 0.01 would be −0.005, which is held at 0, so Left lowers the effect
            // volume.
            TheGame.sfxVol = 0.005f;
            Play.Frames(1, Keys.Left);
            Assert.Equal(0, TheGame.sfxVol);
            // P counts again because the frame before held only Left.
            Play.Frames(1, Keys.P);
            Assert.False(TheGame.paused);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            WaveManager.GetInstance().Waves.Enqueue(new WaveDialogue(5));
            Play.Frames(1);
            // While dialogue is up, P does not pause.
            Play.Frames(1, Keys.P);
            Assert.False(TheGame.paused);

            Play.Quiet();
            Ship.alive = false;
            // With the ship dead, P does not pause either.
            Play.Frames(1, Keys.P);
            Assert.False(TheGame.paused);
        }

        [Fact]
        public void DeathSpinsShrinksAndRestartsTheRun()
        {
            Play.Quiet();
            PlayerShip dying = Ship;
            dying.currentHealth = 0;
            // Two frames after health reaches 0 the ship is dead and song 4 plays.
            Play.Frames(2);
            Assert.False(dying.alive);
            Assert.Same(TheGame.songs[4], MediaPlayer.Queue.ActiveSong);
            float spin = dying.drawRotation;
            int frames = 0;
            while (Play.Alive<GameOver>(ParticleManager.GetInstance()).Count == 0 && frames++ < 500)
                Play.Frames(1);
            Assert.True(dying.drawRotation > spin);
            // The ship keeps spinning while it dies. The game-over particle appears after 390 to
            // 410 frames.
            Assert.InRange(frames, 390, 410);
            // The run restarts on its own: a new living ship, gameOver cleared, and the wave
            // script refilled even though Quiet had emptied it.
            while (Ship == dying && frames++ < 2000)
                Play.Frames(1);
            Assert.NotSame(dying, Ship);
            Assert.True(Ship.alive);
            Assert.False(TheGame.gameOver);
            Assert.NotEmpty(WaveManager.GetInstance().Waves);
        }

        [Fact]
        public void CarriersDeathBringsVictoryThenTheEndThenARestart()
        {
            Play.Quiet();
            PlayerShip ship = Ship;
            Enemy carrier = EnemyManager.SpawnEnemy(EnemyManager.EType.PnemyCarrier, new Vector2(320, 200), Collidable.DIRECTION.DOWN);
            // Three zero-health frames take the carrier through its two phases and its death.
            for (int phase = 0; phase < 3; phase++)
            {
                carrier.currentHealth = 0;
                Play.Frames(1);
            }
            int frames = 0;
            // One counter caps the whole ending. The victory particle and song 5 come first, then
            // the end particle, then a new ship.
            while (Play.Alive<Victory>(ParticleManager.GetInstance()).Count == 0 && frames++ < 2000)
                Play.Frames(1);
            Assert.Same(TheGame.songs[5], MediaPlayer.Queue.ActiveSong);
            while (Play.Alive<End>(ParticleManager.GetInstance()).Count == 0 && frames++ < 4000)
                Play.Frames(1);
            Assert.Single(Play.Alive<End>(ParticleManager.GetInstance()));
            while (Ship == ship && frames++ < 6000)
                Play.Frames(1);
            Assert.NotSame(ship, Ship);
        }

        [Fact]
        public void EscapeAsksTheGameToExit()
        {
            bool exiting = false;
            // Escape must raise the game's Exiting event.
            Play.Quiet().Exiting += (sender, args) => exiting = true;
            Play.Frames(1, Keys.Escape);
            Assert.True(exiting);
        }
    }
}
