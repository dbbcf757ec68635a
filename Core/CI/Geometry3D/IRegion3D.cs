using System.Collections.Generic;

namespace CI.Geometry3D
{
  /// <summary>
  /// A planar region bounded by its outline, with its openings.
  /// </summary>
  public interface IRegion3D
  {
    IPolyLine3D Outline { get; set; }

    IList<IPolyLine3D> Openings { get; }

    IMatrix44 LCS { get; }

    IEnumerable<ISegment3D> Segments { get; }

    void Transform(IMatrix44 lcs);

    bool IsSolid();

    bool IsEmpty();

    BoundingBox3D GetExtremes(int decimals);

    bool IntersectsWithPlane(IMatrix44 plane);
  }
}
