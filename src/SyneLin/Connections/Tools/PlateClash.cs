/*
 * Finds clashes between plates of a connection model, adds each one to the model's Clashes
 * collection, and can report a text summary as a non-conformity. PlateClashCheck splits the plates
 * into member plates and standalone connection plates. It then builds three pair sets: member
 * plates of different owners, connection plates with each other, and connection plates with member
 * plates. fillSet passes each pair to fillClash. Parallel plates are compared by a 2D overlap in
 * Clipper; non-parallel plates are compared through the lines where their outlines intersect, and
 * checkClash turns each line into a thin rectangular clash. The static model field is shared
 * state: PlateClashCheck assigns it before any pair is tested, and the summary is built afterwards
 * from the model's PlateWeldClashes collection.
 */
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
        /// Assigned at the start of every PlateClashCheck call and read by fillClash and checkClash
        /// when they add clashes, so those helpers only work after PlateClashCheck has set it.
        /// </summary>
        private static IConnectionModel model;

        private readonly static IIdeaLogger s_logger = IdeaLoggerFactory.Singleton.CreateLogger("Plate clash",
                   default(LoggerCreationOptions));

        /// <summary>
        /// addClashToContextAsNonConformity only decides whether the summary reaches
        /// scriptContext.NonConformities; clashes are added to model.Clashes whether it is true or
        /// false.
        /// </summary>
        public static void PlateClashCheck(IScriptExecutionContext scriptContext, IConnectionModel model, bool addClashToContextAsNonConformity)
        {
            s_logger.LogDebug("PlateClashCheck");
            PlateClash.model = model;
            // One Clipper instance serves every parallel pair; fillClash clears it before loading
            // each new pair of regions.
            ClipperController clipper = new(5, 1e+8, false);
            clipper.Log = false;
            // A beam counts here if it is Solid or has IsBearing set. Its plates are kept out of
            // conectPlates and are never used to build otherPlates, so they appear in none of the
            // pair sets tested below.
            IEnumerable<KeyValuePair<int, IConnectedBeam>> bearingBeams = model.Beams.Where(p => p.Value.BeamType == BeamType.Solid || p.Value.IsBearing);
            IEnumerable<IPlate> ownPlates = bearingBeams.SelectMany(p => p.Value.Plates.Values);
            // Except compares whole key-value entries and also drops duplicates, so each remaining
            // beam appears once.
            IEnumerable<IConnectedBeam> otherBeams = model.Beams.Except(bearingBeams).Select(p => p.Value);
            IEnumerable<IPlate> otherPlates = otherBeams.SelectMany(p => p.Plates.Values);
            // Connection plates are the plates in model.Plates that are not in the Plates
            // collection of any beam.
            IEnumerable<IPlate> conectPlates = model.Plates.Values.Except(otherPlates).Except(ownPlates);

            // This is a bit test, so a plate is dropped whenever its PartType includes the
            // NegativeVolume flag, even if other flags are also set.
            IEnumerable<IPlate> exclPlates = conectPlates.Where(p => ((int)p.PartType & (int)ConnectionPartType.NegativeVolume) > 0);
            conectPlates = conectPlates.Except(exclPlates);
            // Reusing exclPlates is harmless because the earlier Except already captured the first
            // filtered sequence, not the variable.
            exclPlates = conectPlates.Where(p => p.IsTimberPart());
            conectPlates = conectPlates.Except(exclPlates);

            // otherPlates is rebuilt from the beams returned by GetOrderedBeams, so member plates
            // are paired and tested in that beam order.
            IEnumerable<IConnectedBeam> other = model.GetOrderedBeams(otherBeams);
            otherPlates = other.SelectMany(p => p.Plates.Values);
            List<(IPlate, IPlate)> memberPairs = SplitToPairs(otherPlates);

            // The range runs to Count - 1, and each index is paired with every later plate. This
            // gives each unordered pair once. Three plates A, B, C give (A,B), (A,C), (B,C); zero
            // or one plate gives no pairs.
            IEnumerable<(IPlate, IPlate)> pairs = Enumerable.Range(0, conectPlates.Any() ? conectPlates.Count() - 1 : 0)
                .Select(i => new { Index = i, Plate = conectPlates?.ElementAt(i) })
                .SelectMany(t => conectPlates?.Skip(t.Index + 1), (t, plate) => (t.Plate, plate));
            // Two ownerless opening plates made by the same IPlateOpeningParam are not tested
            // against each other.
            IEnumerable<(IPlate, IPlate)> samepair = pairs.Where(t => t.Item1.Owner == null && t.Item2.Owner == null
                && t.Item1.PartType == ConnectionPartType.OpeningPlate && t.Item2.PartType == ConnectionPartType.OpeningPlate
                && t.Item1.Generator is IPlateOpeningParam opening && t.Item2.Generator is IPlateOpeningParam opening2
                && opening == opening2);
            pairs = pairs.Except(samepair);
            // Every connection plate is paired with every member plate. The connection plate is
            // always first, so its plane and thickness are the reference in fillClash.
            IEnumerable<(IPlate, IPlate)> conectOtherPairs = conectPlates.SelectMany(p => otherPlates, (conn, plate) => (conn, plate));
            // These pairs are not tested: an ownerless default-type timber connecting plate
            // against a plate owned by a bearing beam.
            IEnumerable<(IPlate, IPlate)> weldPairs = conectOtherPairs.Where(t => t.Item1.Owner == null
                && t.Item1.Generator is ITimberConnectingPlateParam timberParam
                && timberParam.PlateType == TimberConnectingPlateType.Default
                && t.Item1.PartType == ConnectionPartType.TimberConnectingPlate
                && t.Item2.Owner is IConnectedBeam beam && beam.IsBearing
                && t.Item2.Owner == beam);
            IEnumerable<(IPlate, IPlate)> checkedPairs = conectOtherPairs.Except(weldPairs);

            // The three sets are tested in this order, which is also the order their clashes are
            // appended to model.Clashes.
            fillSet(memberPairs, clipper);
            fillSet(pairs, clipper);
            fillSet(checkedPairs, clipper);

            // When the model has no PlateWeldClashes, no summary or non-conformity is produced and
            // the second log call is skipped.
            if (model.PlateWeldClashes.Count > 0)
            {
                // Holds at most one representative pair per combination of owners or ownerless
                // plates, so repeated clashes between the same members are reported once.
                List<(IPlate, IPlate)> hasClashPairs = new();
                foreach (var clashEntry in model.PlateWeldClashes)
                {
                    IPlateWeldClash conn = clashEntry.Value;
                    List<IConnectionPart> contactParts = conn.ContactPlanElements.ToList();
                    // An entry is skipped unless it has exactly two contact elements and both are
                    // plates.
                    if (contactParts.Count == 2)
                    {
                        IConnectionPart contactPart = contactParts[0];
                        IPlate prev = contactPart as IPlate;
                        if (prev != null)
                        {
                            contactPart = contactParts[1];
                            IPlate curr = contactPart as IPlate;
                            if (curr != null)
                            {
                                bool ownersListed = false;
                                bool plateAndOwnerListed = false;
                                bool ownerAndPlateListed = false;
                                bool platesListed = false;
                                // The duplicate test matches an owned plate by its owner and an
                                // ownerless plate by identity. It is order-sensitive: after (plate
                                // of B1, plate of B2) is listed, another B1/B2 clash is skipped,
                                // but a B2/B1 clash is not matched by it.
                                if (prev.Owner != null && curr.Owner != null)
                                {
                                    ownersListed = hasClashPairs.Any((t) => t.Item1.Owner == prev.Owner && t.Item2.Owner == curr.Owner);
                                }
                                else if (prev.Owner == null && curr.Owner != null)
                                {
                                    plateAndOwnerListed = hasClashPairs.Any((t) => t.Item1 == prev && t.Item2.Owner == curr.Owner);
                                }
                                else if (prev.Owner != null && curr.Owner == null)
                                {
                                    ownerAndPlateListed = hasClashPairs.Any((t) => t.Item1.Owner == prev.Owner && t.Item2 == curr);
                                }
                                else if (prev.Owner == null && curr.Owner == null)
                                {
                                    platesListed = hasClashPairs.Any((t) => t.Item1 == prev && t.Item2 == curr);
                                }

                                if (!(ownersListed || plateAndOwnerListed || ownerAndPlateListed || platesListed))
                                {
                                    hasClashPairs.Add((prev, curr));
                                }
                            }
                        }
                    }
                }

                string summary = "";
                for (int i = 0; i < hasClashPairs.Count; i++)
                {
                    (IPlate, IPlate) pair = hasClashPairs[i];
                    IPlate plate = pair.Item1;
                    IPlate plate2 = pair.Item2;
                    string name;
                    string name2;
                    // Each side is encoded as "1" when its owner is a connected beam and "2"
                    // otherwise. The two codes are joined into a key such as "1_2" to pick the
                    // message.
                    int clashObject = plate.Owner is IConnectedBeam ? 1 : 2;
                    string kind = clashObject.ToString();
                    clashObject = plate2.Owner is IConnectedBeam ? 1 : 2;
                    string kind2 = clashObject.ToString();
                    switch (kind + "_" + kind2)
                    {
                        case "1_1":
                            name = plate.Owner.Name;
                            name2 = plate2.Owner.Name;
                            summary += string.Format(Messages.MemberClashesWithMember, name, name2);
                            break;
                        case "1_2":
                            name = plate.Owner.Name;
                            name2 = plate2.GetFriendlyName();
                            // The arguments are swapped here so that PlateClashesWithMember always
                            // gets the plate name first and the member name second, as in the
                            // "2_1" case.
                            summary += string.Format(Messages.PlateClashesWithMember, name2, name);
                            break;
                        case "2_1":
                            name = plate.GetFriendlyName();
                            name2 = plate2.Owner.Name;
                            summary += string.Format(Messages.PlateClashesWithMember, name, name2);
                            break;
                        case "2_2":
                            name = plate.GetFriendlyName();
                            name2 = plate2.GetFriendlyName();
                            summary += string.Format(Messages.PlateClashesWithPlate, name, name2);
                            break;
                        default:
                            name = plate.GetFriendlyName();
                            name2 = plate2.GetFriendlyName();
                            summary += string.Format(Messages.PartClashesWithPart, name, name2);
                            break;
                    }

                    // A newline follows every entry except the one equal to the last listed pair.
                    // Listed pairs do not repeat, so only the final entry has no trailing newline.
                    IPlate first = pair.Item1;
                    IPlate second = pair.Item2;
                    (IPlate, IPlate) last = hasClashPairs.Last();
                    IPlate lastFirst = last.Item1;
                    IPlate lastSecond = last.Item2;
                    if (first != lastFirst || second != lastSecond)
                    {
                        summary += "\n";
                    }
                }

                // An empty summary is possible when no entry passed the two-plate filter; then
                // nothing is added even if the flag is set.
                if (!string.IsNullOrEmpty(summary) && addClashToContextAsNonConformity)
                {
                    OperationError clashError = new(Messages.plateClashChach);
                    clashError.Severity = default(NonConformitySeverity);
                    clashError.NoObjectNo = int.MinValue;
                    clashError.NonConformityDescription = summary;
                    scriptContext.NonConformities.Add(clashError);
                }
                s_logger.LogDebug("PlateClashCheck");
            }
        }

        private static void fillSet(IEnumerable<(IPlate, IPlate)> pairs, ClipperController clipper)
        {
            foreach (var pair in pairs)
            {
                IPlate plate = pair.Item1;
                IPlate otherPlate = pair.Item2;
                fillClash(plate, otherPlate, clipper);
            }
        }

        /// <summary>
        /// The first plate is the reference for the test: its principal axis gives the 2D frame for
        /// parallel pairs and its thickness sizes the clash rectangle for non-parallel pairs.
        /// </summary>
        private static void fillClash(IPlate plate, IPlate otherPlate, ClipperController clipper)
        {
            // Used to shrink the overlap limit for parallel plates and as the corner distance
            // compared in the four-segment test below.
            double tolerance = 2e-3;

            // A parallel pair that is too far apart leaves this branch without recording anything,
            // and the non-parallel test is not tried for it.
            if (plate.IsParallelTo(otherPlate, 1.7453292519057202e-05))
            {
                Media3D.Point3D otherOrigin = otherPlate.Surface.Origin;
                double pDistance = Math.Abs(plate.Surface.GetDistanceToPoint(ref otherOrigin));
                // The plates overlap through their thickness when their mid-surfaces are closer
                // than half of both thicknesses combined, less the tolerance. For thicknesses 0.01
                // and 0.02 the limit is 0.005 + 0.01 - 0.002 = 0.013.
                double limit = plate.Thickness * 0.5 + otherPlate.Thickness * 0.5 - tolerance;
                if (pDistance.IsLesser(limit, 1e-10))
                {
                    // Both regions are projected into plate's principal plane so that Clipper
                    // compares them in one 2D frame. Each region it returns is moved back to
                    // global coordinates and recorded as its own clash.
                    IRegion2D region2D = plate.PrincipalRegion.RegionInPlane(plate.PrincipalAxis);
                    IRegion2D region2D2 = otherPlate.PrincipalRegion.RegionInPlane(plate.PrincipalAxis);
                    clipper.Clear();
                    clipper.AddRegion(region2D, PolyType.ptSubject);
                    clipper.AddRegion(region2D2, PolyType.ptClip);
                    // ToArray takes the results once, before each region is converted and
                    // transformed to global coordinates.
                    IEnumerable<IRegion2D> overlaps = clipper.Execute();
                    foreach (IRegion2D overlap in overlaps.ToArray())
                    {
                        IRegion3D iRegion3D = overlap.RegionFrom2DPoints();
                        GeomOperation.TransformToGCS(plate.PrincipalAxis, iRegion3D);
                        // The cutting plane uses plate's principal axis, moved to the first
                        // outline point of the overlap region.
                        Matrix44 cutPlane = new Matrix44(plate.PrincipalAxis);
                        cutPlane.Origin = iRegion3D.Outline.Segments.First().StartPoint;
                        if (iRegion3D.IntersectsWithPlane(cutPlane))
                        {
                            Clash cl = new();
                            cl.Region = iRegion3D;
                            cl.CuttingPlane = cutPlane;
                            cl.PlateThickness = plate.Thickness;

                            PlateWeldClash plateWeldClash = new();
                            plateWeldClash.Type = ClashType.PlateClash;

                            List<IPlate> platesInContact = new(2);
                            platesInContact.Add(plate);
                            platesInContact.Add(otherPlate);
                            plateWeldClash.PlatesInContact = platesInContact;
                            plateWeldClash.AddClash(cl);
                            model.Clashes.Add(plateWeldClash);
                        }
                    }
                    return;
                }
            }
            else
            {
                // For non-parallel plates, each line where the two outlines meet is a candidate
                // clash line.
                Polygon3D p1 = new Polygon3D(plate.PrincipalRegion.Outline);
                Polygon3D p2 = new Polygon3D(otherPlate.PrincipalRegion.Outline);
                List<Line3D> clashL = p1.IntersectWithPolygon(p2);
                if (clashL.Count > 0)
                {
                    // When either plate has openings, the whole pair is dropped as soon as one
                    // line has both ends passing checkPointInArea against the openings of the same
                    // plate. Any other lines of that pair are not checked.
                    if (plate.PrincipalRegion.Openings.Any() || otherPlate.PrincipalRegion.Openings.Any())
                    {
                        foreach (Line3D line in clashL)
                        {
                            IPoint3D pp = line.P1.ToIPoint3D();
                            IPoint3D pp2 = line.P2.ToIPoint3D();
                            bool startInPlateArea = checkPointInArea(pp, plate.PrincipalRegion.Openings);
                            bool endInPlateArea = checkPointInArea(pp2, plate.PrincipalRegion.Openings);
                            bool startInOtherArea = checkPointInArea(pp, otherPlate.PrincipalRegion.Openings);
                            bool endInOtherArea = checkPointInArea(pp2, otherPlate.PrincipalRegion.Openings);

                            if (startInPlateArea && endInPlateArea || startInOtherArea && endInOtherArea)
                            {
                                return;
                            }
                        }
                    }

                    // At least one line must have both ends passing checkPointInArea against both
                    // plate outlines; otherwise the pair records nothing.
                    bool crossCheck = false;
                    foreach (Line3D line in clashL)
                    {
                        IPoint3D pp = line.P1.ToIPoint3D();
                        IPoint3D pp2 = line.P2.ToIPoint3D();
                        IPolyLine3D[] plateOutline = new IPolyLine3D[] { plate.PrincipalRegion.Outline };
                        bool startInPlateArea = checkPointInArea(pp, plateOutline);
                        bool endInPlateArea = checkPointInArea(pp2, plateOutline);
                        IPolyLine3D[] otherOutline = new IPolyLine3D[] { otherPlate.PrincipalRegion.Outline };
                        bool startInOtherArea = checkPointInArea(pp, otherOutline);
                        bool endInOtherArea = checkPointInArea(pp2, otherOutline);
                        if (startInPlateArea && endInPlateArea && startInOtherArea && endInOtherArea)
                        {
                            crossCheck = true;
                            break;
                        }
                    }
                    if (!crossCheck)
                    {
                        return;
                    }

                    IEnumerable<ISegment3D> plateSegments = plate.PrincipalRegion.Outline.Segments;
                    IEnumerable<ISegment3D> otherSegments = otherPlate.PrincipalRegion.Outline.Segments;
                    if (!tolerance.IsZero(1e-9))
                    {
                        // This test only applies when both outlines have exactly four segments.
                        // The distinct corners of each plate are measured against the other
                        // plate's surface. If exactly two corners lie at about the tolerance
                        // distance, the pair is not recorded.
                        if (plateSegments.Count() == 4 && otherSegments.Count() == 4)
                        {
                            PlateSurface plateSurface = plate.Surface;
                            PlateSurface otherSurface = otherPlate.Surface;
                            List<IPoint3D> spp1 = plateSegments.SelectMany(s => new IPoint3D[] { s.StartPoint, s.EndPoint }).Distinct().ToList();
                            List<IPoint3D> spp2 = otherSegments.SelectMany(s => new IPoint3D[] { s.StartPoint, s.EndPoint }).Distinct().ToList();
                            List<(double, IPoint3D)> spp1o = spp1.Select(x => (Math.Abs(otherSurface.GetDistanceToPoint(x)), x)).ToList();
                            // Sorting does not change the counts that follow; it only orders the
                            // list by distance.
                            spp1o.SortByDistance();
                            if (spp1o.Count(c => TemplatesTools.AlmostEqual(c.Item1, tolerance, 0.00001)) == 2)
                            {
                                crossCheck = false;
                            }
                            List<(double, IPoint3D)> spp2o = spp2.Select(x => (Math.Abs(plateSurface.GetDistanceToPoint(x)), x)).ToList();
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
                        // Each intersection line is tested on its own, so one pair can add several
                        // clashes to model.Clashes.
                        while (i < clashL.Count)
                        {
                            IPlateWeldClash dd = checkClash(clashL[i], plate, otherPlate);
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
        /// This builds a rectangle along the intersection line, offset by half of plate's thickness
        /// on both sides of its normal. The rectangle runs from corner pp3 through pp2, p333 and
        /// pp. The cutting plane sits at pp3 and is spanned by the line direction and the normal.
        /// </summary>
        private static IPlateWeldClash checkClash(Line3D line, IPlate plate, IPlate otherPlate)
        {
            Media3D.Point3D start = line.P1;
            Media3D.Point3D end = line.P2;
            Vector3D normal = plate.Surface.Normal.ToVector();
            // The rectangle's corners are the line's ends moved half of plate's thickness along
            // and against its normal. For thickness 0.02, a start at (0,0,0) and normal +Z, pp is
            // (0,0,0.01) and pp3 is (0,0,-0.01).
            Media3D.Vector3D toMove = (new Vector3D(normal) * (plate.Thickness * 0.5)).ToMediaVector();
            Media3D.Vector3D toMove2 = (new Vector3D(normal) * (-1 * plate.Thickness * 0.5)).ToMediaVector();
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
            // The plane's first axis runs along the line from pp3 to pp2, and its second axis runs
            // across the thickness from pp3 to pp.
            Vector3D lineDirection = (pp2 - pp3).Normalize;
            Vector3D normalDirection = (pp - pp3).Normalize;
            Matrix44 testOfCollision = Matrix44.CreateTranslation(pp3, lineDirection, normalDirection);
            // If the rectangle does not intersect its own cutting plane, null is returned and
            // fillClash records nothing for this line.
            if (regionClash.IntersectsWithPlane(testOfCollision))
            {
                IConnectedBeam otherBeam = otherPlate.Owner as IConnectedBeam;
                // Against a plate of a bearing beam, plate's thickness is recorded. Otherwise
                // otherPlate's thickness is recorded.
                double plateThickness = ((otherBeam != null && otherBeam.IsBearing) ? plate.Thickness : otherPlate.Thickness);
                Clash clash = new();
                clash.Region = regionClash;
                clash.CuttingPlane = testOfCollision;
                clash.PlateThickness = plateThickness;
                Clash cl = clash;
                PlateWeldClash plateWeldClash3 = new();
                plateWeldClash3.Type = ClashType.PlateClash;
                PlateWeldClash plateWeldClash2 = plateWeldClash3;

                List<IPlate> platesInContact = new(2);
                platesInContact.Add(plate);
                platesInContact.Add(otherPlate);
                plateWeldClash2.PlatesInContact = platesInContact;
                plateWeldClash3.AddClash(cl);
                return plateWeldClash3;
            }
            return null;
        }

        /// <summary>
        /// Distances that differ by less than 1e-10 compare as equal. List.Sort is not stable, so
        /// points with equal distances may end up in any order.
        /// </summary>
        private static void SortByDistance(this List<(double, IPoint3D)> listOfPoints)
        {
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

        /// <summary>
        /// Builds every unordered pair of plates whose owners differ, in input order, then sorts
        /// them by the first plate's PlateOrder. For A1, A2 owned by A and B1 owned by B, the pairs
        /// are (A1,B1) and (A2,B1).
        /// </summary>
        private static List<(IPlate, IPlate)> SplitToPairs(IEnumerable<IPlate> plates)
        {
            List<(IPlate, IPlate)> pairs = Enumerable.Range(0, plates.Any() ? plates.Count() - 1 : 0)
                .Select(i => new { Index = i, Plate = plates.ElementAt(i) })
                .SelectMany(t => plates.Skip(t.Index + 1), (t, plate) => new { First = t, Other = plate })
                .Where(t => t.First.Plate.Owner != t.Other.Owner)
                .Select(t => (t.First.Plate, t.Other))
                ?.ToList();
            // Only Item1.PlateOrder is compared and the sort is not stable, so pairs with equal
            // PlateOrder keep no guaranteed order.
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
        /// Returns false for a null or empty set of polylines. It also returns false as soon as any
        /// polyline reports FoundNoCrossing or PointsNotAtSameSide for the point. In every other
        /// case it returns true.
        /// </summary>
        private static bool checkPointInArea(IPoint3D p, IEnumerable<IPolyLine3D> region)
        {
            // This value is passed as the distance argument; the next argument, 0.0001, is passed
            // as a separate literal of the same size.
            double minDistance = 1e-4;
            if (!TemplatesTools.Exist(region) || region.Count() == 0)
            {
                return false;
            }

            bool notFound = true;
            foreach (IPolyLine3D polyLine in region)
            {
                IntersectionResults intersectionResults = polyLine.IntersectsWithPointWithDistance(p, minDistance, 0.0001, false);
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
