/*
 * Finds welds in a connection model that clash with plates they do not join and reports them.
 * WeldClashCheck stores the model and a reflected id/name list in static fields. It turns each
 * straight weld into a four-sided region and tests weld/plate pairs through FindPlateWeldClashes.
 * Each clash found is recorded by SaveWeldClash in the model's CSInterfaceList. WeldClashCheck
 * then reads the model's weld-type clashes, keeps one per weld and parent object, and can add them
 * as one error non-conformity. SaveWeldClash and GetInraClashName read the static fields, so
 * WeldClashCheck must set them first.
 */
using CI.Geometry3D;
using ClipperLib;
using PrideZa.Diagnostics;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Media.Media3D;
using CI.Geometry2D;

namespace SyneLin.Connections.Tools
{
  /// <summary>
  /// Contains methods for determining collison of welds and plates 
  /// </summary>
  public static class WeldClash
  {
    /// <summary>
    /// Model of the current check; SaveWeldClash adds clashes to its CSInterfaceList.
    /// </summary>
    static IConnectionModel connectionModel;
    /// <summary>
    /// Deferred query of (id, name) pairs, so reflection runs again each time it is enumerated.
    /// </summary>
    static IEnumerable<(int, string)> beamIdsEnum;

    static readonly IIdeaLogger mlogger = IdeaLoggerFactory.Create("WeldClash", LoggerCreationOptions.Default);

