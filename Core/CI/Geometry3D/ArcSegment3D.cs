using CI.DataModel;

namespace CI.Geometry3D
{
  /// <summary>
  /// A circular arc through three points.
  /// </summary>
  public class ArcSegment3D : ModelItem, IArcSegment3D
  {
    public ArcSegment3D()
    {
    }

    public ArcSegment3D(IPoint3D startPoint, IPoint3D point, IPoint3D endPoint)
    {
      StartPoint = startPoint;
      Point = point;
      EndPoint = endPoint;
    }

    public static ArcSegment3D New(IPoint3D startPoint, IPoint3D point, IPoint3D endPoint) => new ArcSegment3D(startPoint, point, endPoint);

    public SegmentType SegmentType => SegmentType.Arc;

    public IPoint3D StartPoint { get; set; }

    public IPoint3D Point { get; set; }

    public IPoint3D EndPoint { get; set; }
  }
}
