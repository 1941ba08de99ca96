/*
 * Checks three details of spawning and enemy bullets. A both-sides wave must spawn each mirrored
 * pair in the same frame. A storm bullet must hurt the ship on its first frame. A canister must
 * start by moving up.
 */
using Element.Enemies;
using Element.EnemyBullets;
using Element.Player;
using Microsoft.Xna.Framework;
using Xunit;

namespace Element.Tests
{
    public class SlipTests
    {
        [Fact]
        public void BothSidesWaveSpawnsEachMirroredPairTogether()
        {
            Play.Quiet();
            var wave = new WaveVertBothSides(90, 100, 100, -30, Collidable.DIRECTION.DOWN, EnemyManager.EType.PnemyBasic);
            // The wave is updated directly 90 times rather than through game frames. Exactly one
            // pair must be alive afterwards.
            for (int i = 0; i < 90; i++)
                wave.Update(new GameTime());
            var spawned = Play.Alive<PnemyBasic>(EnemyManager.GetInstance());
            Assert.Equal(2, spawned.Count);
            // Mirrored positions x and screenWidth − x always add up to screenWidth, within one
            // decimal place.
            Assert.Equal(TheGame.screenWidth, spawned[0].position.X + spawned[1].position.X, 1);
        }

        [Fact]
        public void StormDamagesOnItsFirstHitTest()
        {
            Play.Quiet();
            PlayerShip ship = PlayerShip.GetInstance();
            EBulletManager.ShootBullet(EBulletManager.BType.PBulletStorm, ship.position, 0, 1);
            // The psionic rings shot with the storm are killed first, so the loss of exactly 5
            // health comes from the storm alone.
            foreach (PBulletPsionic ring in Play.Alive<PBulletPsionic>(EBulletManager.GetInstance()))
                ring.alive = false;
            int health = ship.currentHealth;
            Play.Frames(1);
            Assert.Equal(health - 5, ship.currentHealth);
        }

        [Fact]
        public void CanisterIsLobbedUpwardFirst()
        {
            Play.Quiet();
            Vector2 start = new Vector2(TheGame.screenWidth / 2, 50);
            EBulletManager.ShootBullet(EBulletManager.BType.EBulletCanister, start, 0, 0.01f);
            Play.Frames(1);
            // Shot 50 px below the top, the canister must have a smaller Y after one frame, which
            // means it moved up.
            Assert.True(Play.Alive<EBulletCanister>(EBulletManager.GetInstance())[0].position.Y < start.Y);
        }
    }
}
