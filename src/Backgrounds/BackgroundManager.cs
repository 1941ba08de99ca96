/*
 * Holds a single shared grid of background terrain pieces: three terrain sets of seven pieces
 * each, and tracks which set and piece are current. Instantiate must run before any static member
 * is used, because SetTerrainType, GenerateTerrain, Update and Draw all read the shared instance.
 * SetTerrainType kills every piece and launches piece 0 of the chosen set. Each later
 * GenerateTerrain call launches the next piece of that set, wrapping after the seventh. Update and
 * Draw visit only the pieces whose alive flag is set.
 */
using System;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Element.Particles;

namespace Element.Backgrounds
{
    class BackgroundManager
    {
        /// <summary>
        /// Row count of TerrainArrays; must match the three texture families loaded in the
        /// constructor.
        /// </summary>
        static int MaxTerrains = 3;
        /// <summary>
        /// Pieces per terrain set; texture names are numbered 1 to this value, and GenerateTerrain
        /// wraps its index modulo it.
        /// </summary>
        static int MaxIndex = 7;
        /// <summary>
        /// Indexed [terrain set, piece index]. The constructor fills every slot, so the foreach
        /// loops below never meet a null entry.
        /// </summary>
        Terrain[,] TerrainArrays;
        int CurrentTerrain;
        int CurrentIndex;

        private static BackgroundManager instance;

        private BackgroundManager(ContentManager theContent)
        {
            TerrainArrays = new Terrain[MaxTerrains,MaxIndex];
            // Fills the three sets column by column: for i = 0 the textures numbered 1 go into
            // column 0 of rows 0, 1 and 2.
            for (int i = 0; i < MaxIndex; i++)
            {
                TerrainArrays[0, i] = new Terrain(theContent);
                TerrainArrays[0, i].texture = theContent.Load<Texture2D>("Background\\TerrainT" + (i+1));
                TerrainArrays[1, i] = new Terrain(theContent);
                TerrainArrays[1, i].texture = theContent.Load<Texture2D>("Background\\TerrainZ" + (i+1));
                TerrainArrays[2, i] = new Terrain(theContent);
                TerrainArrays[2, i].texture = theContent.Load<Texture2D>("Background\\TerrainP" + (i+1));
            }
        }

        public static BackgroundManager Instantiate(ContentManager theContent)
        {
            // Replaces any earlier instance, so calling it again reloads every texture and drops
            // the old pieces' state.
            instance = new BackgroundManager(theContent);
            return instance;
        }

        public static BackgroundManager GetInstance()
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
        /// Out-of-range types are ignored and leave the current set running.
        /// </summary>
        public static void SetTerrainType(int type)
        {
            if (type >= 0 && type < MaxTerrains)
            {
                // Kills the pieces of every set, not just the old one, before the new set starts
                // at index 0.
                foreach (Terrain t in instance.TerrainArrays) {
                    t.alive = false;
                }
                instance.CurrentTerrain = type;
                instance.CurrentIndex = 0;
                // The first piece starts at the bottom edge of the screen, while GenerateTerrain
                // launches later pieces at y = 1.
                instance.TerrainArrays[type, 0].Shoot(new Vector2(0, TheGame.screenHeight));
            }
        }

        public static void GenerateTerrain()
        {
            // Advances, then wraps: index 6 goes back to 0, so pieces are reused in a cycle and
            // relaunched even if still alive.
            instance.CurrentIndex = (instance.CurrentIndex + 1) % MaxIndex;
            instance.TerrainArrays[instance.CurrentTerrain, instance.CurrentIndex].Shoot(new Vector2(0,1));
        }

        public static void Update(GameTime gameTime)
        {
            foreach (Terrain e in instance.TerrainArrays)
            {
                if (e.alive)
                {
                    e.Update(gameTime);
                }
            }
        }

        public static void Draw(SpriteBatch sb)
        {
            foreach (Terrain e in instance.TerrainArrays)
            {
                if (e.alive)
                {
                    e.Draw(sb);
                }
            }
        }
    }
}
