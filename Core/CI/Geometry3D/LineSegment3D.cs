using CI.DataModel;

namespace CI.Geometry3D
{
  public class LineSegment3D : ModelItem, ILineSegment3D
  {
    public LineSegment3D()
    {
    }

    public LineSegment3D(IPoint3D startPoint, IPoint3D endPoint)
    {
      StartPoint = startPoint;
      EndPoint = endPoint;
    }

    public static LineSegment3D New(IPoint3D startPoint, IPoint3D endPoint) => new LineSegment3D(startPoint, endPoint);

    public SegmentType SegmentType => SegmentType.Line;

    public IPoint3D StartPoint { get; set; }

    public IPoint3D EndPoint { get; set; }
  }
}
