using CI.Geometry2D;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A straight piece of a thin-walled section's centre line: its line in the section plane and
  /// the wall thickness along it.
  /// </summary>
  public interface ICssCenterLineSegment
  {
    IPolyLine2D Memberline { get; }

    double Thickness { get; }
  }
}
