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
  /// first, then the openings), numbers in the invariant culture.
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
  }
}
