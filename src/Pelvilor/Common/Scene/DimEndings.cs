/*
 * End styles for a dimension line; IScene2D.AddDimension defaults to BothClosed.
 */
namespace Pelvilor.Common.Scene
{
    public enum DimEndings
    {
        LeftOpen,
        RightOpen,
        BothClosed,
        StartTickEndArrow,
        External,
        Start,
        End,
        Point,
        Triangle,
    }
}
