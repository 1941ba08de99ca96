/*
 * Owns the six player powers in a static array and rotates a current powerup through them on a
 * timer. Instantiate must run before Get, since the array slots stay null until the constructor
 * fills them.
 */
using Element.Player;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Element.Player
{
    class PowerManager
    {
        public enum PowerName
        {
            Fire,
            Earth,
            Lightning,
            Wind,
            Water,
            Psychic
        }
        
        public const int NUM_POWERS = 6;
        /// <summary>
        /// Slot order must match PowerName, because Get casts the enum value straight to an index.
        /// </summary>
        static Power[] powers = new Power[NUM_POWERS];
        static PowerManager instance;
        public static int powerupSwapCounterMax = 60 * 4;
        public static int currentPowerupIndex;
        public static Power currentPowerup;
        public static int powerupSwapCounter;

        /// <summary>
        /// Every slot is refilled with new power objects, and the rotation restarts at Fire with a
        /// full counter.
        /// </summary>
        private PowerManager(ref PlayerShip player, ContentManager Content)
        {
            powers[0] = new PowerFire(Content);
            powers[1] = new PowerEarth(Content);
            powers[2] = new PowerLightning(Content);
            powers[3] = new PowerWind(Content);
            powers[4] = new PowerWater(Content);
            powers[5] = new PowerPsychic(Content);

            currentPowerupIndex = 0;
            currentPowerup = powers[currentPowerupIndex];
            
            powerupSwapCounter = powerupSwapCounterMax;
        }

        public static void Instantiate(ref PlayerShip player, ContentManager Content)
        {
            instance = new PowerManager(ref player, Content);
        }

        public static Power Get(PowerName power)
        {
            return powers[((int)power)];
        }

        /// <summary>
        /// The swap happens when the counter goes below 0, not at 0, so it comes every 241 calls.
        /// The index wraps from 5 back to 0, cycling Fire through Psychic.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            powerupSwapCounter--;
            if (powerupSwapCounter < 0)
            {
                powerupSwapCounter = powerupSwapCounterMax;
                currentPowerupIndex = (currentPowerupIndex + 1) % NUM_POWERS;
                currentPowerup = powers[currentPowerupIndex];
            }
        }
    }
}
