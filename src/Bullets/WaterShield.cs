/*
 * A shield that spins, follows the player ship's position and grows from zero size each time it is
 * shot. It deals no damage and its Hit is empty, so collisions do nothing here. ParticleManager
 * keeps two of these in a pool; Shoot resets the growth and Update advances it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Element.Bullets
{
    class WaterShield : Bullet
    {
        public WaterShield(ContentManager theContent)
            : base(theContent)
        {
            // Next(0,2) returns 0 or 1, so the cooldown is 5 or 6.
            particleMaxCooldown = TheGame.random.Next(0,2) + 5;
            this.texture = Content.Load<Texture2D>("Bullets\\WaterShield");
            this.hitbox = (float)(texture.Height + texture.Width) / 4 * sizeCounter;
            this.damage = 0;
            currentHealth = 9999999;
        }
        public override void Shoot(Vector2 origin)
        {
            // Starting at size zero gives a zero hitbox, so the shield begins with no reach at
            // all.
            sizeCounter = 0f;
            this.hitbox = (float)(texture.Height + texture.Width) / 4 * sizeCounter;
            currentHealth = 9999999;            
            
            base.Shoot(origin);
        }

        public override void Hit(Collidable that)
        {
        }
        public override Bullet Clone()
        {
            return new WaterShield(Content);
        }
        public override void Update(GameTime gameTime)
        {
            drawRotation += 0.03f;

            if (drawRotation > Tau)
                drawRotation -= Tau;
            // At 0.05 per update, the size takes about 25 updates to reach 1.25, where the radius
            // becomes (height + width) / 4 * 1.25.
            if (sizeCounter < 1.25)
                sizeCounter += 0.05f;
            // The position is taken from the ship before base.Update, so the shield stays centred
            // on the ship.
            this.position = Player.PlayerShip.GetInstance().position;
            this.hitbox = (float)(texture.Height + texture.Width) / 4 * sizeCounter;
            base.Update(gameTime);
        }
    }
}
