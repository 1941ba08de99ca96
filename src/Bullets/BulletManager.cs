/*
 * Keeps one pool of preallocated bullets for each bullet type, keyed by BType, and exposes it
 * through static methods. Instantiate must run first, because ShootBullet, Update and Draw all go
 * through the static instance. ShootBullet revives the first dead bullet in a pool. Update
 * advances every live bullet and passes each one to EnemyManager for collision checks, and Draw
 * renders the live ones. No bullet is created after construction, so a pool with every slot alive
 * makes further shots of that type return null.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Enemies;

namespace Element.Bullets
{
    class BulletManager
    {
        #region Fields
        /// <summary>
        /// This is set only by Instantiate, and each call replaces the previous manager along with
        /// all of its pools.
        /// </summary>
        private static BulletManager instance;
        private ContentManager Content;
        private Dictionary<BType, BulletArray> bulletArrays;

        /// <summary>
        /// These are static, so bullets can read the screen bounds through the properties without
        /// holding a manager reference.
        /// </summary>
        private static int screenWidth;
        private static int screenHeight;
        #endregion

        #region Properties
        public static int ScreenWidth
        {
            get { return screenWidth; }
        }
        public static int ScreenHeight
        {
            get { return screenHeight; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Each prototype built here is used only to clone the pool entries and is not itself
        /// stored. The numbers set the fixed capacity, which is the most bullets of that type that
        /// can be alive at once.
        /// </summary>
        private BulletManager(ContentManager Content, int width, int height)
        {
            bulletArrays = new Dictionary<BType, BulletArray>();
            screenWidth = width;
            screenHeight = height;

            bulletArrays.Add(BType.BulletFire, new BulletArray(new BulletFire(Content), 24));
            bulletArrays.Add(BType.BulletFireExplosion, new BulletArray(new BulletFireExplosion(Content), 24));
            bulletArrays.Add(BType.BulletEarth, new BulletArray(new BulletEarth(Content), 10));
            bulletArrays.Add(BType.BulletLightning, new BulletArray(new BulletLightning(Content), 200));
            bulletArrays.Add(BType.BulletWind, new BulletArray(new BulletWind(Content), 28));
            bulletArrays.Add(BType.BulletWater, new BulletArray(new BulletWater(Content), 50));
            bulletArrays.Add(BType.BulletPsychic, new BulletArray(new BulletPsychic(Content), 200));

            bulletArrays.Add(BType.FireSpark, new BulletArray(new FireSpark(Content), 150));
            bulletArrays.Add(BType.EarthBoulder, new BulletArray(new EarthBoulder(Content), 50));
            bulletArrays.Add(BType.EarthPebbles, new BulletArray(new EarthPebbles(Content), 200));
            bulletArrays.Add(BType.LightningCannon, new BulletArray(new LightningCannon(Content), 20));
            bulletArrays.Add(BType.PsychicDash, new BulletArray(new PsychicDash(Content), 2));
            bulletArrays.Add(BType.PsychicDashTrail, new BulletArray(new PsychicDashTrail(Content), 30));
            bulletArrays.Add(BType.Rainboom, new BulletArray(new Rainboom(Content), 30));
                
        }
        #endregion

        #region Support
        #region Initialization
        /// <summary>
        /// This builds all the pools at once, so it should be called once, after content is
        /// available, and before any shooting, updating or drawing.
        /// </summary>
        public static BulletManager Instantiate(ContentManager theContent, int width, int height)
        {
            instance = new BulletManager(theContent, width, height);
            return instance;
        }

        public static BulletManager GetInstance()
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
        #endregion

        #region Usage
        /// <summary>
        /// The scan is linear from the start of the pool, so lower slots are reused first. The
        /// method returns null when the type has no pool or every bullet is alive, and callers that
        /// ignore the result simply lose that shot.
        /// </summary>
        public static Bullet ShootBullet(BType bulletType, Vector2 origin, float rotation)
        {
            BulletArray bulletArray;
            if (instance.bulletArrays.TryGetValue(bulletType, out bulletArray))
            {
                foreach (Bullet bullet in bulletArray.bulletArray)
                {
                    if (!bullet.alive)
                    {
                        // Rotation is set before Shoot because Shoot implementations read it;
                        // EarthPebbles, for example, derives its velocity from it.
                        bullet.rotation = rotation;
                        bullet.Shoot(origin);
                        return bullet;
                    }
                }
            }
            return null;
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Collision is checked right after each bullet moves, so it uses the bullet's new position
        /// in the same frame.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            // Types are visited in dictionary enumeration order, so no update or draw order
            // between bullet types is set out here.
            foreach (KeyValuePair<BType, BulletArray> bulletTypes in instance.bulletArrays)
            {
                foreach (Bullet bullet in bulletTypes.Value.bulletArray)
                {
                    if (bullet.alive)
                    {
                        bullet.Update(gameTime);
                        EnemyManager.DoCollisions(bullet);
                    }
                }         
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (KeyValuePair<BType, BulletArray> bulletTypes in instance.bulletArrays)
            {
                foreach (Bullet bullet in bulletTypes.Value.bulletArray)
                {
                    if (bullet.alive)
                    {
                        bullet.Draw(spriteBatch);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// This wraps one type's pool. Every element comes from the prototype's Clone, so the
        /// behaviour of Clone decides what each slot holds.
        /// </summary>
        public struct BulletArray
        {
            public Bullet[] bulletArray;
            public BulletArray(Bullet bullet, int num)
            {
                bulletArray = new Bullet[num];
                for (int x = 0; x < bulletArray.Length; ++x)
                {
                    bulletArray[x] = bullet.Clone();
                }
            }
        }

        /// <summary>
        /// These are the dictionary keys. ShootBullet finds a pool only for a value that the
        /// constructor registered, and all of them are registered there.
        /// </summary>
        public enum BType
        {
            BulletFire,
            BulletFireExplosion,
            BulletEarth,
            BulletLightning,
            BulletWind,
            BulletWater,
            BulletPsychic,
            // Special
            FireSpark,
            EarthBoulder,
            EarthPebbles,
            LightningCannon,
            PsychicDash,
            PsychicDashTrail,
            Rainboom
        }
    }
}
