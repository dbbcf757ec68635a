using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A list of points.
  /// </summary>
  public class PointList
  {
    public IList<IPoint3D> Points { get; } = new List<IPoint3D>();
  }
}
