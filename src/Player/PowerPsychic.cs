/*
 * Defines the psychic power: its ship, two boosters, sounds, dialogue script and a primary fire
 * that spawns a column of psychic bullets above the ship. Every fire level spawns the same column
 * but sets a shorter maxCooldown, so more energy means faster repeats. The special ability makes
 * PlayerShip invisible, spawns a PsychicDash and a Rainboom, and shares the dash with PlayerShip.
 * Deactivate then moves the ship to wherever the dash has got to and retires the dash. The
 * teleport depends on Activate having stored psychicDash first.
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
    class PowerPsychic : Power
    {
        /// <summary>
        /// Dash spawned by the last Activate. Deactivate reads its position, and it is the same
        /// object PlayerShip is given.
        /// </summary>
        PsychicDash psychicDash;

        /// <summary>
        /// Portraits used only by this power's own lines in the script.
        /// </summary>
        Texture2D DAmazed;
        Texture2D DAngry;
        Texture2D DAfraid;
        Texture2D DGlare;
        Texture2D DFighting;

        public PowerPsychic(ContentManager Content)
            : base(Content)
        {
            DAmazed = Content.Load<Texture2D>("Player\\DPsychicAmazed");
            DAngry = Content.Load<Texture2D>("Player\\DPsychicAngry");
            DAfraid = Content.Load<Texture2D>("Player\\DPsychicAfraid");
            DGlare = Content.Load<Texture2D>("Player\\DPsychicGlare");
            DFighting = Content.Load<Texture2D>("Player\\DPsychicFighting");
            changeSound = Content.Load<SoundEffect>("Sounds\\RD");
            deathSound = Content.Load<SoundEffect>("Sounds\\RDded");

            name = PowerManager.PowerName.Psychic;
            // Cost of the special ability; minEnergy keeps the base class value.
            activeCost = .7f;
            // Two boosters, one on each side of the ship, both 10 pixels below its position.
            booster1 = new Vector2(-13, 10);
            booster2 = new Vector2(15, 10);

            texture = Content.Load<Texture2D>("Player\\ShipPsychic");
            portrait = Content.Load<Texture2D>("Player\\PortraitPsychic");
            portraitHit = Content.Load<Texture2D>("Player\\PortraitPsychicHit");
            portraitDead = Content.Load<Texture2D>("Player\\PortraitPsychicDead");
            // Starting delay only; every PrimaryFire level overwrites it.
            maxCooldown = 10;
            boosterParticle = ParticleManager.BType.BoosterPsychic;
            HitParticle = ParticleManager.BType.HitPsychic;

            // Uses the same slot order as the other powers: the shared lines and the opponents'
            // lines match at each index. TestPortrait entries with empty text keep the later
            // indices aligned.
            DialogueEntities[0] = new DialogueEntity(DLightningBattleReady, "Someone has stolen Equestria!");
            DialogueEntities[1] = new DialogueEntity(DWindSurprised, "What!?");
            DialogueEntities[2] = new DialogueEntity(DWaterLookAway, "This is horrible..");
            DialogueEntities[3] = new DialogueEntity(DFireEyebrow, "Oh no!!");
            DialogueEntities[4] = new DialogueEntity(DLightningBattleReady, "We have to take it back!");
            DialogueEntities[5] = new DialogueEntity(DPsychicLookAway, "Yes.");
            DialogueEntities[6] = new DialogueEntity(DEarthBattleReady, "We can't fail...");
            DialogueEntities[7] = new DialogueEntity(DLightningBattleReady, "Let's go Save Equestria!");
            DialogueEntities[8] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[9] = new DialogueEntity(DPsychicLookAway, "Those guys were a piece of cake..");
            DialogueEntities[10] = new DialogueEntity(DAmazed, "Wait, what's that!?");
            DialogueEntities[11] = new DialogueEntity(DAmazed, "Battlecruiser Operational.");
            DialogueEntities[12] = new DialogueEntity(DAngry, "You better tell me whats going on!");
            DialogueEntities[13] = new DialogueEntity(DAngry, "I do not have time to play with you");
            DialogueEntities[14] = new DialogueEntity(DGlare, "I won't leave until you tell me what's going on!");
            DialogueEntities[15] = new DialogueEntity(DGlare, "Your world has an abundance of friendship. Our planet... needs it.");
            DialogueEntities[16] = new DialogueEntity(DGlare, "Yeah? then why don't you just go home and make some friends?");
            DialogueEntities[17] = new DialogueEntity(DAfraid, "It is more efficient for us to syphon it from yours.");
            DialogueEntities[18] = new DialogueEntity(DAfraid, "HUH!?");
            DialogueEntities[19] = new DialogueEntity(DAfraid, "This interference has gone far too long. En garde!");
            DialogueEntities[20] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[21] = new DialogueEntity(DFighting, "HA! you're not so tough");
            DialogueEntities[22] = new DialogueEntity(DAfraid, "But, siphoning our friendship? What does that mean?");
            DialogueEntities[23] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[24] = new DialogueEntity(DFighting, "Is that all you got? Bring it on!");
            DialogueEntities[25] = new DialogueEntity(DAmazed, "Grruuuuuurksh..");
            DialogueEntities[26] = new DialogueEntity(DAfraid, "Y-You can't scare me!");
            DialogueEntities[27] = new DialogueEntity(DAfraid, "Rrrrreakkkkyuuu..");
            DialogueEntities[28] = new DialogueEntity(DGlare, "Haha, keep trying!");
            DialogueEntities[29] = new DialogueEntity(DAngry, "Uuuryuakk  Aouuugh");
            DialogueEntities[30] = new DialogueEntity(DFighting, "Oh you're asking for it alright!");
            DialogueEntities[31] = new DialogueEntity(DFighting, "uuuuREAK  RYEAK  REYAAAAAAAH!!!!!");
            DialogueEntities[32] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[33] = new DialogueEntity(DPsychicLookAway, "I am the Iron Pony!!");
            DialogueEntities[34] = new DialogueEntity(DFighting, "No one can beat me!");
            DialogueEntities[35] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[36] = new DialogueEntity(DFighting, "Who else wants to fight me?");
            DialogueEntities[37] = new DialogueEntity(DFighting, "You have slain many of us. Your reputation proceeds you.");
            DialogueEntities[38] = new DialogueEntity(DPsychicLookAway, "Yes, It's all true!");
            DialogueEntities[39] = new DialogueEntity(DPsychicLookAway, "It has been decreed that I am to personally stop you.");
            DialogueEntities[40] = new DialogueEntity(DAngry, "Why have you stolen Equestria anyway!?");
            DialogueEntities[41] = new DialogueEntity(DAngry, "It is the will of the Hybrids");
            DialogueEntities[42] = new DialogueEntity(DAngry, "The Hybrids?");
            DialogueEntities[43] = new DialogueEntity(DAngry, "The race of power and dominance. There is no escaping their will.");
            DialogueEntities[44] = new DialogueEntity(DFighting, "Not if I have anything to do about it!!");
            DialogueEntities[45] = new DialogueEntity(DFighting, "We will Meet in glorious combat!");
            DialogueEntities[46] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[47] = new DialogueEntity(DAfraid, "Hybrids? this can't be good.");
            DialogueEntities[48] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[49] = new DialogueEntity(TestPortrait, "");
            DialogueEntities[50] = new DialogueEntity(TestPortrait, "");
        }

        /// <summary>
        /// Spawns 20 psychic bullets in a vertical line above the ship, 40 pixels apart. pos is a
        /// copy of the ship's position, so moving it never moves the ship. For example, a ship at y
        /// = 900 gets bullets at y = 860, 820, and so on down to 100.
        /// </summary>
        private void GenerateCollisionSpheres()
        {
            Vector2 pos = PlayerShip.GetInstance().position;
            for (int i = 0; i < 20; i++)
            {
                // The step is taken before each shot, so no bullet is placed on the ship itself.
                pos.Y = pos.Y - 40;
                BulletManager.ShootBullet(BulletManager.BType.BulletPsychic, pos, 0);
            }
            // Two particle effects are spawned at the ship's position, not along the column.
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePsychic, PlayerShip.GetInstance().position, 0, 1);
            ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePsychicB, PlayerShip.GetInstance().position, 0, 1);
        }

        /// <summary>
        /// Each fire level spawns the same column and then sets maxCooldown: 12 at low, 10 medium,
        /// 8 high, 7 full. The value is written after the column is spawned, so it only affects
        /// whatever reads maxCooldown later.
        /// </summary>
        public override void PrimaryFireLo()
        {
            GenerateCollisionSpheres();
            maxCooldown = 12;
        }
        public override void PrimaryFireMed()
        {
            GenerateCollisionSpheres();
            maxCooldown = 10;
        }
        public override void PrimaryFireHi()
        {
            GenerateCollisionSpheres();
            maxCooldown = 8;
        }
        public override void PrimaryFireFull()
        {
            GenerateCollisionSpheres();
            maxCooldown = 7;
        }

        /// <summary>
        /// Both boosters use the same particle type, placed at the left and right offsets.
        /// </summary>
        public override void EmitBoosters()
        {
            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster1, 0, 1);
            ParticleManager.SpawnParticle(boosterParticle, PlayerShip.GetInstance().position + booster2, 0, 1);
        }

        public override void Activate()
        {
            // The ship is made invisible first, then the dash is spawned at the ship's position.
            // The cast relies on BulletManager returning a PsychicDash for this bullet type.
            PlayerShip.GetInstance().invisible = true;
            psychicDash = (PsychicDash)BulletManager.ShootBullet(BulletManager.BType.PsychicDash, PlayerShip.GetInstance().position, 0);
            PlayerShip.GetInstance().psychicDash = psychicDash;
            // The Rainboom is fired but not kept, so nothing in this class ends it.
            BulletManager.ShootBullet(BulletManager.BType.Rainboom, PlayerShip.GetInstance().position, 0);
            base.Activate();
        }
        public override void Deactivate()
        {
            // Visibility is restored whether or not the dash is still alive.
            PlayerShip.GetInstance().invisible = false;
            // Only a live dash moves the ship; once a dash has died, its last position is ignored.
            if (psychicDash != null && psychicDash.alive == true)
            {
                PlayerShip.GetInstance().position = psychicDash.position;
                // Clearing alive and setting the hitbox to 0 retire the dash right after the ship
                // takes its place.
                psychicDash.alive = false;
                psychicDash.hitbox = 0;
            }

            // The base deactivation runs last, after the ship has been moved.
            base.Deactivate();
        }
    }
}
