using System.Linq;
using CI.Geometry2D;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// What the connection library reads of a cross-section: its kind, rotation, symmetry, outline and characteristics.
  /// </summary>
  public static class CrossSectionExtensions
  {
    /// <summary>
    /// The section's kind as the connection commands take it: the kind it was given, else by how
    /// it is made (a welded I symmetric, a welded box a rectangle, a circular hollow section a tube).
    /// </summary>
    public static CrossSectionType GetCSType(this ICrossSection crossSection)
    {
      if (crossSection.CrossSectionType >= CrossSectionType.Rect && crossSection.CrossSectionType <= CrossSectionType.PI_AsymetricVariable_TopFlanges)
      {
        return crossSection.CrossSectionType;
      }
      switch (crossSection)
      {
        case CrossSectionWeldedI _:
          return CrossSectionType.I_Symmetric;
        case CrossSectionWeldedIAsym _:
          return CrossSectionType.I;
        case CrossSectionBoxWeb _:
        case CrossSectionBoxFl _:
          return CrossSectionType.Rect;
      }
      if (crossSection.CrossSectionType == CrossSectionType.eCHS || crossSection.Components.Items.Any(c => c.Geometry is CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow))
      {
        return CrossSectionType.Tube;
      }
      if (crossSection.CrossSectionType == CrossSectionType.eRHS)
      {
        return CrossSectionType.Rect;
      }
      if (crossSection.CrossSectionType == CrossSectionType.eIarc)
      {
        return CrossSectionType.I_Symmetric;
      }
      return crossSection.CrossSectionType;
    }

    /// <summary>The angle the section is turned by in its plane (rad): its components' rotation.</summary>
    public static double GetRotationAngle(this ICrossSection crossSection) => crossSection.Components.Items.Select(c => c.Geometry).OfType<ParametricRegion2D>().Select(r => System.Math.Abs(r.Rotation)).DefaultIfEmpty(0).Max();

    /// <summary>True when the section's outline is symmetric about its horizontal centre line (its flanges alike).</summary>
    public static bool IsBothFlangeSymetry(this ICrossSection crossSection)
    {
      var rect = CI.StructModel.BasicTypes.CrossSectionHelper.ComputeAbsoluteRectangle(crossSection);
      if (rect.IsEmpty)
      {
        return true;
      }
      double mid = rect.Y + rect.Height / 2.0;
      var points = crossSection.Components.Items.Select(c => c.Geometry).OfType<ParametricRegion2D>().SelectMany(r => r.Contours).SelectMany(c => c.Points).ToList();
      return points.All(p => points.Any(q => System.Math.Abs(q.Y - p.Y) < 1e-9 && System.Math.Abs(q.Z - (2 * mid - p.Z)) < 1e-9));
    }

    public static ICssCharacteristics GetCharacteristics(this ICrossSection crossSection) => crossSection.CssCharact;

    /// <summary>The outline of the component's region (its first contour).</summary>
    public static IPolyLine2D GetPolyLine(this IRegion2D region)
    {
      if (region is IPolygon2D polygon)
      {
        return polygon.ToPolyLine();
      }
      if (region is ParametricRegion2D parametric)
      {
        var contour = parametric.Contours.FirstOrDefault();
        if (contour != null)
        {
          return new Polygon2D(contour.Points.Select(p => new System.Windows.Point(p.Y, p.Z))).ToPolyLine();
        }
      }
      return region?.Outline ?? new PolyLine2D();
    }
  }
}
