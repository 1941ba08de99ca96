using System;
using Microsoft.Xna.Framework;


namespace Utility
{
    /// <summary>
    /// A collection of Interpolators.
    /// 
    /// Use InterpolatorCollection to manage a set of Interpolators.  This class
    /// pools Interpolators and allows easy creation and updates of a collection
    /// of Interpolators.
    /// 
    /// There should only be one InterpolatorCollection in existance per game.
    /// 
    /// InterpolatorCollection's creation and Update functions are thread safe.
    /// </summary>
    public sealed class InterpolatorCollection
    {
        private readonly Pool<Interpolator> interpolators =
            new Pool<Interpolator>(10, i => i.IsActive);

        /// <summary>
        /// Creates a new Interpolator from the InterpolatorCollection.  The Interpolator
        /// is created with default linear scaling with a length of 1.
        /// </summary>
        /// <param name="start">The starting value</param>
        /// <param name="end">The desired ending value</param>
        /// <param name="step">The function called every Update() call</param>
        /// <param name="completed">The function called when the interpolation is complete.</param>
        /// <returns>A configured Interpolator.</returns>
        public Interpolator Create(float start, float end, Action<Interpolator> step, Action<Interpolator> completed)
        {
            return Create(start, end, 1.0f, InterpolatorScales.Linear, step, completed);
        }


        /// <summary>
        /// Creates a new Interpolator from the InterpolatorCollection.  The Interpolator
        /// is created with default linear scaling.
        /// </summary>
        /// <param name="start">The starting value</param>
        /// <param name="end">The desired ending value</param>
        /// <param name="length">The time it will take to go from start to end.</param>
        /// <param name="step">The function called every Update() call</param>
        /// <param name="completed">The function called when the interpolation is complete.</param>
        /// <returns>A configured Interpolator.</returns>        
        public Interpolator Create(float start, float end, float length, Action<Interpolator> step, Action<Interpolator> completed)
        {
            return Create(start, end, length, InterpolatorScales.Linear, step, completed);
        }

        
        /// <summary>
        /// Creates a new Interpolator from the InterpolatorCollection.
        /// </summary>
        /// <param name="start">The starting value</param>
        /// <param name="end">The desired ending value</param>
        /// <param name="length">The time it will take to go from start to end.</param>
        /// <param name="scale">The scaling algorithm to use.</param>
        /// <param name="step">The function called every Update() call</param>
        /// <param name="completed">The function called when the interpolation is complete.</param>
        /// <returns>A configured Interpolator.</returns>
        /// <remarks>
        /// This function is thread safe.
        /// </remarks>
        public Interpolator Create(float start, float end, float length, InterpolatorScaleDelegate scale, Action<Interpolator> step, Action<Interpolator> completed)
        {
            lock (interpolators)
            {
                Interpolator interpolator = interpolators.New();
                interpolator.Reset(start, end, length, scale, step, completed);
                return interpolator;
            }
        }


        /// <summary>
        /// Updates all the Interpolators in the collection.  For easy management of Interpolators,
        /// you can call this periodically, and it will call all the step and completed events of the
        /// interpolators.
        /// </summary>
        /// <param name="gameTime">How much time elapsed since the last update</param>
        /// <remarks>
        /// This function is thread safe.
        /// </remarks>
        public void Update(GameTime gameTime)
        {
            lock (interpolators)
            {
                for (int i = 0; i < interpolators.ValidCount; ++i)
                    interpolators[i].Update(gameTime);

                interpolators.CleanUp();
            }
        }
    }
}
