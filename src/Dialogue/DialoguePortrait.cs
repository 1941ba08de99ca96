/*
 * Dialogue portrait that slides between a talking spot and a listening spot. Animate swaps in the
 * speaker's texture and sets the target. Each Update then eases the portrait toward that target
 * until it is within 2 pixels of it, where it stops.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Element.Bullets;

namespace Element.Dialogue
{
    class DialoguePortrait : Collidable
    {
        private Vector2 TalkPosition;
        private Vector2 ListenPosition;

        private Vector2 Destination;

        private bool Moving;

        public DialoguePortrait(Vector2 tp, Vector2 lp, ContentManager theContent)
            : base(theContent)
        {
            TalkPosition = tp;
            ListenPosition = lp;

            // Starts parked at the listening spot and not moving.
            Destination = ListenPosition;
            position = Destination;

            Moving = false;

            texture = Content.Load<Texture2D>("Misc\\Blank");
        }

        public void SetTexture(Texture2D portrait)
        {
            texture = portrait;
        }

        public void Animate(bool talk, Texture2D portrait)
        {
            SetTexture(portrait);
            if (talk)
            {
                Destination = TalkPosition;
            }
            else
            {
                Destination = ListenPosition;
            }
            Moving = true;
        }

        public void Update(GameTime gameTime)
        {
            if (Moving)
            {
                // Velocity is a tenth of the remaining gap, so motion slows on approach: a
                // 100-pixel gap gives a velocity of 10, and it shrinks as the gap does.
                velocity = (Destination - position) * 0.1f;
                base.Update(gameTime);
                // The eased approach keeps shrinking and never lands exactly, so this threshold is
                // what ends the move.
                if (Vector2.Distance(position, Destination) < 2f)
                {
                    Moving = false;
                    velocity = Vector2.Zero;
                }
            }
        }
    }
}
