using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// An operation of a connection: it runs on the model with its parameters. The commands share
  /// what they find of members (their web, the plates a stiffener may be welded to, their axis)
  /// and the cut of one member's plates by another's.
  /// </summary>
  public abstract class ConnectionCommandBase : IConnectionCommand
  {
    public abstract object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model);

    /// <summary>Runs the operation (its ExecuteCommand).</summary>
    public object Execute(IScriptExecutionContext context, object param, IConnectionModel model) => ExecuteCommand(context, param, model);

    /// <summary>True for a member that is a web: a plate member whose plates are all webs.</summary>
    protected internal static bool IsWeb(IConnectedBeam beam) => beam.IsPlateMember() && beam.Plates.Values.All(p => (p.PartType & (ConnectionPartType.Web | ConnectionPartType.Column_Web | ConnectionPartType.Beam_Web)) != 0);

    /// <summary>True for a stiffener of a web: one placed on a plate member.</summary>
    protected internal static bool IsWebStiffener(IConnectedBeam beam) => beam.IsPlateMember();

    /// <summary>The plates of the member a stiffener may be welded to.</summary>
    protected internal static IEnumerable<IPlate> GetPossibleParentsForStiffeners(IConnectedBeam beam) => beam.Plates.Values.ToList();

    protected internal static StraightLine GetStraightLine(IConnectedBeam beam) => beam.GetLine();

    /// <summary>
    /// Cuts the plates of the cutting member where they overlap the target member's (or, given
    /// pairs, each first plate where it overlaps its second): the band of the target plate (its
    /// thickness and the gaps on each side) is taken away in the cutting plate's plane; of what is
    /// left, the largest piece stays the plate. Parallel plates are not cut.
    /// </summary>
    protected internal static void CutPartially(IConnectionModel model, IScriptExecutionContext context, IConnectedBeam cuttingBeam, IConnectedBeam targetBeam, double gap1, double gap2, ClipperController clipper, List<(IPlate, IPlate)> pairs)
    {
      var cuts = pairs ?? cuttingBeam.Plates.Values.SelectMany(a => targetBeam.Plates.Values.Select(b => (a, b))).ToList();
      foreach (var (plate, target) in cuts)
      {
        if (plate == null || target == null || plate.IsParallelTo(target, 1e-6))
        {
          continue;
        }
        var band = Band(plate, target, System.Math.Max(gap1, gap2));
        if (band == null)
        {
          continue;
        }
        clipper.Clear();
        bool keep = clipper.AddClipType;
        clipper.AddClipType = false;
        clipper.AddRegion(plate.Region.ConvertToRegion2D(plate.LCS), ClipperLib.PolyType.ptSubject);
        clipper.AddPath(band, ClipperLib.PolyType.ptClip);
        var largest = clipper.CreateRegions().OfType<Region2D>().OrderByDescending(r => r.Outline.GetArea()).FirstOrDefault();
        clipper.AddClipType = keep;
        if (largest != null)
        {
          plate.Region = largest.Convert3D().Transform(plate.LCS);
        }
      }
    }

    /// <summary>The band the target plate (its thickness and the gap each side) takes up in the plate's plane; none when they do not meet.</summary>
    private static IPolygon2D Band(IPlate plate, IPlate target, double gap)
    {
      double half = target.Thickness / 2.0 + gap;
      var outline = new Polygon3D(target.Region.Outline);
      var shift = target.Plane.Normal * half;
      var upper = new Polygon3D(outline);
      var lower = new Polygon3D(outline);
      GeomOperation.Move(upper, shift);
      GeomOperation.Move(lower, -shift);
      var a = upper.IntersectionWithPlane(plate.Plane);
      var b = lower.IntersectionWithPlane(plate.Plane);
      if (a.Count != 1 || b.Count != 1)
      {
        return null;
      }
      var points = new[] { a[0].P1, a[0].P2, b[0].P2, b[0].P1 }.Select(p => plate.LCS.TransformToLCS(new CI.Geometry3D.Point3D(p.X, p.Y, p.Z))).Select(p => new System.Windows.Point(p.X, p.Y)).ToList();
      var centre = new System.Windows.Point(points.Average(p => p.X), points.Average(p => p.Y));
      return new Polygon2D(points.OrderBy(p => System.Math.Atan2(p.Y - centre.Y, p.X - centre.X)));
    }
  }
}
