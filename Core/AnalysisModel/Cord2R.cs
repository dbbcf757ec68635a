using System;
using CI.Geometry3D;

namespace AnalysisModel
{
  /// <summary>
  /// A rectangular coordinate system (CORD2R) by its origin, a point on its z axis and a point in its xz plane.
  /// </summary>
  [Serializable]
  public class Cord2R : AnalysisElemBase, ICord2R
  {
    public int ID { get; set; }

    public IPoint3D PointOrigin { get; set; }

    public IPoint3D PointZ { get; set; }

    public IPoint3D PointZX { get; set; }
  }
}
