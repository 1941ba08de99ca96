/*
 * Keeps a pool of timers, advancing them all on each Update and then calling the pool's CleanUp.
 * Create checks its arguments, takes a timer from the pool and resets it with the given length,
 * repeat flag and callback. Both methods lock the pool, so Create and Update never run over the
 * same pool at the same time.
 */
using System;

using Microsoft.Xna.Framework;

namespace Utility
{
    /// <summary>
    /// Collects timers and keeps them updated. Timers don't need to be updated individually.
    /// </summary>
    public sealed class TimerCollection
    {
        /// <summary>
        /// The pool is given 10 and each timer's IsActive flag as its test for which timers count.
        /// </summary>
        private readonly Pool<Timer> timers = new Pool<Timer>(10, t => t.IsActive);

        /// <summary>
        /// Creates a new timer.
        /// </summary>
        public Timer Create(float tickLength, bool repeats, Action<Timer> tick)
        {
            // Invalid arguments are rejected before any timer is taken from the pool.
            if (tickLength <= 0)
            {
                throw new ArgumentException("tickLength must be greater than zero.");
            }
            if (tick == null)
            {
                throw new ArgumentNullException("tick");
            }

            lock (timers)
            {
                Timer t = timers.New();
                t.Reset(tickLength, repeats, tick);
                return t;
            }
        }

        public void Update(GameTime gameTime)
        {
            lock (timers)
            {
                // Only the first ValidCount entries are updated. CleanUp runs afterward inside the
                // same lock.
                for (int i = 0; i < timers.ValidCount; i++)
                {
                    timers[i].Update(gameTime);
                }

                timers.CleanUp();
            }
        }
    }
}
