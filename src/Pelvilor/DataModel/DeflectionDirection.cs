/*
 * Names deflection directions; y and z are aliases for Horizontal and Vertical, and the rest count
 * up from Max = 2.
 */
namespace Pelvilor.DataModel
{
    public enum DeflectionDirection
    {
        Horizontal = 0,
        Vertical = 1,
        y = Horizontal,
        z = Vertical,
        Max = 2,
        Min,
        Cas1,
        Cas2,
        Upwards,
        Downwards,
        Positive,
        LoadInDirectionsOfAxes,
        Perpendicular
    }
}
