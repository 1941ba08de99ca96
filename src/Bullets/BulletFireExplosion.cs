/*
 * Plays a stationary fire explosion from a nine-frame texture set shared by all instances. It
 * shows a new frame every second Update and clears alive after the last frame. It passes hits on
 * to the base class only during its first two updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Element.Bullets
{
    class BulletFireExplosion : Bullet
    {
        static float speed = 0;
        static int TexturesLength = 9;

        // graphic variables
        static Texture2D[] Textures = null;
        private bool animate;
        int TextureIndex;
        int doingDamage;

        public BulletFireExplosion(ContentManager theContent) : base(theContent)
        {
            if (Textures == null)
            {
                Textures = new Texture2D[TexturesLength];
                for (int i = 1; i <= TexturesLength; i++)
                {
                    Textures[i - 1] = Content.Load<Texture2D>("Bullets\\FireExplosion" + i);
                }
            }

            velocity = Vector2.Zero; // explosion doesn't move
            texture = Textures[0];
            hitbox = (texture.Height + texture.Width) / 4f;
            damage = 1;
        }
        
        public override void Shoot(Vector2 origin)
        {
            currentHealth = 99;
            // Random rotation in [0, 6) radians per explosion.
            drawRotation = (float)TheGame.random.NextDouble() * 6;
            TextureIndex = 0;
            // Hit forwards to base only while this is positive. It starts at 2 and drops by one
            // after each Update.
            doingDamage = 2;
            texture = Textures[TextureIndex];
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
            if (doingDamage > 0)
            {
                base.Hit(that);
            }
        }

        public override Bullet Clone()
        {
            return new BulletFireExplosion(Content);
        }

        public override void Update(GameTime gameTime)
        {
            //Animating
            animate = !animate;
            // Frame n is shown from update 2n + 1. Frame 8 is set on update 17 and drawn; on
            // update 19 the index is past the last frame and alive is cleared.
            if(animate)
            {
                if (TextureIndex >= TexturesLength)
                {
                    alive = false;
                }
                else
                {
                    texture = Textures[TextureIndex];
                    TextureIndex++;
                }
            }
            base.Update(gameTime);
            doingDamage--;
        }
    }
}
