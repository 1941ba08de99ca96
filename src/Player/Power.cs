/*
 * Base for a player power. It meters the primary weapon with a cooldown, picks one of four fire
 * tiers from the player ship's energy, emits booster particles on a short timer and drains energy
 * on every update while the power is active. The constructor also loads portrait textures and
 * fills a dialogue table that is read by index. Update must run once per frame for the cooldown
 * and the drain to advance; PrimaryFire reads, and Update writes, the energy held by the
 * PlayerShip singleton.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element;
using Element.Dialogue;
using Element.Particles;
using Element.EnemyBullets;
namespace Element.Player
{
    class Power
    {
        public ParticleManager.BType boosterParticle;
        public ParticleManager.BType HitParticle;
        /// <summary>
        /// Updates left before PrimaryFire may fire again. It counts down in Update, stops at zero
        /// and is reset to maxCooldown after each shot.
        /// </summary>
        public int cooldown;
        protected int maxCooldown = 10, particleCooldownMax = 2;
        public bool ignoreNoEnergy;
        public bool active;
        public float minEnergy, activeCost;
        public const float twoPi = 6.28318f;
        protected Vector2 booster1, booster2;
        public PowerManager.PowerName name;
        internal Texture2D texture;
        internal Texture2D portrait, portraitHit, portraitDead;
        protected int particleCooldown;
        public SoundEffect changeSound, deathSound;
        public DialogueEntity[] DialogueEntities;

        protected Texture2D TestPortrait, DFireEyebrow, DEarthBattleReady, DLightningBattleReady, DWindSurprised, DWaterLookAway, DPsychicLookAway;

        /// <summary>
        /// The ContentManager is used only here and is not kept. cooldown starts at maxCooldown, so
        /// the first shot waits ten updates.
        /// </summary>
        public Power(ContentManager Content)
        {
            DFireEyebrow = Content.Load<Texture2D>("Player\\DFireEyebrow");
            DEarthBattleReady = Content.Load<Texture2D>("Player\\DEarthBattleReady");
            DLightningBattleReady = Content.Load<Texture2D>("Player\\DLightningBattleReady");
            DWindSurprised = Content.Load<Texture2D>("Player\\DWindSurprised");
            DWaterLookAway = Content.Load<Texture2D>("Player\\DWaterLookAway");
            DPsychicLookAway = Content.Load<Texture2D>("Player\\DPsychicLookAway");

            
            cooldown = maxCooldown;
            particleCooldown = particleCooldownMax;

            TestPortrait = Content.Load<Texture2D>("Misc\\Blue");
            // Room for 100 entries; indices 0 to 50 are filled and the rest stay null. Entries 0
            // to 7 use the character portraits and later ones the texture loaded as TestPortrait,
            // and several entries carry empty text.
            DialogueEntities = new DialogueEntity[100];
            DialogueEntities[0] = new DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            DialogueEntities[1] = new DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            
            DialogueEntities[8] = new DialogueEntity(TestPortrait,"");
            DialogueEntities[9] = new DialogueEntity(TestPortrait,"I've got a bad feeling about this...");
            DialogueEntities[10] = new DialogueEntity(TestPortrait,"Wait, what's that!?");
            DialogueEntities[11] = new DialogueEntity(TestPortrait, "Battlecruiser Operational.");
            DialogueEntities[12] = new DialogueEntity(TestPortrait, "What have you done to our world!?");
            DialogueEntities[13] = new DialogueEntity(TestPortrait, "I do not have time to play with you");
            DialogueEntities[14] = new DialogueEntity(TestPortrait, "I won't leave until you tell me what's going on!");
            DialogueEntities[15] = new DialogueEntity(TestPortrait, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new DialogueEntity(TestPortrait, "You know friendship is made through being kind to one another...");
            DialogueEntities[17] = new DialogueEntity(TestPortrait, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new DialogueEntity(TestPortrait, "HUH!?");
            DialogueEntities[19] = new DialogueEntity(TestPortrait, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[21] = new DialogueEntity(TestPortrait, "What was that!?");
            DialogueEntities[22] = new DialogueEntity(TestPortrait, "Siphoning our friendship? what does that mean?");
            DialogueEntities[23] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[24] = new DialogueEntity(TestPortrait, "What is that!?");
            DialogueEntities[25] = new DialogueEntity(TestPortrait, "Grruuuuuurksh..");
            DialogueEntities[26] = new DialogueEntity(TestPortrait, "Umm.. Hello?");
            DialogueEntities[27] = new DialogueEntity(TestPortrait, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new DialogueEntity(TestPortrait, "I'm sure we can come to an agreement..");
            DialogueEntities[29] = new DialogueEntity(TestPortrait, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new DialogueEntity(TestPortrait, "There is just no reasoning with this...");
            DialogueEntities[31] = new DialogueEntity(TestPortrait, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[33] = new DialogueEntity(TestPortrait, "I don't know if I can handle much more of this...");
            DialogueEntities[34] = new DialogueEntity(TestPortrait, "No! I must persevere!");
            DialogueEntities[35] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[36] = new DialogueEntity(TestPortrait, "Oh no.. Not more!!");
            DialogueEntities[37] = new DialogueEntity(TestPortrait, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new DialogueEntity(TestPortrait, "You have been attacking ME!!");
            DialogueEntities[39] = new DialogueEntity(TestPortrait, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new DialogueEntity(TestPortrait, "Why are you doing this?");
            DialogueEntities[41] = new DialogueEntity(TestPortrait, "It is the will of the Hybrids");
            DialogueEntities[42] = new DialogueEntity(TestPortrait, "The Hybrids?");
            DialogueEntities[43] = new DialogueEntity(TestPortrait, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new DialogueEntity(TestPortrait, "You can't do this!");
            DialogueEntities[45] = new DialogueEntity(TestPortrait, "We will Meet in glorious combat!");
            DialogueEntities[46] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[47] = new DialogueEntity(TestPortrait, "Hybrids? this can't be good.");
            DialogueEntities[48] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[49] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new DialogueEntity(TestPortrait, "");
        }

        /// <summary>
        /// Fires only when cooldown has reached zero. The tier follows energy through strict
        /// less-than checks: below 25 is Lo, 25 to under 50 Med, 50 to under 75 Hi, and 75 and up
        /// Full, so energy 60 fires PrimaryFireHi.
        /// </summary>
        public virtual void PrimaryFire()
        {
            if (cooldown <= 0)
            {
                if (PlayerShip.GetInstance().currentEnergy < 25)
                    PrimaryFireLo();
                else if (PlayerShip.GetInstance().currentEnergy < 50)
                    PrimaryFireMed();
                else if (PlayerShip.GetInstance().currentEnergy < 75)
                    PrimaryFireHi();
                else
                    PrimaryFireFull();
                // The reset and the shot sound (row 15, loaded from PlayerShot) happen after every
                // tier, even when the tier method does nothing.
                cooldown = maxCooldown;
                Collidable.PlaySound(15);
            }
        }

        /// <summary>
        /// The tier methods and EmitBoosters are empty here, so a plain Power fires nothing and
        /// emits no particles.
        /// </summary>
        public virtual void PrimaryFireLo()
        {
        }
        public virtual void PrimaryFireMed()
        {
        }
        public virtual void PrimaryFireHi()
        {
        }
        public virtual void PrimaryFireFull()
        {
        }

        public virtual void EmitBoosters()
        {
        }
        
        /// <summary>
        /// Order per update: cooldown ticks toward zero, the particle timer calls EmitBoosters
        /// every particleCooldownMax updates (two by default), and then the active drain runs.
        /// </summary>
        public virtual void Update(GameTime gametime)
        {
            if (cooldown > 0)
                cooldown--;
            particleCooldown--;
            if (particleCooldown <= 0)
            {
                EmitBoosters();
                particleCooldown = particleCooldownMax;
            }
            // The drain is per update, not per second: with activeCost 0.5 and 3 energy left, the
            // meter empties in six updates. The result is clamped at zero, but the power stays
            // active.
            if (active)
            {
                PlayerShip.GetInstance().currentEnergy -= activeCost;
                if (PlayerShip.GetInstance().currentEnergy < 0)
                    PlayerShip.GetInstance().currentEnergy = 0;
            }
        }
        /// <summary>
        /// These only set the flag; neither checks minEnergy or the current energy.
        /// </summary>
        public virtual void Activate()
        {
            active = true;
        }
        public virtual void Deactivate()
        {
            active = false;
        }
    }
}
