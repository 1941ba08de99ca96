/*
 * Checks the player ship's movement, shooting, specials, power switching, grazing and shock
 * against the one game that Play shares. Movement tests call Ship.Update directly with a built
 * keyboard state, so each call is exactly one ship step and nothing else in the world moves. The
 * other tests hold keys through Play.Frames and run whole game frames. Each test first calls
 * Play.Quiet or Play.Restart, so the ship, score and pools come from a fresh run and only what the
 * test spawns is present.
 */
using System;
using System.Linq;
using Element.Bullets;
using Element.Enemies;
using Element.EnemyBullets;
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Element.Tests
{
    public class PlayerTests
    {
        /// <summary>
        /// The ship is fetched again on every use because a new run can put a new instance in
        /// place, as the death test in WorldTests checks.
        /// </summary>
        static PlayerShip Ship => PlayerShip.GetInstance();

        static Vector2 Step(params Keys[] keys)
        {
            Vector2 before = Ship.position;
            // Passing a bare GameTime and the screen size steps only the ship. An empty state
            // stands in as the other keyboard argument.
            Ship.Update(new GameTime(), new KeyboardState(keys), new KeyboardState(), TheGame.screenWidth, TheGame.screenHeight);
            return Ship.position - before;
        }

        [Fact]
        public void ArrowsMoveTheShipInsideThePlayArea()
        {
            Play.Quiet();
            // Speed works out to 10 px a step. A diagonal is scaled so its length stays 10, giving
            // 10/√2 ≈ 7.07 on each axis, and Shift halves the step to 5.
            Assert.Equal(new Vector2(10, 0), Step(Keys.Right));
            Vector2 diagonal = Step(Keys.Up, Keys.Left);
            Assert.Equal(-7.07f, diagonal.X, 2);
            Assert.Equal(-7.07f, diagonal.Y, 2);
            Assert.Equal(new Vector2(0, 5), Step(Keys.Down, Keys.LeftShift));

            // From (5, 5) one up-left step would leave the area, so the ship is clamped at half
            // the texture width from both edges. The vertical limit also uses Width.
            Ship.position = new Vector2(5, 5);
            Step(Keys.Left, Keys.Up);
            Assert.Equal(new Vector2(Ship.texture.Width / 2, Ship.texture.Width / 2), Ship.position);
            // From the far corner, a down-right step is clamped to screen size minus half the
            // texture width on each axis.
            Ship.position = new Vector2(TheGame.screenWidth, TheGame.screenHeight);
            Step(Keys.Right, Keys.Down);
            Assert.Equal(new Vector2(TheGame.screenWidth - Ship.texture.Width / 2, TheGame.screenHeight - Ship.texture.Width / 2), Ship.position);
        }

        [Theory]
        [InlineData((int)PowerManager.PowerName.Fire, typeof(BulletFire))]
        [InlineData((int)PowerManager.PowerName.Earth, typeof(BulletEarth))]
        [InlineData((int)PowerManager.PowerName.Lightning, typeof(BulletLightning))]
        [InlineData((int)PowerManager.PowerName.Wind, typeof(BulletWind))]
        [InlineData((int)PowerManager.PowerName.Water, typeof(BulletWater))]
        [InlineData((int)PowerManager.PowerName.Psychic, typeof(BulletPsychic))]
        public void FireShootsThePowersBullets(int power, Type bullet)
        {
            Play.Quiet();
            Ship.LoadPower(PowerManager.Get((PowerManager.PowerName)power), false);
            // Twelve frames of held Z leave time for at least one shot. The bullet pools are then
            // searched by reflection for the power's own bullet type.
            Play.Frames(12, Keys.Z);
            Assert.Contains(Play.Alive<Bullet>(BulletManager.GetInstance()), b => b.GetType() == bullet);
        }

        [Fact]
        public void ABulletThatReachesAnEnemyHurtsItAndScores()
        {
            Play.Quiet();
            // The enemy sits 60 px straight above the ship and does not move, so the ship's fire
            // reaches it within the 20 frames.
            Enemy enemy = EnemyManager.SpawnEnemy(EnemyManager.EType.EnemyBasic, Ship.position - new Vector2(0, 60), Collidable.DIRECTION.ZERO);
            int health = enemy.currentHealth;
            Play.Frames(20, Keys.Z);
            Assert.True(enemy.currentHealth < health);
            Assert.True(PlayerShip.score > 0);
        }

        [Theory]
        [InlineData((int)PowerManager.PowerName.Fire)]
        [InlineData((int)PowerManager.PowerName.Earth)]
        [InlineData((int)PowerManager.PowerName.Lightning)]
        [InlineData((int)PowerManager.PowerName.Wind)]
        [InlineData((int)PowerManager.PowerName.Water)]
        [InlineData((int)PowerManager.PowerName.Psychic)]
        public void SpecialNeedsEnergyDrainsItAndEndsOnRelease(int name)
        {
            Play.Quiet();
            Power power = PowerManager.Get((PowerManager.PowerName)name);
            Ship.LoadPower(power, false);
            // The test expects energy exactly equal to minEnergy to be too little to start the
            // special.
            Ship.currentEnergy = power.minEnergy;
            Play.Frames(2, Keys.X);
            Assert.False(power.active);

            Ship.currentEnergy = 100;
            // Three held frames start the special and drain energy below 100. The next frame with
            // no keys held must end it.
            Play.Frames(3, Keys.X);
            Assert.True(power.active);
            Assert.True(Ship.currentEnergy < 100);
            Play.Frames(1);
            Assert.False(power.active);
        }

        [Fact]
        public void SpecialEndsAtZeroEnergyUnlessThePowerIgnoresIt()
        {
            Play.Quiet();
            // Fire is the power a fresh run starts with, as StartTests checks, so it needs no
            // LoadPower.
            Power fire = PowerManager.Get(PowerManager.PowerName.Fire);
            Ship.currentEnergy = 2;
            Play.Frames(4, Keys.X);
            Assert.False(fire.active);

            Power lightning = PowerManager.Get(PowerManager.PowerName.Lightning);
            Ship.LoadPower(lightning, false);
            Ship.currentEnergy = 50;
            // Lightning drains its 50 energy to 0 in four frames and still stays active. The last
            // frame releases X.
            Play.Frames(4, Keys.X);
            Assert.Equal(0, Ship.currentEnergy);
            Assert.True(lightning.active);
            Play.Frames(1);
        }

        [Fact]
        public void TutorialPadsAndHealthCapsulesSwitchThePower()
        {
            Play.Restart();
            // After a restart the tutorial wave is in the script again, and three frames bring its
            // enemy up first.
            Play.Frames(3);
            Assert.IsType<EnemyTutorial>(EnemyManager.FirstEnemy());
            // Moving the ship to (¼ width, ⅞ height) and running one frame must load Earth.
            Ship.position = new Vector2(TheGame.screenWidth / 8f * 2, TheGame.screenHeight / 8f * 7);
            Play.Frames(1);
            Assert.Equal(PowerManager.PowerName.Earth, Ship.power.name);

            Play.Quiet();
            Ship.currentHealth = 50;
            // Capsules keep to the upper half of the screen.
            Ship.position = new Vector2(320, 300);
            // The test expects picking up a health capsule to load PowerManager.currentPowerup.
            // Health goes from 50 to 75, adding 25.
            PowerManager.currentPowerup = PowerManager.Get(PowerManager.PowerName.Water);
            PowerManager.powerupSwapCounter = 100;
            EBulletManager.ShootBullet(EBulletManager.BType.CapsuleHealth, Ship.position - new Vector2(0, 50), 0, 1);
            Play.Frames(6);
            Assert.Equal(PowerManager.PowerName.Water, Ship.power.name);
            Assert.Equal(75, Ship.currentHealth);
        }

        [Fact]
        public void GrazingGivesAnOrbAndScoreAndShockSpraysTheEnergy()
        {
            Play.Quiet();
            EBulletManager.ShootBullet(EBulletManager.BType.EBulletAngle, Vector2.Zero, 0, 0);
            EBullet bullet = Play.Alive<EBulletAngle>(EBulletManager.GetInstance()).Single();
            // The gap is the two hitboxes plus 10 px, so the bullet passes just outside a hit and
            // only grazes.
            bullet.position = Ship.position - new Vector2(0, bullet.hitbox + Ship.hitbox + 10);
            Play.Frames(1);
            // One graze gives exactly 32500 score and one energy orb. The unchanged score after a
            // second frame shows the same bullet grazes once.
            Assert.Equal(32500, PlayerShip.score);
            Assert.Single(Play.Alive<CapsuleEnergyOrb>(EBulletManager.GetInstance()));
            Play.Frames(1);
            Assert.Equal(32500, PlayerShip.score);

            Play.Quiet();
            Ship.currentEnergy = 50;
            // Shock above maxHealth releases all of it. Shock and energy drop to 0, and the 50
            // energy comes out as 25 PlayerCapsules.
            Ship.shock = Ship.maxHealth + 5;
            Play.Frames(1);
            Assert.Equal(0, Ship.shock);
            Assert.Equal(0, Ship.currentEnergy);
            Assert.Equal(25, Play.Alive<PlayerCapsule>(EBulletManager.GetInstance()).Count);
        }
    }
}
