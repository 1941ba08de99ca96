using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Element.Bullets
{
    class ParticleBurrow : Bullet
    {
        private static int TexturesLength = 10;
        private static Texture2D[] Textures = null;
        private int TextureIndex;
        private static int textureCooldownMax = 5;
        private int textureCooldown;

        public ParticleBurrow(ContentManager theContent)
            : base(theContent)
        {
            // Sets a constant forced drift of one unit per update in +Y, and no velocity of its
            // own.
            forcedVelocity = new Vector2(0, 1);

            // Only the first constructed instance loads the textures. Later clones reuse the same
            // array.
            if (Textures == null)
            {
                Textures = new Texture2D[TexturesLength];
                for (int i = 1; i <= TexturesLength; i++)
                {
                    Textures[i - 1] = Content.Load<Texture2D>("Particles\\Burrows" + i);
                }
            }

            velocity = Vector2.Zero;
            texture = Textures[0];
        }

        public override void Shoot(Vector2 origin)
        {
            sizeCounter = 0.5f;
            textureCooldown = textureCooldownMax;
            // Random orientation between 0 and 6 radians, which is just under a full turn.
            drawRotation = (float)TheGame.random.NextDouble() * 6;
            TextureIndex = 0;
            this.texture = Textures[TextureIndex];
            base.Shoot(origin);
        }

        public override Bullet Clone()
        {
            return new ParticleBurrow(Content);
        }

        public override void Update(GameTime gameTime)
        {
            sizeCounter += 0.01f;
            textureCooldown--;
            // The texture changes at updates 5, 10, …, 50 after Shoot. The tenth change pushes
            // TextureIndex to 10 and kills the particle. Over those 50 updates sizeCounter grows
            // from 0.5 to about 1.0.
            if (textureCooldown <= 0)
            {
                textureCooldown = textureCooldownMax;
                texture = Textures[TextureIndex];
                TextureIndex++;
                if (TextureIndex >= TexturesLength)
                {
                    alive = false;
                }

            }
            base.Update(gameTime);
        }
    }
}
