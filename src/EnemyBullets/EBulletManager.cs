/*
 * A singleton that pools every enemy bullet and pickup type. Each BType gets a fixed array of
 * clones, created once in the constructor. ShootBullet reuses the first dead instance of the
 * requested type and falls back to the NoMoreBullets pool when that type is missing or full, so
 * firing never allocates. Update steps every live bullet, tests collision and grazing against the
 * player, and applies the water shield, wind and earth boulder to non-powerup bullets. Draw
 * renders the live bullets. Every static method except Instantiate dereferences instance directly,
 * so Instantiate must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Player;
using Element.Particles;

namespace Element.EnemyBullets
{
    class EBulletManager
    {
        static EBulletManager instance;

        ContentManager Content;
        Dictionary<BType, BulletArray> bulletArrays;

        /// <summary>
        /// Screen size is kept statically, written by the constructor and read through the two
        /// properties below.
        /// </summary>
        private static int screenWidth;
        private static int screenHeight;

        public static int ScreenWidth
        {
            get
            {
                return screenWidth;
            }
        }
        public static int ScreenHeight
        {
            get
            {
                return screenHeight;
            }
        }

        /// <summary>
        /// A fixed-size pool for one bullet type. The prototype given to the constructor is only
        /// used for cloning and is not stored.
        /// </summary>
        public struct BulletArray
        {
            public EBullet[] bulletArray;
            public BulletArray(EBullet bullet, int num)
            {
                bulletArray = new EBullet[num];
                for (int i = 0; i < bulletArray.Length; i++)
                {
                    // Each slot is a separate clone, so pooled bullets do not share per-shot state
                    // such as position or alive.
                    bulletArray[i] = bullet.Clone();
                }
            }
        }

        private EBulletManager(ContentManager Content, int width, int height)
        {
            bulletArrays = new Dictionary<BType, BulletArray>();

            screenWidth = width;
            screenHeight = height;

            // Each count is the most bullets of that type that can be alive at once.
            // Dictionary.Add throws on a repeated key, so each BType may be registered only once.
            bulletArrays.Add(BType.PlayerCapsule,       new BulletArray(new PlayerCapsule(Content), 100));
            bulletArrays.Add(BType.CapsuleEnergy,       new BulletArray(new CapsuleEnergy(Content), 100));
            bulletArrays.Add(BType.CapsuleEnergyOrb,    new BulletArray(new CapsuleEnergyOrb(Content), 400));
            bulletArrays.Add(BType.CapsuleHealthOrb,    new BulletArray(new CapsuleHealthOrb(Content), 100));
            bulletArrays.Add(BType.CapsuleHealth,       new BulletArray(new CapsuleHealth(Content), 20));

            bulletArrays.Add(BType.EBulletToPlayer, new BulletArray(new EBulletToPlayer(Content), 300));
            bulletArrays.Add(BType.EBulletCanister, new BulletArray(new EBulletCanister(Content), 50));
            bulletArrays.Add(BType.EBulletCansplosion, new BulletArray(new EBulletCansplosion(Content), 300));
            bulletArrays.Add(BType.EBulletAngle, new BulletArray(new EBulletAngle(Content), 500));
            bulletArrays.Add(BType.EBulletMissile, new BulletArray(new EBulletMissile(Content), 200));
            bulletArrays.Add(BType.EBulletHoming, new BulletArray(new EBulletHoming(Content), 150));

            bulletArrays.Add(BType.ZCapsuleEnergy, new BulletArray(new ZCapsuleEnergy(Content), 100));
            bulletArrays.Add(BType.ZCapsuleHealth, new BulletArray(new ZCapsuleHealth(Content), 20));
            bulletArrays.Add(BType.ZBulletSpitter, new BulletArray(new ZBulletSpitter(Content), 400));
            bulletArrays.Add(BType.ZBulletSpray, new BulletArray(new ZBulletSpray(Content), 500));
            bulletArrays.Add(BType.ZBulletChaser, new BulletArray(new ZBulletChaser(Content), 200));
            bulletArrays.Add(BType.ZBulletRiccochet, new BulletArray(new ZBulletRiccochet(Content), 50));
            bulletArrays.Add(BType.ZBulletSwarm, new BulletArray(new ZBulletSwarm(Content), 150));
            bulletArrays.Add(BType.ZBulletSpin, new BulletArray(new ZBulletSpin(Content), 750));
            bulletArrays.Add(BType.PCapsuleEnergy, new BulletArray(new PCapsuleEnergy(Content), 100));
            bulletArrays.Add(BType.PCapsuleHealth, new BulletArray(new PCapsuleHealth(Content), 20));
            bulletArrays.Add(BType.PBulletCannon, new BulletArray(new PBulletCannon(Content), 100));
            bulletArrays.Add(BType.PBulletMissile, new BulletArray(new PBulletMissile(Content), 100));
            bulletArrays.Add(BType.PBulletHoming, new BulletArray(new PBulletHoming(Content), 200));
            bulletArrays.Add(BType.PBulletStasis, new BulletArray(new PBulletStasis(Content), 50));
            bulletArrays.Add(BType.PBulletStorm, new BulletArray(new PBulletStorm(Content), 50));
            bulletArrays.Add(BType.PBulletPsionic, new BulletArray(new PBulletPsionic(Content), 300));
            bulletArrays.Add(BType.PBulletArchon2, new BulletArray(new PBulletArchon2(Content), 300));
            bulletArrays.Add(BType.PBulletArchon, new BulletArray(new PBulletArchon(Content), 100));
            bulletArrays.Add(BType.PBulletCrystal, new BulletArray(new PBulletCrystal(Content), 300));
            bulletArrays.Add(BType.PBulletRailgun, new BulletArray(new PBulletRailgun(Content), 20));
            
            // This pool is the fallback that ShootBullet uses when the requested type has no free
            // bullet.
            bulletArrays.Add(BType.NoMoreBullets,   new BulletArray(new NoMoreBullets(Content), 100));
        }

        /// <summary>
        /// Replaces any previous instance, discarding its pools together with any bullets still
        /// alive in them.
        /// </summary>
        public static EBulletManager Instantiate(ContentManager theContent, int width, int height)
        {
            instance = new EBulletManager(theContent, width, height);
            return instance;
        }

        /// <summary>
        /// Returns null if not instantiated.
        /// </summary>
        public static EBulletManager GetInstance()
        {
            try
            {
                return instance;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Each value has a pool in the constructor. A value without one would always fall through
        /// to NoMoreBullets.
        /// </summary>
        public enum BType
        {
            PlayerCapsule,

            CapsuleEnergy,
            CapsuleEnergyOrb,
            CapsuleHealthOrb,
            CapsuleHealth,

            EBulletToPlayer,
            EBulletCanister,
            EBulletCansplosion,
            EBulletAngle,
            EBulletMissile,
            EBulletHoming,

            ZCapsuleEnergy,
            ZCapsuleHealth,
            ZBulletSpitter,
            ZBulletSpray,
            ZBulletChaser,
            ZBulletRiccochet,
            ZBulletSwarm,
            ZBulletSpin,

            PCapsuleEnergy,
            PCapsuleHealth,
            PBulletCannon,
            PBulletMissile,
            PBulletHoming,
            PBulletStasis,
            PBulletStorm,
            PBulletPsionic,
            PBulletArchon2,
            PBulletArchon,
            PBulletCrystal,
            PBulletRailgun,

            NoMoreBullets
        }

        /// <summary>
        /// Does a linear scan for the first bullet with alive false. Rotation and speedModifier are
        /// assigned before Shoot because some bullets' Shoot reads them; EBulletMissile, for
        /// example, builds its velocity from rotation. If both the requested pool and the fallback
        /// pool are full, nothing is fired and nothing is reported.
        /// </summary>
        public static void ShootBullet(EBulletManager.BType bulletType, Vector2 origin, float rotation, float speedscale = 1)
        {
            // Check if wanted bullet type exists within our array
            BulletArray tempArray;
            if (instance.bulletArrays.TryGetValue(bulletType, out tempArray))
            {
                // Find if there are any dead (available) bullets
                foreach (EBullet bullet in tempArray.bulletArray)
                {
                    if (!bullet.alive)
                    {
                        // Shoot them from the designated origin
                        bullet.rotation = rotation;
                        bullet.speedModifier = speedscale;
                        bullet.Shoot(origin);
                        return;
                    }
                }
            }
            // Reached when the type has no pool or every bullet in it is alive.
            if (instance.bulletArrays.TryGetValue(BType.NoMoreBullets, out tempArray))
            {
                foreach (EBullet bullet in tempArray.bulletArray)
                {
                    if (!bullet.alive)
                    {
                        // Shoot them from the designated origin
                        bullet.rotation = rotation;
                        bullet.speedModifier = speedscale;
                        bullet.Shoot(origin);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// With bulletsToEnergy false, every live bullet is killed, powerups included. With true,
        /// powerups survive, and each other live bullet dies and leaves a CapsuleEnergyOrb at its
        /// position.
        /// </summary>
        public static void ClearBullets(bool bulletsToEnergy)
        {
            foreach (KeyValuePair<BType, BulletArray> tempDictionary in instance.bulletArrays)
            {
                foreach (EBullet bullet in tempDictionary.Value.bulletArray)
                {
                    if (bullet.alive)
                    {
                        if (!bullet.powerup || !bulletsToEnergy)
                        {
                            bullet.alive = false;
                            if (bulletsToEnergy)
                            {
                                EBulletManager.ShootBullet(BType.CapsuleEnergyOrb, bullet.position, 0);
                            }
                        }
                    }
                }
            }
        }

        public static void Update(GameTime gameTime)
        {
            foreach (KeyValuePair<BType, BulletArray> tempDictionary in instance.bulletArrays)
            {
                foreach (EBullet bullet in tempDictionary.Value.bulletArray)
                {
                    if (bullet.alive)
                    {
                        // The bullet moves first, so the collision and graze tests below use its
                        // new position.
                        bullet.Update(gameTime);

                        // Run collision tests
                        if (!PlayerShip.GetInstance().invisible && PlayerShip.GetInstance().alive)
                        {
                            // This is the gap between the two circles: centre distance minus both
                            // radii. A distance of 30 with radii 8 and 12 gives 10, which falls in
                            // the graze band rather than a hit.
                            float hitDistance = Vector2.Distance(bullet.position, PlayerShip.GetInstance().position) - (bullet.hitbox + PlayerShip.GetInstance().hitbox);
                            if (hitDistance <= 0)
                            {
                                bullet.Hit(PlayerShip.GetInstance());
                            }
                            else if (hitDistance < 20 && !bullet.powerup && !bullet.grazed)
                            {
                                bullet.grazed = true;
                                ShootBullet(BType.CapsuleEnergyOrb, bullet.position, 3.14159f);
                                if (PlayerShip.GetInstance().currentEnergy > 100)
                                {
                                    PlayerShip.GetInstance().currentEnergy = 100;
                                }
                                PlayerShip.score += 32500;
                            }
                        }
                        // Powerups are exempt from the shield slowdown, wind and boulder
                        // destruction.
                        if (!bullet.powerup)
                        {
                            // Run bullet movement physics/code
                            if (PlayerShip.GetInstance().waterShield != null)
                            {
                                Vector2 distanceToShield = bullet.position - PlayerShip.GetInstance().waterShield.position;
                                // On entering the shield radius, a bullet that is not already
                                // slowed (speedDebuff >= 1) gets speedDebuff 0.3 and a push away
                                // from the player ship, not from the shield centre. The push is
                                // 0.2 times the bullet's speed, so speed 5 gives a push of 1.
                                if (distanceToShield.Length() < PlayerShip.GetInstance().waterShield.hitbox && bullet.speedDebuff >= 1)
                                {
                                    bullet.speedDebuff = 0.3f;
                                    Vector2 dir = bullet.position - PlayerShip.GetInstance().position;
                                    dir.Normalize();
                                    bullet.forcedVelocity = 0.2f * dir * bullet.velocity.Length();
                                }
                                else
                                {
                                    // The slowdown and push are undone only once the bullet is
                                    // strictly outside the radius. Exactly on the edge, neither
                                    // branch changes anything.
                                    if (distanceToShield.Length() > PlayerShip.GetInstance().waterShield.hitbox && bullet.speedDebuff < 1)
                                    {
                                        bullet.speedDebuff = 1;
                                        bullet.forcedVelocity = Vector2.Zero;
                                    }
                                }
                            }
                            else
                            {
                                // With no shield only speedDebuff resets; any forcedVelocity left
                                // from the shield stays.
                                bullet.speedDebuff = 1;
                            }
                            // Wind adds -0.25 to Y every update and keeps accumulating. Without
                            // wind, a negative Y drift returns toward zero by 0.125 per update.
                            if (TheGame.windy)
                            {
                                bullet.forcedVelocity.Y -= 0.25f;
                            }
                            else if (bullet.forcedVelocity.Y < 0)
                            {
                                bullet.forcedVelocity.Y += 0.125f;
                            }

                            if (PlayerShip.GetInstance().earthBoulder != null)
                            {
                                // Compares only against the boulder's radius, ignoring the
                                // bullet's own hitbox. The bullet is killed only while the boulder
                                // is alive.
                                if ((bullet.position - PlayerShip.GetInstance().earthBoulder.position).Length() < PlayerShip.GetInstance().earthBoulder.hitbox && PlayerShip.GetInstance().earthBoulder.alive)
                                {
                                    bullet.alive = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws only live bullets, in the order the dictionary enumerates its pools.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (KeyValuePair<BType, BulletArray> tempDictionary in instance.bulletArrays)
            {
                foreach (EBullet bullet in tempDictionary.Value.bulletArray)
                {
                    if (bullet.alive)
                    {
                        bullet.Draw(spriteBatch);
                    }
                }
            }
        }
    }
}
