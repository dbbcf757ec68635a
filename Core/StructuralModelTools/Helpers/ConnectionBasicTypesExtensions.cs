using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace StructuralModelTools.Helpers.ConnectionBasicTypesExtensions
{
  /// <summary>
  /// The edge pairs of plates that meet and have no weld.
  /// </summary>
  public static class ConnectionBasicTypesExtensions
  {
    /// <summary>
    /// For each pair of plates, each pair of their outline edges that lie on one another (both
    /// ends of the first's edge on the second's edge, within the point tolerance) and that no
    /// weld of the connection runs along and no fastener grid joins. An edge of the first plate
    /// lying on the second's face, not on its edge, is a fillet's; when the edges coincide, a
    /// contour part's.
    /// </summary>
    public static IEnumerable<MissingWeldInfo> ToMissingWeldInfo(this IEnumerable<(IPlate, IPlate)> pairs, ref ICollection<IWeld> welds, ref ICollection<IFastenerGrid> fastenerGrids, double pointTolerance, double lineTolerance, bool onlyFirst)
    {
      var result = new List<MissingWeldInfo>();
      var weldLines = welds.SelectMany(w => (w.WeldGeometry?.CentralPlane?.Segments ?? new List<ISegment3D>()).Concat(w.WeldGeometry?.CenterLine?.Segments ?? new List<ISegment3D>())).ToList();
      var fastened = fastenerGrids.Select(g => g.Parts.Select(p => p.Plate).ToList()).ToList();
      foreach (var (first, second) in pairs)
      {
        if (fastened.Any(plates => plates.Contains(first) && plates.Contains(second)))
        {
          continue;
        }
        var firstEdges = first.Region.Outline.Segments;
        for (int i = 0; i < firstEdges.Count; i++)
        {
          ISegment3D edge = firstEdges[i];
          if (weldLines.Any(w => w.IsEqual(edge, pointTolerance)))
          {
            continue;
          }
          var secondEdges = second.Region.Outline.Segments;
          int match = -1;
          for (int j = 0; j < secondEdges.Count; j++)
          {
            double t = 0;
            if (GeomOperation.IsPointOnSegment(secondEdges[j], edge.StartPoint, ref t, lineTolerance) && GeomOperation.IsPointOnSegment(secondEdges[j], edge.EndPoint, ref t, lineTolerance))
            {
              match = j;
              break;
            }
          }
          bool onFace = match < 0 && System.Math.Abs(second.Plane.GetDistanceToPoint(edge.StartPoint)) <= second.Thickness / 2 + pointTolerance
            && System.Math.Abs(second.Plane.GetDistanceToPoint(edge.EndPoint)) <= second.Thickness / 2 + pointTolerance
            && GeomOperation.GetPointPosition(second.Region.Outline, edge.StartPoint.ToPoint3D().ToIPoint3D(), second.Thickness) != IntersectionResults.Outside;
          if (match >= 0 || onFace)
          {
            result.Add(new MissingWeldInfo { Plate1 = first, Index1 = i, Plate2 = second, Index2 = match, WeldType = match >= 0 ? WeldTypeCode.ContourPart : WeldTypeCode.Fillet });
            if (onlyFirst)
            {
              break;
            }
          }
        }
      }
      return result;
    }
  }
}
