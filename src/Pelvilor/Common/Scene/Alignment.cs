/*
 * Nine anchor positions, row by row from top-left to bottom-right.
 */
namespace Pelvilor.Common.Scene
{
    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }
}
