using CI.Geometry3D;

namespace AnalysisModel
{
  /// <summary>
  /// A rectangular coordinate system (CORD2R) by its origin, a point on its z axis and a point in its xz plane.
  /// </summary>
  public interface ICord2R : IAnalysisElemBase
  {
    IPoint3D PointOrigin { get; set; }

    IPoint3D PointZ { get; set; }

    IPoint3D PointZX { get; set; }
  }
}
