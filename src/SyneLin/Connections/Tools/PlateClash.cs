using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using ClipperLib;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using Media3D = System.Windows.Media.Media3D;
using ConnectionPartType = SyneLin.Connections.Data.ConnectionPartType;

namespace SyneLin.Connections.Tools
{
    public static class PlateClash
    {
        /// <summary>
        /// This holds the model for the current check. fillClash adds clashes to it, so it must be
        /// assigned before any pair is measured.
        /// </summary>
        private static IConnectionModel model;

        private readonly static IIdeaLogger s_logger = IdeaLoggerFactory.Singleton.CreateLogger("Plate clash",
                   default(LoggerCreationOptions));

        public static void PlateClashCheck(IScriptExecutionContext scriptContext, IConnectionModel model, bool addClashToContextAsNonConformity)
        {
            s_logger.LogDebug("PlateClashCheck");
            PlateClash.model = model;
            ClipperController clipper = new(5, 1e+8, false);
            clipper.Log = false;
            IEnumerable<KeyValuePair<int, IConnectedBeam>> bearingBeams = model.Beams.Where(p => p.Value.BeamType == BeamType.Solid || p.Value.IsBearing);
            IEnumerable<IPlate> ownPlates = bearingBeams.SelectMany(p => p.Value.Plates.Values);
            IEnumerable<IConnectedBeam> otherBeams = model.Beams.Except(bearingBeams).Select(p => p.Value);
            IEnumerable<IPlate> otherPlates = otherBeams.SelectMany(p => p.Plates.Values);
            // Connection plates are the model plates that belong to no beam. Plates of solid or
            // bearing beams never enter any pair.
            IEnumerable<IPlate> conectPlates = model.Plates.Values.Except(otherPlates).Except(ownPlates);

            // A plate is dropped when its part type carries the NegativeVolume flag bit. Timber
            // parts are dropped in the next step.
            IEnumerable<IPlate> exclPlates = conectPlates.Where(p => ((int)p.PartType & (int)ConnectionPartType.NegativeVolume) > 0);
            conectPlates = conectPlates.Except(exclPlates);
            exclPlates = conectPlates.Where(p => p.IsTimberPart());
            conectPlates = conectPlates.Except(exclPlates);

            IEnumerable<IConnectedBeam> other = model.GetOrderedBeams(otherBeams);
            otherPlates = other.SelectMany(p => p.Plates.Values);
            // Beam plates are paired only across different owners, so plates of one member are
            // never checked against each other.
            List<(IPlate, IPlate)> items = SplitToPairs(otherPlates);

            // Each unordered pair is built once: plate i is paired with every plate after it. For
            // 3 plates this gives (0,1), (0,2) and (1,2). Zero or one plate gives no pairs.
            IEnumerable<(IPlate, IPlate)> pairs = Enumerable.Range(0, conectPlates.Any() ? conectPlates.Count() - 1 : 0)
                .Select(i => new { Index = i, Plate = conectPlates?.ElementAt(i) })
                .SelectMany(t => conectPlates?.Skip(t.Index + 1), (t, plate) => (t.Plate, plate));
            // Two ownerless opening plates made by the same opening generator belong together, so
            // they are not checked against each other.
            IEnumerable<(IPlate, IPlate)> samepair = pairs.Where(t => t.Item1.Owner == null && t.Item2.Owner == null
                && t.Item1.PartType == ConnectionPartType.OpeningPlate && t.Item2.PartType == ConnectionPartType.OpeningPlate
                && t.Item1.Generator is IPlateOpeningParam opening && t.Item2.Generator is IPlateOpeningParam opening2
                && opening == opening2);
            pairs = pairs.Except(samepair);
            IEnumerable<(IPlate, IPlate)> conectOtherPairs = conectPlates.SelectMany(p => otherPlates, (conn, plate) => (conn, plate));
            IEnumerable<(IPlate, IPlate)> weldPairs = conectOtherPairs.Where(t => t.Item1.Owner == null
                && t.Item1.Generator is ITimberConnectingPlateParam timberParam
                && timberParam.PlateType == TimberConnectingPlateType.Default
                && t.Item1.PartType == ConnectionPartType.TimberConnectingPlate
                && t.Item2.Owner is IConnectedBeam beam && beam.IsBearing
                && t.Item2.Owner == beam);
            IEnumerable<(IPlate, IPlate)> checkedPairs = conectOtherPairs.Except(weldPairs);

            // Clashes are appended to model.Clashes in this order: member against member,
            // connection against connection, then connection against member.
            fillSet(items, clipper);
            fillSet(pairs, clipper);
            fillSet(checkedPairs, clipper);

            // The summary is built from the clashes already stored in PlateWeldClashes. Only
            // entries whose two contact elements are both plates are listed.
            if (model.PlateWeldClashes.Count > 0)
            {
                List<(IPlate, IPlate)> hasClashPairs = new();
                foreach (var item in model.PlateWeldClashes)
                {
                    IPlateWeldClash conn = item.Value;
                    List<IConnectionPart> items2 = conn.ContactPlanElements.ToList();
                    if (items2.Count == 2)
                    {
                        IConnectionPart item2 = items2[0];
                        IPlate prev = item2 as IPlate;
                        if (prev != null)
                        {
                            item2 = items2[1];
                            IPlate curr = item2 as IPlate;
                            if (curr != null)
                            {
                                bool needClash2 = false;
                                bool needClash3 = false;
                                bool needClash4 = false;
                                bool needClash5 = false;
                                // Duplicates are removed per direction (prev, curr). Owned plates
                                // are matched by owner, so several clashes between the same two
                                // members give one line. Ownerless plates are matched by the plate
                                // itself.
                                if (prev.Owner != null && curr.Owner != null)
                                {
                                    needClash2 = hasClashPairs.Any((t) => t.Item1.Owner == prev.Owner && t.Item2.Owner == curr.Owner);
                                }
                                else if (prev.Owner == null && curr.Owner != null)
                                {
                                    needClash3 = hasClashPairs.Any((t) => t.Item1 == prev && t.Item2.Owner == curr.Owner);
                                }
                                else if (prev.Owner != null && curr.Owner == null)
                                {
                                    needClash4 = hasClashPairs.Any((t) => t.Item1.Owner == prev.Owner && t.Item2 == curr);
                                }
                                else if (prev.Owner == null && curr.Owner == null)
                                {
                                    needClash5 = hasClashPairs.Any((t) => t.Item1 == prev && t.Item2 == curr);
                                }

                                if (!(needClash2 || needClash3 || needClash4 || needClash5))
                                {
                                    hasClashPairs.Add((prev, curr));
                                }
                            }
                        }
                    }
                }

                string str = "";
                for (int i = 0; i < hasClashPairs.Count; i++)
                {
                    (IPlate, IPlate) item = hasClashPairs[i];
                    IPlate plate = item.Item1;
                    IPlate plate2 = item.Item2;
                    string name;
                    string name2;
                    // Kind 1 means the plate's owner is a beam, and kind 2 covers anything else.
                    // The pair of kinds selects the message.
                    int clashObject = plate.Owner is IConnectedBeam ? 1 : 2;
                    string kind = clashObject.ToString();
                    clashObject = plate2.Owner is IConnectedBeam ? 1 : 2;
                    string kind2 = clashObject.ToString();
                    switch (kind + "_" + kind2)
                    {
                        case "1_1":
                            name = plate.Owner.Name;
                            name2 = plate2.Owner.Name;
                            str += string.Format(Messages.MemberClashesWithMember, name, name2);
                            break;
                        case "1_2":
                            name = plate.Owner.Name;
                            name2 = plate2.GetFriendlyName();
                            // The message takes the plate first and the member second, so the
                            // arguments are swapped here compared with "2_1".
                            str += string.Format(Messages.PlateClashesWithMember, name2, name);
                            break;
                        case "2_1":
                            name = plate.GetFriendlyName();
                            name2 = plate2.Owner.Name;
                            str += string.Format(Messages.PlateClashesWithMember, name, name2);
                            break;
                        case "2_2":
                            name = plate.GetFriendlyName();
                            name2 = plate2.GetFriendlyName();
                            str += string.Format(Messages.PlateClashesWithPlate, name, name2);
                            break;
                        default:
                            name = plate.GetFriendlyName();
                            name2 = plate2.GetFriendlyName();
                            str += string.Format(Messages.PartClashesWithPart, name, name2);
                            break;
                    }

                    IPlate item7 = item.Item1;
                    IPlate item8 = item.Item2;
                    (IPlate, IPlate) last = hasClashPairs.Last();
                    IPlate item9 = last.Item1;
                    IPlate item10 = last.Item2;
                    // Listed pairs are never identical, so only the final entry lacks a newline.
                    // Entries are separated by newlines with none at the end.
                    if (item7 != item9 || item8 != item10)
                    {
                        str += "\n";
                    }
                }

                // A nonconformity is added only when the caller asks for it and at least one line
                // was written.
                if (!string.IsNullOrEmpty(str) && addClashToContextAsNonConformity)
                {
                    OperationError operationError2 = new(Messages.plateClashChach);
                    operationError2.Severity = default(NonConformitySeverity);
                    operationError2.NoObjectNo = int.MinValue;
                    operationError2.NonConformityDescription = str;
                    scriptContext.NonConformities.Add(operationError2);
                }
                s_logger.LogDebug("PlateClashCheck");
            }
        }

