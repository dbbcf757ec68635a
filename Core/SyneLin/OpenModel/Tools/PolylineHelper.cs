using CI.Geometry3D;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.Tools
{
  /// <summary>
  /// The program's polylines and regions as the open model's: a 2D polyline as it is, a 3D region (already
  /// in its own plane) by the X and Y of its points.
  /// </summary>
  public static class PolylineHelper
  {
    public static PolyLine2D GetPolyline2D(CI.Geometry2D.IPolyLine2D polyline)
    {
      var result = new PolyLine2D { StartPoint = new Point2D { X = polyline.StartPoint.X, Y = polyline.StartPoint.Y } };
      foreach (CI.Geometry2D.ISegment2D segment in polyline.Segments)
      {
        var end = new Point2D { X = segment.EndPoint.X, Y = segment.EndPoint.Y };
        result.Segments.Add(segment is CI.Geometry2D.CircularArcSegment2D arc
          ? new ArcSegment2D { EndPoint = end, Point = new Point2D { X = arc.Point.X, Y = arc.Point.Y } }
          : new LineSegment2D { EndPoint = end });
      }

      return result;
    }

    public static Geometry2D.Region2D RegionToRegion2DIOM(CI.Geometry2D.Region2D region)
    {
      var result = new Geometry2D.Region2D { Outline = GetPolyline2D(region.Outline) };
      foreach (CI.Geometry2D.IPolyLine2D opening in region.Openings)
      {
        result.Openings.Add(GetPolyline2D(opening));
      }

      return result;
    }

    public static Geometry2D.Region2D RegionToRegion2DIOM(IRegion3D region)
    {
      var result = new Geometry2D.Region2D { Outline = GetPolyline2D(region.Outline) };
      foreach (IPolyLine3D opening in region.Openings)
      {
        result.Openings.Add(GetPolyline2D(opening));
      }

      return result;
    }

    private static PolyLine2D GetPolyline2D(IPolyLine3D polyline)
    {
      IPoint3D start = polyline.Segments[0].StartPoint;
      var result = new PolyLine2D { StartPoint = new Point2D { X = start.X, Y = start.Y } };
      foreach (ISegment3D segment in polyline.Segments)
      {
        var end = new Point2D { X = segment.EndPoint.X, Y = segment.EndPoint.Y };
        result.Segments.Add(segment is IArcSegment3D arc
          ? new ArcSegment2D { EndPoint = end, Point = new Point2D { X = arc.Point.X, Y = arc.Point.Y } }
          : new LineSegment2D { EndPoint = end });
      }

      return result;
    }
  }
}
