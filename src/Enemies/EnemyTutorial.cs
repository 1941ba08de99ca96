/*
 * Runs the tutorial stage as a single enemy that keeps the player supplied and reacts to where the
 * ship is. Each frame it refills the player's health, and refills energy while the power is idle.
 * It then tests the ship against ten circular pads placed around the screen. The four upper pads
 * set the game difficulty and end the tutorial, while the six lower pads swap the ship's elemental
 * power. However the tutorial ends, the player's health, energy, shock and score and the enemy
 * bullets on screen are reset on that same frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;

namespace Element.Enemies
{
    /// <summary>
    /// Every pad uses this enemy's own hitbox of 25 as its radius, so the enemy's body and the ten
    /// pads share one touch distance.
    /// </summary>
    class EnemyTutorial : Enemy
    {
        /// <summary>
        /// Follows the ship's current power object, reassigned whenever the ship's reference
        /// changes.
        /// </summary>
        Power power;
        /// <summary>
        /// Difficulty pads sit a quarter of the way down, at the odd eighths of the width: with a
        /// width of 800 they fall at x = 100, 300, 500 and 700.
        /// </summary>
        Vector2 Easy = new Vector2(TheGame.screenWidth / 8.0f * 1, TheGame.screenHeight / 4.0f);
        Vector2 Medium = new Vector2(TheGame.screenWidth / 8.0f * 3, TheGame.screenHeight / 4.0f);
        Vector2 Hard = new Vector2(TheGame.screenWidth / 8.0f * 5, TheGame.screenHeight / 4.0f);
        Vector2 Lunatic = new Vector2(TheGame.screenWidth / 8.0f * 7, TheGame.screenHeight / 4.0f);

        /// <summary>
        /// Power pads sit at seven eighths of the height, at eighths 1, 2, 3 and 5, 6, 7, leaving
        /// the middle eighth free, so there are two groups of three on either side of the centre
        /// line.
        /// </summary>
        Vector2 Fire = new Vector2(TheGame.screenWidth / 8.0f * 1, TheGame.screenHeight / 8.0f * 7);
        Vector2 Earth = new Vector2(TheGame.screenWidth / 8.0f * 2, TheGame.screenHeight / 8.0f * 7);
        Vector2 Lightning = new Vector2(TheGame.screenWidth / 8.0f * 3, TheGame.screenHeight / 8.0f * 7);
        Vector2 Wind = new Vector2(TheGame.screenWidth / 8.0f * 5, TheGame.screenHeight / 8.0f * 7);
        Vector2 Water = new Vector2(TheGame.screenWidth / 8.0f * 6, TheGame.screenHeight / 8.0f * 7);
        Vector2 Psychic = new Vector2(TheGame.screenWidth / 8.0f * 7, TheGame.screenHeight / 8.0f * 7);

        public EnemyTutorial(ContentManager theContent) :
            base(theContent)
        {
            texture = Content.Load<Texture2D>(@"Enemies\Tutorial");
            shootingCooldownMax = 30;
            moveSpeed = 15;
            velocity = new Vector2(0, moveSpeed);
            hitbox = 25;
            // A very large pool, restored on every Spawn. If it does reach zero, Update treats
            // that like a difficulty pad, ending the stage with the same reset.
            currentHealth = 999999;
        }

        public override void Spawn(Vector2 origin, Collidable.DIRECTION dir)
        {
            currentHealth = 999999;
            // Zeroing velocity here replaces the downward moveSpeed set in the constructor before
            // base.Spawn places the enemy.
            velocity = Vector2.Zero;
            // The cooldown restarts at the full 30 on every spawn.
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
        }

        public override void Shoot()
        {
            // Two player-aimed bullets that differ only in the mirrored third argument, +0.25 and
            // -0.25.
            EnemyBullets.EBulletManager.ShootBullet(EnemyBullets.EBulletManager.BType.EBulletToPlayer, position, 0.25f, 1.0f);
            EnemyBullets.EBulletManager.ShootBullet(EnemyBullets.EBulletManager.BType.EBulletToPlayer, position, -0.25f, 1.0f);
        }

        public override Enemy Clone()
        {
            return new EnemyTutorial(Content);
        }

        public override void Update(GameTime gameTime)
        {
            // The refill runs on every update while the tutorial is alive: +1 health per call,
            // capped at 100, so a ship at 40 is back to 100 after 60 updates.
            PlayerShip ship = PlayerShip.GetInstance();
            ship.currentHealth += 1;
            if (ship.currentHealth > 100)
                ship.currentHealth = 100;
            // Energy refills only while the power is not active, so a power in use is not topped
            // up mid-use.
            if (!ship.power.active)
            {
                ship.currentEnergy += 1;
                if (ship.currentEnergy > 100)
                    ship.currentEnergy = 100;
            }
            // The ship counts as on a pad when the distance between centres is below the pad
            // radius (this enemy's hitbox, 25) plus the ship's hitbox. An invisible ship never
            // triggers a pad.
            Vector2 easyDistance = PlayerShip.GetInstance().position - Easy;
            if (easyDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible)
            {
                // Choosing a difficulty ends the tutorial: alive goes false,
                // WaveManager.bossCounter drops by one, and an Intro particle appears at screen
                // centre. The reset further down runs on this same frame.
                TheGame.difficulty = TheGame.Difficulty.Easy;
                alive = false;
                WaveManager.bossCounter--;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.Intro, new Vector2(TheGame.screenWidth/2, TheGame.screenHeight/2), 0, 1.0f);
            }
            Vector2 mediumDistance = PlayerShip.GetInstance().position - Medium;
            if (mediumDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible)
            {
                TheGame.difficulty = TheGame.Difficulty.Medium;
                alive = false;
                WaveManager.bossCounter--;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.Intro, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0, 1.0f);
            }
            Vector2 hardDistance = PlayerShip.GetInstance().position - Hard;
            if (hardDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible)
            {
                TheGame.difficulty = TheGame.Difficulty.Hard;
                alive = false;
                WaveManager.bossCounter--;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.Intro, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0, 1.0f);
            }
            Vector2 lunaticDistance = PlayerShip.GetInstance().position - Lunatic;
            if (lunaticDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible)
            {
                TheGame.difficulty = TheGame.Difficulty.Lunatic;
                alive = false;
                WaveManager.bossCounter--;
                Particles.ParticleManager.SpawnParticle(Particles.ParticleManager.BType.Intro, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0, 1.0f);
            }

            // Power pads also require that the ship is not already using that element, so standing
            // on a pad loads the power once rather than on every frame.
            Vector2 fireDistance = PlayerShip.GetInstance().position - Fire;
            if (fireDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().power.name != PowerManager.PowerName.Fire)
            {
                PlayerShip.GetInstance().LoadPower(PowerManager.Get(PowerManager.PowerName.Fire), true);
            }
            Vector2 earthDistance = PlayerShip.GetInstance().position - Earth;
            if (earthDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().power.name != PowerManager.PowerName.Earth)
            {
                PlayerShip.GetInstance().LoadPower(PowerManager.Get(PowerManager.PowerName.Earth), true);
            }
            Vector2 lightningDistance = PlayerShip.GetInstance().position - Lightning;
            if (lightningDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().power.name != PowerManager.PowerName.Lightning)
            {
                PlayerShip.GetInstance().LoadPower(PowerManager.Get(PowerManager.PowerName.Lightning), true);
            }
            Vector2 windDistance = PlayerShip.GetInstance().position - Wind;
            if (windDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().power.name != PowerManager.PowerName.Wind)
            {
                PlayerShip.GetInstance().LoadPower(PowerManager.Get(PowerManager.PowerName.Wind), true);
            }
            Vector2 waterDistance = PlayerShip.GetInstance().position - Water;
            if (waterDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().power.name != PowerManager.PowerName.Water)
            {
                PlayerShip.GetInstance().LoadPower(PowerManager.Get(PowerManager.PowerName.Water), true);
            }
            Vector2 psychicDistance = PlayerShip.GetInstance().position - Psychic;
            if (psychicDistance.Length() < hitbox + PlayerShip.GetInstance().hitbox && !PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().power.name != PowerManager.PowerName.Psychic)
            {
                PlayerShip.GetInstance().LoadPower(PowerManager.Get(PowerManager.PowerName.Psychic), true);
            }
            if (power != PlayerShip.GetInstance().power)
            {
                power = PlayerShip.GetInstance().power;
            }

            base.Update(gameTime);

            // Running out of health ends the tutorial the same way a difficulty pad does, lowering
            // bossCounter once.
            if (currentHealth <= 0)
            {
                alive = false;
                WaveManager.bossCounter--;
            }

            // Resets for the real run on whichever frame alive went false. Health goes back to
            // maxHealth (not the 100 cap used above), energy and shock go to zero, enemy bullets
            // are cleared with false passed to ClearBullets, and the static score is zeroed.
            if (!alive)
            {
                PlayerShip.GetInstance().currentHealth = PlayerShip.GetInstance().maxHealth;
                PlayerShip.GetInstance().currentEnergy = 0;
                PlayerShip.GetInstance().shock = 0;
                EnemyBullets.EBulletManager.ClearBullets(false);
                PlayerShip.score = 0;
            }
        }
    }
}
