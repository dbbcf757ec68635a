/*
 * Where a dimension's text sits relative to its line.
 */
namespace Pelvilor.Common.Scene
{
    public enum DimTextPosition
    {
        Above,
        Below,
        Left,
        VerticalSym,
        Outside,
        Inside,
        Middle,
    }
}
