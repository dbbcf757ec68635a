using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// Cuts between a connection's members and plates.
  /// </summary>
  public static class CutCommand
  {
    /// <summary>Records the cut of the member by its box (its plates are kept within its length in the joint).</summary>
    public static void CutBeamWithPlate(IConnectionModel model, IConnectedBeam beam)
    {
      if (beam != null)
      {
        ConnectedBeamTools.AddCutByBoxes(beam);
      }
    }

    /// <summary>
    /// Cuts the plates where they pass into the target member's box (grown by the gaps): the part
    /// of each plate inside the box's section by the plate's plane is taken away; of what is left,
    /// the largest piece stays the plate.
    /// </summary>
    public static void CutPlatesWithBeam(IConnectionModel model, IScriptExecutionContext context, IConnectedBeam cuttingBeam, IPlate[] plates, IConnectedBeam targetBeam, double gapHorizontal, double gapVertical, double gapVertical2, CutMethod cutMethod, double tolerance, PlateSideCode side)
    {
      var box = targetBeam?.CircumscribedBox;
      if (box == null)
      {
        return;
      }
      double gap = System.Math.Max(gapHorizontal, gapVertical);
      foreach (IPlate plate in plates.Where(p => p != null))
      {
        var section = BoxSection(box, targetBeam.LCS, plate, gap);
        if (section == null)
        {
          continue;
        }
        var clipper = new ClipperController { AddClipType = false };
        clipper.AddRegion(plate.Region.ConvertToRegion2D(plate.LCS), ClipperLib.PolyType.ptSubject);
        clipper.AddPath(section, ClipperLib.PolyType.ptClip);
        var pieces = clipper.CreateRegions().OfType<Region2D>().ToList();
        var largest = pieces.OrderByDescending(r => r.Outline.GetArea()).FirstOrDefault();
        if (largest != null)
        {
          var region = largest.Convert3D();
          region.Transform(plate.LCS);
          plate.Region = region;
        }
      }
    }

    /// <summary>The section of the box (in its member's system, grown by the gap) by the plate's plane, in the plate's plane; none when they do not meet.</summary>
    private static IPolygon2D BoxSection(ICircumscribedBox box, IMatrix44 lcs, IPlate plate, double gap)
    {
      var min = box.MinimumValue;
      var max = box.MaximumValue;
      var corners = new List<IPoint3D>();
      foreach (double x in new[] { min.X - gap, max.X + gap })
      {
        foreach (double y in new[] { min.Y - gap, max.Y + gap })
        {
          foreach (double z in new[] { min.Z - gap, max.Z + gap })
          {
            corners.Add(lcs.TransformToGCS(new CI.Geometry3D.Point3D(x, y, z)));
          }
        }
      }
      var plane = plate.Plane;
      var points = new List<System.Windows.Point>();
      for (int i = 0; i < corners.Count; i++)
      {
        for (int j = i + 1; j < corners.Count; j++)
        {
          // Box edges join corners differing in one coordinate only (indices differ in one bit).
          int diff = i ^ j;
          if (diff != 1 && diff != 2 && diff != 4)
          {
            continue;
          }
          double d1 = plane.GetDistanceToPoint(corners[i]), d2 = plane.GetDistanceToPoint(corners[j]);
          if (d1 * d2 <= 0 && d1 != d2)
          {
            double t = d1 / (d1 - d2);
            var p = new CI.Geometry3D.Point3D(corners[i].X + t * (corners[j].X - corners[i].X), corners[i].Y + t * (corners[j].Y - corners[i].Y), corners[i].Z + t * (corners[j].Z - corners[i].Z));
            var local = plate.LCS.TransformToLCS(p);
            points.Add(new System.Windows.Point(local.X, local.Y));
          }
        }
      }
      if (points.Count < 3)
      {
        return null;
      }
      var centre = new System.Windows.Point(points.Average(p => p.X), points.Average(p => p.Y));
      return new Polygon2D(points.OrderBy(p => System.Math.Atan2(p.Y - centre.Y, p.X - centre.X)));
    }
  }
}