    /// <summary>
    /// Runs the whole check. When addClashToContextAsNonConformity is false, clashes are still
    /// saved to the model but no non-conformity is added.
    /// </summary>
    public static void WeldClashCheck(IScriptExecutionContext scriptContext, IConnectionModel model, bool addClashToContextAsNonConformity)
    {
      mlogger.LogDebug("WeldClashCheck", null);
      connectionModel = model;

      var beamModel = model.UserDefinedParameters;
      var beams = beamModel.Values;
      // Defers ReadNameAndId over all user-defined parameters, not only beams.
      beamIdsEnum = beams.Select(ReadNameAndId);

      // Only welds whose centre line and central plane both start with a straight segment get a
      // region, because the outline below is built from two line segments.
      var weldable = model.WeldableList.Values.ToList().Where((x) => x.WeldGeometry.CenterLine.Segments[0] is ILineSegment3D && x.WeldGeometry.CentralPlane.Segments[0] is ILineSegment3D);
      var openings = model.ConnectedBeams.Where((x) => x.Value.BeamType == BeamType.Solid);
      var del = openings.SelectMany((x) => x.Value.ConnectedPlates.Values);

      var weldablePlates = model.ConnectedBeams.Except(openings).Select((x) => x.Value);
      var weldedPlates = weldablePlates.SelectMany((x) => x.ConnectedPlates.Values);

      IEnumerable<IPlate> plates = model.ConnectedPlates().Values.Except(weldedPlates).Except(del);
      var cutting = plates.Where((x) => (x.ConnectedPlateTypeFlag & ConnectedPlateTypeFlag.Cutting) > 0);
      plates = plates.Except(cutting);
      var stiffeners = plates.Where((x) => x.IsStiffener());
      plates = plates.Except(stiffeners);
      weldedPlates = model.GetConnectedBeams(weldablePlates).SelectMany((x) => x.ConnectedPlates.Values);


      plates = plates.Union(weldedPlates);
      IDictionary<IWeld, (IRegion3D region, IMatrix44 coordSystem)> weldRegions = new Dictionary<IWeld, (IRegion3D region, IMatrix44 coordSystem)>();

      foreach (var weld in weldable)
      {
        var weldGeometry = weld.WeldGeometry;
        var segment1 = weldGeometry.CenterLine.Segments[0];
        var segment2 = weldGeometry.CentralPlane.Segments[0];

        var dir1 = segment1.Direction;
        var dir2 = segment2.Direction;

        // When both segments point the same way, the second edge is taken from a polyline built
        // from the central plane.
        if (System.Windows.Media.Media3D.Vector3D.AngleBetween(dir1, dir2).IsEqualTo(0.0, 1e-10))
        {
          var line = new PolyLine3D(weldGeometry.CentralPlane);
          segment2 = line.Segments[0] as ILineSegment3D;
        }

        // Closes a quadrilateral from the two segments. For example, centre line (0,0,0)→(1,0,0)
        // and plane edge (0,1,0)→(1,1,0) give the path (0,0,0)→(1,0,0)→(1,1,0)→(0,1,0)→(0,0,0).
        var cs = new List<ISegment3D>();
        {
          var l = new LineSegment3D();
          {
            l.StartPoint = segment1.StartPoint;
            l.EndPoint = segment1.EndPoint;
          }
          cs.Add(l);
        }

        {
          var l = new LineSegment3D();
          {
            l.StartPoint = segment1.EndPoint;
            l.EndPoint = segment2.EndPoint;
          }
          cs.Add(l);
        }

        {
          var l = new LineSegment3D();
          {
            l.StartPoint = segment2.EndPoint;
            l.EndPoint = segment2.StartPoint;
          }
          cs.Add(l);
        }

        {
          var l = new LineSegment3D();
          {
            l.StartPoint = segment2.StartPoint;
            l.EndPoint = segment1.StartPoint;
          }
          cs.Add(l);
        }

        var w = new Region3D();
        w.Outline = new PolyLine3D(cs);
        var coordSystem = w.LocalCoordinateSystem;

        w.Transform(new CoordSystemByVector(coordSystem.AxisX, coordSystem.AxisY, coordSystem.AxisZ));

        // If the inside test with the region's own coordinate system fails, a null region is
        // stored; the weld stays a key, but FindPlateWeldClashes skips it.
        if (w.IsPointInside(coordSystem))
        {
          weldRegions[weld] = (w, coordSystem);
        }
        else
        {
          weldRegions[weld] = (null, default(IMatrix44));
        }
      }

      // Pairs every candidate weld with every candidate plate, leaving out plates the weld itself
      // joins.
      FindPlateWeldClashes(weldable.SelectMany((weld) => plates, (weld, plate) => new { weld, plate }).Where((x) => !x.weld.Welded.Contains(x.plate)).Select((x) => (x.weld, x.plate)), weldRegions);

      var generalWelds = model.UserDefinedParameters.Values.Where((x) => x is IGeneralWeldParam).Select((x) => x as IGeneralWeldParam);
      // Welds that a general weld parameter names through JoiningWeldId get an extra pass.
      IEnumerable<IWeld> weldToMerge = weldable.Where((x) => generalWelds.Any((gwpParam) => gwpParam.JoiningWeldId == x.Id));


      if (weldToMerge.Any())
      {
        var clashesToProcess = new List<(IWeld Weld, IPlate Plate)>();

        foreach (var geometricalWeld in weldToMerge)
        {
          if (geometricalWeld.Welded.Length > 1)
          {
            // All plates of the beam that owns the weld's second joined part are tested against
            // the weld.
            if ((geometricalWeld.Welded[1] is IPlate plate) && (plate.ParentObject is IConnectedBeam clashedBeam))
            {
              foreach (var pl in clashedBeam.ConnectedPlates.Values)
              {
                clashesToProcess.Add((geometricalWeld, pl));
              }
            }
          }
        }
        FindPlateWeldClashes(clashesToProcess, weldRegions);
      }

      var generatedClashes = model.PlateWeldClashes.Values.Where((x) => x.Type == ClashType.WeldClash);
      if (generatedClashes.Any())
      {
        var clashes = generatedClashes.Select((x) =>
        {
          // Relies on SaveWeldClash storing the weld first and the plate last.
          var clashWeld = x.ConnectionParts().First() as IWeld;
          var clashPlate = x.ConnectionParts().Last() as IPlate;
          // Item1 is the matching id from beamIdsEnum, or 0 when none matches, because
          // FirstOrDefault returns the default tuple.
          return (beamIdsEnum.FirstOrDefault((y) => y.Item1 == clashWeld.Id).Item1, clashWeld, clashPlate);
        });
        var innraClash = new List<(int, IWeld, IPlate)>();

        foreach (var cl in clashes)
        {
          var weld = cl.Item2;
          var plate = cl.Item3;

          if (weld.Exist())
          {
            var shouldSkip = false;
            var shouldEndInnraClash = false;
            var shouldEndInnraClashRegion = false;
            var shouldEndInnraClashNoRegion = false;
            var shouldEndInnraClashPlate = false;

            // A clash is dropped if an earlier kept clash has the same weld and a plate with the
            // same parent. Without a parent, it must match the same plate. So each weld is
            // reported at most once per parent beam.
            if (plate.ParentObject.Exist())
            {
              shouldEndInnraClash = innraClash.Any((x) => x.Item2 == weld && x.Item3.ParentObject == plate.ParentObject);
              shouldEndInnraClashRegion = innraClash.Any((x) => x.Item1 == weld.Id && x.Item3.ParentObject == plate.ParentObject);
            }
            else
            {
              shouldEndInnraClashNoRegion = innraClash.Any((x) => x.Item2 == weld && x.Item3.Id == plate.Id);
              shouldEndInnraClashPlate = innraClash.Any((x) => x.Item1 == weld.Id && x.Item3 == plate);
            }

            shouldSkip = shouldEndInnraClash || shouldEndInnraClashRegion || shouldEndInnraClashNoRegion || shouldEndInnraClashPlate;

            if (!shouldSkip)
            {
              innraClash.Add((cl.Item1, weld, plate));
            }
          }
        }

        var messageBuilder = "";

        foreach (var clash in innraClash)
        {
          var name = GetInraClashName(clash.Item2, clash.Item3);
          messageBuilder = messageBuilder + name;

          // Puts " \n" between entries but not after the last one.
          if (clash != innraClash.Last())
          {
            messageBuilder = messageBuilder + " \n";
          }
        }

        if ((!string.IsNullOrEmpty(messageBuilder)) && addClashToContextAsNonConformity)
        {
          var errorNonConformity = new OperationError(new NonConformityDescription());
          errorNonConformity.ConformityState = GALVENO.Services.NonConformity.NonConformitySeverity.Error;
          // Lowest possible priority value.
          errorNonConformity.Priority = int.MinValue;
          errorNonConformity.OriginMessage = messageBuilder;
          OperationError.Add(scriptContext.NonConformities, errorNonConformity);
        }
      }

      mlogger.LogDebug("WeldClashCheck", null);
    }

