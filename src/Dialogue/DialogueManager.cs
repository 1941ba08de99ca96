/*
 * Plays scripted boss conversations through a single shared manager. One table holds the
 * enemy-side lines, a parallel table says which side speaks, and the player's current power
 * supplies the player's lines for the same index. Instantiate must run before any of the static
 * methods, since they all reach the stored instance directly. Each press of Z advances one line
 * through Animate, which picks the speaker, animates both portraits, builds the text at screen
 * centre and counts WaveManager.bossCounter down. Draw dims the listener behind a darkening
 * overlay and puts the speaker and the text on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Element.Dialogue
{
    class DialogueManager
    {
        /// <summary>
        /// A darkening texture that Draw stretches over the whole Screen rectangle.
        /// </summary>
        private Texture2D Transparency;
        private Rectangle Screen;
        private ContentManager Content;

        // Dialogue box
        private Vector2 DialogueCorner;
        private float DialogueWidth;
        /// <summary>
        /// Rebuilt by every Animate call and null until the first one, so Draw needs Animate to
        /// have run once.
        /// </summary>
        private TextHelper DialogueArea;
        private SpriteFont Font;

        // Speaker Related
        private Queue<bool> DialogueQueue;
        private DialoguePortrait PlayerPortrait;
        private DialoguePortrait EnemyPortrait;
        /// <summary>
        /// Records which side the current line belongs to; Animate sets it and Draw uses it for
        /// layering.
        /// </summary>
        private bool PlayerTalks;
        /// <summary>
        /// The next line to show. It starts at 0 and only Animate changes it, always upward, so the
        /// tables are read as one continuous script and each conversation picks up where the last
        /// one stopped.
        /// </summary>
        private int DialogueIndex;
        /// <summary>
        /// Enemy-side lines by index. Animate uses each entry's portrait on every line, but uses
        /// its text only when WhoIsSpeaking is false.
        /// </summary>
        private DialogueEntity[] DialogueEntities;
        /// <summary>
        /// True means the player speaks that line. Entries past 50 keep the default false.
        /// </summary>
        private bool[] WhoIsSpeaking;
        private Texture2D BlankPortrait;
        private Texture2D BattleCruiserPortrait;
        private Texture2D GuardianPortrait;
        private Texture2D GuardianPortrait2;
        private Texture2D SelendisPortrait;

        static DialogueManager instance;

        private DialogueManager(ContentManager theContent)
        {
            Content = theContent;
            Transparency = Content.Load<Texture2D>(@"Misc\Darken");
            Screen = new Rectangle(0, 0, TheGame.screenWidth, TheGame.screenHeight);
            DialogueCorner = new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2);
            DialogueWidth = TheGame.screenWidth / 2;
            // The player portrait is placed in the left part of the screen and the enemy portrait
            // in the right, both low on the screen.
            PlayerPortrait = new DialoguePortrait(new Vector2(TheGame.screenWidth * 0.25f, TheGame.screenHeight * 0.8f), new Vector2(TheGame.screenWidth * 0.125f, TheGame.screenHeight * 0.9f), theContent);
            EnemyPortrait = new DialoguePortrait(new Vector2(TheGame.screenWidth * 0.75f, TheGame.screenHeight * 0.75f), new Vector2(TheGame.screenWidth * 0.875f, TheGame.screenHeight * 0.875f), theContent);
            PlayerTalks = false;

            Font = Content.Load<SpriteFont>(@"Player\Pause");

            BlankPortrait = Content.Load<Texture2D>(@"Misc\Blank");

            BattleCruiserPortrait = Content.Load<Texture2D>(@"Misc\BCDialogue");

            GuardianPortrait = Content.Load<Texture2D>(@"Misc\SGDialogue");
            GuardianPortrait2 = Content.Load<Texture2D>(@"Misc\SGDialogueSpit");

            SelendisPortrait = Content.Load<Texture2D>(@"Misc\CDialogue");

            // Capacity is 100 but only entries 0–50 are filled, so Animate needs DialogueIndex to
            // stay within that range because later slots are null.
            DialogueEntities = new DialogueEntity[100];
            DialogueEntities[0] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[1] = new DialogueEntity(BlankPortrait, "What!?");
            DialogueEntities[2] = new DialogueEntity(BlankPortrait, "This is horrible..");
            DialogueEntities[3] = new DialogueEntity(BlankPortrait, "Oh no!!");
            DialogueEntities[4] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[5] = new DialogueEntity(BlankPortrait, "Yes.");
            DialogueEntities[6] = new DialogueEntity(BlankPortrait, "We must not fail...");
            DialogueEntities[7] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[8] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[9] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[10] = new DialogueEntity(BlankPortrait, "");
            
            // In the Battlecruiser exchange the odd indices 11–19 are enemy lines, and the even
            // ones are player turns whose text comes from the power.
            DialogueEntities[11] = new DialogueEntity(BattleCruiserPortrait, "Battlecruiser Operational.");
            DialogueEntities[12] = new DialogueEntity(BattleCruiserPortrait, "");
            DialogueEntities[13] = new DialogueEntity(BattleCruiserPortrait, "I do not have time to play with you.");
            DialogueEntities[14] = new DialogueEntity(BattleCruiserPortrait, "");
            DialogueEntities[15] = new DialogueEntity(BattleCruiserPortrait, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new DialogueEntity(BattleCruiserPortrait, "");
            DialogueEntities[17] = new DialogueEntity(BattleCruiserPortrait, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new DialogueEntity(BattleCruiserPortrait, "");
            DialogueEntities[19] = new DialogueEntity(BattleCruiserPortrait, "This interference has gone far too long. En garde!");

            DialogueEntities[20] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[21] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[22] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[23] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[24] = new DialogueEntity(BlankPortrait, "What is that!?");

            // The same alternation holds here, and index 29 swaps in the second Guardian portrait.
            DialogueEntities[25] = new DialogueEntity(GuardianPortrait, "Grruuuuuurksh..");
            DialogueEntities[26] = new DialogueEntity(GuardianPortrait, "Umm.. Hello?");
            DialogueEntities[27] = new DialogueEntity(GuardianPortrait, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new DialogueEntity(GuardianPortrait, "I'm sure we can come to an agreement.. ehehe..");
            DialogueEntities[29] = new DialogueEntity(GuardianPortrait2, "Uuuryuakk Aouuugh");
            DialogueEntities[30] = new DialogueEntity(GuardianPortrait, "There is just no reasoning with this...");
            DialogueEntities[31] = new DialogueEntity(GuardianPortrait, "uuuuREAK RYEAK REYAAAAAAAH!!!!!");

            DialogueEntities[32] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[33] = new DialogueEntity(BlankPortrait, "I don't know if I can handle much more of this...");
            DialogueEntities[34] = new DialogueEntity(BlankPortrait, "No! I must persevere!");
            DialogueEntities[35] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[36] = new DialogueEntity(BlankPortrait, "Oh no.. Not more!!");

            // The even indices in this block carry text, but WhoIsSpeaking marks them as player
            // turns, so only their portrait is used and the player's power supplies the text that
            // is shown.
            DialogueEntities[37] = new DialogueEntity(SelendisPortrait, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new DialogueEntity(SelendisPortrait, "You have been attacking ME!!");
            DialogueEntities[39] = new DialogueEntity(SelendisPortrait, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new DialogueEntity(SelendisPortrait, "Why are you doing this?");
            DialogueEntities[41] = new DialogueEntity(SelendisPortrait, "It is the will of the Hybrids");
            DialogueEntities[42] = new DialogueEntity(SelendisPortrait, "The Hybrids?");
            DialogueEntities[43] = new DialogueEntity(SelendisPortrait, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new DialogueEntity(SelendisPortrait, "You can't do this!");
            DialogueEntities[45] = new DialogueEntity(SelendisPortrait, "We will Meet in glorious combat!");

            DialogueEntities[46] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[47] = new DialogueEntity(BlankPortrait, "Hybrids? this can't be good.");
            DialogueEntities[48] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[49] = new DialogueEntity(BlankPortrait, "");
            DialogueEntities[50] = new DialogueEntity(BlankPortrait, "");
            
            // Parallel to DialogueEntities: the same index decides the speaker.
            WhoIsSpeaking = new bool[100];
            WhoIsSpeaking[0] = true;
            WhoIsSpeaking[1] = true;
            WhoIsSpeaking[2] = true;
            WhoIsSpeaking[3] = true;
            WhoIsSpeaking[4] = true;
            WhoIsSpeaking[5] = true;
            WhoIsSpeaking[6] = true;
            WhoIsSpeaking[7] = true;
            WhoIsSpeaking[8] = true;
            WhoIsSpeaking[9] = true;
            WhoIsSpeaking[10] = true;

            // Boss blocks alternate, enemy first: false on the odd indices and true on the even
            // ones.
            WhoIsSpeaking[11] = false;
            WhoIsSpeaking[12] = true;
            WhoIsSpeaking[13] = false;
            WhoIsSpeaking[14] = true;
            WhoIsSpeaking[15] = false;
            WhoIsSpeaking[16] = true;
            WhoIsSpeaking[17] = false;
            WhoIsSpeaking[18] = true;
            WhoIsSpeaking[19] = false;

            WhoIsSpeaking[20] = true;
            WhoIsSpeaking[21] = true;
            WhoIsSpeaking[22] = true;
            WhoIsSpeaking[23] = true;
            WhoIsSpeaking[24] = true;

            WhoIsSpeaking[25] = false;
            WhoIsSpeaking[26] = true;
            WhoIsSpeaking[27] = false;
            WhoIsSpeaking[28] = true;
            WhoIsSpeaking[29] = false;
            WhoIsSpeaking[30] = true;
            WhoIsSpeaking[31] = false;

            WhoIsSpeaking[32] = true;
            WhoIsSpeaking[33] = true;
            WhoIsSpeaking[34] = true;
            WhoIsSpeaking[35] = true;
            WhoIsSpeaking[36] = true;

            WhoIsSpeaking[37] = false;
            WhoIsSpeaking[38] = true;
            WhoIsSpeaking[39] = false;
            WhoIsSpeaking[40] = true;
            WhoIsSpeaking[41] = false;
            WhoIsSpeaking[42] = true;
            WhoIsSpeaking[43] = false;
            WhoIsSpeaking[44] = true;
            WhoIsSpeaking[45] = false;

            WhoIsSpeaking[46] = true;
            WhoIsSpeaking[47] = true;
            WhoIsSpeaking[48] = true;
            WhoIsSpeaking[49] = true;
            WhoIsSpeaking[50] = true;
        }

        /// <summary>
        /// Replaces any earlier instance, so calling it again starts a new manager with
        /// DialogueIndex back at 0.
        /// </summary>
        public static DialogueManager Instantiate(ContentManager theContent)
        {
            instance = new DialogueManager(theContent);
            return instance;
        }

        /// <summary>
        /// Returns null until Instantiate has run.
        /// </summary>
        public static DialogueManager GetInstance()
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

        public static void Animate()
        {
            // Both tables and the power's DialogueEntities are read at the same index, so the
            // power's array must hold an entry for every index the script reaches.
            instance.PlayerTalks = instance.WhoIsSpeaking[instance.DialogueIndex];
            DialogueEntity playerDE = Player.PlayerShip.GetInstance().power.DialogueEntities[instance.DialogueIndex];
            DialogueEntity enemyDE = instance.DialogueEntities[instance.DialogueIndex];
            // Both portraits are animated on every line. The first argument tells each whether it
            // is the speaker, and each gets its own side's portrait even when silent.
            instance.PlayerPortrait.Animate(instance.PlayerTalks, playerDE.portrait);
            instance.EnemyPortrait.Animate(!instance.PlayerTalks, enemyDE.portrait);
            if (instance.PlayerTalks)
                instance.DialogueArea = new TextHelper(instance.Font, playerDE.text, instance.DialogueCorner, TextAlignment.MiddleCenter, 1.0f, Color.White);
            else
                instance.DialogueArea = new TextHelper(instance.Font, enemyDE.text, instance.DialogueCorner, TextAlignment.MiddleCenter, 1.0f, Color.White);
            // The index advances after display, so the first call shows index 0 and the next press
            // shows 1.
            instance.DialogueIndex++;
            // Every line shown lowers WaveManager.bossCounter by one, tying each line to the wave
            // manager's count.
            Enemies.WaveManager.bossCounter--;
        }

        public static void Update(GameTime gameTime, KeyboardState currentKeyboardState, KeyboardState previousKeyboardState)
        {
            instance.PlayerPortrait.Update(gameTime);
            instance.EnemyPortrait.Update(gameTime);
            // The line advances only on the frame Z goes from up to down, so holding Z shows one
            // line rather than one per frame.
            if (currentKeyboardState.IsKeyDown(Keys.Z) && previousKeyboardState.IsKeyUp(Keys.Z))
            {
                Animate();
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            // The listener's portrait is drawn first and then covered by the darkening overlay;
            // the speaker's portrait and the text are drawn on top without dimming.
            if (instance.PlayerTalks)
                instance.EnemyPortrait.Draw(spriteBatch);
            else
                instance.PlayerPortrait.Draw(spriteBatch);
            spriteBatch.Draw(instance.Transparency, instance.Screen, Color.White);
            if (instance.PlayerTalks)
                instance.PlayerPortrait.Draw(spriteBatch);
            else
                instance.EnemyPortrait.Draw(spriteBatch);
            instance.DialogueArea.Draw(spriteBatch);
        }
    }
}
