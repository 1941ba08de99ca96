/*
 * The water power for the player ship. It loads its portraits, sounds and ship texture, fills the
 * inherited dialogue table, and defines how firing, boosters and the active ability behave.
 * Primary fire spawns water bullets at the ship's position: three at low and medium, four at high
 * and full. Activate spawns a water shield and a laser show and gives both to the ship. Deactivate
 * ends whichever of them exist and zeroes their hitboxes.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Particles;
using Element.Bullets;
using Element.Player;

namespace Element.Player
{
    class PowerWater : Power
    {
        /// <summary>
        /// Counts down across EmitBoosters calls, and one booster particle is spawned each time it
        /// runs out.
        /// </summary>
        private int boosterTicker;
        private int boosterTickerMax = 4;
        /// <summary>
        /// Kept so Deactivate can end the same objects that Activate spawned.
        /// </summary>
        private WaterShield waterShield;
        private LaserShow laserShow;

        /// <summary>
        /// Mood portraits for this power. Other portraits used in the table, such as DWaterLookAway
        /// or DLightningBattleReady, are not declared here and come from the base.
        /// </summary>
        private Texture2D DUneasy;
        private Texture2D DAfraid;
        private Texture2D DHopeful;
        private Texture2D DBattleReady;
        private Texture2D DAngry;
        private Texture2D DMuddy;

        public PowerWater(ContentManager Content) : base(Content)
        {
            DUneasy = Content.Load<Texture2D>(@"Player/DWaterUneasy");
            DAfraid = Content.Load<Texture2D>(@"Player/DWaterAfraid");
            DHopeful = Content.Load<Texture2D>(@"Player/DWaterHopeful");
            DBattleReady = Content.Load<Texture2D>(@"Player/DWaterBattleReady");
            DAngry = Content.Load<Texture2D>(@"Player/DWaterAngry");
            DMuddy = Content.Load<Texture2D>(@"Player/DWaterMuddy");

            changeSound = Content.Load<SoundEffect>(@"Sounds/R");
            deathSound = Content.Load<SoundEffect>(@"Sounds/Rded");

            name = PowerManager.PowerName.Water;
            activeCost = 0.2f;
            boosterTicker = boosterTickerMax;
            portrait = Content.Load<Texture2D>(@"Player/PortraitWater");
            portraitHit = Content.Load<Texture2D>(@"Player/PortraitWaterHit");
            portraitDead = Content.Load<Texture2D>(@"Player/PortraitWaterDead");
            texture = Content.Load<Texture2D>(@"Player/ShipWater");
            maxCooldown = 4;

            boosterParticle = ParticleManager.BType.BoosterWater;
            HitParticle = ParticleManager.BType.HitWater;

            //dialogue
            DialogueEntities[0] = new Dialogue.DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            // Slots are filled by fixed index from 0 to 50, so the inherited DialogueEntities
            // array must hold at least 51 entries or these assignments throw
            // IndexOutOfRangeException. Slots 0 to 7 use other characters' portraits.
            DialogueEntities[1] = new Dialogue.DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new Dialogue.DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new Dialogue.DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new Dialogue.DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new Dialogue.DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new Dialogue.DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new Dialogue.DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            // Blank slots pair TestPortrait with empty text. Such slots appear at 8, 20, 23, 32,
            // 35, 46 and 48 to 50.
            DialogueEntities[8] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[9] = new Dialogue.DialogueEntity(DWaterLookAway, "All this fighting is just SO harsh on my mane...");
            DialogueEntities[10] = new Dialogue.DialogueEntity(DWaterLookAway, "Oh heavens no...");
            DialogueEntities[11] = new Dialogue.DialogueEntity(DWaterLookAway, "Battlecruiser Operational.");
            // From here on, most lines use this power's mood portraits, including lines given to
            // other speakers.
            DialogueEntities[12] = new Dialogue.DialogueEntity(DHopeful, "My my, we dont have to fight... Can't we just all be friends?");
            DialogueEntities[13] = new Dialogue.DialogueEntity(DHopeful, "I do not have time to play with you");
            DialogueEntities[14] = new Dialogue.DialogueEntity(DUneasy, "Well then, I think we can all just go on our merry way.");
            DialogueEntities[15] = new Dialogue.DialogueEntity(DUneasy, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new Dialogue.DialogueEntity(DAfraid, "Then, lets just all be happy friends and stop all this senseless fighting.");
            DialogueEntities[17] = new Dialogue.DialogueEntity(DAfraid, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new Dialogue.DialogueEntity(DAngry, "How could youuu?");
            DialogueEntities[19] = new Dialogue.DialogueEntity(DAngry, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[21] = new Dialogue.DialogueEntity(DBattleReady, "Take that you ruffian!");
            DialogueEntities[22] = new Dialogue.DialogueEntity(DUneasy, "Hmm.. Siphoning our friendship? This cannot be good.");
            DialogueEntities[23] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[24] = new Dialogue.DialogueEntity(DWaterLookAway, "Oh! What is that!?");
            DialogueEntities[25] = new Dialogue.DialogueEntity(DWaterLookAway, "Grruuuuuurksh..");
            DialogueEntities[26] = new Dialogue.DialogueEntity(DAfraid, "Oh how horrid...");
            DialogueEntities[27] = new Dialogue.DialogueEntity(DWaterLookAway, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new Dialogue.DialogueEntity(DBattleReady, "Please, mind your manners and speak clearly to a lady.");
            DialogueEntities[29] = new Dialogue.DialogueEntity(DMuddy, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new Dialogue.DialogueEntity(DAngry, "Oh.. It. Is. On.");
            DialogueEntities[31] = new Dialogue.DialogueEntity(DAngry, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[33] = new Dialogue.DialogueEntity(DUneasy, "Oh please tell me this is almost over..");
            DialogueEntities[34] = new Dialogue.DialogueEntity(DUneasy, "I cannot stand being here any longer.");
            DialogueEntities[35] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[36] = new Dialogue.DialogueEntity(DWaterLookAway, "..When I get home I need a nice long bath...");
            DialogueEntities[37] = new Dialogue.DialogueEntity(DUneasy, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new Dialogue.DialogueEntity(DWaterLookAway, "Who are you? And whatever do you mean?");
            DialogueEntities[39] = new Dialogue.DialogueEntity(DWaterLookAway, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new Dialogue.DialogueEntity(DAngry, "Why have you taken Equestria?");
            DialogueEntities[41] = new Dialogue.DialogueEntity(DUneasy, "It is the will of the Hybrids");
            DialogueEntities[42] = new Dialogue.DialogueEntity(DUneasy, "Hybrids?");
            DialogueEntities[43] = new Dialogue.DialogueEntity(DUneasy, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new Dialogue.DialogueEntity(DAfraid, "This is madness!");
            DialogueEntities[45] = new Dialogue.DialogueEntity(DAfraid, "We will Meet in glorious combat!");
            DialogueEntities[46] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[47] = new Dialogue.DialogueEntity(DUneasy, "Hybrids?");
            DialogueEntities[48] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[49] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new Dialogue.DialogueEntity(TestPortrait, "");
        }

        public override void PrimaryFireLo()
        {
            // The three calls are identical, so any difference between the bullets comes from the
            // bullet type, not from this method.
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
        }

        public override void PrimaryFireMed()
        {
            // Medium has no volley of its own and reuses the three-bullet low volley.
            PrimaryFireLo();
        }

        public override void PrimaryFireHi()
        {
            // The same volley as low, with a fourth identical bullet.
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
            BulletManager.ShootBullet(BulletManager.BType.BulletWater, PlayerShip.GetInstance().position, 0f);
        }

        public override void PrimaryFireFull()
        {
            // Full reuses the four-bullet high volley.
            PrimaryFireHi();
        }

        public override void EmitBoosters()
        {
            // With a maximum of 4, a particle spawns on every fourth call. Activate does not reset
            // the counter, so the cadence carries on across activations.
            boosterTicker--;
            if (boosterTicker <= 0)
            {
                boosterTicker = boosterTickerMax;
                // One emitter only, at the inherited booster1 offset from the ship.
                ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster1, 0f);
            }
        }

        public override void Activate()
        {
            // The explicit casts require ParticleManager to return a WaterShield and a LaserShow
            // for these types. Any other non-null type would throw InvalidCastException.
            waterShield = (WaterShield)ParticleManager.SpawnParticle(ParticleManager.BType.WaterShield, PlayerShip.GetInstance().position, 0);
            laserShow = (LaserShow)ParticleManager.SpawnParticle(ParticleManager.BType.LaserShow, PlayerShip.GetInstance().position, 0);

            // The ship gets the same object references this power keeps, so the ship and this
            // power both work on the same shield and laser show.
            PlayerShip.GetInstance().waterShield = waterShield;
            PlayerShip.GetInstance().laserShow = laserShow;
            // The base activation runs only after both particles are spawned and handed to the
            // ship.
            base.Activate();
        }

        public override void Deactivate()
        {
            // The null checks allow Deactivate to run before any Activate. The fields are not
            // cleared afterwards, so a later Deactivate acts on the same objects again.
            if (waterShield != null)
            {
                waterShield.alive = false;
                waterShield.hitbox = 0;
            }
            if (laserShow != null)
            {
                laserShow.alive = false;
                laserShow.hitbox = 0;
            }
            base.Deactivate();
        }
    }
}