    /// <summary>
    /// Reads the public Id property by reflection and the named property at any visibility. The
    /// name is null when that property is missing.
    /// </summary>
    private static (int, string) ReadNameAndId(object item)
    {
      var idProperty = item.GetType().GetProperty("Id");
      var id = idProperty == null ? null : idProperty.GetValue(item);
      var idValue = (int)id;
      var nameProperty = item.GetType().GetProperty("PrideZa.Connections.BeamId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      var name = nameProperty == null ? null : nameProperty.GetValue(item);
      return (idValue, (string)name);
    }

    private static void FindPlateWeldClashes(IEnumerable<(IWeld Weld, IPlate Plate)> clashesToProcess, IDictionary<IWeld, (IRegion3D region, IMatrix44 coordSystem)> weldRegions)
    {
      // One clipper is created and cleared before each pair.
      CI.Geometry2D.ClipperController clipperController = CI.Geometry2D.MyClipperFactory.Create(5.0, 1e8, false);

      foreach (var cp in clashesToProcess)
      {
        var weld = cp.Weld;
        var tmpClashPlate = cp.Plate;

        if (weldRegions.TryGetValue(weld, out var weldRegionCSys))
        {
          if (weldRegionCSys.region.Exist())
          {
            var plateNormal = tmpClashPlate.Plane.NormalVector;
            var weldNormal = weldRegionCSys.region.LCS.AxisZ;

            // Parallel branch: the plate's normal and the weld's normal are parallel or opposite
            // within the tolerance.
            if (Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(plateNormal, weldNormal)).IsEqual(1.0, 1.7453292519057202e-05))
            {
              // Only coplanar pairs are clipped; a parallel plate in another plane is never a
              // clash.
              if (tmpClashPlate.Plane.DistanceTo(weldRegionCSys.region.Outline.Segments.First().StartPoint).IsZero(1e-6))
              {
                CI.Geometry3D.IMatrix44 coordSystem = weldRegionCSys.coordSystem;
                // get polygons
                var weldPoly = weldRegionCSys.region.Outline.CreatePolyLine(coordSystem);
                var platePoly = tmpClashPlate.Region.Outline.CreatePolyLine(coordSystem);

                clipperController.Clear();
                clipperController.AddPath(weldPoly, ClipperLib.PolyType.ptSubject);
                clipperController.AddPath(platePoly, ClipperLib.PolyType.ptClip);

                // 2D intersection of the weld outline and the plate outline, both mapped into the
                // weld's coordinate system.
                var regions = clipperController.Execute().ToArray();

                if (regions.Length > 0)
                {
                  bool pointInWeldRegion = false;
                  CI.Geometry2D.IRegion2D region2D = null;
                  for (int i = 0; i < regions.Length; i++)
                  {
                    region2D = regions[i];
                    var region3D = region2D.Convert();
                    region3D.Transform(coordSystem);

                    // Each overlap region is mapped back to 3D and tested against the weld's
                    // coordinate system; the first hit ends the loop.
                    pointInWeldRegion = region3D.IsPointInside(coordSystem);

                    if (pointInWeldRegion)
                      break;
                  }

                  if (pointInWeldRegion)
                  {
                    SaveWeldClash(weld, tmpClashPlate, weldRegionCSys);
                  }
                }
              }
            }
            else
            {
              // Corner points of the weld region, used to ignore plates that meet the weld only at
              // its corners.
              var planesAtIntersection = weldRegionCSys.region.Segments.SelectMany((x) => new IPoint3D[] { x.StartPoint, x.EndPoint });
              var plateCutFaceBasePlane = tmpClashPlate.Region.Outline.ConvertToPolygon();
              var weldPolygon = weldRegionCSys.region.Outline.ConvertToPolygon();

              var intersections = plateCutFaceBasePlane.Intersect(weldPolygon);

              if (intersections.Count > 0)
              {
                // Clash only if some intersection end point is not a weld corner. A plate touching
                // the weld only at corner points gives no clash.
                var shouldWeldBePlateClash = !intersections.SelectMany((x) => new IPoint3D[] { x.P1.ToPoint3D(), x.P2.ToPoint3D() }).All((x) => planesAtIntersection.Any((y) => y.AlmostEqualTo(x, 1e-6)));
                var distances = intersections.Select((x) => Math.Abs((x.P1 - x.P2).Length));

                // Every intersection piece must also be longer than 1e-5, so point contacts are
                // left out.
                if (shouldWeldBePlateClash && distances.All((x) => !x.IsZero(1e-5)))
                {
                  SaveWeldClash(weld, tmpClashPlate, weldRegionCSys);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Wraps the weld region and its coordinate system in a Clash with a fixed expected width, then
    /// stores weld and plate in that order.
    /// </summary>
    private static void SaveWeldClash(IWeld weld, IPlate clashPlate, (IRegion3D region, IMatrix44 coordSystem) weldRegion)
    {
      var innraClash = new Clash();
      innraClash.ClashRegion = weldRegion.region;
      innraClash.CoordinateSubSystem = weldRegion.coordSystem;
      innraClash.ExpectedWidth = 0.001;

      var plateClash = new PlateWeldClash();
      plateClash.Type = ClashType.WeldClash;
      var connectionParts = new List<IConnectionPart>(2);
      connectionParts.Add(weld);
      connectionParts.Add(clashPlate);
      plateClash.ClashedPartsList = connectionParts;
      plateClash.Subclash = innraClash;

      var csi = connectionModel.CSInterfaceList;
      csi.Add(plateClash);
    }

    /// <summary>
    /// Names the second joined plate first and the first joined plate second, then the weld id. It
    /// assumes Welded has at least two plates. The clashed plate's name goes on a new line only
    /// when it is not empty.
    /// </summary>
    public static string GetWeldClashName(IWeld weld, IPlate clashedPlate)
    {
      var plateA = weld.Welded[1] as IPlate;
      var plateB = weld.Welded[0] as IPlate;
      var nameA = plateA.NameForClashLog();
      var nameB = plateB.NameForClashLog();
      var clashedPlateName = clashedPlate.NameForClashLog();

      var name = string.Format("Clash between {0} weld to {1} and {2} ", nameA, nameB, weld.Id);
      name = string.IsNullOrEmpty(clashedPlateName) ? name : name + "\nto " + clashedPlateName;
      return name;
    }

    /// <summary>
    /// The weld label comes from beamIdsEnum; with no matching id the default tuple's null name
    /// formats as empty. The plate label is its parent's ToString, or its own log name when it has
    /// no parent.
    /// </summary>
    static string GetInraClashName(IWeld welda, IPlate plate)
    {
      var welldNameRecord = beamIdsEnum.FirstOrDefault((x) => x.Item1 == welda.Id);
      var beamId = plate.ParentObject == null ? plate.NameForClashLog() : plate.ParentObject.ToString();

      return string.Format("Clash between {0} weld and {1} ", welldNameRecord.Item2, beamId);
    }
  }
}
