/*
 * Nine text anchor positions, combining top, middle or bottom with left, center or right.
 */
namespace Element.Dialogue
{
    enum TextAlignment
    {
        TopLeft,
        MiddleLeft,
        BottomLeft,
        TopCenter,
        MiddleCenter,
        BottomCenter,
        TopRight,
        MiddleRight,
        BottomRight
    }
}
