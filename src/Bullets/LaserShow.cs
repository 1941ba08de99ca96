/*
 * A zero-damage ring bullet that stays centered on the player's ship, spinning and growing from
 * nothing each time it is fired. Its near-unlimited health and empty Hit keep collisions from
 * ending it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Bullets
{
    class LaserShow : Bullet
    {

        public LaserShow(ContentManager theContent) : base(theContent) 
        {
            // Next(0, 2) returns 0 or 1, so the particle cooldown is 5 or 6.
            particleMaxCooldown = TheGame.random.Next(0, 2) + 5;
            texture = Content.Load<Texture2D>("Particles\\LaserShow");
            hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            damage = 0;
            currentHealth = 9999999;
        }

        public override void Shoot(Vector2 origin)
        {
            // Restarting the size at zero makes a reused instance grow again from an empty hitbox.
            sizeCounter = 0;
            hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            currentHealth = 9999999;
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {

        }

        public override Bullet Clone()
        {
            return new LaserShow(this.Content);
        }

        public override void Update(GameTime gameTime)
        {
            drawRotation -= 0.03f;
            if (drawRotation < -Tau)
            {
                drawRotation += Tau;
            }
            // Grows by 0.07 per update until the counter passes 1.3; from zero that takes 19
            // updates and stops at about 1.33.
            if (sizeCounter < 1.3){
                sizeCounter += 0.07f;
            }
            position = Player.PlayerShip.GetInstance().position;
            // Recomputed each update so the hitbox, half the average of width and height times the
            // size counter, matches the current size.
            hitbox = (texture.Height + texture.Width) / 4f * sizeCounter;
            base.Update(gameTime);
        }
    }//end class
}//end namespace
