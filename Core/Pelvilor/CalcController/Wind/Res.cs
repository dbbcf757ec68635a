// Stands in for the program's layout texts of the wind drawings, which no file here holds: each
// text is empty. It decodes nothing.
namespace Pelvilor.CalcController.Wind
{
    internal static class Res
    {
        internal static string Layouts_Resource_Wind_CurveWide => string.Empty;
        internal static string Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall => string.Empty;
        internal static string Layouts_Resource_Wind_TextOrientation_EastWest => string.Empty;
        internal static string Layouts_Resource_Wind_TextOrientation_NorthSouth => string.Empty;
    }
}
