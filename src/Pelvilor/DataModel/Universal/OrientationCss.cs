/*
 * Cross-section orientation: Horizontal is 0 and the default, Vertical is 1.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum OrientationCss
    {
        Horizontal, Vertical
    }
}
