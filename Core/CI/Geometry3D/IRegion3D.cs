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

    /// <summary>Moves the region from the system into the global one and gives it back.</summary>
    IRegion3D Transform(IMatrix44 lcs);

    /// <summary>True when the system's origin lies in the region.</summary>
    bool IsPointInside(IMatrix44 coordSystem);

    bool IsSolid();

    bool IsEmpty();

    BoundingBox3D GetExtremes(int decimals);

    bool IntersectsWithPlane(IMatrix44 plane);
  }
}
