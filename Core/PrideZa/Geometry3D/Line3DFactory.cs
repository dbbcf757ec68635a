using CI.Geometry3D;

namespace PrideZa.Geometry3D
{
  /// <summary>
  /// Makes straight segments.
  /// </summary>
  public static class Line3DFactory
  {
    public static LineSegment3D Create(IPoint3D start, IPoint3D end) => new LineSegment3D(start, end);
  }
}
