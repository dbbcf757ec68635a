using CI.Geometry3D;

namespace AnalysisModel
{
  /// <summary>
  /// A node of the analysis model: a point that elements join at.
  /// </summary>
  public class Node : Point3D
  {
    public Node(Point3D point)
      : base(point.X, point.Y, point.Z)
    {
    }
  }
}
