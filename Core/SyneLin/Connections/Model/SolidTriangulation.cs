using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The triangulated surface of a solid: its points.
  /// </summary>
  public class SolidTriangulation
  {
    public PointList PointList { get; } = new PointList();
  }
}
