/*
 * Defines the earth power's ship: its look, sounds, single booster, dialogue script and the way it
 * fires. Primary fire either shoots one straight earth bullet or, while the ship's speed modifier
 * is exactly 0.5, stores a charge instead. Update releases every stored charge in one burst as
 * soon as the modifier is anything else. The special ability spawns an EarthBoulder through
 * BulletManager and hands it to PlayerShip; Deactivate later tells that same boulder to fly. The
 * only state shared between the fire calls and Update is chargeCounter.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;
using Element.Particles;
using Element.Dialogue;

namespace Element.Player
{
    class PowerEarth : Power
    {
        /// <summary>
        /// Charges stored by fire calls made at speed modifier 0.5. IncrementCharge and
        /// DecrementCharge keep it between 0 and chargeCounterMax.
        /// </summary>
        int chargeCounter;
        /// <summary>
        /// Cap on stored charges, so a single release never fires more than five bullets however
        /// long fire is held.
        /// </summary>
        int chargeCounterMax = 5;

        /// <summary>
        /// Boulder spawned by the last Activate. It is null until the first activation and is kept
        /// afterwards, so Deactivate can reach it.
        /// </summary>
        EarthBoulder earthBoulder;

        /// <summary>
        /// Portraits used only by this power's own lines in the dialogue script below.
        /// </summary>
        Texture2D DDisprove;
        Texture2D DDispleased;
        Texture2D DArrogant;
        Texture2D DOhLook;
        Texture2D DUnimpressed;
        Texture2D DNervous;

        public PowerEarth(ContentManager Content)
            : base(Content)
        {
            DDisprove = Content.Load<Texture2D>("Player\\DEarthDisprove");
            DDispleased = Content.Load<Texture2D>("Player\\DEarthDispleased");
            DArrogant = Content.Load<Texture2D>("Player\\DEarthArrogant");
            DOhLook = Content.Load<Texture2D>("Player\\DEarthOhlook");
            DUnimpressed = Content.Load<Texture2D>("Player\\DEarthUnimpressed");
            DNervous = Content.Load<Texture2D>("Player\\DEarthNervous");
            changeSound = Content.Load<SoundEffect>("Sounds\\AJ");
            deathSound = Content.Load<SoundEffect>("Sounds\\AJded");

            name = PowerManager.PowerName.Earth;

            // Energy rules for the special ability; the base class is what reads them.
            minEnergy = 1;
            activeCost = 1;

            texture = Content.Load<Texture2D>("Player\\ShipEarth");
            portrait = Content.Load<Texture2D>("Player\\PortraitEarth");
            portraitHit = Content.Load<Texture2D>("Player\\PortraitEarthHit");
            portraitDead = Content.Load<Texture2D>("Player\\PortraitEarthDead");
            // Delay value for primary fire. Unlike the psychic power, it is never changed by the
            // fire level.
            maxCooldown = 30;
            booster1 = new Vector2(0, 10);
            boosterParticle = ParticleManager.BType.BoosterEarth;
            HitParticle = ParticleManager.BType.HitEarth;

            // Slots 0 through 50 follow the same order as the other powers' scripts. The shared
            // opening lines and the opponents' lines are identical at each index, and only this
            // power's own replies and portraits differ. Entries with TestPortrait and empty text
            // keep the later indices aligned.
            DialogueEntities[0] = new DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            DialogueEntities[1] = new DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            DialogueEntities[8] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[9] = new DialogueEntity(DDisprove, "All this fightin' sure is hard work.");
            DialogueEntities[10] = new DialogueEntity(DOhLook, "What in the hay is that!?");
            DialogueEntities[11] = new DialogueEntity(DOhLook, "Battlecruiser Operational.");
            DialogueEntities[12] = new DialogueEntity(DUnimpressed, "Y'all better tell me what's going' on here!");
            DialogueEntities[13] = new DialogueEntity(DUnimpressed, "I do not have time to play with you");
            DialogueEntities[14] = new DialogueEntity(DDispleased, "I won't leave until you tell me what's going on!");
            DialogueEntities[15] = new DialogueEntity(DDispleased, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new DialogueEntity(DUnimpressed, "You know you ain't gonna be makin' friends by attackin' ponies...");
            DialogueEntities[17] = new DialogueEntity(DUnimpressed, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new DialogueEntity(DDisprove, "That don't make a lick o' sense.");
            DialogueEntities[19] = new DialogueEntity(DDisprove, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[21] = new DialogueEntity(DArrogant, "What was that!?");
            DialogueEntities[22] = new DialogueEntity(DDisprove, "Siphoning friendship? what in the hay is that supposed to mean?");
            DialogueEntities[23] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[24] = new DialogueEntity(DOhLook, "Whoa nelly, that's one big bug!");
            DialogueEntities[25] = new DialogueEntity(DNervous, "Grruuuuuurksh..");
            DialogueEntities[26] = new DialogueEntity(DNervous, "Whoa, simmer down Sally?");
            DialogueEntities[27] = new DialogueEntity(DNervous, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new DialogueEntity(DNervous, "Hey there, no need to make such a fuss.");
            DialogueEntities[29] = new DialogueEntity(DNervous, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new DialogueEntity(DOhLook, "Y'all just need to calm down now...");
            DialogueEntities[31] = new DialogueEntity(DNervous, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[33] = new DialogueEntity(DUnimpressed, "I just can't stand any more o' this.");
            DialogueEntities[34] = new DialogueEntity(DArrogant, "No! I cant't just go givin' up!");
            DialogueEntities[35] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[36] = new DialogueEntity(DDisprove, "What in tarnation?");
            DialogueEntities[37] = new DialogueEntity(DDisprove, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new DialogueEntity(DDisprove, "Well now, that just ain't fair!");
            DialogueEntities[39] = new DialogueEntity(DDisprove, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new DialogueEntity(DArrogant, "Why would you wanna do that?");
            DialogueEntities[41] = new DialogueEntity(DNervous, "It is the will of the Hybrids");
            DialogueEntities[42] = new DialogueEntity(DDisprove, "Hybrids?");
            DialogueEntities[43] = new DialogueEntity(DUnimpressed, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new DialogueEntity(DUnimpressed, "Y'all can't do this!");
            DialogueEntities[45] = new DialogueEntity(DUnimpressed, "We will Meet in glorious combat!");
            DialogueEntities[46] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[47] = new DialogueEntity(DDisprove, "Hybrids? this can't be good.");
            DialogueEntities[48] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[49] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new DialogueEntity(TestPortrait, "");

        }

        /// <summary>
        /// The speed modifier is read at the moment of firing. For example, five fire calls at 0.5
        /// store five charges, and a sixth call is ignored by the cap.
        /// </summary>
        public override void PrimaryFireLo()
        {
            if (PlayerShip.GetInstance().speedModifier == .5f)
            {
                IncrementCharge();
            }
            else
            {
                // Normal shot: one earth bullet at rotation 0, fired from the ship's current
                // position.
                BulletManager.ShootBullet(BulletManager.BType.BulletEarth, PlayerShip.GetInstance().position, 0);
            }
        }
        /// <summary>
        /// Every energy level routes to the same shot, so gaining energy does not change earth's
        /// primary fire.
        /// </summary>
        public override void PrimaryFireMed()
        {
            PrimaryFireLo();
        }
        public override void PrimaryFireHi()
        {
            PrimaryFireLo();
        }
        public override void PrimaryFireFull()
        {
            PrimaryFireLo();
        }

        public override void EmitBoosters()
        {
            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster1, 0, 1);
        }

        public override void Update(GameTime gametime)
        {
            // Charges are released only once the modifier has left 0.5. The loop then empties
            // chargeCounter in a single frame, so for example 4 stored charges become 4 bullets at
            // once.
            if (PlayerShip.GetInstance().speedModifier != .5f)
            {
                while (chargeCounter > 0)
                {
                    // Each released bullet gets a random angle in [-0.125, 0.125) radians, about
                    // seven degrees either side of straight.
                    float tempRotation = (float)TheGame.random.NextDouble() * .25f - .125f;
                    BulletManager.ShootBullet(BulletManager.BType.BulletEarth, PlayerShip.GetInstance().position, tempRotation);
                    // Each pass lowers the counter by one, so the loop always ends.
                    DecrementCharge();
                }
            }
            // The base update runs after the release, whether or not any charge was fired.
            base.Update(gametime);
        }

        private void IncrementCharge()
        {
            if (chargeCounter < chargeCounterMax)
            {
                chargeCounter++;
            }
        }

        private void DecrementCharge()
        {
            if (chargeCounter > 0)
            {
                chargeCounter--;
            }
        }

        public override void Activate()
        {
            // The cast relies on BulletManager returning an EarthBoulder for this bullet type. The
            // boulder is kept both here and on PlayerShip.
            earthBoulder = (EarthBoulder)BulletManager.ShootBullet(BulletManager.BType.EarthBoulder, PlayerShip.GetInstance().position, 0);
            PlayerShip.GetInstance().earthBoulder = earthBoulder;
            base.Activate();
        }
        public override void Deactivate()
        {
            // The reference stays set after the first Activate, so Fly is always called on the
            // most recently spawned boulder.
            if (earthBoulder != null)
            {
                earthBoulder.Fly();
            }
            base.Deactivate();
        }
    }
}
