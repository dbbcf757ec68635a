using CI.DataModel;

namespace CI.Geometry3D
{
  public class LineSegment3D : ModelItem, ILineSegment3D
  {
    public IPoint3D StartPoint { get; set; }

    public IPoint3D EndPoint { get; set; }
  }
}
