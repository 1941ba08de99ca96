/*
 * Stationary explosion. When fired, it sends a ring of psionic bullets outward, and the ring grows
 * denser at higher difficulty. It then plays an eleven-frame explosion animation, advancing one
 * frame every five updates, and dies after the last frame. It applies hits only while doingDamage
 * is still positive, which covers its first two updates, and a hit never moves it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Element.EnemyBullets
{
    class PBulletStorm : EBullet
    {
        private static int tickerMax = 5;

        private static float speed = 0;
        private static int TexturesLength = 11;
        private static Texture2D[] Textures = null;

        int ticker;
        int TextureIndex;
        int doingDamage;
        
        public PBulletStorm(ContentManager theContent)
            : base(theContent)
        {
            if (Textures == null)
            {
                Textures = new Texture2D[TexturesLength];
                for (int i = 1; i <= TexturesLength; i++)
                {
                    Textures[i - 1] = Content.Load<Texture2D>("Particles\\EarthExplosion" + i); 
                }
            }
            // Triples the hitbox computed on the next line, so the blast covers a wide area.
            sizeCounter = 3;
            texture = Textures[0];
            hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            damage = 5;
            currentHealth = 100;
        }

        public override void Shoot(Vector2 origin)
        {
            velocity = Vector2.Zero;
            currentHealth = 100;
            ticker = tickerMax;
            // Random draw rotation between 0 and 6 radians, so repeated explosions don't look
            // identical.
            drawRotation = (float)TheGame.random.NextDouble()*6;
            TextureIndex = 0;
            doingDamage = 2;
            texture = Textures[TextureIndex];
            base.Shoot(origin);
            grazed = true;
            // Sets the angular step between ring bullets: Easy uses Tau/5, Medium Tau/10, Hard
            // Tau/15, and any other difficulty Tau/20; the initial Tau is always overwritten.
            float side = Tau;
            if (TheGame.difficulty == TheGame.Difficulty.Easy)
            {
                side = Tau / 5f;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Medium)
            {
                side = Tau / 10f;
            }
            else if (TheGame.difficulty == TheGame.Difficulty.Hard)
            {
                side = Tau / 15f;
            }
            else
            {
                side = Tau / 20f;
            }
            // Steps from 0 toward Tau in the chosen increments, giving about five bullets on Easy
            // and twenty on the highest setting, all fired from the explosion's position.
            for( float i = 0; i < Tau; i += side)
            {
                EBulletManager.ShootBullet(EBulletManager.BType.PBulletPsionic, position,i, 1);
            }

        }
        public override void Hit(Collidable that)
        {
            if (doingDamage > 0)
            {
                // Saves the position and restores it, with velocity zeroed, after base.Hit, so the
                // explosion stays in place whatever the hit does to its motion.
                Vector2 place = position;
                base.Hit(that);
                velocity = Vector2.Zero;
                position = place;
            }

        }

        public override EBullet Clone()
        {
            return new PBulletStorm(Content);
        }

        public override void Update(GameTime gameTime)
        {
            ticker--;
            if (ticker <= 0)
            {
                ticker = tickerMax;
                // The frame index is applied before it is incremented, so frame 0 shows for the
                // first ten updates; when index 11 is reached the last frame has just been set and
                // the bullet dies, after about 55 updates in all.
                texture = Textures[TextureIndex];
                TextureIndex++;
                if (TextureIndex >= TexturesLength)
                {
                    alive = false;
                }
            }
            base.Update(gameTime);
            // Decremented after base.Update, so Hit acts only during the first two updates after
            // Shoot.
            doingDamage--;
        }
    }
}
