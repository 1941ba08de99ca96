using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Element.Tests
{
    /// <summary>
    /// The one game all tests share, created as Program creates it and stepped one Update and Draw
    /// at a time. Keys go into MonoGame's own keyboard state, so TheGame.Update reads them.
    /// </summary>
    static class Play
    {
        static TheGame game;

        public static TheGame Game
        {
            get
            {
                if (game == null)
                {
                    game = new TheGame();
                    // One Update per RunOneFrame, so that frames can be counted.
                    game.IsFixedTimeStep = false;
                    game.RunOneFrame();
                }
                return game;
            }
        }

        /// <summary>
        /// A fresh run, the way the game restarts itself after gameOver.
        /// </summary>
        public static TheGame Restart()
        {
            Game.RunOneFrame();
            Hold();
            TheGame.paused = false;
            TheGame.dialogue = false;
            TheGame.gameOver = true;
            game.RunOneFrame();
            return game;
        }

        /// <summary>
        /// A fresh run with an empty wave script, so that nothing spawns but what a test spawns.
        /// </summary>
        public static TheGame Quiet()
        {
            Restart();
            Enemies.WaveManager.GetInstance().Waves.Clear();
            return game;
        }

        /// <summary>
        /// The live objects of type T in a manager's pools.
        /// </summary>
        public static List<T> Alive<T>(object manager) where T : Collidable
        {
            var found = new List<T>();
            foreach (FieldInfo field in manager.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                if (field.GetValue(manager) is IDictionary pools)
                    foreach (object pool in pools.Values)
                        foreach (object item in (IEnumerable)pool.GetType().GetFields()[0].GetValue(pool))
                            if (item is T t && t.alive)
                                found.Add(t);
            return found;
        }

        public static void Hold(params Keys[] held)
        {
            // The platform fills this list from its window's key events.
            var keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            keys.AddRange(held);
        }

        public static void Frames(int count, params Keys[] held)
        {
            Hold(held);
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
            Hold();
        }
    }
}
