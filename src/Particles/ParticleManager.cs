/*
 * Keeps fixed pools of reusable particle objects, built from Bullet subclasses, in four
 * dictionaries. Each dictionary is a drawing layer: under bullets, over bullets, over ships and
 * over everything. Instantiate builds the one instance that every static method uses, and creates
 * every pool up front by cloning a prototype a set number of times. SpawnParticle revives the
 * first dead object of the requested type, and Update advances every live one. The four Draw
 * methods let the caller paint each layer at the right point in its frame. Each type can have at
 * most as many live objects as its pool holds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    /// <summary>
    /// Apart from the private constructor and Instantiate, every method is static and works on the
    /// single instance field.
    /// </summary>
    class ParticleManager
    {
        /// <summary>
        /// Each type of particle should have its own entry here. Each entry in the enum is a key in one of the particle dictionaries.
        /// </summary>
        public enum BType
        {
            /// <summary>
            /// Particles take the values 0 to 7 and boosters 8 to 13. HitFire is pinned to 14,
            /// which is also the next implicit value. If a member were inserted before HitFire,
            /// BoosterPsychic and HitFire would share the value 14. SpawnParticle checks the
            /// over-bullets layer before the over-ships layer, so a HitFire request would then
            /// return a booster. A member only works with SpawnParticle once the constructor adds a
            /// pool for it.
            /// </summary>
            ParticleFire            = 0,
            ParticleEarth,
            ParticleLightning,
            ParticleWind,
            ParticleWater,
            ParticlePsychic,
            ParticlePsychicB,
            ParticlePsySparkle,

            BoosterFire,
            BoosterEarth,
            BoosterLightning,
            BoosterWind,
            BoosterWater,
            BoosterPsychic,

            HitFire = 14,
            HitEarth,
            HitLightning,
            HitWind,
            HitWater,
            HitPsychic,

            ParticleEnergyOrb,
            ParticleHealthOrb,

            DocileMissile,

            ParticleYamatoBeam,
            ParticleYamato,
            ChaserSpawner,

            ParticlePTemplar,
            ParticlePArchon,
            ParticlePStorm,

            MissileBooster,

            ParticlePsionic,
            ParticleBurrow,

            ParticleZBasic,
            ParticlePHoming,
            ParticleZEggHatch,
            ParticleDeath,
            ParticleDeathBig,
            ParticleZDeath,
            ParticleZDeath2,
            ParticleZDeathBig,
            ParticlePDeath,
            ParticlePDeathBig,
            ParticlePGate,
            ParticlePDeadTemplar,
            ParticlePArchonWarp,

            ParticleShockwave,
            ParticleShockwaveZ,
            ParticleShockwaveP,

            BCPortrait,
            BCDeath,

            SGPortrait,
            SGDeath,

            CarrierPortrait,
            CarrierDeath,

            ParticleFireSpark,

            WaterShield,
            Windy,
            LaserShow,
            Intro,

            ParticleCloud,
            ParticleBigCloud,
            GameOver,
            Victory,
            End,
            TerrainT,
        }

        /// <summary>
        /// This struct stores a list of objects of a particular particle.
        /// </summary>
        public struct ParticleArray
        {
            /// <summary>
            /// The pool itself. A reference returned by SpawnParticle points into this array, so
            /// once that particle dies, a later spawn may hand out the same object again.
            /// </summary>
            public Bullet[] particleArray;

            /// <summary>
            /// Only clones go into the array; the prototype passed in serves just as a template.
            /// With num set to 100, the pool holds 100 separate objects.
            /// </summary>
            public ParticleArray(Bullet Particle, int num)
            {
                particleArray = new Bullet[num];
                for (int i = 0; i < particleArray.Length; i++)
                {
                    particleArray[i] = Particle.Clone();                   
                }
            }

            /// <summary>
            /// Replaces the array with an empty one, so that pool spawns nothing afterwards.
            /// Because this is a struct, calling Clear on a copy taken from a dictionary empties
            /// only the copy's field.
            /// </summary>
            public void Clear()
            {
                particleArray = new Bullet[0];
            }
        }

        /// <summary>
        /// The singleton instance.
        /// </summary>
        static ParticleManager instance;

        /// <summary>
        /// This dictionary has an enum key (defined above) which maps to an array of bullets.
        /// </summary>
        Dictionary<BType, ParticleArray> ParticlesUnderBullets;
        /// <summary>
        /// SpawnParticle and Update go through the layers in this order: under bullets, over
        /// bullets, over ships, over everything.
        /// </summary>
        Dictionary<BType, ParticleArray> ParticlesOverBullets;
        Dictionary<BType, ParticleArray> ParticlesOverShips;
        /// <summary>
        /// Holds only Victory and End, drawn by DrawOverEverything.
        /// </summary>
        Dictionary<BType, ParticleArray> ParticlesOverEverything;

        /// <summary>
        /// content
        /// </summary>
        static ContentManager Content;

        /// <summary>
        /// screen bounds
        /// </summary>
        static int screenWidth;
        /// <summary>
        /// Set by the constructor and readable through the properties below. They hold the values
        /// passed to the most recent Instantiate call.
        /// </summary>
        static int screenHeight;
        public static int ScreenWidth
        {
            get { return screenWidth; }
        }
        public static int ScreenHeight
        {
            get { return screenHeight; }
        }

        /// <summary>
        /// Constructor that instantiates the data structures and the arrays in the dictionary.
        /// </summary>
        /// <param name="theContent"></param>
        private ParticleManager(ContentManager theContent, int width, int height)
        {
            ParticlesUnderBullets = new Dictionary<BType, ParticleArray>();
            ParticlesOverBullets = new Dictionary<BType, ParticleArray>();
            ParticlesOverShips = new Dictionary<BType, ParticleArray>();
            ParticlesOverEverything = new Dictionary<BType,ParticleArray>();
            // Stored before any pool is built, because every particle constructor below receives
            // it.
            Content = theContent;

            screenWidth = width;
            screenHeight = height;

            //each of the following adds a key:(bullet,count) to the dictionary.
            ParticlesUnderBullets.Add(BType.ParticleFire, new ParticleArray(new ParticleFire(Content), 100));
            // The second argument is the pool size. At most 50 earth particles can be alive at
            // once, and while all 50 are alive further spawns of this type return null.
            ParticlesUnderBullets.Add(BType.ParticleEarth, new ParticleArray(new ParticleEarth(Content), 50));
            // All 500 lightning objects are constructed here. Large pools therefore cost memory
            // and loading time at startup, and they also lengthen the linear scan in
            // SpawnParticle.
            ParticlesUnderBullets.Add(BType.ParticleLightning, new ParticleArray(new ParticleLightning(Content), 500));
            ParticlesUnderBullets.Add(BType.ParticleWind, new ParticleArray(new ParticleWind(Content), 100));
            ParticlesUnderBullets.Add(BType.ParticleWater, new ParticleArray(new Bullets.ParticleWater(Content), 100));
            ParticlesUnderBullets.Add(BType.ParticlePsychic, new ParticleArray(new ParticlePsychic(Content), 50));
            // A pool of one: while that particle is alive, a second spawn returns null.
            ParticlesUnderBullets.Add(BType.ParticlePsychicB, new ParticleArray(new ParticlePsychicB(Content), 1));

            // Placed in the over-ships layer, so it draws above ships, unlike the particles listed
            // before it.
            ParticlesOverShips.Add(BType.ParticlePsySparkle, new ParticleArray(new ParticlePsySparkle(Content), 100));

            ParticlesOverBullets.Add(BType.BoosterFire, new ParticleArray(new BoosterFire(Content), 16));
            ParticlesOverBullets.Add(BType.BoosterEarth, new ParticleArray(new BoosterEarth(Content), 8));
            ParticlesOverBullets.Add(BType.BoosterLightning, new ParticleArray(new BoosterLightning(Content), 8));
            ParticlesOverBullets.Add(BType.BoosterWind, new ParticleArray(new BoosterWind(Content), 16));
            ParticlesOverBullets.Add(BType.BoosterWater, new ParticleArray(new BoosterWater(Content), 26));
            ParticlesOverBullets.Add(BType.BoosterPsychic, new ParticleArray(new BoosterPsychic(Content), 16));
            
            ParticlesOverShips.Add(BType.HitFire, new ParticleArray(new HitFire(Content), 40));
            ParticlesOverShips.Add(BType.HitEarth, new ParticleArray(new HitEarth(Content), 40));
            ParticlesOverShips.Add(BType.HitLightning, new ParticleArray(new HitLightning(Content), 100));
            ParticlesOverShips.Add(BType.HitWind, new ParticleArray(new HitWind(Content), 40));
            ParticlesOverShips.Add(BType.HitWater, new ParticleArray(new HitWater(Content), 40));
            ParticlesOverShips.Add(BType.HitPsychic, new ParticleArray(new HitPsychic(Content), 40));
            
            // With 800 orbs, a spawn made while all are alive scans every one of them before
            // returning null.
            ParticlesOverBullets.Add(BType.ParticleEnergyOrb, new ParticleArray(new ParticleEnergyOrb(Content), 800));
            ParticlesOverBullets.Add(BType.ParticleHealthOrb, new ParticleArray(new ParticleHealthOrb(Content), 200));

            ParticlesUnderBullets.Add(BType.DocileMissile, new ParticleArray(new DocileMissile(Content), 200));

            ParticlesUnderBullets.Add(BType.ParticleYamato, new ParticleArray(new ParticleYamato(Content), 50));
            ParticlesUnderBullets.Add(BType.ParticleYamatoBeam, new ParticleArray(new ParticleYamatoBeam(Content), 2));

            ParticlesUnderBullets.Add(BType.ParticleZBasic, new ParticleArray(new ParticleZBasic(Content), 500));
            ParticlesUnderBullets.Add(BType.ParticlePHoming, new ParticleArray(new ParticlePHoming(Content), 600));

            ParticlesUnderBullets.Add(BType.ChaserSpawner, new ParticleArray(new ChaserSpawner(Content), 100));

            ParticlesUnderBullets.Add(BType.ParticlePTemplar, new ParticleArray(new ParticlePTemplar(Content), 100));
            ParticlesOverShips.Add(BType.ParticlePStorm, new ParticleArray(new ParticlePStorm(Content), 100));
            ParticlesUnderBullets.Add(BType.ParticlePArchon, new ParticleArray(new ParticlePArchon(Content), 50));

            ParticlesOverShips.Add(BType.MissileBooster, new ParticleArray(new MissileBooster(Content), 300));

            // Psionic and FireSpark are the largest pools, at 1000 objects each.
            ParticlesUnderBullets.Add(BType.ParticlePsionic, new ParticleArray(new ParticlePsionic(Content), 1000));
            ParticlesOverShips.Add(BType.ParticleBurrow, new ParticleArray(new Bullets.ParticleBurrow(Content), 30));

            ParticlesOverShips.Add(BType.ParticleDeath, new ParticleArray(new ParticleDeath(Content), 50));
            ParticlesOverShips.Add(BType.ParticleZEggHatch, new ParticleArray(new ParticleZEggHatch(Content), 50));
            ParticlesOverShips.Add(BType.ParticleDeathBig, new ParticleArray(new ParticleDeathBig(Content), 3));

            ParticlesOverShips.Add(BType.ParticleZDeath, new ParticleArray(new ParticleZDeath(Content), 50));
            ParticlesOverShips.Add(BType.ParticleZDeath2, new ParticleArray(new ParticleZDeath2(Content), 50));
            ParticlesOverShips.Add(BType.ParticleZDeathBig, new ParticleArray(new ParticleZDeathBig(Content), 3));

            ParticlesOverShips.Add(BType.ParticlePDeath, new ParticleArray(new ParticlePDeath(Content), 50));
            ParticlesOverShips.Add(BType.ParticlePDeathBig, new ParticleArray(new ParticlePDeathBig(Content), 3));
            ParticlesOverShips.Add(BType.ParticlePGate, new ParticleArray(new ParticlePGate(Content), 50));
            // At most four of these can be alive at once; PnemyTemplar spawns one each time a
            // Templar dies.
            ParticlesOverShips.Add(BType.ParticlePDeadTemplar, new ParticleArray(new ParticlePDeadTemplar(Content), 4));
            ParticlesOverShips.Add(BType.ParticlePArchonWarp, new ParticleArray(new ParticlePArchonWarp(Content), 4));

            ParticlesUnderBullets.Add(BType.ParticleShockwave, new ParticleArray(new ParticleShockwave(Content), 5));
            ParticlesUnderBullets.Add(BType.ParticleShockwaveZ, new ParticleArray(new ParticleShockwaveZ(Content), 5));
            ParticlesUnderBullets.Add(BType.ParticleShockwaveP, new ParticleArray(new ParticleShockwaveP(Content), 5));

            ParticlesUnderBullets.Add(BType.BCPortrait, new ParticleArray(new BCPortrait(Content), 5));
            ParticlesOverBullets.Add(BType.BCDeath, new ParticleArray(new BCDeath(Content), 5));

            ParticlesUnderBullets.Add(BType.SGPortrait, new ParticleArray(new SGPortrait(Content), 5));
            ParticlesOverBullets.Add(BType.SGDeath, new ParticleArray(new SGDeath(Content), 5));

            ParticlesUnderBullets.Add(BType.CarrierPortrait, new ParticleArray(new CarrierPortrait(Content), 5));
            ParticlesOverBullets.Add(BType.CarrierDeath, new ParticleArray(new CarrierDeath(Content), 5));

            ParticlesOverShips.Add(BType.ParticleFireSpark, new ParticleArray(new ParticleFireSpark(Content), 1000));

            // WaterShield follows the player's position in its own Update, so it works as a pooled
            // particle here.
            ParticlesOverShips.Add(BType.WaterShield, new ParticleArray(new Bullets.WaterShield(Content), 2));
            ParticlesOverShips.Add(BType.Windy, new ParticleArray(new Windy(Content), 400));
            ParticlesOverShips.Add(BType.LaserShow, new ParticleArray(new Bullets.LaserShow(Content), 2));
            ParticlesOverShips.Add(BType.Intro, new ParticleArray(new Intro(Content), 2));

            ParticlesOverShips.Add(BType.ParticleCloud, new ParticleArray(new ParticleCloud(Content), 100));
            ParticlesOverShips.Add(BType.ParticleBigCloud, new ParticleArray(new ParticleBigCloud(Content), 2));
            ParticlesOverShips.Add(BType.GameOver, new ParticleArray(new GameOver(Content), 2));
            ParticlesOverEverything.Add(BType.Victory, new ParticleArray(new Victory(Content),2));
            ParticlesOverEverything.Add(BType.End, new ParticleArray(new End(Content), 2));
        }

        /// <summary>
        /// Simply instantiates an instance.
        /// </summary>
        /// <param name="theContent"></param>
        /// <returns></returns>
        public static ParticleManager Instantiate(ContentManager theContent, int width, int height)
        {
            // Each call builds a new manager and all its pools from scratch, dropping the previous
            // instance and any live particles in it. It must run before any other static method,
            // because they all dereference instance.
            instance = new ParticleManager(theContent, width, height);
            return instance;
        }


        public static ParticleManager GetInstance()
        {
            try
            {
                // Returns null until Instantiate has run.
                return instance;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Checks the four layers in order for a dead object of the given type, then sets up, fires
        /// and returns the first one found. It returns null when no layer has a pool for the type,
        /// or when every object in that pool is alive. For example, with all 100 ParticleFire
        /// objects alive, the next call returns null, so callers must allow for a null result.
        /// </summary>
        public static Bullet SpawnParticle(BType bulletType, Vector2 origin, float rotation = 0, float speedscale = 1)
        {
            ParticleArray Particles;
            if (instance.ParticlesUnderBullets.TryGetValue(bulletType, out Particles))
            {
                // The scan starts at index 0, so low indexes are reused first, and the cost grows
                // with the pool size.
                foreach (Bullet p in Particles.particleArray)
                {
                    //if it is already dead, bring it back to life. otherwise, continue for loop.
                    //hopefully there is a dead one in the array.
                    if (!p.alive)
                    {
                        // Set before Shoot, because a particle's Shoot may read them;
                        // ParticleYamato, for example, uses rotation to build its velocity.
                        p.rotation = rotation;
                        p.speedModifier = speedscale;
                        p.Shoot(origin);
                        return p;
                    }
                }
            }

            // Also reached when the type had a pool in the first layer but every object in it was
            // alive.
            if (instance.ParticlesOverBullets.TryGetValue(bulletType, out Particles))
            {
                foreach (Bullet p in Particles.particleArray)
                {
                    if (!p.alive)
                    {
                        p.rotation = rotation;
                        p.speedModifier = speedscale;
                        p.Shoot(origin);
                        return p;
                    }
                }
            }

            if (instance.ParticlesOverShips.TryGetValue(bulletType, out Particles))
            {
                foreach (Bullet p in Particles.particleArray)
                {
                    if (!p.alive)
                    {
                        p.rotation = rotation;
                        p.speedModifier = speedscale;
                        p.Shoot(origin);
                        return p;
                    }
                }
            }
            if (instance.ParticlesOverEverything.TryGetValue(bulletType, out Particles))
            {
                foreach (Bullet p in Particles.particleArray)
                {
                    if (!p.alive)
                    {
                        p.rotation = rotation;
                        p.speedModifier = speedscale;
                        p.Shoot(origin);
                        return p;
                    }
                }
            }

            // No layer holds a dead object of this type, or none holds the type at all.
            return null;
        }

        /// <summary>
        /// Calls update on each particles that is alive.
        /// </summary>
        /// <param name="gameTime"></param>
        public static void Update(GameTime gameTime)
        {
            // Dead objects are skipped, so an idle pooled particle costs only the alive check. A
            // particle revived during this pass by another particle's Update is updated in the
            // same pass if its pool has not been reached yet, and otherwise on the next call.
            foreach (KeyValuePair<ParticleManager.BType, ParticleManager.ParticleArray > x in instance.ParticlesUnderBullets)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Update(gameTime);
                }
            }

            foreach (KeyValuePair<ParticleManager.BType, ParticleManager.ParticleArray> x in instance.ParticlesOverBullets)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Update(gameTime);
                }
            }

            foreach (KeyValuePair<ParticleManager.BType, ParticleManager.ParticleArray> x in instance.ParticlesOverShips)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Update(gameTime);
                }
            }

            foreach (KeyValuePair<ParticleManager.BType, ParticleManager.ParticleArray> x in instance.ParticlesOverEverything)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Update(gameTime);
                }
            }
        }

        /// <summary>
        /// Renders each particle that is alive.
        /// </summary>
        /// <param name="spriteBatch">The XNA SpriteBatch to draw with.</param>
        public static void DrawUnderBullets(SpriteBatch spriteBatch)
        {
            // Draws only the live objects in the under-bullets layer. The layering itself comes
            // from when the caller invokes each of the four Draw methods relative to drawing
            // bullets and ships.
            foreach (KeyValuePair<BType, ParticleArray> x in instance.ParticlesUnderBullets)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Draw(spriteBatch);
                }
            }
        }
        /// <summary>
        /// Same as above for the over-bullets layer.
        /// </summary>
        public static void DrawOverBullets(SpriteBatch spriteBatch)
        {
            foreach (KeyValuePair<BType, ParticleArray> x in instance.ParticlesOverBullets)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Draw(spriteBatch);
                }
            }
        }
        /// <summary>
        /// Same for the over-ships layer, which holds hits, deaths, clouds and screen overlays such
        /// as GameOver.
        /// </summary>
        public static void DrawOverShips(SpriteBatch spriteBatch)
        {
            foreach (KeyValuePair<BType, ParticleArray> x in instance.ParticlesOverShips)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Draw(spriteBatch);
                }
            }
        }
        /// <summary>
        /// The top layer, which holds only Victory and End.
        /// </summary>
        public static void DrawOverEverything(SpriteBatch spriteBatch)
        {
            foreach (KeyValuePair<BType, ParticleArray> x in instance.ParticlesOverEverything)
            {
                foreach (Bullet p in x.Value.particleArray)
                {
                    if (p.alive)
                        p.Draw(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Removing the cloud pool stops new cloud spawns, which then return null, and also stops
        /// updating and drawing clouds that are already alive. The pool stays gone until
        /// Instantiate builds a new manager. This must not run from inside a particle's Update or
        /// Draw, because removing a key during a foreach over ParticlesOverShips makes that loop
        /// throw. Removing a key that is already gone just returns false, so repeated calls change
        /// nothing.
        /// </summary>
        public static void NoClouds()
        {
            instance.ParticlesOverShips.Remove(BType.ParticleCloud);
        }
    }
}
