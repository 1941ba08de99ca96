/*
 * Lays a text out once around an anchor point and draws it. The alignment names which point of
 * the text's bounds sits on the anchor. A text with line breaks is drawn line by line,
 * font.LineSpacing apart, and each line is aligned on its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Element.Dialogue
{
    class TextHelper
    {
        private SpriteFont font;
        private string[] lines;
        private Vector2[] positions;
        private float scale;
        private Color color;

        public TextHelper(SpriteFont font, string text, Vector2 anchor, TextAlignment alignment, float scale, Color color)
        {
            this.font = font;
            this.scale = scale;
            this.color = color;
            lines = text.Split('\n');
            positions = new Vector2[lines.Length];
            // TextAlignment lists Top, Middle and Bottom for Left, then for Center, then for Right.
            float across = (int)alignment / 3 * 0.5f;
            float down = (int)alignment % 3 * 0.5f;
            float lineHeight = font.LineSpacing * scale;
            float top = anchor.Y - lines.Length * lineHeight * down;
            for (int i = 0; i < lines.Length; i++)
            {
                float width = font.MeasureString(lines[i]).X * scale;
                positions[i] = new Vector2(anchor.X - width * across, top + i * lineHeight);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < lines.Length; i++)
                spriteBatch.DrawString(font, lines[i], positions[i], color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }
    }
}
