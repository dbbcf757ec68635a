using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// Welds laid along plates' edges, and the solid of a weld.
  /// </summary>
  public static class WeldTools
  {
    /// <summary>
    /// Welds the plate to the parent plate along each edge of the plate that lies on the parent's
    /// faces (within half its thickness, 1e-6 more): one weld an edge, its line moved onto the
    /// parent's mid-plane.
    /// </summary>
    public static List<IWeld> AddWeldToPlate(IScriptExecutionContext context, IConnectionModel model, IPlate parent, IPlate plate, IWeldDataParam weld, object edges, bool flip)
    {
      var welds = new List<IWeld>();
      Plane3D mid = parent.Plane;
      double half = parent.Thickness / 2.0 + 1e-6;
      foreach (ISegment3D edge in plate.Region.Outline.Segments.ToList())
      {
        double d1 = mid.GetDistanceToPoint(edge.StartPoint), d2 = mid.GetDistanceToPoint(edge.EndPoint);
        if (System.Math.Abs(d1) > half || System.Math.Abs(d2) > half || GeomOperation.GetPointPosition(parent.Region.Outline, Project(mid, edge.StartPoint), 1e-6) == IntersectionResults.Outside)
        {
          continue;
        }
        IWeld created = model.Builder.CreateWeld(context, parent, plate, weld);
        var onEdge = new PolyLine3D(new ISegment3D[] { GeomOperation.CopySegment(edge) });
        var onParent = new PolyLine3D(onEdge);
        onParent.Move(mid.Normal * -d1);
        created.WeldGeometry = new WeldGeometry { CenterLine = onParent, CentralPlane = onEdge };
        welds.Add(created);
      }
      return welds;
    }

    /// <summary>Welds the stiffener to the plate along the stiffener's edges of the given indices.</summary>
    public static List<IWeld> CreateStiffnerWeldToMemberEdge(IConnectedBeam member, IConnectionModel connection, IPlate stiffener, IPlate plate, IWeldDataParam weld, int[] edgeIndices, bool flip)
    {
      var welds = new List<IWeld>();
      IConnectionModel model = connection ?? member?.ParentConnectionModel;
      if (model == null)
      {
        return welds;
      }
      foreach (int index in edgeIndices.Where(i => i >= 0 && i < stiffener.Region.Outline.Segments.Count))
      {
        ISegment3D edge = stiffener.Region.Outline.Segments[index];
        IWeld created = model.Builder.CreateWeld(null, plate, stiffener, weld);
        var onEdge = new PolyLine3D(new ISegment3D[] { GeomOperation.CopySegment(edge) });
        var onPlate = new PolyLine3D(onEdge);
        onPlate.Move(plate.Plane.Normal * -plate.Plane.GetDistanceToPoint(edge.StartPoint));
        created.WeldGeometry = new WeldGeometry { CenterLine = onPlate, CentralPlane = onEdge };
        welds.Add(created);
      }
      return welds;
    }

    private static IPoint3D Project(Plane3D plane, IPoint3D point)
    {
      WM.Point3D p = plane.ProjectPoint(point.ToPoint3D(), plane.Normal);
      return p.ToIPoint3D();
    }

    /// <summary>
    /// The solid of a fillet weld: its line moved by the weld's leg (throat times the square root of 2) onto the
    /// face of each plate it joins (upper on the first plate, lower on the second), on the side that
    /// oppositeSide names; null where the weld joins no two plates or has no line.
    /// </summary>
    public static void GetSolidWeldGeometry(IWeld weld, bool oppositeSide, out IList<IPoint3D> upper, out IList<IPoint3D> lower)
    {
      SolidWeldLines(weld, oppositeSide, weld.Size * System.Math.Sqrt(2.0), out upper, out lower);
    }

    /// <summary>
    /// The solid of a partial-penetration (bevel) weld: its line moved by the weld's depth onto the face of each
    /// plate it joins, as GetSolidWeldGeometry.
    /// </summary>
    public static void GetSolidWeldGeometryPJP(IWeld weld, bool oppositeSide, out IList<IPoint3D> upper, out IList<IPoint3D> lower)
    {
      SolidWeldLines(weld, oppositeSide, weld.Size, out upper, out lower);
    }

    private static void SolidWeldLines(IWeld weld, bool oppositeSide, double leg, out IList<IPoint3D> upper, out IList<IPoint3D> lower)
    {
      upper = lower = null;
      IPlate first = weld.ConnectedParts?.Length > 1 ? weld.ConnectedParts[0] as IPlate : null;
      IPlate second = weld.ConnectedParts?.Length > 1 ? weld.ConnectedParts[1] as IPlate : null;
      IPolyLine3D line = weld.Geometry?.Line1;
      if (first == null || second == null || line == null || line.Segments.Count == 0 || leg <= 0)
      {
        return;
      }

      var points = line.Segments.Select(s => s.StartPoint).Concat(new[] { line.Segments[line.Segments.Count - 1].EndPoint }).ToList();
      IPoint3D middle = points[points.Count / 2];
      // Along the first plate, away from the second one's face; along the second's face, to the chosen side of the first.
      Vector3D alongFirst = Toward(second.LCS.AxisZ, middle, first.LCS.Origin);
      Vector3D alongSecond = first.LCS.AxisZ.Normalize * (oppositeSide ? -1.0 : 1.0);
      upper = points.Select(p => (IPoint3D)new Point3D(p.X + (alongFirst.DirectionX * leg), p.Y + (alongFirst.DirectionY * leg), p.Z + (alongFirst.DirectionZ * leg))).ToList();
      lower = points.Select(p => (IPoint3D)new Point3D(p.X + (alongSecond.DirectionX * leg), p.Y + (alongSecond.DirectionY * leg), p.Z + (alongSecond.DirectionZ * leg))).ToList();
    }

    private static Vector3D Toward(Vector3D axis, IPoint3D from, IPoint3D target)
    {
      Vector3D unit = axis.Normalize;
      double side = ((target.X - from.X) * unit.DirectionX) + ((target.Y - from.Y) * unit.DirectionY) + ((target.Z - from.Z) * unit.DirectionZ);
      return side < 0 ? unit * -1.0 : unit;
    }
  }
}
