/*
 * Runs an enemy that walks for a fixed number of frames while cycling walk textures, then stands
 * still. Its separately drawn turret tracks the player every frame. Each Shoot fires two cannon
 * bullets from points on either side of the barrel, both aimed along the turret's reversed angle.
 * Body and turret textures are static and loaded once by the first instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Element.Bullets;
using Element.Particles;
using Element.Player;
using Element.EnemyBullets;
using Element.Enemies;

namespace Element.Enemies
{
    class PnemyCannon : Pnemy
    {
        /// <summary>
        /// Loaded inside the same null check as textures, so it shares their one-time load.
        /// </summary>
        static Texture2D turretTexture;
        const int texturesLength = 4;
        private static Texture2D[] textures = null;
        float shot = 30f;
        float cannonRotation;
        /// <summary>
        /// stopWalking counts the remaining frames of walking. textureIndex selects the current
        /// walk frame.
        /// </summary>
        int stopWalking, textureIndex;
        private static int textureCooldownMax= 12;
        int textureCooldown;

        public PnemyCannon(ContentManager theContent)
            : base(theContent)
        {
            if (textures == null)
            {
                turretTexture = Content.Load<Texture2D>("Enemies\\PCannonTurret");
                textures = new Texture2D[texturesLength];
                for (int i = 1; i <= texturesLength; i++)
                {
                    textures[i - 1] = Content.Load<Texture2D>("Enemies\\PCannon" + i);
                }
            }
            texture = textures[0];
            shootingCooldownMax = 120;
            moveSpeed = 2;
            velocity = new Vector2(0, moveSpeed);
            hitbox = (texture.Width + texture.Height) / 6f;
            currentHealth = 10;
            forcedVelocity = new Vector2(0, 1);
        }

        public override void Spawn(Vector2 origin, DIRECTION dir)
        {
            // Walks for 180 updates after each spawn before halting.
            stopWalking = 180;
            textureIndex = 0;
            currentHealth = 10;
            velocity = new Vector2(0, moveSpeed);
            shootingCooldown = shootingCooldownMax;
            base.Spawn(origin, dir);
            // Branches on velocity as it stands after base.Spawn. Up gives π, right 3π/2, left
            // π/2, and down or zero gives 0. Y < 0 is tested first, so up wins over sideways
            // movement.
            if (velocity.Y < 0)
            {
                drawRotation = (float)Math.PI;
            }
            else if (velocity.X > 0)
            {
                drawRotation = (float)Math.PI * 3f / 2;
            }
            else if (velocity.X < 0)
            {
                drawRotation = (float)Math.PI / 2;
            }
            else if (velocity.Y > 0)
            {
                drawRotation = 0;
            }
            else
            {
                drawRotation = 0;
            }
        }

        public override void Shoot()
        {
            Vector2 positionOne = new Vector2(), positionTwo = new Vector2();
            // For a Z rotation, M12 is sin and M11 is cos, so each offset is (-sin θ, cos θ) * 30
            // with θ 24° either side of the turret. For cannonRotation 0, that gives roughly
            // (-12.2, 27.4) and (12.2, 27.4).
            Matrix rotationmatrix = Matrix.CreateRotationZ(cannonRotation + (2f / 15) * (float)Math.PI);
            positionOne.X = rotationmatrix.M12 * -shot;
            positionOne.Y = rotationmatrix.M11 * shot;

            rotationmatrix = Matrix.CreateRotationZ(cannonRotation - (2f / 15) * (float)Math.PI);
            positionTwo.X = rotationmatrix.M12 * -shot;
            positionTwo.Y = rotationmatrix.M11 * shot;

            // Both bullets use the turret angle plus π, so they fly parallel from the two muzzle
            // points.
            EBulletManager.ShootBullet(EBulletManager.BType.PBulletCannon,
                position + positionOne, cannonRotation + (float)Math.PI, 1f);
            EBulletManager.ShootBullet(EBulletManager.BType.PBulletCannon,
                position + positionTwo, cannonRotation + (float)Math.PI, 1f);
            PlaySound(28);
        }

        public override Enemy Clone()
        {
            return new PnemyCannon(Content);
        }

        public override void Update(GameTime gameTime)
        {
            if (stopWalking > 0)
            {
                stopWalking--;
                // textureCooldown starts at 0 and is not reset by Spawn, so a new cannon changes
                // frame on its first walking update.
                textureCooldown--;
                if (textureCooldown <= 0)
                {
                    textureCooldown = textureCooldownMax;
                    // The modulo wraps the walk cycle through indices 0 to 3.
                    textureIndex = (textureIndex + 1) % texturesLength;
                    texture = textures[textureIndex];
                }
            }
            else
            {
                // Velocity is zeroed on every frame once walking ends, overriding whatever the
                // base update applies.
                velocity = Vector2.Zero;
            }
            Vector2 targetVector = PlayerShip.GetInstance().position - position;
            // Atan2(x, -y) + π gives 2π (the same as 0) with the player directly below, and π with
            // the player directly above. This matches the body's rotation convention for facing
            // down and up.
            cannonRotation = (float)(Math.Atan2(targetVector.X, -targetVector.Y) + Math.PI);
            base.Update(gameTime);
        }

        public override bool OutOfBounds(int width, int height)
        {
            bool returnValue = false;

            // The cannon counts as outside once its centre is more than 10 px past any edge.
            if (position.X - 10 > width || position.X + 10 < 0
            || position.Y - 10 > height || position.Y + 10 < 0)
            {
                returnValue = true;
            }
            else if (!entered)
            {
                // entered latches the first frame it is fully inside. Until then it is never
                // reported out of bounds, so it can spawn off-screen and walk in.
                entered = true;
            }
            return returnValue && entered;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // The turret is drawn after the body, centred on the same position with the same
            // colour, scale and shake offset, and turned by cannonRotation.
            spriteBatch.Draw(turretTexture, position + TheGame.shakeVector, null,
                color, cannonRotation, new Vector2(turretTexture.Width / 2, turretTexture.Height / 2), sizeCounter, SpriteEffects.None, 0);
        }
    }
}
