using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.BasicTypes
{
  /// <summary>
  /// A cross-section's extent in its plane.
  /// </summary>
  public static class CrossSectionHelper
  {
    /// <summary>The rectangle holding all the section's components (x the section's y, y its z); empty for a section with none.</summary>
    public static Rect ComputeAbsoluteRectangle(ICrossSection crossSection)
    {
      var rect = Rect.Empty;
      if (crossSection?.Components?.Items == null)
      {
        return rect;
      }
      foreach (var component in crossSection.Components.Items)
      {
        switch (component.Geometry)
        {
          case ParametricRegion2D region:
            foreach (var contour in region.Contours)
            {
              foreach (var p in contour.Points)
              {
                rect.Union(new Point(p.Y, p.Z));
              }
            }
            break;
          case IPolygon2D polygon:
            foreach (var p in polygon)
            {
              rect.Union(p);
            }
            break;
        }
      }
      return rect;
    }
  }
}
