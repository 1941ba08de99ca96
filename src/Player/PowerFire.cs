/*
 * Defines the fire ship power: its portraits, sounds, booster and hit particles, shot patterns and
 * story dialogue table. The constructor loads the assets and fills DialogueEntities with numbered
 * lines, and an entry with TestPortrait and empty text follows each run of lines. Each fire level
 * reads the player ship singleton's position and speed modifier, then asks BulletManager for
 * BulletFire shots at fixed offsets. When the modifier is exactly 0.5, every shot goes straight;
 * otherwise the shots fan out at mirrored angles. While the power is active, Update also spawns
 * one FireSpark per call before the base update.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Element.Dialogue;
using Element.Particles;
using Element.Bullets;

namespace Element.Player
{
    class PowerFire : Power
    {
        #region Fields
        /// <summary>
        /// These six portraits are loaded here and used only in the dialogue entries below,
        /// together with portrait fields this class does not declare.
        /// </summary>
        private Texture2D DHi;
        private Texture2D DParty;
        private Texture2D DBoring;
        private Texture2D DLookUp;
        private Texture2D DWat;
        private Texture2D DHappy;

        /// <summary>
        /// This is the unit for all the muzzle offsets below, in the same units as the ship
        /// position they are added to.
        /// </summary>
        private const int spacing = 7;
        #endregion

        #region Vectors
        /// <summary>
        /// The medium pair sits 7 either side of the ship on X, with no Y shift.
        /// </summary>
        private Vector2 med1 = new Vector2(spacing, 0);
        private Vector2 med2 = new Vector2(-spacing, 0);
        /// <summary>
        /// The high level's outer pair sits 14 out on X and 7 along +Y.
        /// </summary>
        private Vector2 hi2 = new Vector2(spacing * 2, spacing);
        private Vector2 hi3 = new Vector2(-spacing * 2, spacing);
        /// <summary>
        /// The full level's inner pair matches the medium pair, and its outer pair sits 21 out on X
        /// and 7 along +Y.
        /// </summary>
        private Vector2 full1 = new Vector2(spacing, 0);
        private Vector2 full2 = new Vector2(-spacing, 0);
        private Vector2 full3 = new Vector2(spacing * 3, spacing);
        private Vector2 full4 = new Vector2(-spacing * 3, spacing);
        #endregion

        #region Constructors
        public PowerFire(ContentManager Content)
            : base(Content)
        {
            // Assets
            DHi = Content.Load<Texture2D>("Player\\DFireHi");
            DParty = Content.Load<Texture2D>("Player\\DFireParty");
            DBoring = Content.Load<Texture2D>("Player\\DFireBoring");
            DLookUp = Content.Load<Texture2D>("Player\\DFireLookUp");
            DWat = Content.Load<Texture2D>("Player\\DFireWat");
            DHappy = Content.Load<Texture2D>("Player\\DFireHappy");

            // These load only into fields of the base class; where they are played is not decided
            // here.
            changeSound = Content.Load<SoundEffect>("Sounds\\PP");
            deathSound = Content.Load<SoundEffect>("Sounds\\PPded");

            // Variables
            name = PowerManager.PowerName.Fire;
            activeCost = 1f;

            // Locations
            booster1 = new Vector2(-3.0f, 20.0f);
            booster2 = new Vector2(3.0f, 20.0f);

            // Textures
            texture = Content.Load<Texture2D>("Player\\ShipFire");
            portrait = Content.Load<Texture2D>("Player\\PortraitFire");
            portraitHit = Content.Load<Texture2D>("Player\\PortraitFireHit");
            portraitDead = Content.Load<Texture2D>("Player\\PortraitFireDead");

            // Cooldowns
            maxCooldown = 10;
            boosterParticle = ParticleManager.BType.BoosterFire;
            HitParticle = ParticleManager.BType.HitFire;
            particleCooldownMax = 5;

            // Dialogue
            DialogueEntities[0] = new DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            DialogueEntities[1] = new DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            DialogueEntities[8] = new DialogueEntity(TestPortrait, "");

            DialogueEntities[9] = new DialogueEntity(DHappy, "Itchy eye, twitchy tail, shakey shoulders..");

            DialogueEntities[10] = new DialogueEntity(DHi, "That means enemy Battlecruiser is operational!");
            DialogueEntities[11] = new DialogueEntity(DHi, "Battlecruiser Operational.");
            DialogueEntities[12] = new DialogueEntity(DHi, "Hi there! I'm Pinkie Pie!");
            DialogueEntities[13] = new DialogueEntity(DHi, "I do not have time to play with you");
            DialogueEntities[14] = new DialogueEntity(DParty, "Then lets MAKE some time! Let's party!");
            DialogueEntities[15] = new DialogueEntity(DFireEyebrow, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new DialogueEntity(DParty, "So let's party and be friends!");
            DialogueEntities[17] = new DialogueEntity(DFireEyebrow, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new DialogueEntity(DBoring, "So no party? BOOOOORING!");
            DialogueEntities[19] = new DialogueEntity(DFireEyebrow, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new DialogueEntity(TestPortrait, "");

            DialogueEntities[21] = new DialogueEntity(DFireEyebrow, "That was strange");
            DialogueEntities[22] = new DialogueEntity(DFireEyebrow, "Who would turn down one of my parties?");
            DialogueEntities[23] = new DialogueEntity(TestPortrait, "");

            DialogueEntities[24] = new DialogueEntity(DHi, "Oh hi!");
            DialogueEntities[25] = new DialogueEntity(DHi, "Grruuuuuurksh..");
            DialogueEntities[26] = new DialogueEntity(DLookUp, "Wow! you're biiig!");
            DialogueEntities[27] = new DialogueEntity(DHi, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new DialogueEntity(DWat, "Rooooooaarrrrr");
            DialogueEntities[29] = new DialogueEntity(DWat, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new DialogueEntity(DWat, "Roarrr! Would you like some cupcakes?");
            DialogueEntities[31] = new DialogueEntity(DWat, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new DialogueEntity(TestPortrait, "");

            DialogueEntities[33] = new DialogueEntity(DHappy, "Wow! that guy loved my cupcakes so much, he exploded! And exploded again!");
            DialogueEntities[34] = new DialogueEntity(DHi, "When I get back, I should tell Spike that it IS possible!");
            DialogueEntities[35] = new DialogueEntity(TestPortrait, "");

            DialogueEntities[36] = new DialogueEntity(DLookUp, "Oh look! another big one! This one must be a boss too!");
            DialogueEntities[37] = new DialogueEntity(DHi, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new DialogueEntity(DHappy, "Slain? I'm just makin' cupcakes! Want some?");
            DialogueEntities[39] = new DialogueEntity(DHappy, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new DialogueEntity(DFireEyebrow, "Why would you wanna stop my party!?");
            DialogueEntities[41] = new DialogueEntity(DFireEyebrow, "It is the will of the Hybrids");
            DialogueEntities[42] = new DialogueEntity(DFireEyebrow, "The Hybrids? They sound like party poopers.");
            DialogueEntities[43] = new DialogueEntity(DFireEyebrow, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new DialogueEntity(DParty, "Then I'll just have to throw them a glorious party!");
            DialogueEntities[45] = new DialogueEntity(DParty, "We will Meet in glorious combat!");
            DialogueEntities[46] = new DialogueEntity(TestPortrait, "");

            DialogueEntities[47] = new DialogueEntity(DParty, "Hybrids? Let's show them a party!");
            DialogueEntities[48] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[49] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new DialogueEntity(TestPortrait, "");
        }
        #endregion

        #region Methods
        /// <summary>
        /// The low level simply reuses the medium pattern, so the two levels fire identically.
        /// </summary>
        public override void PrimaryFireLo()
        {
            PrimaryFireMed();
        }
        public override void PrimaryFireMed()
        {
            // This is an exact float comparison, so any modifier other than precisely 0.5f,
            // however close, selects the fanned pattern.
            if (PlayerShip.GetInstance().speedModifier != 0.5f)
            {
                // The two shots use opposite angles, so the spread is symmetric about the ship. If
                // the BulletFire pool of 24 is full, the null result is ignored and the shot is
                // skipped.
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + med1, 0.17453279f);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + med2, -0.17453279f);
            }
            else
            {
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + med1, 0);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + med2, 0);
            }
        }
        public override void PrimaryFireHi()
        {
            if (PlayerShip.GetInstance().speedModifier != 0.5f)
            {
                // The centre shot always flies straight, and the outer pair at hi2 and hi3 take
                // equal and opposite angles.
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position, 0f);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + hi2, 0.39269876f);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + hi3, -0.39269876f);
            }
            else
            {
                // The straight version keeps the same three muzzle offsets, so the shots stay
                // parallel but spaced 14 apart on each side.
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position, 0);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + hi2, 0);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + hi3, 0);
            }
        }
        public override void PrimaryFireFull()
        {
            if (PlayerShip.GetInstance().speedModifier != 0.5f)
            {
                // The inner pair gets the small angle and the outer pair the larger one used at
                // the high level, so the four shots open wider toward the edges.
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full1, 0.09817469f);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full2, -0.09817469f);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full3, 0.39269876f);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full4, -0.39269876f);
            }
            else
            {
                // Four shots per call draw faster on the shared 24-slot BulletFire pool than the
                // lower levels do.
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full1, 0);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full2, 0);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full3, 0);
                BulletManager.ShootBullet(BulletManager.BType.BulletFire, PlayerShip.GetInstance().position + full4, 0);
            }
        }
        /// <summary>
        /// Two particles spawn on every call, one at each exhaust, both offset from the current
        /// ship position.
        /// </summary>
        public override void EmitBoosters()
        {
            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster1, 0f, 1f);
            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster2, 0f, 1f);
        }

        /// <summary>
        /// The spark stream depends on the base-class flag active and runs before base.Update. With
        /// the FireSpark pool capped at 150, no sparks spawn while all 150 are alive.
        /// </summary>
        public override void Update(GameTime gametime)
        {
            if (active)
            {
                BulletManager.ShootBullet(BulletManager.BType.FireSpark, PlayerShip.GetInstance().position, 0f);
            }
            base.Update(gametime);
        }
        #endregion
    }
}
