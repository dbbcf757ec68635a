using CI.Geometry3D;

namespace AnalysisModel
{
  /// <summary>
  /// A node of the analysis model: a point that elements join at, with the id of the coordinate system its
  /// displacements are given in (0: global).
  /// </summary>
  public class Node : Point3D
  {
    public Node()
    {
    }

    public Node(Point3D point)
      : base(point.X, point.Y, point.Z)
    {
    }

    public int McID { get; set; }
  }
}
