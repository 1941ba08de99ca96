/*
 * Scripted carrier death drawn with the carrier sprite. Every 10 updates it spawns a small
 * explosion at a random point inside the sprite and plays a sound, for 20 rounds, about 200
 * updates. When the count runs out, it dies and fires a big explosion, a screen shake, 24 energy
 * orbs, a second sound, a song change and a Victory particle at the screen centre. Shoot resets
 * the cooldown and the count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.EnemyBullets;

namespace Element.Particles
{
    class CarrierDeath : Bullet
    {
        int cooldownMax = 10;
        int cooldown;
        int explosionCount = 20;

        public CarrierDeath(ContentManager theContent)
            : base(theContent)
        {
            texture = Content.Load<Texture2D>("Enemies\\PCarrier");
        }

        public override void Shoot(Vector2 origin)
        {
            cooldown = cooldownMax;
            explosionCount = 20;
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new CarrierDeath(Content);
        }

        public override void Update(GameTime gameTime)
        {
            cooldown--;
            if (cooldown <= 0)
            {
                // Random.Next excludes its upper bound, so offsets stay within half the sprite's
                // width and height of the centre.
                Vector2 randpos = new Vector2(TheGame.random.Next(-texture.Width / 2, texture.Width / 2), TheGame.random.Next(-texture.Height / 2, texture.Height / 2));
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePDeath, position + randpos, 0, 1);
                cooldown = cooldownMax;
                explosionCount--;
                PlaySound(6);
            }

            // Reached in the same update as the 20th small explosion.
            if (explosionCount <= 0)
            {
                alive = false;
                ParticleManager.SpawnParticle(ParticleManager.BType.ParticlePDeathBig, position, 0, 1);
                TheGame.ShakeItUp(30, 60);
               
                for (int i = 0; i < 24; i++)
                    EBulletManager.ShootBullet(EBulletManager.BType.CapsuleEnergyOrb, position, 0, 1);
                PlaySound(7);

                MediaPlayer.Play(TheGame.songs[5]);
                ParticleManager.SpawnParticle(ParticleManager.BType.Victory, new Vector2(TheGame.screenWidth / 2, TheGame.screenHeight / 2), 0, 1);
            }
            base.Update(gameTime);
        }

    }
}
