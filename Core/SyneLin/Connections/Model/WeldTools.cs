using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Welds laid along plates' edges.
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
  }
}
