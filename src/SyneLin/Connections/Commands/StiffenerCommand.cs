/*
 * Builds stiffener plates on a connected member from a stiffener parameter object and returns them
 * as an array. Execute checks the parameter and cross-section, then fills a value-type
 * StiffenerState with the normalised section bounds, weld-axis origin and direction, base plate
 * and material. It then picks the planes where stiffeners go, depending on whether the connected
 * part is a beam, a plate or neither. It hands each plane to CreateStiffeners, or all of them to
 * ApplyCutPlanes, passing the shared Plates list. Afterwards every plate gets its extension
 * applied and accepted, and transversal-stiffener names are prefixed. ExecuteCommand only forwards
 * to the static Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Singletons;
using Point3D = System.Windows.Media.Media3D.Point3D;
using System.Windows;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
    [Guid("6DCB734A-A964-4A82-94B7-1E80B7431D46")]
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Sides that are supported by the stiffener.
        /// </summary>
        private static readonly PlateSideCode[] SideCodes = new[] { PlateSideCode.UpperSide, PlateSideCode.LowerSide, PlateSideCode.Center };

        /// <summary>
        /// Section types allowed for a member that is not welded, not a box web/flange section with
        /// owner shape, and not placed at a custom position; any other type in that case makes
        /// Execute throw.
        /// </summary>
        internal static readonly List<CrossSectionType> CrossSectionTypes = new List<CrossSectionType>
        {
            CrossSectionType.Rect,
            CrossSectionType.Tube
        };

        public StiffenerCommand() : base()
        {
        }

        /// <summary>
        /// Delegates to the static Execute so the same logic can run without a command instance.
        /// </summary>
        public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            return SyneLin.Connections.Commands.StiffenerCommand.Execute(context, param, model);
        }

        /// <summary>Executes command</summary>
        /// <param name="context">Script execution context</param>
        /// <param name="param">Stiffener parameters</param>
        /// <param name="model">Connection model to change</param>
        /// <returns>created plates</returns>
        public static IPlate[] Execute(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // State is a value type here: fields are set one by one, and it is later passed by ref
            // to ApplyCutPlanes.
            StiffenerState state = default;
            state.ExecutionContext = context;
            state.ConnectionModel = model;
            state.Parameter = param as IStiffenerParam;
            // A null param, or one that is not an IStiffenerParam, is rejected before anything
            // else is read.
            if (state.Parameter == null)
            {
                throw new ArgumentException(ResourceStrings.Get(35597));
            }

            state.Beam = state.Parameter.RootObject;
            // A member without a cross-section yields null, not an empty array, so callers must
            // handle null.
            if (state.Beam.CrossSection == null)
            {
                return null;
            }

            // Which placement branch runs below depends on which cast succeeds; a connected beam
            // is checked before a connected plate.
            var affectedConnection = state.Parameter.ConnectedPart as IConnectedBeam;
            var affectedPlate = state.Parameter.ConnectedPart as IPlate;
            ConnectedBeamTools.CheckBeams(new IConnectedBeam[] { state.Beam, affectedConnection });
            // For a continuous member whose part code is Begin, all later geometry uses the begin
            // segment instead of the whole member.
            if ((state.Beam.Position & ConnectedBeamPosition.Continuous) != 0)
            {
                if (state.Parameter.PartCode == AddedMemberPartCode.Begin)
                {
                    state.Beam = ContinuousMember.GetBeginSegment(state.Beam);
                }
            }

            state.CrossSection = state.Beam.CrossSection;
            var isWeldedMember = state.Beam.CrossSection != null && (state.Beam.CrossSection.Fabrication == FabricationType.Welded || state.Beam.CrossSection is CrossSectionWeldedI || state.Beam.CrossSection is CrossSectionWeldedIAsym || state.Beam.CrossSection is CrossSectionWeldedT);
            var isWeldedMTAllAroundPlateProfile = state.Beam.CrossSection is CrossSectionBoxWeb || state.Beam.CrossSection is CrossSectionBoxFl;
            var isOwnerShape = state.Parameter.Shape == PlateShapeCode.OwnerShape;
            var isPositionCustom = state.Parameter.Position == PositionCode.Custom;
            // The type check runs only for unwelded members that are neither a box-web/flange
            // section with owner shape nor custom-positioned. Example: an unwelded Rect section at
            // a standard position passes, while an unwelded type outside CrossSectionTypes throws
            // with the section name.
            if (!isWeldedMember && !(isWeldedMTAllAroundPlateProfile & isOwnerShape) && !isPositionCustom)
            {
                if (CrossSectionTypes.IndexOf(state.CrossSection.GetCSType()) < 0)
                {
                    throw new InvalidOperationException(string.Format(SingletonHolder017.Invoke(), state.CrossSection.Name));
                }
            }

            // Bounds are normalised, then X/Y and width/height are swapped, then centred on the
            // web. Example: X=10, Y=20, W=100, H=200 becomes X=20, Y=10, W=200, H=100 before
            // centring, and every value is rounded to 9 decimals to remove floating noise.
            state.Bounds = CI.StructModel.BasicTypes.CrossSectionHelper.ComputeAbsoluteRectangle(state.CrossSection);
            StructuralModelTools.RectExt.Normalize(ref state.Bounds);
            state.Bounds = new Rect(state.Bounds.Y, state.Bounds.X, state.Bounds.Height, state.Bounds.Width);
            SectionBounds.CenterOnWeb(ref state.Bounds);
            state.Bounds = new Rect(Math.Round(state.Bounds.X, 9), Math.Round(state.Bounds.Y, 9), Math.Round(state.Bounds.Width, 9), Math.Round(state.Bounds.Height, 9));
            state.Plates = new List<IPlate>();
            WeldAxis.GetOriginAndDirection(state.Beam, out state.Origin, out state.Direction);
            // The direction is reversed unless the member is flagged Ended or its position X0
            // exceeds 0.5. Example: a non-ended member at X0=0.3 gets a negated direction.
            if (!((state.Beam.Position & ConnectedBeamPosition.Ended) != 0 || state.Beam.BeamPosition.X0 > 0.5))
            {
                state.Direction.Negate();
            }

            // First() throws if the member has no plates; that first plate supplies the default
            // material and is passed to every stiffener creation.
            state.Plate = state.Beam.Plates.Values.First();
            // With no material name given, stiffeners reuse the base plate's material; otherwise
            // it is looked up by name.
            if (string.IsNullOrEmpty(state.Parameter.MaterialName))
            {
                state.Material2 = state.Plate.Material;
            }
            else
            {
                state.Material2 = ConnectionMaterials.GetByName(state.ExecutionContext, state.Parameter.MaterialName);
            }

            Point3D centerPoint;
            if (affectedConnection != null)
            {
                ICircumscribedBox boundingBox = affectedConnection.CircumscribedBox;
                // A side code is used only when all its bits are set in the requested Side, so
                // each matching code produces its own plane and CreateStiffeners call.
                foreach (PlateSideCode plateSideCode in SideCodes)
                {
                    if ((plateSideCode & state.Parameter.Side) != plateSideCode)
                    {
                        continue;
                    }

                    Plane3D plane3D;
                    if ((plateSideCode & PlateSideCode.Center) == PlateSideCode.Center)
                    {
                        // The centre plane passes through the midpoint of the box's Y and Z
                        // extents and takes the top surface's normal; it is then moved onto the
                        // connected beam's line and its normal squared to that line.
                        double centerY = 0.5 * (boundingBox.MinimumValue.Y + boundingBox.MaximumValue.Y);
                        double centerZ = 0.5 * (boundingBox.MinimumValue.Z + boundingBox.MaximumValue.Z);
                        plane3D = new Plane3D(new Point3D(0.0, centerY, centerZ), boundingBox.TopSurface.Plane.Normal);
                        plane3D.Point = affectedConnection.GetLine().GetClosestPoint(plane3D.Point);
                        plane3D.Normal = LineNormal.SquareTo(affectedConnection.GetLine(), plane3D.Normal);
                    }
                    else
                    {
                        // LowerSide uses the bottom surface, any other code the top. If that
                        // surface already carries plates, the first plate's plane is used
                        // unchanged.
                        IVirtualSurface virtualSurface = (plateSideCode & PlateSideCode.LowerSide) == PlateSideCode.LowerSide ? boundingBox.BottomSurface : boundingBox.TopSurface;
                        if (virtualSurface.GetPlates() != null && virtualSurface.GetPlates().Length != 0)
                        {
                            plane3D = virtualSurface.GetPlates()[0].Plane;
                        }
                        else
                        {
                            plane3D = new Plane3D(virtualSurface.Plane.Point, virtualSurface.Plane.Normal);
                            plane3D.Point = affectedConnection.GetLine().GetClosestPoint(plane3D.Point);
                            plane3D.Normal = LineNormal.SquareTo(affectedConnection.GetLine(), plane3D.Normal);
                        }
                    }

                    // The stiffener centre is where the plane meets the member's first segment; a
                    // NaN result, for example from a plane parallel to the segment, aborts the
                    // whole command.
                    centerPoint = plane3D.GetIntersection(state.Beam.Segments[0] as ILineSegment3D);
                    if (centerPoint.IsNaN())
                    {
                        throw new InvalidOperationException(Marker015.Invoke());
                    }

                    CreateStiffeners(state.ExecutionContext, state.ConnectionModel, state.Parameter, state.Beam, state.CrossSection, ref state.Bounds, state.Plates, ref state.Origin, ref state.Direction, state.Plate, state.Material2, ref centerPoint, plane3D);
                }
            }
            else if (affectedPlate != null)
            {
                // Corner points of the plate outline, with duplicates shared by adjacent segments
                // removed.
                List<IPoint3D> cornerPoints = Enumerable.SelectMany<ISegment3D, IPoint3D>(affectedPlate.Region.Outline.Segments, DelegateCache.Instance.GetSegmentPoints).Distinct().ToList();
                double minDistance = double.PositiveInfinity;
                Plane3D nearestPlane = null;
                Point3D nearestPoint = default(Point3D);
                double maxDistance = double.NegativeInfinity;
                Plane3D farthestPlane = null;
                Point3D farthestPoint = default(Point3D);
                IPoint3D startPoint = state.Beam.GetLine().Point.ToIPoint3D();
                // Each corner defines a plane normal to the member line, measured against the
                // line's start point. Example: corners at distances 5, 12 and 8 give nearest 5 and
                // farthest 12; with the 1E-10 tolerance, a tie keeps the earlier corner.
                for (int i = 0; i < cornerPoints.Count; i++)
                {
                    Point3D cornerPoint = cornerPoints[i].ToPoint3D();
                    StraightLine straightLine = state.Beam.GetLine();
                    Plane3D cornerPlane = new Plane3D(cornerPoint, straightLine.Direction);
                    centerPoint = cornerPlane.GetIntersection(state.Beam.Segments[0] as ILineSegment3D);
                    double distance = cornerPlane.GetDistanceToPoint(startPoint);
                    if (CI.Extension.IsLesser(distance, minDistance, 1E-10))
                    {
                        minDistance = distance;
                        nearestPlane = cornerPlane;
                        nearestPoint = centerPoint;
                    }

                    if (CI.Extension.IsGreater(distance, maxDistance, 1E-10))
                    {
                        maxDistance = distance;
                        farthestPlane = cornerPlane;
                        farthestPoint = centerPoint;
                    }
                }

                List<(Point3D PointOnStiffenerCenterline, Plane3D StiffenerPlane)> cutPlanes = new List<(WM.Point3D, Plane3D)>();
                // UpperSide takes the nearest corner plane, LowerSide the farthest, BothSides
                // both; any other side value throws.
                switch (state.Parameter.Side)
                {
                    case PlateSideCode.UpperSide:
                        cutPlanes.Add((nearestPoint, nearestPlane));
                        break;
                    case PlateSideCode.LowerSide:
                        cutPlanes.Add((farthestPoint, farthestPlane));
                        break;
                    case PlateSideCode.BothSides:
                        cutPlanes.Add((nearestPoint, nearestPlane));
                        cutPlanes.Add((farthestPoint, farthestPlane));
                        break;
                    case PlateSideCode.Center:
                        {
                            // The centre stiffener uses one plane through midPoint, which is derived
                            // from nearestPoint and farthestPoint with a factor of 0.5. Its normal is the beam-line
                            // direction, as for the side planes.
                            Vector3D vector3D2 = (farthestPoint.ToIPoint3D() - nearestPoint.ToIPoint3D()) * 0.5;
                            Point3D midPoint = GeomOperation.Add(nearestPoint.ToIPoint3D(), vector3D2).ToPoint3D();
                            StraightLine straightLine2 = state.Beam.GetLine();
                            Plane3D midPlane = new Plane3D(midPoint, straightLine2.Direction);
                            cutPlanes.Add((midPoint, midPlane));
                            break;
                        }
                    default:
                        throw new InvalidOperationException(SingletonHolder011.Invoke());
                }

                // All chosen planes are handed over at once; state goes by ref so ApplyCutPlanes
                // works on the same Plates list that is returned.
                ApplyCutPlanes(cutPlanes, ref state);
            }
            else
            {
                // At a beam parameter of 0 or 1 (within 1E-10), the centroid is projected onto the
                // plane normal to the beam axis. Otherwise the centroid is used as it is.
                if (CI.Extension.IsEqual(state.Beam.BeamPosition.X0, 0.0, 1E-10) || CI.Extension.IsEqual(state.Beam.BeamPosition.X0, 1.0, 1E-10))
                {
                    Point3D centroid = state.Beam.LCS.Origin.ToPoint3D();
                    Plane3D plane = new Plane3D(centroid, state.Beam.LCS.AxisX.ToMediaVector3D());
                    centerPoint = plane.ProjectPoint(centroid, plane.Normal);
                }
                else
                {
                    centerPoint = state.Beam.LCS.Origin.ToPoint3D();
                }

                // No plane is passed here, unlike the connected-beam branch.
                CreateStiffeners(state.ExecutionContext, state.ConnectionModel, state.Parameter, state.Beam, state.CrossSection, ref state.Bounds, state.Plates, ref state.Origin, ref state.Direction, state.Plate, state.Material2, ref centerPoint, null);
            }

            // Every plate gets its extension applied through the cached delegate, and the whole
            // list is then accepted with no character argument.
            state.Plates.ForEach(DelegateCache.Instance.ApplyPlateExtension);
            PlateExtensions.Accept(state.Plates, default(char?));
            if (state.Parameter is IMemberTransversalStiffenerParam)
            {
                // For transversal stiffener params, every plate gets a string built from that
                // value and the plate's own value. The suffix stays empty when the plate's value
                // passes the same string.IsNullOrEmpty check.
                if (!string.IsNullOrEmpty((state.Parameter as IMemberTransversalStiffenerParam)?.Name))
                {
                    foreach (IPlate item in state.Plates)
                    {
                        // Example: param name "ST" and plate name "P1" give "ST", then resource
                        // string 11200, then "P1"; a plate with an empty name becomes just "ST".
                        item.Name = (state.Parameter as IMemberTransversalStiffenerParam)?.Name + (string.IsNullOrEmpty(item.Name) ? string.Empty : (ResourceStrings.Get(11200) + item.Name));
                    }
                }
            }

            // Returns a new array from the list; if no side matched, it is empty rather than null.
            return state.Plates.ToArray();
        }
    }
}
