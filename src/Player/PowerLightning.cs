/*
 * Defines the lightning power for the player's ship: its ship and portrait art, sounds, booster
 * and hit particles, stats, and a table of dialogue lines. Normal fire is a single straight shot
 * when the ship's speed modifier is 0.5, and otherwise a mirrored pair that sweeps through a fixed
 * spread; every fire level uses this same pattern. Activating the power pours all of the ship's
 * energy into a lightning cannon. Deactivating it while that cannon lives ends the cannon in a
 * ring of lightning bullets whose count follows that energy.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Player
{
    class PowerLightning : Power
    {
        /// <summary>
        /// Kept so Deactivate can find the cannon made by the latest Activate.
        /// </summary>
        private Bullets.LightningCannon lightningCannon;
        /// <summary>
        /// Offsets in radians that sweep from -0.15 up to 0.15 and back down, twelve entries per
        /// cycle.
        /// </summary>
        private float[] spread = { -0.15f,-0.1f,-0.05f,0,0.05f,0.1f,0.15f, 0.1f,0.05f,0,-0.05f,-0.1f};
        /// <summary>
        /// Index of the spread entry used by the last shot; RollSpread advances it before reading.
        /// </summary>
        private int spreadIndex;

        /// <summary>
        /// Expression portraits for the dialogue lines below.
        /// </summary>
        private Texture2D DWorried;
        private Texture2D DConfused;
        private Texture2D DConfident;
        private Texture2D DSpeechless;
        private Texture2D DUnimpressed;
        private Texture2D DEnraged;

        public PowerLightning(ContentManager Content) : base(Content)
        {
            this.DWorried = Content.Load<Texture2D>("Player\\DLightningWorried");
            this.DConfused = Content.Load<Texture2D>("Player\\DLightningConfused");
            this.DConfident = Content.Load<Texture2D>("Player\\DLightningConfident");
            this.DSpeechless = Content.Load<Texture2D>("Player\\DLightningSpeechless");
            this.DUnimpressed = Content.Load<Texture2D>("Player\\DLightningUnimpressed");
            this.DEnraged = Content.Load<Texture2D>("Player\\DLightningEnraged");

            this.changeSound = Content.Load<SoundEffect>("Sounds\\TS");
            this.deathSound = Content.Load<SoundEffect>("Sounds\\TSded");

            name = PowerManager.PowerName.Lightning;
            ignoreNoEnergy = true;
            minEnergy = 10;
            // Active cost is zero because Activate spends the ship's whole energy at once.
            activeCost = 0f;
            // Booster offsets from the ship's center, 3 pixels to each side and 20 below, used by
            // EmitBoosters.
            booster1 = new Vector2(-3, 20);
            booster2 = new Vector2(3, 20);
            texture = Content.Load<Texture2D>("Player\\ShipLightning");
            portrait = Content.Load<Texture2D>("Player\\PortraitLightning");
            portraitHit = Content.Load<Texture2D>("Player\\PortraitLightningHit");
            portraitDead = Content.Load<Texture2D>("Player\\PortraitLightningDead");

            maxCooldown = 15;

            boosterParticle = Particles.ParticleManager.BType.BoosterLightning;
            // ZCapsuleHealth compares powers by this hit particle, so a capsule switches the ship
            // to lightning only if this type differs from the ship's current one.
            HitParticle = Particles.ParticleManager.BType.HitLightning;

            spreadIndex = 0;

            // Dialogue is grouped into runs, each closed by an empty TestPortrait entry at indices
            // 8, 20, 23, 32, 35, 46 and 48; entries 49 and 50 are also empty.
            DialogueEntities[0] = new Dialogue.DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            DialogueEntities[1] = new Dialogue.DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new Dialogue.DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new Dialogue.DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new Dialogue.DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new Dialogue.DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new Dialogue.DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new Dialogue.DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            DialogueEntities[8] = new Dialogue.DialogueEntity(TestPortrait, "");//end

            DialogueEntities[9] = new Dialogue.DialogueEntity(DWorried, "I've got a bad feeling about this...");            
            DialogueEntities[10] = new Dialogue.DialogueEntity(DConfused, "Wait, what's that!?");
            DialogueEntities[11] = new Dialogue.DialogueEntity(DConfused, "Battlecruiser Operational.");
            DialogueEntities[12] = new Dialogue.DialogueEntity(DLightningBattleReady, "What have you done to our world!?");
            DialogueEntities[13] = new Dialogue.DialogueEntity(DLightningBattleReady, "I do not have time to play with you");
            DialogueEntities[14] = new Dialogue.DialogueEntity(DLightningBattleReady, "I won't leave until you tell me what's going on!");
            DialogueEntities[15] = new Dialogue.DialogueEntity(DLightningBattleReady, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new Dialogue.DialogueEntity(DConfident, "You know friendship is made through being kind to one another...");
            DialogueEntities[17] = new Dialogue.DialogueEntity(DSpeechless, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new Dialogue.DialogueEntity(DConfused, "Are you CRAZY!?");
            DialogueEntities[19] = new Dialogue.DialogueEntity(DConfused, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new Dialogue.DialogueEntity(TestPortrait, "");

            DialogueEntities[21] = new Dialogue.DialogueEntity(DConfused, "What was that!?");
            DialogueEntities[22] = new Dialogue.DialogueEntity(DConfused, "Siphoning our friendship? I don't get it..");
            DialogueEntities[23] = new Dialogue.DialogueEntity(TestPortrait, "");

            DialogueEntities[24] = new Dialogue.DialogueEntity(DWorried, "What is that!?");
            DialogueEntities[25] = new Dialogue.DialogueEntity(DConfused, "Grruuuuuurksh..");
            DialogueEntities[26] = new Dialogue.DialogueEntity(DSpeechless, "Umm.. Hello?");
            DialogueEntities[27] = new Dialogue.DialogueEntity(DConfused, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new Dialogue.DialogueEntity(DConfident, "I'm sure we can come to an agreement..");
            DialogueEntities[29] = new Dialogue.DialogueEntity(DConfused, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new Dialogue.DialogueEntity(DUnimpressed, "There is just no reasoning with this...");
            DialogueEntities[31] = new Dialogue.DialogueEntity(DUnimpressed, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new Dialogue.DialogueEntity(TestPortrait, "");

            DialogueEntities[33] = new Dialogue.DialogueEntity(DWorried, "I don't know if I can handle much more of this...");
            DialogueEntities[34] = new Dialogue.DialogueEntity(DLightningBattleReady, "No! I must persevere!");
            DialogueEntities[35] = new Dialogue.DialogueEntity(TestPortrait, "");

            DialogueEntities[36] = new Dialogue.DialogueEntity(DWorried, "Oh no.. Not more!!");
            DialogueEntities[37] = new Dialogue.DialogueEntity(DSpeechless, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new Dialogue.DialogueEntity(DEnraged, "You have been attacking ME!!");
            DialogueEntities[39] = new Dialogue.DialogueEntity(DUnimpressed, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new Dialogue.DialogueEntity(DUnimpressed, "Why are you doing this?");
            DialogueEntities[41] = new Dialogue.DialogueEntity(DSpeechless, "It is the will of the Hybrids");
            DialogueEntities[42] = new Dialogue.DialogueEntity(DWorried, "The Hybrids?");
            DialogueEntities[43] = new Dialogue.DialogueEntity(DWorried, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new Dialogue.DialogueEntity(DLightningBattleReady, "You can't do this!");
            DialogueEntities[45] = new Dialogue.DialogueEntity(DLightningBattleReady, "We will Meet in glorious combat!");
            DialogueEntities[46] = new Dialogue.DialogueEntity(TestPortrait, "");

            DialogueEntities[47] = new Dialogue.DialogueEntity(DWorried, "Hybrids? this can't be good.");
            DialogueEntities[48] = new Dialogue.DialogueEntity(TestPortrait, "");

            DialogueEntities[49] = new Dialogue.DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new Dialogue.DialogueEntity(TestPortrait, "");
        }//end constructor

        /// <summary>
        /// Steps to the next spread entry before reading it, wrapping with modulo, so the first
        /// call after construction returns -0.1 rather than -0.15.
        /// </summary>
        private float RollSpread()
        {
            spreadIndex = (spreadIndex + 1) % spread.Length;
            return spread[spreadIndex];
        }//end RollSpread

        public override void PrimaryFireLo()
        {
            // Exact float comparison: only a modifier of exactly 0.5 selects the single straight
            // shot on a 15-update cooldown.
            if (PlayerShip.GetInstance().speedModifier == 0.5f)
            {
                cooldown = 15;
                Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.BulletLightning, PlayerShip.GetInstance().position, 0);
            }
            else
            {
                // Otherwise fires a pair mirrored about straight ahead on a 10-update cooldown; an
                // angle of 0.1 sends shots at 0.1 and -0.1, and the two zero entries send both
                // shots straight.
                cooldown = 10;
                float angle = RollSpread();
                Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.BulletLightning, PlayerShip.GetInstance().position, angle);
                Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.BulletLightning, PlayerShip.GetInstance().position, -angle);
            }
        }

        public override void PrimaryFireMed()
        {
            // The medium, high and full fire levels all reuse the low-level pattern.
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
            // One booster particle at each side offset on every call.
            Particles.ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster1,0f,1f);
            Particles.ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster2,0f,1f);
        }

        public override void Activate()
        {
            // The cast requires ShootBullet to hand back a LightningCannon for this bullet type.
            lightningCannon = (Bullets.LightningCannon)Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.LightningCannon, PlayerShip.GetInstance().position, 0f);

            // Energy is truncated to an integer and moved wholly into the cannon, so 37.8 energy
            // gives a capacity of 37 and leaves the ship at 0.
            lightningCannon.capacity = (int)PlayerShip.GetInstance().currentEnergy;
            PlayerShip.GetInstance().currentEnergy = 0;
            base.Activate();
        }

        public override void Deactivate()
        {
            // Only a cannon that is still alive bursts; the null check covers Deactivate before
            // any Activate.
            if (lightningCannon != null && lightningCannon.alive)
            {
                // The cannon is killed before the burst, and the bullets start from its last
                // position.
                lightningCannon.alive = false;
                // Steps around a full circle in increments of twoPi / capacity, so a capacity of
                // 40 fires about 40 bullets evenly spread.
                for (float f = 0; f < twoPi; f += twoPi / lightningCannon.capacity)
                {
                    Bullets.BulletManager.ShootBullet(Bullets.BulletManager.BType.BulletLightning, lightningCannon.position, f);
                }
            }
            base.Deactivate();
        }

    }//end
}//end namespace
