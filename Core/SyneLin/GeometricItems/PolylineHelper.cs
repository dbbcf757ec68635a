using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SyneLin.GeometricItems
{
  /// <summary>
  /// A region written as a path, the form a library item's polygon property keeps: each polyline as
  /// "M y z", then "L y z" for a line and "A r r 0 large sweep y z" for an arc, closed by "Z" (the outline
  /// first, then the openings), numbers in the invariant culture; and the program's polylines and regions as
  /// the open model's (a connection's export): a 2D polyline as it is, a 3D region (already in its own plane)
  /// by the X and Y of its points.
  /// </summary>
  public static class PolylineHelper
  {
    public static string RegionToString(Region region)
    {
      var text = new StringBuilder();
      foreach (Polyline polyline in new[] { region.Outline }.Concat(region.Openings))
      {
        foreach (Segment segment in polyline.Segments)
        {
          string[] p = segment.Parameters.Select(v => v.ToString(CultureInfo.InvariantCulture)).ToArray();
          text.Append(segment.Type == SegmentType.Start2 || segment.Type == SegmentType.CenterStart2 ? $"M {p[0]} {p[1]} "
            : segment.Type == SegmentType.Line2 || segment.Type == SegmentType.GeneralLine2 ? $"L {p[0]} {p[1]} "
            : $"A {p[0]} {p[0]} 0 {p[1]} {p[2]} {p[3]} {p[4]} ");
        }

        text.Append("Z ");
      }

      return text.ToString().TrimEnd();
    }

    /// <summary>Reads a region written by RegionToString; a path of another form throws FormatException.</summary>
    public static Region RegionFromString(string path)
    {
      string[] tokens = path.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
      var polylines = new List<Polyline>();
      Polyline current = null;
      int i = 0;
      double Next() => double.Parse(tokens[i++], CultureInfo.InvariantCulture);
      while (i < tokens.Length)
      {
        switch (tokens[i++])
        {
          case "M":
            current = new Polyline();
            polylines.Add(current);
            current.Segments.Add(Segment.StartPoint(Next(), Next()));
            break;
          case "L":
            current.Segments.Add(Segment.LineSegment(Next(), Next()));
            break;
          case "A":
            double radius = Next();
            i += 2;
            current.Segments.Add(Segment.ArcSegment(radius, Next(), Next(), Next(), Next()));
            break;
          case "Z":
            current = null;
            break;
          default:
            throw new FormatException(path);
        }
      }

      if (polylines.Count == 0)
      {
        throw new FormatException(path);
      }

      return new Region { Outline = polylines[0], Openings = polylines.Skip(1).ToList() };
    }

    public static OpenModel.Geometry2D.PolyLine2D GetPolyline2D(CI.Geometry2D.IPolyLine2D polyline)
    {
      var result = new OpenModel.Geometry2D.PolyLine2D { StartPoint = new OpenModel.Geometry2D.Point2D { X = polyline.StartPoint.X, Y = polyline.StartPoint.Y } };
      foreach (CI.Geometry2D.ISegment2D segment in polyline.Segments)
      {
        var end = new OpenModel.Geometry2D.Point2D { X = segment.EndPoint.X, Y = segment.EndPoint.Y };
        result.Segments.Add(segment is CI.Geometry2D.CircularArcSegment2D arc
          ? new OpenModel.Geometry2D.ArcSegment2D { EndPoint = end, Point = new OpenModel.Geometry2D.Point2D { X = arc.Point.X, Y = arc.Point.Y } }
          : new OpenModel.Geometry2D.LineSegment2D { EndPoint = end });
      }

      return result;
    }

    public static OpenModel.Geometry2D.Region2D RegionToRegion2DIOM(CI.Geometry2D.Region2D region)
    {
      var result = new OpenModel.Geometry2D.Region2D { Outline = GetPolyline2D(region.Outline) };
      foreach (CI.Geometry2D.IPolyLine2D opening in region.Openings)
      {
        result.Openings.Add(GetPolyline2D(opening));
      }

      return result;
    }

    public static OpenModel.Geometry2D.Region2D RegionToRegion2DIOM(CI.Geometry3D.IRegion3D region)
    {
      var result = new OpenModel.Geometry2D.Region2D { Outline = GetPolyline2D(region.Outline) };
      foreach (CI.Geometry3D.IPolyLine3D opening in region.Openings)
      {
        result.Openings.Add(GetPolyline2D(opening));
      }

      return result;
    }

    private static OpenModel.Geometry2D.PolyLine2D GetPolyline2D(CI.Geometry3D.IPolyLine3D polyline)
    {
      CI.Geometry3D.IPoint3D start = polyline.Segments[0].StartPoint;
      var result = new OpenModel.Geometry2D.PolyLine2D { StartPoint = new OpenModel.Geometry2D.Point2D { X = start.X, Y = start.Y } };
      foreach (CI.Geometry3D.ISegment3D segment in polyline.Segments)
      {
        var end = new OpenModel.Geometry2D.Point2D { X = segment.EndPoint.X, Y = segment.EndPoint.Y };
        result.Segments.Add(segment is CI.Geometry3D.IArcSegment3D arc
          ? new OpenModel.Geometry2D.ArcSegment2D { EndPoint = end, Point = new OpenModel.Geometry2D.Point2D { X = arc.Point.X, Y = arc.Point.Y } }
          : new OpenModel.Geometry2D.LineSegment2D { EndPoint = end });
      }

      return result;
    }
  }
}