        private static void fillSet(IEnumerable<(IPlate, IPlate)> pairs, ClipperController clipper)
        {
            foreach (var item in pairs)
            {
                IPlate item2 = item.Item1;
                IPlate item3 = item.Item2;
                fillClash(item2, item3, clipper);
            }
        }

        private static void fillClash(IPlate item2, IPlate item3, ClipperController clipper)
        {
            double tolerance = 2e-3;

            // Non-parallel plates take the outline-intersection path. Parallel plates are measured
            // only through their thickness slabs, and a parallel pair that is too far apart
            // records nothing. The angle limit is 0.001° in radians.
            if (item2.IsParallelTo(item3, 1.7453292519057202e-05))
            {
                Media3D.Point3D pOnPlane2 = item3.Surface.Origin;
                double pDistance = Math.Abs(item2.Surface.GetDistanceToPoint(ref pOnPlane2));
                // The slabs overlap when the plane distance is below the half-thickness sum, less
                // the tolerance, so plates that only touch are not reported. Example: thicknesses
                // 0.010 and 0.020 give a limit of 0.005 + 0.010 - 0.002 = 0.013. A gap of 0.012
                // clashes and a gap of 0.014 does not.
                double limit = item2.Thickness * 0.5 + item3.Thickness * 0.5 - tolerance;
                if (pDistance.IsLesser(limit, 1e-10))
                {
                    // Both regions are projected into item2's principal plane so that Clipper
                    // compares them in one 2D frame. Each region it returns is moved back to
                    // global coordinates and recorded as its own clash.
                    IRegion2D region2D = item2.PrincipalRegion.RegionInPlane(item2.PrincipalAxis);
                    IRegion2D region2D2 = item3.PrincipalRegion.RegionInPlane(item2.PrincipalAxis);
                    clipper.Clear();
                    clipper.AddRegion(region2D, PolyType.ptSubject);
                    clipper.AddRegion(region2D2, PolyType.ptClip);
                    IEnumerable<IRegion2D> array = clipper.Execute();
                    foreach (IRegion2D item in array.ToArray())
                    {
                        IRegion3D iRegion3D = item.RegionFrom2DPoints();
                        GeomOperation.TransformToGCS(item2.PrincipalAxis, iRegion3D);
                        Matrix44 cutPlane = new Matrix44(item2.PrincipalAxis);
                        cutPlane.Origin = iRegion3D.Outline.Segments.First().StartPoint;
                        if (iRegion3D.IntersectsWithPlane(cutPlane))
                        {
                            Clash cl = new();
                            cl.Region = iRegion3D;
                            cl.CuttingPlane = cutPlane;
                            cl.PlateThickness = item2.Thickness;

                            PlateWeldClash plateWeldClash = new();
                            plateWeldClash.Type = ClashType.PlateClash;

                            List<IPlate> list = new(2);
                            list.Add(item2);
                            list.Add(item3);
                            plateWeldClash.PlatesInContact = list;
                            plateWeldClash.AddClash(cl);
                            model.Clashes.Add(plateWeldClash);
                        }
                    }
                    return;
                }
            }
            else
            {
                Polygon3D p1 = new Polygon3D(item2.PrincipalRegion.Outline);
                Polygon3D p2 = new Polygon3D(item3.PrincipalRegion.Outline);
                List<Line3D> clashL = p1.IntersectWithPolygon(p2);
                if (clashL.Count > 0)
                {
                    if (item2.PrincipalRegion.Openings.Any() || item3.PrincipalRegion.Openings.Any())
                    {
                        foreach (Line3D item in clashL)
                        {
                            IPoint3D pp = item.P1.ToIPoint3D();
                            IPoint3D pp2 = item.P2.ToIPoint3D();
                            bool item2p1 = checkPointInArea(pp, item2.PrincipalRegion.Openings);
                            bool item2p2 = checkPointInArea(pp2, item2.PrincipalRegion.Openings);
                            bool item3p1 = checkPointInArea(pp, item3.PrincipalRegion.Openings);
                            bool item3p2 = checkPointInArea(pp2, item3.PrincipalRegion.Openings);

                            // A single intersection line with both ends passing the opening check
                            // of either plate drops the whole pair, even when other lines do not.
                            if (item2p1 && item2p2 || item3p1 && item3p2)
                            {
                                return;
                            }
                        }
                    }

                    // The pair is reported only if at least one intersection line has both ends
                    // passing the outline check of both plates.
                    bool crossCheck = false;
                    foreach (Line3D item in clashL)
                    {
                        IPoint3D pp = item.P1.ToIPoint3D();
                        IPoint3D pp2 = item.P2.ToIPoint3D();
                        IPolyLine3D[] outline2 = new IPolyLine3D[] { item2.PrincipalRegion.Outline };
                        bool item2p1 = checkPointInArea(pp, outline2);
                        bool item2p2 = checkPointInArea(pp2, outline2);
                        IPolyLine3D[] outline3 = new IPolyLine3D[] { item3.PrincipalRegion.Outline };
                        bool item3p1 = checkPointInArea(pp, outline3);
                        bool item3p2 = checkPointInArea(pp2, outline3);
                        if (item2p1 && item2p2 && item3p1 && item3p2)
                        {
                            crossCheck = true;
                            break;
                        }
                    }
                    if (!crossCheck)
                    {
                        return;
                    }

                    IEnumerable<ISegment3D> mirr1 = item2.PrincipalRegion.Outline.Segments;
                    IEnumerable<ISegment3D> mirr2 = item3.PrincipalRegion.Outline.Segments;
                    if (!tolerance.IsZero(1e-9))
                    {
                        // This applies only to four-sided outlines. If exactly two distinct
                        // corners of one plate lie at the tolerance distance from the other
                        // plate's plane (within 1e-5), the pair is treated as meeting at that
                        // offset and is not reported.
                        if (mirr1.Count() == 4 && mirr2.Count() == 4)
                        {
                            PlateSurface surface2 = item2.Surface;
                            PlateSurface surface3 = item3.Surface;
                            List<IPoint3D> spp1 = mirr1.SelectMany(s => new IPoint3D[] { s.StartPoint, s.EndPoint }).Distinct().ToList();
                            List<IPoint3D> spp2 = mirr2.SelectMany(s => new IPoint3D[] { s.StartPoint, s.EndPoint }).Distinct().ToList();
                            List<(double, IPoint3D)> spp1o = spp1.Select(x => (Math.Abs(surface3.GetDistanceToPoint(x)), x)).ToList();
                            spp1o.SortByDistance();
                            if (spp1o.Count(c => TemplatesTools.AlmostEqual(c.Item1, tolerance, 0.00001)) == 2)
                            {
                                crossCheck = false;
                            }
                            List<(double, IPoint3D)> spp2o = spp2.Select(x => (Math.Abs(surface2.GetDistanceToPoint(x)), x)).ToList();
                            spp2o.SortByDistance();
                            if (spp2o.Count(c => TemplatesTools.AlmostEqual(c.Item1, tolerance, 0.00001)) == 2)
                            {
                                crossCheck = false;
                            }
                        }
                    }

                    if (crossCheck)
                    {
                        int i = 0;
                        while (i < clashL.Count)
                        {
                            IPlateWeldClash dd = checkClash(clashL[i], item2, item3);
                            if (TemplatesTools.Exist(dd))
                            {
                                model.Clashes.Add(dd);
                            }
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This builds a rectangle along the intersection line, offset by half of item2's thickness
        /// on both sides of its normal. The rectangle runs from corner pp3 through pp2, p333 and
        /// pp. The cutting plane sits at pp3 and is spanned by the line direction and the normal.
        /// </summary>
        private static IPlateWeldClash checkClash(Line3D item, IPlate item2, IPlate item3)
        {
            Media3D.Point3D start = item.P1;
            Media3D.Point3D end = item.P2;
            Vector3D normal = item2.Surface.Normal.ToVector();
            Media3D.Vector3D toMove = (new Vector3D(normal) * (item2.Thickness * 0.5)).ToMediaVector();
            Media3D.Vector3D toMove2 = (new Vector3D(normal) * (-1 * item2.Thickness * 0.5)).ToMediaVector();
            Point3D pp = start.ToPoint3D();
            Point3D pp3 = start.ToPoint3D();
            Point3D p333 = end.ToPoint3D();
            Point3D pp2 = end.ToPoint3D();
            pp.Offset(ref toMove);
            p333.Offset(ref toMove);
            pp3.Offset(ref toMove2);
            pp2.Offset(ref toMove2);
            Region3D regionClash = new();

            LineSegment3D segmentAC = new(pp3, pp2);
            LineSegment3D segmentcd = new(pp2, p333);
            LineSegment3D segmentdb = new(p333, pp);
            LineSegment3D segmentba = new(pp, pp3);

            regionClash.Outline = new PolyLine3D(new List<ISegment3D> { segmentAC, segmentcd, segmentdb, segmentba });
            Vector3D vector3D = (pp2 - pp3).Normalize;
            Vector3D vector3D2 = (pp - pp3).Normalize;
            Matrix44 testOfCollision = Matrix44.CreateTranslation(pp3, vector3D, vector3D2);
            if (regionClash.IntersectsWithPlane(testOfCollision))
            {
                IConnectedBeam connectedBeam2 = item3.Owner as IConnectedBeam;
                // Against a plate of a bearing beam, item2's thickness is recorded. Otherwise
                // item3's thickness is recorded.
                double plateThickness = ((connectedBeam2 != null && connectedBeam2.IsBearing) ? item2.Thickness : item3.Thickness);
                Clash clash = new();
                clash.Region = regionClash;
                clash.CuttingPlane = testOfCollision;
                clash.PlateThickness = plateThickness;
                Clash cl = clash;
                PlateWeldClash plateWeldClash3 = new();
                plateWeldClash3.Type = ClashType.PlateClash;
                PlateWeldClash plateWeldClash2 = plateWeldClash3;

                List<IPlate> list = new(2);
                list.Add(item2);
                list.Add(item3);
                plateWeldClash2.PlatesInContact = list;
                plateWeldClash3.AddClash(cl);
                return plateWeldClash3;
            }
            // Null means no clash, and the caller skips it.
            return null;
        }

        private static void SortByDistance(this List<(double, IPoint3D)> listOfPoints)
        {
            // Values within 1e-10 of each other compare as equal.
            listOfPoints.Sort((s, s2) =>
            {
                if (s.Item1.IsLesser(s2.Item1, 1e-10))
                {
                    return -1;
                }
                if (s.Item1.IsGreater(s2.Item1, 1e-10))
                {
                    return 1;
                }
                return 0;
            });
        }

        private static List<(IPlate, IPlate)> SplitToPairs(IEnumerable<IPlate> plates)
        {
            List<(IPlate, IPlate)> pairs = Enumerable.Range(0, plates.Any() ? plates.Count() - 1 : 0)
                .Select(i => new { Index = i, Plate = plates.ElementAt(i) })
                .SelectMany(t => plates.Skip(t.Index + 1), (t, plate) => new { First = t, Other = plate })
                .Where(t => t.First.Plate.Owner != t.Other.Owner)
                .Select(t => (t.First.Plate, t.Other))
                ?.ToList();
            // Pairs are ordered by the first plate's PlateOrder. List.Sort is not stable, so pairs
            // with equal order can come out in any order.
            pairs?.Sort((x, y) =>
            {
                var a = x.Item1.PlateOrder;
                var b = y.Item1.PlateOrder;
                if (a < b)
                {
                    return -1;
                }
                if (a > b)
                {
                    return 1;
                }
                return 0;
            });
            return pairs;
        }

        /// <summary>
        /// This returns false for a null or empty set. It returns true only when no polyline
        /// reports FoundNoCrossing or PointsNotAtSameSide for the point.
        /// </summary>
        private static bool checkPointInArea(IPoint3D p, IEnumerable<IPolyLine3D> region)
        {
            double minDistance = 1e-4;
            if (!TemplatesTools.Exist(region) || region.Count() == 0)
            {
                return false;
            }

            bool notFound = true;
            foreach (IPolyLine3D item in region)
            {
                IntersectionResults intersectionResults = item.IntersectsWithPointWithDistance(p, minDistance, 0.0001, false);
                if (intersectionResults == IntersectionResults.FoundNoCrossing || intersectionResults == IntersectionResults.PointsNotAtSameSide)
                {
                    notFound = false;
                    break;
                }
            }
            return notFound;
        }
    }
}
