using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace CI.StructModel.Libraries.CrossSection
{
  public static class CrossSectionBounds
  {
    /// <summary>
    /// The rectangle the section's components span: X along its y axis, Y along its z axis
    /// (Top the lowest z); empty for a section with no shaped component.
    /// </summary>
    public static Rect GetBoundingRect(this ICrossSection crossSection)
    {
      var points = crossSection.Components.Items.Select(c => c.Geometry).OfType<ParametricRegion2D>()
        .SelectMany(r => r.Contours).Where(c => !c.Hole).SelectMany(c => c.Points).ToList();
      if (points.Count == 0)
      {
        return Rect.Empty;
      }

      double minY = points.Min(p => p.Y), minZ = points.Min(p => p.Z);
      return new Rect(minY, minZ, points.Max(p => p.Y) - minY, points.Max(p => p.Z) - minZ);
    }
  }
}
