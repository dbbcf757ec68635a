/*
 * Builds stiffening rib plates for a connection from an IRibParam and returns them as an array.
 * Execute checks the parameters and finds the plate the ribs stand on, either taken straight from
 * BaseObject or searched for around a base beam. It then branches. For a hollow circular parent
 * beam it places ribs at stepped angles around the tube, each on the uncoiled segment plate under
 * that angle. Otherwise it finds the edge of the rib parent plate that lies in the parent plate's
 * plane and passes it to Execute1Sidebar, which sets up the frame for one side and has
 * CreateRib1Sidebar lay ribs along that edge. Every rib is built as a closed outline, registered
 * through model.Builder.CreateRibPlate, optionally welded to both plates, and appended to one
 * shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using PolyLine3D = CI.Geometry3D.PolyLine3D;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Creates rib.
    /// </summary>
    [Guid("6187C14E-2E64-42FD-B5F9-165E75CB5BAC")]
    public class CreateRibCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRibCommand"/> class.
        /// </summary>
        public CreateRibCommand()
        {
        }

        /// <inheritdoc/>
        public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // Returns the plate array produced by the static Execute unchanged.
            return Execute(context, param, model);
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Context of executed code.</param>
        /// <param name="param">Params.</param>
        /// <param name="model">The connection model.</param>
        /// <returns>Plates which are part of the created rib.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">HelperScriptManager;35009;Parameters have wrong type.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">HelperScriptManager;35004;Command is not allowed for selected part.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">HelperScriptManager;35015;Chamfer shape isn't supported for non orthogonal beams.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">HelperScriptManager;35011;Invalid usage of helper command.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">HelperScriptManager;35020;Plate too small.</exception>
        public static IPlate[] Execute(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // Any param that does not implement IRibParam, null included, fails with 35009 before
            // any geometry is computed.
            var paraRib = param as IRibParam;
            if (paraRib == null)
            {
                throw ScriptHelper.CreateCOMException(Strings.Id35009_ParametersHaveWrongType);
            }

            // Reference comparison after an as-cast: a base object that is not a beam becomes null
            // here, so this rejects a base beam that is the parent beam itself, and also the
            // pairing of a null parent beam with a non-beam base object.
            if (paraRib.ParentBeam == paraRib.BaseObject as IConnectedBeam)
            {
                throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(Strings.Id35004_CommandIsNotAllowedForSelectedPart);
            }

            // The right weldable length is checked against the plate length and the left one
            // against the plate height; in the Chamfer outlines these are the sizes of the corner
            // cut along the beam and along the rib height.
            double plateWidth = paraRib.OutWeldableLengthRight;
            double plateHeight = paraRib.OutWeldableLengthLeft;

            // Valid means 0 < value <= limit within 1e-10; for example, with LengthPlate 100 a
            // right length of 0 or 120 is invalid, and 100 is valid.
            bool isValidWidth = Math2D.IsGreater(plateWidth, 0d, 1e-10) && Math2D.IsLessOrEqual(plateWidth, paraRib.LengthPlate, 1e-10);
            bool isValidHeight = Math2D.IsGreater(plateHeight, 0d, 1e-10) && Math2D.IsLessOrEqual(plateHeight, paraRib.HeightPlate, 1e-10);

            // Out-of-range cut sizes only raise an error for the Chamfer shape; Triangular and
            // Rectangular outlines never read these two values.
            if (!isValidWidth || !isValidHeight)
            {
                if (paraRib.PlateShapeCode == PlateShapeCode.Chamfer)
                {
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(Strings.Id35015_ChamferShapeIsnTSupportedForNonOrthogonalBeams);
                }
            }

            ConnectedBeamTools.CheckBeamSection(new[] { paraRib.ParentBeam });
            // Every rib created by either branch is appended here, and the list becomes the
            // returned array.
            var plates = new List<IPlate>();

            PlateSideCode side = paraRib.PlateSide;
            PositionCode weldDistributionType = paraRib.DistributionCode;
            IConnectionPart oldPlatePart = paraRib.BaseObject;
            IConnectedBeam parentBeam = paraRib.ParentBeam;
            IPlate ribParentPlate = paraRib.ParentPlate;
            // The ribs are welded to this plate along their base edge; it is null when BaseObject
            // is a beam, and is then resolved from that beam below.
            IPlate parentPlate = paraRib.BaseObject as IPlate;

            // Resolution order: a middle-line lookup with socket detection, then the same lookup
            // without it, then a nearest-plate search among the connection's plates.
            if (parentPlate == null)
            {
                IConnectedBeam baseBeam = paraRib.BaseObject as IConnectedBeam;
                if (baseBeam == null)
                {
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(Strings.Id35002_CommandIsNotAllowedForSelectedPart);
                }

                ConnectedBeamTools.CheckBeamSection(new[] { baseBeam });

                bool detectBeamSocket = true;
                // Built up front but only thrown when the first lookup reports failure.
                string invalidAngle = string.Concat(Strings.Id35010_InvalidAngleBetweenBeams, baseBeam.Name, parentBeam.Name);

                // The plane output is discarded; only the success flag and the candidate plates
                // are used.
                bool found = BeamBeamBaseConverter.TryGetBeamMiddleLine(baseBeam, parentBeam, detectBeamSocket, true, out Plane3D _, out ICollection<IPlate> possiblePlates);
                if (!found)
                {
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(invalidAngle);
                }

                // Only a null collection triggers the retry; an empty collection skips it and then
                // fails the count check below with 35011.
                if (possiblePlates == null)
                {
                    detectBeamSocket = false;
                    found = BeamBeamBaseConverter.TryGetBeamMiddleLine(baseBeam, parentBeam, detectBeamSocket, true, out Plane3D _, out possiblePlates);
                    // If the retry itself fails, nothing happens in this block, possiblePlates
                    // stays null, and the check after it throws 35011.
                    if (!found || possiblePlates == null)
                    {
                        if (found)
                        {
                            // The six plates on the faces of the base beam's circumscribed box are
                            // excluded, so only other plates of the connection can serve as the
                            // base.
                            ICircumscribedBox box = baseBeam.CircumscribedBox;
                            var excludedPlates = new List<IPlate>();
                            excludedPlates.Add(box.Top.Plate);
                            excludedPlates.Add(box.Bottom.Plate);
                            excludedPlates.Add(box.Left.Plate);
                            excludedPlates.Add(box.Right.Plate);
                            excludedPlates.Add(box.Front.Plate);
                            excludedPlates.Add(box.Back.Plate);

                            // Deferred query; it is enumerated once by the loop below.
                            IEnumerable<IPlate> candidatePlates = baseBeam.Connection.Plates.Where(pl => !excludedPlates.Contains(pl));

                            StraightLine middle = parentBeam.CenterLine;
                            Point3D middlePoint = middle.Point;
                            Vector3D dir = middle.Direction;

                            // Chooses the candidate whose plane is hit nearest to the parent
                            // center line's point along that line; for hits at 40 and 15 the
                            // second plate wins, and the strict comparison keeps the earlier plate
                            // on a tie.
                            double minDist = double.PositiveInfinity;
                            IPlate basePlate = null;
                            foreach (var item in candidatePlates)
                            {
                                Point3D newPoint = ScriptHelper.GetPlaneIntersection(item.Plane, middlePoint, dir);
                                double dist = Math.Abs(ScriptHelper.ComputeDistance(ScriptHelper.ToPoint3D(middlePoint), ScriptHelper.ToPoint3D(newPoint)));
                                if (dist < minDist)
                                {
                                    minDist = dist;
                                    basePlate = item;
                                }
                            }

                            // Stays null when no candidate gives a distance below infinity, for
                            // example when every plate of the connection was excluded.
                            if (basePlate != null)
                            {
                                possiblePlates = new IPlate[] { basePlate };
                            }
                            else
                            {
                                string msg = string.Concat(Strings.Id35011_InvalidUsageOfHelperCommand, baseBeam.Name);
                                throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(msg);
                            }
                        }
                    }
                }

                // When several plates qualify, only the first one in the collection is used.
                if (possiblePlates != null && possiblePlates.Count > 0)
                {
                    parentPlate = possiblePlates.First();
                }
                else
                {
                    string msg = string.Concat(Strings.Id35011_InvalidUsageOfHelperCommand, baseBeam.Name);
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(msg);
                }
            }

            // Created once, so all ribs from this call share the same material object.
            IMaterial material = PlateTools.CreatePlateMaterial(context, paraRib.MaterialPlate, parentPlate);

            if (ConnectedBeamTools.IsHollowCircular(parentBeam))
            {
                IConnectedBeam childBeam = oldPlatePart as IConnectedBeam;
                // Tube-to-tube ribs are refused when the base object is also a hollow circular
                // beam.
                if (childBeam != null && ConnectedBeamTools.IsHollowCircular(childBeam))
                {
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(Strings.Id35013_NotAllowedForWarpedBeams);
                }

                // The first section component is cast to the circular hollow shape; diameter plus
                // margin (for example 200 + 10 = 210) becomes the length of the radial vector that
                // is rotated for each rib.
                double radialLength = (parentBeam.CrossSection.Section.Components[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow).Diameter + paraRib.MarginPositionOfPlate;
                IList<IUncoiledSegment> segments = parentBeam.UncoiledSegments;
                int segmentCount = segments.Count;
                double startAngle = paraRib.StartAngle;
                // The tube is split into equal angular sectors, one per uncoiled segment; with 16
                // segments each sector spans pi/8.
                double segmentAngle = 2d * Math.PI / segmentCount;
                int ribCount = paraRib.RibCount;
                StraightLine beamAxis = parentBeam.CenterLine;

                // For an ended beam the axis point is moved along the normalized axis by twice its
                // distance to the end of the first segment, and the direction is reversed; a 500
                // distance moves it 1000.
                if ((parentBeam.Position & ConnectedBeamPosition.Ended) != 0)
                {
                    ILineSegment3D firstSegment = parentBeam.Segments[0] as ILineSegment3D;
                    Point3D axisPoint = beamAxis.Point;
                    Point3D segmentEnd = ScriptHelper.ToPoint(firstSegment.EndPoint);
                    Vector3D toSegmentEnd = axisPoint - segmentEnd;
                    double segmentLength = Math.Abs(toSegmentEnd.Length);
                    Vector3D axisDirection = beamAxis.Direction;
                    axisDirection.Normalize();
                    Point3D oppositePoint = axisPoint + ((2d * segmentLength) * axisDirection);
                    axisDirection.Negate();
                    beamAxis = new StraightLine(ref oppositePoint, ref axisDirection);
                }

                // The axis meets the parent plate surface here; every radial line for the ribs
                // starts from this point.
                Point3D axisOrigin = ScriptHelper.GetPlaneIntersection(parentPlate.GetSurface(ref beamAxis.Point), ref beamAxis);
                // Rib counts below 1 are treated as 1; for a range of pi and 4 ribs the step is
                // pi/4, giving start, +pi/4, ..., +pi.
                double angleStep = paraRib.AngleRange / (ribCount < 1 ? 1 : ribCount);
                StraightLine beamLine = ScriptHelper.GetBeamDirection(parentBeam);
                Vector3D beamDirection = beamLine.Direction;
                beamDirection.Normalize();
                // Points along the beam's local Z and is rotated about local X by each rib's
                // angle.
                CI.Geometry3D.Vector3D radialVector = radialLength * parentBeam.LCS.AxisZ;

                // Runs ribCount + 1 times; the last index is the end rib at start + AngleRange.
                for (int index = 0; index <= ribCount; index++)
                {
                    // Drops the end rib unless IncludeEndRib is set; index 0 is never dropped, so
                    // ribCount 0 still yields one rib.
                    if (index != 0 && index == ribCount && !paraRib.IncludeEndRib)
                    {
                        continue;
                    }

                    double angle = startAngle + (index * angleStep);
                    // Angles more than one full turn beyond the start end the loop, so the ribs
                    // past that turn are not created.
                    if (Math2D.IsGreater(angle, startAngle + (2d * Math.PI), 1e-10))
                    {
                        break;
                    }

                    // Normalizes into [0, 2pi): -7 is below -2pi, turns = floor(-7 / -6.283) = 1,
                    // giving -0.717, then +2pi gives 5.566.
                    if (Math2D.IsLess(angle, 0d, 1e-10))
                    {
                        if (Math2D.IsLess(angle, -2d * Math.PI, 1e-10))
                        {
                            int turns = (int)Math.Floor(angle / (-2d * Math.PI));
                            angle += turns * 2 * Math.PI;
                        }

                        angle += 2d * Math.PI;
                    }

                    // Positive wrap: 7 gives turns = 1 and becomes 0.717.
                    if (Math2D.IsGreaterOrEqual(angle, 2d * Math.PI, 1e-10))
                    {
                        int turns = (int)Math.Floor(angle / (2d * Math.PI));
                        angle -= turns * 2 * Math.PI;
                    }

                    // The sector under the angle selects the segment; 5.566 / (pi/8) = 14.17, so
                    // segment 14 out of 16; an index outside the list fails with 35014.
                    int segmentIndex = (int)Math.Floor(angle / segmentAngle);
                    if (segmentIndex < 0 || segmentIndex >= segments.Count)
                    {
                        throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(Strings.Id35014_ApiWrapperFailure);
                    }

                    // Replaces the incoming rib parent plate with the segment plate under this
                    // rib's angle.
                    ribParentPlate = segments[segmentIndex].Plate;
                    // Plates whose normal dot product with the segment plate's normal equals 1
                    // within 1e-10; plates facing the opposite way give -1 and are excluded. The
                    // query is deferred and is enumerated again by each Count and foreach.
                    IEnumerable<IPlate> parallelPlates = parentBeam.Connection.Plates.Where(pl => Math2D.IsEqual(Vector3D.DotProduct(ribParentPlate.Plane.Normal, pl.Plane.Normal), 1d, 1e-10));
                    // A thickness of zero within 1e-9 falls back to the thickness of the segment
                    // plate chosen above.
                    double thickness = Math2D.IsZero(paraRib.Thickness, 1e-09) ? ribParentPlate.Thickness : paraRib.Thickness;
                    PlateSurface segmentSurface = ribParentPlate.GetOuterSurface(ref beamAxis.Point);
                    Vector3D radialDirection = ScriptHelper.ToVector(ScriptHelper.Rotate(radialVector, parentBeam.LCS.AxisX, angle));

                    var radialLine = new StraightLine { Point = axisOrigin, Direction = radialDirection };
                    // Foot of the rib: where the radial line from axisOrigin crosses the segment's
                    // outer surface.
                    Point3D ribOrigin = ScriptHelper.GetPlaneIntersection(segmentSurface, ref radialLine);
                    // Unit vector pointing outward from the axis origin through the foot; the rib
                    // height runs along it.
                    Vector3D ribDirection = ribOrigin - axisOrigin;
                    ribDirection.Normalize();
                    Point3D topPoint = ribOrigin + (paraRib.HeightPlate * ribDirection);
                    Point3D alongBeamPoint = ribOrigin + (paraRib.LengthPlate * beamDirection);
                    // The point LengthPlate along the beam is projected back onto the segment
                    // surface along the rib direction, so the length corner lies on the tube wall.
                    Point3D lengthPoint = ScriptHelper.GetPlaneIntersection(segmentSurface, alongBeamPoint, ribDirection);
                    CI.Geometry3D.Point3D originPt = ScriptHelper.ToCIPoint(ribOrigin);
                    CI.Geometry3D.Point3D topPt = ScriptHelper.ToCIPoint(topPoint);
                    CI.Geometry3D.Point3D lengthPt = ScriptHelper.ToCIPoint(lengthPoint);

                    IPlate rib = new Plate();
                    rib.SourceParam = paraRib;
                    rib.Material = material;
                    rib.PlateType = ConnectionPartType.Plate;
                    rib.Thickness = thickness;
                    // The local frame is built from the outward rib direction and the beam
                    // direction, with its origin at the foot.
                    Matrix44 lcs = ScriptHelper.CreateMatrix(ScriptHelper.ToVector3D(ribDirection), ScriptHelper.ToVector3D(beamDirection));
                    ScriptHelper.SetOrigin(lcs, ribOrigin);
                    rib.LCS = lcs;

                    // When several plates share the segment's orientation, the first one whose
                    // outline contains the point where the rib's local X axis meets its plane
                    // (tolerance 0.0001) becomes the wall-weld partner.
                    if (parallelPlates.Count() > 1)
                    {
                        foreach (IPlate candidate in parallelPlates)
                        {
                            var ribAxis = new StraightLine { Direction = ScriptHelper.ToVector(rib.LCS.AxisX), Point = ScriptHelper.ToPoint(rib.LCS.Origin) };
                            Point3D hitPoint = ScriptHelper.GetPlaneIntersection(candidate.Plane, ref ribAxis);
                            IntersectionResults result = ScriptHelper.PointInPolygon(candidate.Geometry.Outline, ScriptHelper.ToPoint3D(hitPoint), 0.0001, 0.0001, false);
                            if (result != IntersectionResults.NoIntersection)
                            {
                                ribParentPlate = candidate;
                                break;
                            }
                        }
                    }

                    // The outline is filled in place; each shape starts with the edge from the
                    // foot to the top and ends with the edge from the length corner back to the
                    // foot, which closes the polygon.
                    IPolyLine3D outline = rib.Geometry.Outline;
                    CI.Geometry3D.LineSegment3D basePlateEdge = null;
                    CI.Geometry3D.LineSegment3D wallEdge = null;
                    switch (paraRib.PlateShapeCode)
                    {
                        case PlateShapeCode.Triangular:
                            basePlateEdge = ScriptHelper.GetLine(originPt, topPt);
                            outline.Add(basePlateEdge);
                            outline.Add(ScriptHelper.GetLine(topPt, lengthPt));
                            wallEdge = ScriptHelper.GetLine(lengthPt, originPt);
                            outline.Add(wallEdge);
                            break;
                        case PlateShapeCode.Rectangular:
                            basePlateEdge = ScriptHelper.GetLine(originPt, topPt);
                            outline.Add(basePlateEdge);
                            // The fourth corner lies LengthPlate along the beam from the top
                            // point.
                            CI.Geometry3D.Point3D cornerPt = ScriptHelper.ToCIPoint(topPoint + (paraRib.LengthPlate * beamDirection));
                            outline.Add(ScriptHelper.GetLine(topPt, cornerPt));
                            outline.Add(ScriptHelper.GetLine(cornerPt, lengthPt));
                            wallEdge = ScriptHelper.GetLine(lengthPt, originPt);
                            outline.Add(wallEdge);
                            break;
                        case PlateShapeCode.Chamfer:
                            basePlateEdge = ScriptHelper.GetLine(originPt, topPt);
                            outline.Add(basePlateEdge);
                            // The Chamfer shape cuts the corner opposite the foot. For height 100,
                            // length 150, right 40 and left 30, the top edge runs 40 along the
                            // beam, the wall-side edge rises 30 from the length point, and a
                            // diagonal joins them, giving five edges.
                            CI.Geometry3D.Point3D chamferTopPt = ScriptHelper.ToCIPoint(topPoint + (beamDirection * paraRib.OutWeldableLengthRight));
                            CI.Geometry3D.Point3D chamferWallPt = ScriptHelper.ToCIPoint(lengthPoint + (ribDirection * paraRib.OutWeldableLengthLeft));
                            outline.Add(ScriptHelper.GetLine(topPt, chamferTopPt));
                            outline.Add(ScriptHelper.GetLine(chamferTopPt, chamferWallPt));
                            outline.Add(ScriptHelper.GetLine(chamferWallPt, lengthPt));
                            wallEdge = ScriptHelper.GetLine(lengthPt, originPt);
                            outline.Add(wallEdge);
                            break;
                        default:
                            // Any other shape code is reported as a wrong-parameter error.
                            throw ScriptHelper.CreateCOMException(Strings.Id35009_ParametersHaveWrongType);
                    }

                    // From here on the plate returned by the builder is the one used, so the welds
                    // and the result list refer to it.
                    rib = model.Builder.CreateRibPlate(context, rib);
                    // Two welds per rib, and only when a weld is set whose type is not NoWeld.
                    if (paraRib.Weld != null && paraRib.Weld.WeldType != WeldTypeCode.NoWeld)
                    {
                        // The base weld path is the reversed foot-to-top edge, shifted by the
                        // offset from the foot to its projection onto the parent plate's plane
                        // along that plane's normal; the unshifted edge is kept as the outline
                        // geometry.
                        IWeld baseWeld = model.Builder.CreateWeld(context, parentPlate, rib, paraRib.Weld);
                        var baseWeldGeometry = new WeldGeometry();
                        PolyLine3D baseWeldLine = new CI.Geometry3D.PolyLine3D();
                        baseWeldLine.Add(basePlateEdge);
                        PolyLine3D reversedBaseWeldLine = baseWeldLine.ReversePolyline();
                        Point3D basePoint = ScriptHelper.GetPlaneIntersection(parentPlate.Plane, ribOrigin, parentPlate.Plane.Normal);
                        reversedBaseWeldLine.Translate(basePoint - ribOrigin);
                        baseWeldGeometry.WeldGeometryPolyLine = reversedBaseWeldLine;
                        baseWeldGeometry.OutlineGeometry = baseWeldLine;
                        baseWeld.Geometry = baseWeldGeometry;

                        // The wall weld joins the rib to the segment plate, or to the parallel
                        // plate picked above, and its path is shifted to where the rib direction
                        // from the foot meets that plate's plane.
                        IWeld wallWeld = model.Builder.CreateWeld(context, ribParentPlate, rib, paraRib.Weld);
                        var wallWeldGeometry = new WeldGeometry();
                        PolyLine3D wallWeldLine = new CI.Geometry3D.PolyLine3D();
                        wallWeldLine.Add(wallEdge);
                        PolyLine3D reversedWallWeldLine = wallWeldLine.ReversePolyline();
                        Point3D wallPoint = ScriptHelper.GetPlaneIntersection(ribParentPlate.Plane, ribOrigin, ribDirection);
                        reversedWallWeldLine.Translate(wallPoint - ribOrigin);
                        wallWeldGeometry.WeldGeometryPolyLine = reversedWallWeldLine;
                        wallWeldGeometry.OutlineGeometry = wallWeldLine;
                        wallWeld.Geometry = wallWeldGeometry;
                    }

                    // The outline is refreshed after the welds are attached and before the rib is
                    // collected.
                    rib.RefreshPolygonOutline();
                    plates.Add(rib);
                }
            }
            else
            {
                // Non-circular branch: among the rib parent plate's outline segments lying in the
                // parent plate's plane (tolerance 1e-6), the one closest to that plane's point is
                // taken as the contact edge.
                ILineSegment3D contactSegment = ScriptHelper.GetClosestSegment(ScriptHelper.GetSegmentsInPlane(ribParentPlate.Geometry.Outline.Segments, parentPlate.Plane, 1e-06), parentPlate.Plane.Point);
                if (contactSegment == null)
                {
                    // Null parent parts contribute empty text, so the message can still be built
                    // when the names are missing.
                    string ribParentName = (ribParentPlate.ParentPart != null ? ribParentPlate.ParentPart.Name : string.Empty) ?? string.Empty;
                    string parentName = (parentPlate.ParentPart != null ? string.Format(" {0}", parentPlate.ParentPart.Name) : string.Empty) ?? string.Empty;
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(string.Concat(Strings.Id35004_CommandIsNotAllowedForSelectedPart, " ", ribParentName, parentName));
                }

                // The outline neighbours of the contact edge are passed on as the left and right
                // lines whose end points bound the run of ribs.
                int contactIndex = ScriptHelper.GetSegmentIndex(ribParentPlate.Geometry.Outline, contactSegment);
                ISegment3D previousSegment = ScriptHelper.GetPreviousSegment(ribParentPlate.Geometry.Outline, contactIndex);
                ISegment3D nextSegment = ScriptHelper.GetNextSegment(ribParentPlate.Geometry.Outline, contactIndex);

                // Both calls append to the same list, so lower-side ribs come before upper-side
                // ribs in the result.
                if (side == PlateSideCode.BothSides)
                {
                    Execute1Sidebar(context, model, paraRib, plates, PlateSideCode.LowerSide, weldDistributionType, ribParentPlate, parentPlate, contactSegment, previousSegment, nextSegment, material);
                    Execute1Sidebar(context, model, paraRib, plates, PlateSideCode.UpperSide, weldDistributionType, ribParentPlate, parentPlate, contactSegment, previousSegment, nextSegment, material);
                }
                else
                {
                    Execute1Sidebar(context, model, paraRib, plates, side, weldDistributionType, ribParentPlate, parentPlate, contactSegment, previousSegment, nextSegment, material);
                }
            }

            plates.SetRibParent(null);

            return plates.ToArray();
        }

        /// <summary>
        /// Sets up the shared frame for one face of the rib parent plate: the run between the two
        /// neighbouring edges, the rib height and length directions, and the rib thickness. It
        /// validates the spacing and then calls CreateRib1Sidebar once or several times, depending
        /// on the distribution code.
        /// </summary>
        private static void Execute1Sidebar(IScriptExecutionContext context, IConnectionModel model, IRibParam param, List<IPlate> plates, PlateSideCode side, PositionCode weldDistributionType, IPlate ribParentPlate, IPlate parentPlate, ILineSegment3D distance, ISegment3D shorterLeftLine, ISegment3D shorterRigthLine, IMaterial material)
        {
            Vector3D sidebarNormal = ribParentPlate.Plane.Normal;
            // Half the side plate's thickness along its normal, flipped for the lower side; with
            // thickness 10 it moves points 5 toward the chosen face.
            Vector3D half = (0.5 * ribParentPlate.Thickness) * sidebarNormal;

            if (side == PlateSideCode.LowerSide)
            {
                half.Negate();
            }

            // The parent plate surface is picked at the end point of the contact edge.
            Point3D parentPlatePoint = ScriptHelper.ToPoint(distance.EndPoint);
            PlateSurface plateSurface = parentPlate.GetSurface(ref parentPlatePoint);
            Vector3D direction = parentPlate.Plane.Normal;
            // Unit vector from the parent plate's plane point to the chosen surface along the
            // normal; the rib length runs along it.
            direction = ScriptHelper.GetPlaneIntersection(plateSurface, parentPlate.Plane.Point, direction) - parentPlate.Plane.Point;
            direction.Normalize();
            // The neighbour edges' end points, moved by half onto the chosen face and projected
            // along each edge onto the surface, mark the two ends of the run.
            Point3D rigthPoint = ScriptHelper.GetPlaneIntersection(plateSurface, ScriptHelper.ToPoint(shorterRigthLine.EndPoint) + half, ScriptHelper.GetDirection((ILineSegment3D)shorterRigthLine));
            Point3D leftPoint = ScriptHelper.GetPlaneIntersection(plateSurface, ScriptHelper.ToPoint(shorterLeftLine.EndPoint) + half, ScriptHelper.GetDirection((ILineSegment3D)shorterLeftLine));
            // An in-plane direction perpendicular to both the surface normal and the side plate
            // normal.
            Vector3D vector = Vector3D.CrossProduct(plateSurface.Normal, sidebarNormal);
            vector.Normalize();
            double thickness = Math2D.IsZero(param.Thickness, 1e-09) ? ribParentPlate.Thickness : param.Thickness;
            // Equals half minus its component along direction, normalized: the height direction on
            // the chosen side, perpendicular to the rib length direction.
            Vector3D ribDirection = Vector3D.CrossProduct(direction, Vector3D.CrossProduct(half, direction));
            ribDirection.Normalize();
            // The run goes from the right point to the left point, and its length limits every rib
            // location.
            Vector3D sidebarDirection = leftPoint - rigthPoint;
            double length = sidebarDirection.Length;
            sidebarDirection.Normalize();

            // The number of placed ribs is capped at 300.
            int divisions = Math.Min(param.NumberOfPlates, 300);

            // With more than one rib, a spacing smaller in magnitude than the rib thickness fails
            // with 35020; for example, thickness 12 with spacing 10 throws.
            if (divisions > 1)
            {
                if (Math.Abs(param.SpacingOfPlate) < thickness)
                {
                    throw ScriptHelper.CreateCOMExceptionWithPrepareUserMessage(Strings.Id35020_PlateToS);
                }
            }

            // weldDistributionType carries the same DistributionCode, so the call at the end of
            // this method only ever receives the other codes.
            if (param.DistributionCode == PositionCode.BothSides)
            {
                // Placement type 3 adds one rib at each end of the run, inset by half the
                // thickness plus the margin; the even distribution below is still added after
                // them.
                if (param.PlacementType == 3)
                {
                    CreateRib1Sidebar(context, model, param, side, PositionCode.LeftSide, ribParentPlate, parentPlate, ref sidebarNormal, ref half, ref direction, ref rigthPoint, ref leftPoint, ref vector, thickness, ref ribDirection, ref sidebarDirection, length, plates, (0.5 * thickness) + param.MarginPositionOfPlate, param.SpacingOfPlate, 1, material);
                    CreateRib1Sidebar(context, model, param, side, PositionCode.RightSide, ribParentPlate, parentPlate, ref sidebarNormal, ref half, ref direction, ref rigthPoint, ref leftPoint, ref vector, thickness, ref ribDirection, ref sidebarDirection, length, plates, (0.5 * thickness) + param.MarginPositionOfPlate, param.SpacingOfPlate, 1, material);
                }

                // The run minus the thickness and both margins is split into NumberOfPlates + 1
                // gaps: length 500, thickness 10, margin 20 and 3 plates give gaps of 112.5 and
                // ribs at 137.5, 250 and 362.5 from the right point.
                double ribSpacing = (length - thickness - (2 * param.MarginPositionOfPlate)) / (param.NumberOfPlates + 1);
                CreateRib1Sidebar(context, model, param, side, PositionCode.LeftSide, ribParentPlate, parentPlate, ref sidebarNormal, ref half, ref direction, ref rigthPoint, ref leftPoint, ref vector, thickness, ref ribDirection, ref sidebarDirection, length, plates, ribSpacing + (0.5 * thickness) + param.MarginPositionOfPlate, ribSpacing, param.NumberOfPlates, material);
                return;
            }

            // Other codes start at the margin and step by SpacingOfPlate for up to the capped
            // count.
            CreateRib1Sidebar(context, model, param, side, weldDistributionType, ribParentPlate, parentPlate, ref sidebarNormal, ref half, ref direction, ref rigthPoint, ref leftPoint, ref vector, thickness, ref ribDirection, ref sidebarDirection, length, plates, param.MarginPositionOfPlate, param.SpacingOfPlate, divisions, material);
        }

        /// <summary>
        /// Places up to divisions ribs along the run on one face. Locations are measured from the
        /// right point for LeftSide and for the default code, and backward from the left point for
        /// RightSide. The default code starts at mid-run. Each rib gets an outline, is registered
        /// through the builder, may be welded, and is appended to plates.
        /// </summary>
        private static void CreateRib1Sidebar(IScriptExecutionContext context, IConnectionModel model, IRibParam param, PlateSideCode side, PositionCode positionCode, IPlate ribParentPlate, IPlate parentPlate, ref Vector3D sidebarNormal, ref Vector3D half, ref Vector3D direction, ref Point3D rigthPoint, ref Point3D leftPoint, ref Vector3D vector, double thickness, ref Vector3D ribDirection, ref Vector3D sidebarDirection, double ribLength, List<IPlate> plates, double totalMargin, double platesSpacing, int divisions, IMaterial material)
        {
            for (int i = 0; i < divisions; i++)
            {
                double location = 0;
                Point3D pointOnPlate;
                switch (positionCode)
                {
                    case PositionCode.LeftSide:
                        {
                            location = totalMargin + (i * platesSpacing);
                            pointOnPlate = rigthPoint + (location * sidebarDirection);
                            break;
                        }

                    case PositionCode.RightSide:
                        {
                            location = totalMargin + (i * platesSpacing);
                            pointOnPlate = leftPoint - (location * sidebarDirection);
                            break;
                        }

                    default:
                        {
                            // Starting at mid-run, length 400 with margin 0 and spacing 50 gives
                            // 200, 250, 300 and 350; 400 then stops the loop.
                            location = (0.5 * ribLength) + totalMargin + (i * platesSpacing);
                            pointOnPlate = rigthPoint + (location * sidebarDirection);
                            break;
                        }
                }

                // A negative margin or spacing can push the location below zero; the loop stops
                // there rather than skipping that one rib.
                if (Math2D.IsLess(location, 0d, 1e-10))
                {
                    break;
                }

                if (Math2D.IsGreaterOrEqual(location, ribLength, 1e-10))
                {
                    break;
                }
                else
                {
                    // Plane through the foot, normal to the side plate; the length corner is
                    // projected onto it.
                    var createdPlane = ScriptHelper.GetPlane(pointOnPlate, sidebarNormal);
                    IPlate rib = new Plate();
                    rib.SourceParam = param;
                    rib.Material = material;
                    rib.PlateType = ConnectionPartType.Plate;
                    rib.Thickness = thickness;
                    Point3D heightEnd = pointOnPlate + (ribDirection * param.HeightPlate);
                    Point3D lengthEnd = pointOnPlate + (direction * param.LengthPlate);
                    // The second frame axis is perpendicular to the height direction and the run
                    // direction, and is flipped for the lower side so that it follows the chosen
                    // face.
                    Vector3D normal = Vector3D.CrossProduct(ribDirection, vector);
                    normal.Normalize();
                    if (side == PlateSideCode.LowerSide)
                    {
                        normal.Negate();
                    }

                    Matrix44 lcs = ScriptHelper.CreateMatrix(ScriptHelper.ToVector3D(ribDirection), ScriptHelper.ToVector3D(normal));
                    ScriptHelper.SetOrigin(lcs, pointOnPlate);
                    rib.LCS = lcs;
                    // The length end is moved along the height direction into the plane through
                    // the foot, so the closing edge lies on the side plate face.
                    Point3D xPt = ScriptHelper.GetPlaneIntersection(createdPlane, lengthEnd, ribDirection);
                    CI.Geometry3D.Point3D footCorner = ScriptHelper.ToCIPoint3D(ref pointOnPlate);
                    CI.Geometry3D.Point3D heightCorner = ScriptHelper.ToCIPoint3D(ref heightEnd);
                    CI.Geometry3D.Point3D lengthCorner = ScriptHelper.ToCIPoint3D(ref xPt);
                    IPolyLine3D outline = rib.Geometry.Outline;
                    PlateShapeCode shapeType = param.PlateShapeCode;
                    // This edge lies on the base plate and is welded to it; the closing edge from
                    // lengthCorner back to the foot lies on the side plate and is welded to that.
                    CI.Geometry3D.LineSegment3D distanceLine = ScriptHelper.GetLine(footCorner, heightCorner);
                    outline.Add(distanceLine);
                    CI.Geometry3D.LineSegment3D closingEdge;
                    switch (shapeType)
                    {
                        case PlateShapeCode.Rectangular:
                            // The far corner lies LengthPlate along the length direction from the
                            // height end.
                            var farCorner = ScriptHelper.ToCIPoint(heightEnd + (direction * param.LengthPlate));
                            outline.Add(ScriptHelper.GetLine(heightCorner, farCorner));
                            outline.Add(ScriptHelper.GetLine(farCorner, lengthCorner));
                            break;
                        case PlateShapeCode.Triangular:
                            outline.Add(ScriptHelper.GetLine(heightCorner, lengthCorner));
                            break;
                        case PlateShapeCode.Chamfer:
                            // Chamfer: the corner at heightCorner moves OutWeldableLengthRight parallel
                            // to the side-plate edge, and the corner at lengthCorner moves
                            // OutWeldableLengthLeft parallel to the base-plate edge.
                            CI.Geometry3D.Vector3D chamferVector = lengthCorner - footCorner;
                            // With height 100, length 150, right 30 and left 20, the outline runs
                            // 30 from heightCorner toward the length side, then diagonally to a
                            // point 20 above lengthCorner, then down to lengthCorner.
                            Vector3D firstOffset = ScriptHelper.ToVector(chamferVector.Normalized * param.OutWeldableLengthRight);
                            CI.Geometry3D.Point3D firstChamferCorner = ScriptHelper.ClonePoint(heightCorner);
                            ScriptHelper.MovePoint(firstChamferCorner, ref firstOffset);
                            chamferVector = heightCorner - footCorner;
                            Vector3D secondOffset = ScriptHelper.ToVector(chamferVector.Normalized * param.OutWeldableLengthLeft);
                            CI.Geometry3D.Point3D secondChamferCorner = ScriptHelper.ClonePoint(lengthCorner);
                            ScriptHelper.MovePoint(secondChamferCorner, ref secondOffset);
                            outline.Add(ScriptHelper.GetLine(heightCorner, firstChamferCorner));
                            outline.Add(ScriptHelper.GetLine(firstChamferCorner, secondChamferCorner));
                            outline.Add(ScriptHelper.GetLine(secondChamferCorner, lengthCorner));
                            break;
                        default:
                            // Here an unknown shape raises NotSupportedException, while the
                            // circular branch raises 35009.
                            throw new NotSupportedException();
                    }

                    // The closing edge is shared by all three shapes and is the edge the
                    // side-plate weld follows.
                    closingEdge = ScriptHelper.GetLine(lengthCorner, footCorner);
                    outline.Add(closingEdge);
                    // The plate returned by the builder replaces the local one before the welds
                    // and the list use it.
                    rib = model.Builder.CreateRibPlate(context, rib);
                    if (param.Weld != null && param.Weld.WeldType != WeldTypeCode.NoWeld)
                    {
                        // Weld to the parent plate along the foot-to-height edge; the reversed
                        // path is moved half the parent plate's thickness against the length
                        // direction, for example 10 for a 20-thick plate.
                        var parentPlateWeld = model.Builder.CreateWeld(context, parentPlate, rib, param.Weld);
                        var parentWeldGeometry = new WeldGeometry();
                        PolyLine3D parentWeldOutline = new CI.Geometry3D.PolyLine3D();
                        parentWeldOutline.Add(distanceLine);
                        PolyLine3D parentWeldPath = parentWeldOutline.ReversePolyline();
                        parentWeldPath.Translate((-0.5 * parentPlate.Thickness) * direction);
                        parentWeldGeometry.WeldGeometryPolyLine = parentWeldPath;
                        parentWeldGeometry.OutlineGeometry = parentWeldOutline;
                        parentPlateWeld.Geometry = parentWeldGeometry;
                        // Weld to the side plate along the closing edge; the reversed path is
                        // moved by -half, undoing the face offset applied to the run ends.
                        var childPlateWeld = model.Builder.CreateWeld(context, ribParentPlate, rib, param.Weld);
                        var childWeldGeometry = new WeldGeometry();
                        PolyLine3D childWeldOutline = new CI.Geometry3D.PolyLine3D();
                        childWeldOutline.Add(closingEdge);
                        PolyLine3D childWeldPath = childWeldOutline.ReversePolyline();
                        childWeldPath.Translate(-half);
                        childWeldGeometry.WeldGeometryPolyLine = childWeldPath;
                        childWeldGeometry.OutlineGeometry = childWeldOutline;
                        childPlateWeld.Geometry = childWeldGeometry;
                    }

                    // Refreshed after welding, then appended to the list shared with the caller
                    // and the other side's calls.
                    rib.RefreshPolygonOutline();
                    plates.Add(rib);
                }
            }
        }
    }
}
