using System;
using System.Collections.Generic;
using System.Linq;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// Measures on 3D geometry.
  /// </summary>
  public static class GeomOperation
  {
    /// <summary>
    /// Distance between the two points.
    /// </summary>
    public static double GetLength(IPoint3D start, IPoint3D end)
    {
      double dx = end.X - start.X;
      double dy = end.Y - start.Y;
      double dz = end.Z - start.Z;
      return Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    /// <summary>
    /// The vector from the second point to the first.
    /// </summary>
    public static Vector3D Subtract(IPoint3D a, IPoint3D b)
    {
      return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    /// <summary>
    /// True when the two vectors are parallel (or opposite) within the tolerance on the sine of
    /// their angle.
    /// </summary>
    public static bool IsCollinear(Vector3D a, Vector3D b, double tolerance)
    {
      double ma = a.Magnitude, mb = b.Magnitude;
      if (ma == 0.0 || mb == 0.0)
      {
        return true;
      }
      return (a * b).Magnitude / (ma * mb) <= tolerance;
    }

    /// <summary>
    /// The polyline with its curved segments broken into straight pieces; the outlines here are
    /// made of straight segments, which are kept as they are.
    /// </summary>
    public static IPolyLine3D GetDiscretizedPolyline(IPolyLine3D polyline, bool closed, int segmentsPerCurve)
    {
      return new PolyLine3D(polyline.Segments);
    }

    /// <summary>
    /// Length of a straight segment.
    /// </summary>
    public static double GetLength(ISegment3D segment)
    {
      return GetLength(segment.StartPoint, segment.EndPoint);
    }

    /// <summary>
    /// Sum of the lengths of the polyline's segments.
    /// </summary>
    public static double GetLength(IPolyLine3D polyline)
    {
      double length = 0.0;
      foreach (ISegment3D segment in polyline.Segments)
      {
        length += GetLength(segment);
      }
      return length;
    }

    /// <summary>
    /// True when the point lies on the straight segment, within tolerance of it: relativePosition
    /// is then where, 0 at its start and 1 at its end.
    /// </summary>
    public static bool IsPointOnSegment(ISegment3D segment, IPoint3D point, ref double relativePosition, double tolerance = 1e-6)
    {
      IPoint3D a = segment.StartPoint;
      IPoint3D b = segment.EndPoint;
      double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
      double length2 = dx * dx + dy * dy + dz * dz;
      double t = length2 > 0.0 ? ((point.X - a.X) * dx + (point.Y - a.Y) * dy + (point.Z - a.Z) * dz) / length2 : 0.0;
      double tc = Math.Max(0.0, Math.Min(1.0, t));
      if (GetLength(new Point3D(a.X + dx * tc, a.Y + dy * tc, a.Z + dz * tc), point) > tolerance)
      {
        return false;
      }

      relativePosition = tc;
      return true;
    }

    /// <summary>
    /// The point at a relative position along the polyline: 0 is its start, 1 its end, and 0.5 the
    /// point at half its length. Positions outside 0..1 are taken to the nearer end.
    /// </summary>
    public static IPoint3D GetPointOnPolyLine(IPolyLine3D polyline, double relativePosition)
    {
      if (polyline.Segments.Count == 0)
      {
        throw new ArgumentException("The polyline has no segment.", nameof(polyline));
      }

      double rest = Math.Max(0.0, Math.Min(1.0, relativePosition)) * GetLength(polyline);
      ISegment3D last = polyline.Segments[polyline.Segments.Count - 1];
      foreach (ISegment3D segment in polyline.Segments)
      {
        double length = GetLength(segment);
        if (rest <= length || segment == last)
        {
          double t = length > 0.0 ? Math.Min(1.0, rest / length) : 0.0;
          IPoint3D a = segment.StartPoint;
          IPoint3D b = segment.EndPoint;
          return new Point3D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
        }
        rest -= length;
      }
      return null;
    }
      /// <summary>
    /// The segment at a relative position along the polyline (0 its start, 1 its end), its index,
    /// and the position's parameter along it (0 at its start, 1 at its end).
    /// </summary>
    public static ISegment3D GetSegmentAtPosition(IPolyLine3D polyline, double relativePosition, out double parameter, out int index)
    {
      parameter = 0.0;
      index = -1;
      double rest = Math.Max(0.0, Math.Min(1.0, relativePosition)) * GetLength(polyline);
      for (int i = 0; i < polyline.Segments.Count; i++)
      {
        double length = GetLength(polyline.Segments[i]);
        index = i;
        if (rest <= length || i == polyline.Segments.Count - 1)
        {
          parameter = length > 0.0 ? Math.Min(1.0, rest / length) : 0.0;
          return polyline.Segments[i];
        }
        rest -= length;
      }
      return null;
    }

    /// <summary>
    /// The unit vector along the segment, from its start to its end.
    /// </summary>
    public static Vector3D GetVectorX(ISegment3D segment)
    {
      var x = new Vector3D(segment.EndPoint.X - segment.StartPoint.X, segment.EndPoint.Y - segment.StartPoint.Y, segment.EndPoint.Z - segment.StartPoint.Z);
      return IsZeroVector(x, 1e-12) ? x : x.Normalize;
    }

    /// <summary>
    /// The unit vector across the segment, level: global Z times its x (global Y for a vertical segment).
    /// </summary>
    public static Vector3D GetVectorY(ISegment3D segment)
    {
      Vector3D x = GetVectorX(segment);
      if (IsZeroVector(x, 1e-12))
      {
        return x;
      }
      var z = new Vector3D(0, 0, 1);
      return IsCollinear(x, z, 1e-9) ? new Vector3D(0, 1, 0) : (z * x).Normalize;
    }

    /// <summary>
    /// The local system at a relative position along the polyline: its origin there, x along the
    /// segment, y level across it and z up; null for a polyline with no length.
    /// </summary>
    public static Matrix44 GetLCSMatrix(IPolyLine3D polyline, double relativePosition)
    {
      ISegment3D segment = polyline.Segments.Count > 0 ? GetSegmentAtPosition(polyline, relativePosition, out _, out _) : null;
      if (segment == null || IsZeroVector(GetVectorX(segment), 1e-12))
      {
        return null;
      }
      Vector3D x = GetVectorX(segment);
      Vector3D y = GetVectorY(segment);
      return new Matrix44(GetPointOnPolyLine(polyline, relativePosition), x, y, x * y);
    }

    public static bool IsZeroVector(Vector3D vector, double precision)
    {
      return vector.Magnitude <= precision;
    }

    /// <summary>
    /// The point moved by the vector.
    /// </summary>
    public static IPoint3D Add(IPoint3D point, Vector3D vector)
    {
      return new Point3D(point.X + vector.DirectionX, point.Y + vector.DirectionY, point.Z + vector.DirectionZ);
    }

    /// <summary>A copy of the segment with points of its own.</summary>
    public static ISegment3D CopySegment(ISegment3D segment)
    {
      switch (segment)
      {
        case IArcSegment3D arc:
          return new ArcSegment3D(new Point3D(arc.StartPoint), new Point3D(arc.Point), new Point3D(arc.EndPoint));
        default:
          return new LineSegment3D(new Point3D(segment.StartPoint), new Point3D(segment.EndPoint));
      }
    }

    /// <summary>The vertices of the polyline in order: each segment's start, and the last end when the polyline is open.</summary>
    public static List<IPoint3D> GetPoints(IPolyLine3D polyline)
    {
      var points = new List<IPoint3D>();
      if (polyline == null || polyline.Segments.Count == 0)
      {
        return points;
      }
      foreach (ISegment3D segment in polyline.Segments)
      {
        points.Add(segment.StartPoint);
      }
      IPoint3D last = polyline.Segments[polyline.Segments.Count - 1].EndPoint;
      if (GetLength(last, polyline.Segments[0].StartPoint) > 1e-10)
      {
        points.Add(last);
      }
      return points;
    }

    /// <summary>Each point object of the segments once.</summary>
    public static List<IPoint3D> GetDistinctPoints(IEnumerable<ISegment3D> segments)
    {
      var points = new List<IPoint3D>();
      foreach (ISegment3D segment in segments)
      {
        foreach (IPoint3D p in segment is IArcSegment3D arc ? new[] { arc.StartPoint, arc.Point, arc.EndPoint } : new[] { segment.StartPoint, segment.EndPoint })
        {
          if (!points.Any(q => ReferenceEquals(q, p)))
          {
            points.Add(p);
          }
        }
      }
      return points;
    }

    /// <summary>The normal of the polygon through the points (Newell's method), its length twice the area enclosed.</summary>
    public static Vector3D GetNormal(IList<IPoint3D> points)
    {
      double nx = 0, ny = 0, nz = 0;
      for (int i = 0; i < points.Count; i++)
      {
        IPoint3D a = points[i], b = points[(i + 1) % points.Count];
        nx += (a.Y - b.Y) * (a.Z + b.Z);
        ny += (a.Z - b.Z) * (a.X + b.X);
        nz += (a.X - b.X) * (a.Y + b.Y);
      }
      return new Vector3D(nx, ny, nz);
    }

    /// <summary>The area the closed outline encloses.</summary>
    public static double GetArea(IPolyLine3D outline) => GetNormal(GetPoints(outline)).Magnitude / 2.0;

    /// <summary>
    /// Where the point lies against the closed planar outline: on an edge (SegmentCrossed),
    /// inside (Inside), off its plane or outside it (Outside).
    /// </summary>
    public static IntersectionResults GetPointPosition(IPolyLine3D outline, IPoint3D point, double tolerance)
    {
      var points = GetPoints(outline);
      if (points.Count < 3)
      {
        return IntersectionResults.Outside;
      }
      foreach (ISegment3D segment in outline.Segments)
      {
        double t = 0;
        if (IsPointOnSegment(segment, point, ref t, tolerance))
        {
          return IntersectionResults.SegmentCrossed;
        }
      }
      Vector3D normal = GetNormal(points).Normalize;
      if (Math.Abs((point - points[0]) | normal) > tolerance)
      {
        return IntersectionResults.Outside;
      }
      // Even-odd crossing count in the plane's own 2D system.
      Vector3D u = (points[1] - points[0]).Normalize;
      if (u.Magnitude < 1e-12)
      {
        return IntersectionResults.Outside;
      }
      Vector3D v = normal * u;
      double px = (point - points[0]) | u, py = (point - points[0]) | v;
      bool inside = false;
      for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
      {
        double xi = (points[i] - points[0]) | u, yi = (points[i] - points[0]) | v;
        double xj = (points[j] - points[0]) | u, yj = (points[j] - points[0]) | v;
        if ((yi > py) != (yj > py) && px < (xj - xi) * (py - yi) / (yj - yi) + xi)
        {
          inside = !inside;
        }
      }
      return inside ? IntersectionResults.Inside : IntersectionResults.Outside;
    }

    /// <summary>The Media3D point of the point.</summary>
    public static WM.Point3D ToMediaPoint(IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

    /// <summary>The point where the line through the point in the direction meets the plane (NaN when parallel).</summary>
    public static WM.Point3D IntersectLineWithPlane(Plane3D plane, WM.Point3D point, WM.Vector3D direction) => plane.GetIntersection(point, direction);

    public static bool IsZero(double value, double precision) => Math.Abs(value) <= precision;

    /// <summary>Copies the coordinates of the Media3D point into the point.</summary>
    public static void CopyTo(WM.Point3D source, IPoint3D target)
    {
      target.X = source.X;
      target.Y = source.Y;
      target.Z = source.Z;
    }

    /// <summary>Moves every point of the polyline by the vector.</summary>
    public static void Move(IPolyLine3D polyline, WM.Vector3D vector)
    {
      foreach (IPoint3D p in GetDistinctPoints(polyline.Segments))
      {
        p.X += vector.X;
        p.Y += vector.Y;
        p.Z += vector.Z;
      }
    }

    /// <summary>Moves every vertex of the polygon by the vector.</summary>
    public static void Move(Polygon3D polygon, WM.Vector3D vector)
    {
      for (int i = 0; i < polygon.Count; i++)
      {
        polygon[i] += vector;
      }
    }

    /// <summary>Moves the point by the vector.</summary>
    public static void Add(IPoint3D point, ref WM.Vector3D vector)
    {
      point.X += vector.X;
      point.Y += vector.Y;
      point.Z += vector.Z;
    }

    /// <summary>The point moved by the vector.</summary>
    public static IPoint3D Add(Point3D point, Vector3D vector) => Add((IPoint3D)point, vector);

    public static Vector3D Multiply(Vector3D vector, double factor) => vector * factor;

    /// <summary>The region moved from the system into the global one (its points taken as local to it).</summary>
    public static void TransformToGCS(IMatrix44 lcs, IRegion3D region) => region.Transform(lcs);

    /// <summary>The vector of the segment, from its start to its end.</summary>
    public static WM.Vector3D GetDirection(ISegment3D segment) => new WM.Vector3D(segment.EndPoint.X - segment.StartPoint.X, segment.EndPoint.Y - segment.StartPoint.Y, segment.EndPoint.Z - segment.StartPoint.Z);

    /// <summary>The angle between the vectors (radians, 0 to pi).</summary>
    public static double GetAngle(Vector3D a, Vector3D b)
    {
      double m = a.Magnitude * b.Magnitude;
      return m > 0 ? Math.Acos(Math.Max(-1.0, Math.Min(1.0, (a | b) / m))) : 0.0;
    }

    /// <summary>The point at the relative position along the segment (0 its start, 1 its end).</summary>
    public static IPoint3D GetPointOnSegment(ISegment3D segment, double relativePosition)
    {
      IPoint3D a = segment.StartPoint, b = segment.EndPoint;
      return new Point3D(a.X + (b.X - a.X) * relativePosition, a.Y + (b.Y - a.Y) * relativePosition, a.Z + (b.Z - a.Z) * relativePosition);
    }

    /// <summary>Point when the point lies on the segment within the tolerance, else NoIntersection.</summary>
    public static IntersectionResults GetIntersection(ISegment3D segment, IPoint3D point, double tolerance, double parameterTolerance, bool extend)
    {
      double t = 0;
      return IsPointOnSegment(segment, point, ref t, tolerance) ? IntersectionResults.Point : IntersectionResults.NoIntersection;
    }

    /// <summary>
    /// The polyline's segments cut at the two relative positions (0 its start, 1 its end): the
    /// pieces before the first, between the two and after the second, in order along it; pieces of
    /// no length are left out, so a position at the polyline's start gives no piece before it.
    /// </summary>
    public static IList<ISegment3D> GetSegments(IPolyLine3D polyline, double relativeStart, double relativeEnd)
    {
      double length = GetLength(polyline);
      var cuts = new List<double> { Math.Min(relativeStart, relativeEnd) * length, Math.Max(relativeStart, relativeEnd) * length };
      var pieces = new List<ISegment3D>();
      double at = 0.0;
      foreach (ISegment3D segment in polyline.Segments)
      {
        double segmentLength = GetLength(segment);
        IPoint3D a = segment.StartPoint, b = segment.EndPoint;
        double from = 0.0;
        foreach (double cut in cuts)
        {
          double t = segmentLength > 0.0 ? (cut - at) / segmentLength : 0.0;
          if (t > from + 1e-10 && t < 1.0 - 1e-10)
          {
            pieces.Add(new LineSegment3D(PointAt(a, b, from), PointAt(a, b, t)));
            from = t;
          }
        }
        if (1.0 - from > 1e-10 && segmentLength > 0.0)
        {
          pieces.Add(new LineSegment3D(PointAt(a, b, from), b));
        }
        at += segmentLength;
      }
      return pieces;
    }

    private static IPoint3D PointAt(IPoint3D a, IPoint3D b, double t)
    {
      return t <= 0.0 ? a : new Point3D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
    }

    /// <summary>
    /// True when the point is within the sphere (its radius widened by the tolerance).
    /// </summary>
    public static bool IsInsideSphere(this IPoint3D point, IPoint3D centre, double radius, double tolerance)
    {
      return GetLength(point, centre) <= radius + tolerance;
    }

    /// <summary>
    /// The points where the line from the point to the end crosses the sphere's surface (none, one
    /// or two, in order from the point); null where it does not cross it.
    /// </summary>
    public static IList<IPoint3D> DistanceBetween(this IPoint3D start, IPoint3D end, IPoint3D centre, double radius)
    {
      double dx = end.X - start.X, dy = end.Y - start.Y, dz = end.Z - start.Z;
      double fx = start.X - centre.X, fy = start.Y - centre.Y, fz = start.Z - centre.Z;
      double a = dx * dx + dy * dy + dz * dz, b = 2 * (fx * dx + fy * dy + fz * dz), c = fx * fx + fy * fy + fz * fz - radius * radius;
      double discriminant = b * b - 4 * a * c;
      if (a <= 0.0 || discriminant < 0.0)
      {
        return null;
      }

      var points = new List<IPoint3D>();
      double root = Math.Sqrt(discriminant);
      foreach (double t in discriminant == 0.0 ? new[] { -b / (2 * a) } : new[] { (-b - root) / (2 * a), (-b + root) / (2 * a) })
      {
        if (t >= 0.0 && t <= 1.0)
        {
          points.Add(PointAt(start, end, t));
        }
      }

      return points.Count > 0 ? points : null;
    }

    // The analysis model's measures (ConnectionAnalysisDispatch).

    public static double Distance(IPoint3D a, IPoint3D b) => GetLength(a, b);

    public static bool IsEqual(IPoint3D a, IPoint3D b, double tolerance) => GetLength(a, b) <= tolerance;

    public static bool IsEqual(Vector3D a, Vector3D b, double tolerance) => Math.Abs(a.DirectionX - b.DirectionX) <= tolerance && Math.Abs(a.DirectionY - b.DirectionY) <= tolerance && Math.Abs(a.DirectionZ - b.DirectionZ) <= tolerance;

    public static bool IsNaN(WM.Point3D point) => double.IsNaN(point.X) || double.IsNaN(point.Y) || double.IsNaN(point.Z);

    public static WM.Vector3D ToMediaVector(Vector3D vector) => new WM.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

    /// <summary>The point at the relative position between a and b.</summary>
    public static IPoint3D GetLinearPoint(IPoint3D a, IPoint3D b, double relativePosition) => GetPointOnSegment(new LineSegment3D(a, b), relativePosition);

    /// <summary>The point at the relative position on the segment.</summary>
    public static bool GetPointOnSegment(ISegment3D segment, double relativePosition, ref IPoint3D point)
    {
      if (segment == null)
      {
        return false;
      }
      point = GetPointOnSegment(segment, relativePosition);
      return true;
    }

    /// <summary>Whether the point lies on the segment within the tolerance (beyond its ends too when extended); its relative position on it.</summary>
    public static bool IsPointOnSegment(ISegment3D segment, IPoint3D point, ref double relativePosition, double tolerance, double parameterTolerance, bool extend)
    {
      if (!GetPerpendicuralPoint(segment, point, ref relativePosition))
      {
        return false;
      }
      IPoint3D foot = GetPointOnSegment(segment, relativePosition);
      bool within = relativePosition >= -parameterTolerance && relativePosition <= 1.0 + parameterTolerance;
      return GetLength(foot, point) <= tolerance && (extend || within);
    }

    /// <summary>The relative position of the point's foot on the segment's line; false for a segment of no length.</summary>
    public static bool GetPerpendicuralPoint(ISegment3D segment, IPoint3D point, ref double relativePosition)
    {
      Vector3D d = Subtract(segment.EndPoint, segment.StartPoint);
      double l2 = d | d;
      if (l2 < 1e-24)
      {
        return false;
      }
      relativePosition = (Subtract(point, segment.StartPoint) | d) / l2;
      return true;
    }

    /// <summary>The angle (rad, 0 to 2 pi) that turns a into b clockwise about the normal.</summary>
    public static double GetClockwiseAngle(Vector3D a, Vector3D b, Vector3D normal)
    {
      double angle = Math.Atan2(((a * b) | normal.Normalize), a | b);
      angle = -angle;
      return angle < 0 ? angle + (2 * Math.PI) : angle;
    }

    /// <summary>The polyline's points (its segments' starts and its last end).</summary>
    public static IList<IPoint3D> GetPolylinePoints(IPolyLine3D polyline) => GetPoints(polyline);

    /// <summary>Adds the polyline's points to the list (the closing point too where asked for).</summary>
    public static void ConvertPolylineToPointList(IPolyLine3D polyline, IList<IPoint3D> points, bool closed, double angleStep)
    {
      var all = GetPoints(polyline);
      foreach (IPoint3D point in all)
      {
        points.Add(point);
      }
      if (closed && all.Count > 0)
      {
        points.Add(all[0]);
      }
    }

    /// <summary>The segments of the region's outline and openings.</summary>
    public static IEnumerable<ISegment3D> GetAllSegments(IRegion3D region) => region.Outline.Segments.Concat(region.Openings.SelectMany(o => o.Segments));

    /// <summary>Moves every point of the region's outline and openings by the vector.</summary>
    public static void Move(IRegion3D region, Vector3D vector)
    {
      foreach (IPoint3D p in GetDistinctPoints(region.Segments))
      {
        p.X += vector.DirectionX;
        p.Y += vector.DirectionY;
        p.Z += vector.DirectionZ;
      }
    }

    /// <summary>The system at the relative position on the segment: x along it.</summary>
    public static IMatrix44 GetTransformation(ISegment3D segment, double relativePosition)
    {
      var lcs = GetLCSMatrix(segment.StartPoint, segment.EndPoint);
      lcs.Origin = GetPointOnSegment(segment, relativePosition);
      return lcs;
    }

    /// <summary>The system with x from a to b and z as near global Z as it may be (global Y for a vertical x).</summary>
    public static Matrix44 GetLCSMatrix(IPoint3D a, IPoint3D b)
    {
      Vector3D x = Subtract(b, a).Normalize;
      Vector3D up = Math.Abs(x.DirectionZ) > 0.999999 ? new Vector3D(0, 1, 0) : new Vector3D(0, 0, 1);
      Vector3D y = (up * x).Normalize;
      Vector3D z = (x * y).Normalize;
      return new Matrix44(new Point3D(a.X, a.Y, a.Z), x, y, z);
    }

    /// <summary>The system with x from a to b and c in its xy plane.</summary>
    public static Matrix44 GetLCSMatrix(IPoint3D a, IPoint3D b, IPoint3D c) => GetLCSMatrix(a, b, c, Plane.XY);

    /// <summary>The system with x from a to b and c in its xy (or xz) plane, on the positive side.</summary>
    public static Matrix44 GetLCSMatrix(IPoint3D a, IPoint3D b, IPoint3D c, Plane plane)
    {
      Vector3D x = Subtract(b, a).Normalize;
      Vector3D v = Subtract(c, a);
      Vector3D n = (x * v).Normalize;
      if (plane == Plane.XZ)
      {
        Vector3D y = n * -1.0;
        return new Matrix44(new Point3D(a.X, a.Y, a.Z), x, y, (x * y).Normalize);
      }
      return new Matrix44(new Point3D(a.X, a.Y, a.Z), x, (n * x).Normalize, n);
    }

    /// <summary>The region's system: its LCS.</summary>
    public static Matrix44 MatrixRegion(IRegion3D region) => new Matrix44(region.LCS);

    /// <summary>The polyline in the system's xy plane.</summary>
    public static CI.Geometry2D.IPolyLine2D ConvertTo2D(IMatrix44 lcs, IPolyLine3D polyline) => CI.Geometry2D.GeometryTools.ConvertTo2D(polyline, lcs);

    /// <summary>Whether the closed outline runs anticlockwise about its system's z (global Z for a level one).</summary>
    public static bool IsAntiClockwise(IPolyLine3D outline)
    {
      Vector3D normal = GetNormal(GetPoints(outline));
      Vector3D axis = Math.Abs(normal.DirectionZ) > 1e-12 ? new Vector3D(0, 0, 1) : Math.Abs(normal.DirectionY) > 1e-12 ? new Vector3D(0, 1, 0) : new Vector3D(1, 0, 0);
      return (normal | axis) > 0;
    }

    /// <summary>Where the point lies against the region: on an edge (onSegment), inside (insideRegion) or out of it (Out).</summary>
    public static IntersectionResults IsPointOn(IRegion3D region, IPoint3D point, double tolerance)
    {
      foreach (IPolyLine3D opening in region.Openings)
      {
        var inOpening = GetPointPosition(opening, point, tolerance);
        if (inOpening == IntersectionResults.SegmentCrossed)
        {
          return IntersectionResults.onSegment;
        }
        if (inOpening == IntersectionResults.Inside)
        {
          return IntersectionResults.Out;
        }
      }
      switch (GetPointPosition(region.Outline, point, tolerance))
      {
        case IntersectionResults.SegmentCrossed:
          return IntersectionResults.onSegment;
        case IntersectionResults.Inside:
          return IntersectionResults.insideRegion;
        default:
          return IntersectionResults.Out;
      }
    }

    /// <summary>Whether the point lies on the polyline (onSegment, OnBorderNode at a vertex) or not (Out).</summary>
    public static IntersectionResults IsPointOn(this IPolyLine3D polyline, IPoint3D point, double tolerance, double parameterTolerance, bool extend)
    {
      foreach (ISegment3D segment in polyline.Segments)
      {
        if (GetLength(segment.StartPoint, point) <= tolerance || GetLength(segment.EndPoint, point) <= tolerance)
        {
          return IntersectionResults.OnBorderNode;
        }
        double t = 0;
        if (IsPointOnSegment(segment, point, ref t, tolerance, parameterTolerance, extend))
        {
          return IntersectionResults.onSegment;
        }
      }
      return IntersectionResults.Out;
    }

    /// <summary>Whether the line lies on the region (Overlap: each of its points inside or on its outline, collected), else Out.</summary>
    public static IntersectionResults Intersect(IRegion3D region, IPolyLine3D line, ICollection<IPolyLine3D> parts)
    {
      if (line == null || line.Segments.Count == 0)
      {
        return IntersectionResults.Out;
      }
      foreach (IPoint3D point in GetPoints(line))
      {
        if (IsPointOn(region, point, 1e-6) == IntersectionResults.Out)
        {
          return IntersectionResults.Out;
        }
      }
      parts.Add(line);
      return IntersectionResults.Overlap;
    }
  }
}
