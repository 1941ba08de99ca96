/*
 * Wind power for the player ship. The constructor loads its ship art, portraits and sounds, sets
 * its booster offsets and particle types, and fills the dialogue table. Each primary-fire level
 * sets a shorter cooldown and then fires two wind bullets from the ship. While the power is
 * active, Update scatters windy particles along the bottom edge of the screen. Activate and
 * Deactivate switch the game-wide windy flag on and off before handing over to the base class.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Particles;

namespace Element.Player
{
    class PowerWind : Power
    {
        /// <summary>
        /// Update spawns one windy particle every five updates while the power is active.
        /// </summary>
        private static int windyParticleCooldownMax = 5;

        /// <summary>
        /// Starts at zero, so the first active update spawns a particle at once.
        /// </summary>
        int windyParticleCooldown;

        /// <summary>
        /// Expression portraits specific to this power; the other portraits used in the table below
        /// come from the base class.
        /// </summary>
        Texture2D DUnsure;
        Texture2D DTerrified;
        Texture2D DDepressed;
        Texture2D DGasp;
        Texture2D DInteresting;
        Texture2D DPlease;
        Texture2D DFrustrated; 
        
        public PowerWind(ContentManager Content)
            : base(Content)
        {
            DUnsure = Content.Load<Texture2D>("Player\\DWindUnsure");
            DTerrified = Content.Load<Texture2D>("Player\\DWindTerrified");
            DDepressed = Content.Load<Texture2D>("Player\\DWindDepressed");
            DGasp = Content.Load<Texture2D>("Player\\DWindGasp");
            // The field DInteresting holds the DWindInterested texture.
            DInteresting = Content.Load<Texture2D>("Player\\DWindInterested");
            DPlease = Content.Load<Texture2D>("Player\\DWindPlease");
            DFrustrated = Content.Load<Texture2D>("Player\\DWindFrustrated");
            
            changeSound = Content.Load<SoundEffect>("Sounds\\FS");
            deathSound = Content.Load<SoundEffect>("Sounds\\FSded");
            name = PowerManager.PowerName.Wind;
            activeCost = 0.5f;
            boosterParticle = ParticleManager.BType.BoosterWind;
            HitParticle = ParticleManager.BType.HitWind;

            // Booster offsets relative to the ship's position, 13 pixels left and 15 pixels right;
            // EmitBoosters spawns particles at them.
            booster1 = new Vector2(-13, 0);
            booster2 = new Vector2(15, 0);

            texture = Content.Load<Texture2D>("Player\\ShipWind");
            portrait = Content.Load<Texture2D>("Player\\PortraitWind");
            portraitHit = Content.Load<Texture2D>("Player\\PortraitWindHit");
            portraitDead = Content.Load<Texture2D>("Player\\PortraitWindDead");
            // Starting cooldown; each primary-fire level overwrites it before shooting.
            maxCooldown = 20;

            // Entries are stored by fixed index, so code that reads the table by index depends on
            // this order; each entry pairs a portrait with one line of text.
            DialogueEntities[0] = new Dialogue.DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            DialogueEntities[1] = new Dialogue.DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new Dialogue.DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new Dialogue.DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new Dialogue.DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new Dialogue.DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new Dialogue.DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new Dialogue.DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            // Entries with TestPortrait and empty text sit at 8, 20, 23, 32, 35, 46 and 48 to 50,
            // between the blocks of lines.
            DialogueEntities[8] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[9] = new Dialogue.DialogueEntity(DUnsure, "Oh.. this is not good.");
            DialogueEntities[10] = new Dialogue.DialogueEntity(DWindSurprised, "Goodness, whats that?");
            DialogueEntities[11] = new Dialogue.DialogueEntity(DWindSurprised, "Battlecruiser Operational.");
            DialogueEntities[12] = new Dialogue.DialogueEntity(DTerrified, "-Whimper-");
            DialogueEntities[13] = new Dialogue.DialogueEntity(DTerrified, "I do not have time to play with you");
            DialogueEntities[14] = new Dialogue.DialogueEntity(DDepressed, "But, you have to tell me what's going on. I mean, if its not too much trouble.");
            DialogueEntities[15] = new Dialogue.DialogueEntity(DDepressed, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new Dialogue.DialogueEntity(DInteresting, "Then lets just all be friends...");
            DialogueEntities[17] = new Dialogue.DialogueEntity(DGasp, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new Dialogue.DialogueEntity(DGasp, "But, but...");
            DialogueEntities[19] = new Dialogue.DialogueEntity(DGasp, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[21] = new Dialogue.DialogueEntity(DWindSurprised, "I have never seen one of those before.");
            DialogueEntities[22] = new Dialogue.DialogueEntity(DUnsure, "Siphoning our friendship? That sounds scary.");
            DialogueEntities[23] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[24] = new Dialogue.DialogueEntity(DUnsure, "Oh.. my-");
            DialogueEntities[25] = new Dialogue.DialogueEntity(DTerrified, "Grruuuuuurksh..");
            DialogueEntities[26] = new Dialogue.DialogueEntity(DDepressed, "Hi, um... I'm.. fluttershy..");
            DialogueEntities[27] = new Dialogue.DialogueEntity(DTerrified, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new Dialogue.DialogueEntity(DUnsure, "I'm so sorry to have bothered you..");
            DialogueEntities[29] = new Dialogue.DialogueEntity(DTerrified, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new Dialogue.DialogueEntity(DPlease, "We dont have to fight do we? Pretty please?");
            DialogueEntities[31] = new Dialogue.DialogueEntity(DGasp, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[33] = new Dialogue.DialogueEntity(DUnsure, "This is just horrible.");
            DialogueEntities[34] = new Dialogue.DialogueEntity(DFrustrated, "I'm so frustrated I could scream.");
            DialogueEntities[35] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[36] = new Dialogue.DialogueEntity(DGasp, "Oh no..");
            DialogueEntities[37] = new Dialogue.DialogueEntity(DGasp, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new Dialogue.DialogueEntity(DUnsure, "But.. I haven't..");
            DialogueEntities[39] = new Dialogue.DialogueEntity(DUnsure, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new Dialogue.DialogueEntity(DWindSurprised, "Why are you doing this?");
            DialogueEntities[41] = new Dialogue.DialogueEntity(DWindSurprised, "It is the will of the Hybrids");
            DialogueEntities[42] = new Dialogue.DialogueEntity(DWindSurprised, "Umm... Hybrids?");
            DialogueEntities[43] = new Dialogue.DialogueEntity(DWindSurprised, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new Dialogue.DialogueEntity(DGasp, "You can't do this!");
            DialogueEntities[45] = new Dialogue.DialogueEntity(DTerrified, "We will Meet in glorious combat!");
            DialogueEntities[46] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[47] = new Dialogue.DialogueEntity(DUnsure, "Hybrids? this can't be good.");
            DialogueEntities[48] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[49] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new Dialogue.DialogueEntity(TestPortrait, "");

        }
        /// <summary>
        /// The fire levels differ only in cooldown: 13 for Lo, 10 for Med, 8 for Hi and 6 for Full,
        /// so higher levels fire more often; the value is set before firing so the new rate applies
        /// straight away.
        /// </summary>
        public override void PrimaryFireLo()
        {
            maxCooldown = 13;
            DoTheShooting();
        }
        public override void PrimaryFireMed()
        {
            maxCooldown = 10;
            DoTheShooting();
        }
        public override void PrimaryFireHi()
        {
            maxCooldown = 8;
            DoTheShooting();
        }
        public override void PrimaryFireFull()
        {
            maxCooldown = 6;
            DoTheShooting();
        }
        /// <summary>
        /// Both bullets fire from the ship's position at angle 0, so any difference between them
        /// comes from the BulletWind type itself.
        /// </summary>
        public void DoTheShooting()
        {
            Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.BulletWind, PlayerShip.GetInstance().position, 0);
            Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.BulletWind, PlayerShip.GetInstance().position, 0);
        }
        public override void EmitBoosters()
        {
            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster1, 0, 1);

            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster2, 0, 1);

        }
        public override void Update(GameTime gametime)
        {
            // The counter runs only while the power is active, so after reactivation it resumes
            // from its leftover value.
            if(active)
            {
                windyParticleCooldown--;
                if(windyParticleCooldown <= 0)
                {
                    windyParticleCooldown = windyParticleCooldownMax;
                    // X is random across the screen width and Y sits on the bottom edge, so the
                    // wind particles rise from the bottom of the screen.
                    ParticleManager.SpawnParticle(ParticleManager.BType.Windy, new Vector2((float)TheGame.random.NextDouble()*TheGame.screenWidth, TheGame.screenHeight), 0 ,1);
                }
            }
            // The base update runs after the particle step, on every update, whether or not the
            // power is active.
            base.Update(gametime);
        }
        public override void Activate()
        {
            // The global windy flag is set before base activation and cleared again on
            // deactivation, so it follows this power's active state.
            TheGame.windy = true;
            base.Activate();
        }
        public override void Deactivate()
        {
            TheGame.windy = false;
            base.Deactivate();
        }
    }
}
