/*
 * Pairs the text of one dialogue line with the portrait texture shown beside it.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Dialogue
{
    class DialogueEntity
    {
        public Texture2D portrait;
        public String text;
        public DialogueEntity(Texture2D p, String t)
        {
            portrait = p;
            text = t;
        }
    }
}
