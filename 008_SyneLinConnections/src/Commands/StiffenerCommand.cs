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

namespace SyneLin.Connections.Commands
{
    [Guid("6DCB734A-A964-4A82-94B7-1E80B7431D46")]
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Sides that are supported by the stiffener.
        /// </summary>
        private static readonly PlateSideCode[] SideCodes = new[] { PlateSideCode.UpperSide, PlateSideCode.LowerSide, PlateSideCode.Center };

        internal static readonly List<CrossSectionType> CrossSectionTypes = new List<CrossSectionType>
        {
            CrossSectionType.Rect,
            CrossSectionType.Tube
        };

        public StiffenerCommand() : base()
        {
        }

        public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            return InstanceHolder0037.Invoke(context, param, model);
        }

        /// <summary>Executes command</summary>
        /// <param name="context">Script execution context</param>
        /// <param name="param">Stiffener parameters</param>
        /// <param name="model">Connection model to change</param>
        /// <returns>created plates</returns>
        public static IPlate[] Execute(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // StiffenerState must be a value type, since its fields are set straight after default
            // without a null error. Bounds, Origin, Direction and centerPoint are passed by ref so
            // that changes made by one CreateStiffeners call carry into the next.
            StiffenerState state = default;
            state.ExecutionContext = context;
            state.ConnectionModel = model;
            state.Parameter = param as IStiffenerParam;
            // Only IStiffenerParam values are accepted; anything else, including null, throws
            // instead of returning.
            if (state.Parameter == null)
            {
                throw Marker008.Invoke(ResourceStrings.Get(35597));
            }

            state.Beam = SharedHolder143.InvokeMember(state.Parameter);
            if (InstanceHolder11.InvokeMember(state.Beam) == null)
            {
                // Returns null rather than an empty array, so callers must handle a null result.
                return null;
            }

            // The same value is cast both ways. If it implements both interfaces, the
            // connected-beam branch wins because it is tested first.
            var affectedConnection = Sentinel050.InvokeMember(state.Parameter) as IConnectedBeam;
            var affectedPlate = Sentinel050.InvokeMember(state.Parameter) as IPlate;
            ConnectedBeamTools.CheckBeams(new IConnectedBeam[] { state.Beam, affectedConnection });
            if (InstanceHolder0894.Invoke(state.Beam))
            {
                // The beam is swapped only for the Begin part code. Every later step, including
                // the cross-section lookup, uses the swapped beam.
                if (SingletonHolder0285.InvokeMember(state.Parameter) == AddedMemberPartCode.Begin)
                {
                    state.Beam = CedarHarvest.Invoke(state.Beam);
                }
            }

            state.CrossSection = InstanceHolder11.InvokeMember(state.Beam);
            var isWeldedMember = Holder1183.Invoke(state.Beam);
            var isWeldedMTAllAroundPlateProfile = SingletonHolder12411.Invoke(state.Beam);
            var isOwnerShape = InstanceHolder0765.InvokeMember(state.Parameter) == PlateShapeCode.OwnerShape;
            var isPositionCustom = SingletonHolder0137.InvokeMember(state.Parameter) == PositionCode.Custom;
            // Welded members, welded all-around plate profiles with the owner shape, and custom
            // positions skip the section check. All other cases accept only the Rect and Tube
            // types listed in CrossSectionTypes.
            if (!isWeldedMember && !(isWeldedMTAllAroundPlateProfile & isOwnerShape) && !isPositionCustom)
            {
                if (ArrayIndexFinder.InvokeMember(CrossSectionTypes, SingletonHolder0093.InvokeMember(state.CrossSection)) < 0)
                {
                    throw HolderType92.Invoke(KnollHolder.Invoke(SingletonHolder017.Invoke(), HolderType67.InvokeMember(state.CrossSection)));
                }
            }

            state.Bounds = Sentinel20.InvokeMember(state.CrossSection);
            // Bounds is adjusted in place by four calls in sequence, and each one sees the result
            // of the previous one.
            SingletonHolder0718.Invoke(ref state.Bounds);
            InstanceHolder0874.Invoke(ref state.Bounds);
            SelfHoldingType117.Invoke(ref state.Bounds);
            SingletonHolder1234.Invoke(ref state.Bounds);
            state.Plates = InstanceHolder0565.Invoke();
            InstanceHolder018.Invoke(state.Beam, out state.Origin, out state.Direction);
            if (!SingletonHolder108.Invoke(state.Beam))
            {
                SingletonHolder13413.Invoke(ref state.Direction);
            }

            // First() throws InvalidOperationException when the sequence is empty.
            state.Plate = Holder063.InvokeMember(SelfHolder096.InvokeMember(state.Beam)).First();
            if (Sentinel100.Invoke(QuarryHolder.InvokeMember(state.Parameter)))
            {
                state.Material2 = Sentinel0372.InvokeMember(state.Plate);
            }
            else
            {
                state.Material2 = Sentinel43.InvokeMember(state.ExecutionContext, QuarryHolder.InvokeMember(state.Parameter));
            }

            Point3D centerPoint;
            if (affectedConnection != null)
            {
                ICircumscribedBox boundingBox = SingletonHolder692.InvokeMember(affectedConnection);
                foreach (PlateSideCode plateSideCode in SideCodes)
                {
                    // A side is processed only when all of its bits are set in the requested side
                    // code. A code that combines sides therefore gives one plane per included
                    // side.
                    if ((plateSideCode & SingletonHolder0913.InvokeMember(state.Parameter)) != plateSideCode)
                    {
                        continue;
                    }

                    Plane3D plane3D;
                    if ((plateSideCode & PlateSideCode.Center) == PlateSideCode.Center)
                    {
                        // Averages two coordinates of the two box members. For example, 100 and
                        // 300 give 200. The plane passes through x = 0 at that height.
                        double num = 0.5 * (InstanceHolder1027.InvokeMember(Sentinel105.InvokeMember(boundingBox)) + InstanceHolder1027.InvokeMember(SharedHolder0362.InvokeMember(boundingBox)));
                        double num2 = 0.5 * (SingletonHolder0533.InvokeMember(Sentinel105.InvokeMember(boundingBox)) + SingletonHolder0533.InvokeMember(SharedHolder0362.InvokeMember(boundingBox)));
                        plane3D = SingletonHolder0133.Invoke(new Point3D(0.0, num, num2), StaticHolder0142.InvokeMember(InstanceHolder1085.InvokeMember(boundingBox)));
                        SingletonHolder1168.InvokeMember(plane3D, SingletonHolder0235.InvokeMember(BeamLineProvider.InvokeMember(affectedConnection), InstanceHolder1415.InvokeMember(plane3D)));
                        SingletonHolder1262.InvokeMember(plane3D, SharedHolder1152.InvokeMember(BeamLineProvider.InvokeMember(affectedConnection), SingletonHolder0203.InvokeMember(plane3D)));
                    }
                    else
                    {
                        IVirtualSurface virtualSurface = (plateSideCode & PlateSideCode.LowerSide) == PlateSideCode.LowerSide ? InstanceHolder0312.InvokeMember(boundingBox) : InstanceHolder1085.InvokeMember(boundingBox);
                        // The plane of the first stored surface entry is used when there is one.
                        // Otherwise the surface plane is taken and re-aligned to the affected beam
                        // line, as for the centre case.
                        if (SingletonHolder097.InvokeMember(virtualSurface) != null && SingletonHolder097.InvokeMember(virtualSurface).Length != 0)
                        {
                            plane3D = SingletonHolder08910.InvokeMember(SingletonHolder097.InvokeMember(virtualSurface)[0]);
                        }
                        else
                        {
                            plane3D = ThistleHolder2.InvokeMember(virtualSurface);
                            SingletonHolder1168.InvokeMember(plane3D, SingletonHolder0235.InvokeMember(BeamLineProvider.InvokeMember(affectedConnection), InstanceHolder1415.InvokeMember(plane3D)));
                            SingletonHolder1262.InvokeMember(plane3D, SharedHolder1152.InvokeMember(BeamLineProvider.InvokeMember(affectedConnection), SingletonHolder0203.InvokeMember(plane3D)));
                        }
                    }

                    centerPoint = SharedHolder084.Invoke(plane3D, InstanceHolder1215.InvokeMember(InstanceHolder0437.InvokeMember(state.Beam), 0) as ILineSegment3D);
                    // A true check here aborts the whole command, even when earlier sides have
                    // already produced plates.
                    if (InstanceHolder1373.Invoke(centerPoint))
                    {
                        throw HolderType92.Invoke(Marker015.Invoke());
                    }

                    CreateStiffeners(state.ExecutionContext, state.ConnectionModel, state.Parameter, state.Beam, state.CrossSection, ref state.Bounds, state.Plates, ref state.Origin, ref state.Direction, state.Plate, state.Material2, ref centerPoint, plane3D);
                }
            }
            else if (affectedPlate != null)
            {
                // Distinct corner points of the affected plate's outline. Each point yields one
                // candidate plane normal to the beam line.
                List<IPoint3D> list = Enumerable.SelectMany<ISegment3D, IPoint3D>(SingletonHolder13012.InvokeMember(SingletonHolder0256.InvokeMember(SingletonHolder0227.InvokeMember(affectedPlate))), DelegateCache.Instance.GetSegmentPoints).Distinct().ToList();
                // Running extremes start at positive and negative infinity, so any finite distance
                // can replace them.
                double num3 = double.PositiveInfinity;
                Plane3D plane3D2 = null;
                Point3D p = default(Point3D);
                double num4 = double.NegativeInfinity;
                Plane3D plane3D3 = null;
                Point3D p2 = default(Point3D);
                IPoint3D startPoint = SelfHoldingType10.InvokeMember(BeamLineProvider.InvokeMember(state.Beam));
                for (int i = 0; i < Sentinel001.InvokeMember(list); i++)
                {
                    Point3D p3 = PointFlattener.Invoke(GraniteFalcon.InvokeMember(list, i));
                    StraightLine straightLine = SharedHolder022.InvokeMember(state.Beam);
                    Plane3D plane3D4 = SingletonHolder0133.Invoke(p3, straightLine.Direction);
                    centerPoint = SharedHolder084.Invoke(plane3D4, InstanceHolder1215.InvokeMember(InstanceHolder0437.InvokeMember(state.Beam), 0) as ILineSegment3D);
                    double num5 = SharedHolder0302.Invoke(plane3D4, startPoint);
                    // Comparisons use a 1E-10 tolerance, so distances within it of the current
                    // extreme do not replace it.
                    if (Holder1302.Invoke(num5, num3, 1E-10))
                    {
                        num3 = num5;
                        plane3D2 = plane3D4;
                        p = centerPoint;
                    }

                    if (SingletonHolder0937.Invoke(num5, num4, 1E-10))
                    {
                        num4 = num5;
                        plane3D3 = plane3D4;
                        p2 = centerPoint;
                    }
                }

                List<(Point3D PointOnStiffenerCenterline, Plane3D StiffenerPlane)> list2 = SingletonHolder40.Invoke();
                // Unlike the connected-beam branch, this switch matches exact codes only. Any
                // other value, including a combination not listed here, throws.
                switch (SingletonHolder0913.InvokeMember(state.Parameter))
                {
                    case PlateSideCode.UpperSide:
                        SingletonHolder08310.InvokeMember(list2, (p, plane3D2));
                        break;
                    case PlateSideCode.LowerSide:
                        SingletonHolder08310.InvokeMember(list2, (p2, plane3D3));
                        break;
                    case PlateSideCode.BothSides:
                        SingletonHolder08310.InvokeMember(list2, (p, plane3D2));
                        SingletonHolder08310.InvokeMember(list2, (p2, plane3D3));
                        break;
                    case PlateSideCode.Center:
                        {
                            // The centre stiffener uses one plane through p4, which is derived
                            // from p and p2 with a factor of 0.5. Its normal is the beam-line
                            // direction, as for the side planes.
                            Vector3D vector3D2 = SelfHolder093.Invoke(SingletonHolder1172.Invoke(InstanceHolder0252.Invoke(p2), InstanceHolder0252.Invoke(p)), 0.5);
                            Point3D p4 = PointFlattener.Invoke(StaticHolder0362.Invoke(InstanceHolder0252.Invoke(p), vector3D2));
                            StraightLine straightLine2 = SharedHolder022.InvokeMember(state.Beam);
                            Plane3D plane3D5 = SingletonHolder0133.Invoke(p4, straightLine2.Direction);
                            SingletonHolder08310.InvokeMember(list2, (p4, plane3D5));
                            break;
                        }
                    default:
                        throw HolderType92.Invoke(SingletonHolder011.Invoke());
                }

                ApplyCutPlanes(list2, ref state);
            }
            else
            {
                // At a beam parameter of 0 or 1 (within 1E-10), the centroid is projected onto the
                // plane from Marker106. Otherwise the centroid is used as it is.
                if (Holder0152.Invoke(SingletonHolder1335.InvokeMember(state.Beam), 0.0, 1E-10) || Holder0152.Invoke(SingletonHolder1335.InvokeMember(state.Beam), 1.0, 1E-10))
                {
                    Point3D centroid = PointFlattener.Invoke(Holder0153.InvokeMember(state.Beam));
                    Plane3D plane = Marker106.Invoke(state.Beam, centroid);
                    centerPoint = SingletonHolder0266.Invoke(plane, centroid, InstanceHolder1415.InvokeMember(plane));
                }
                else
                {
                    centerPoint = PointFlattener.Invoke(Holder0153.InvokeMember(state.Beam));
                }

                // A null plane is passed because this branch has no stiffener plane.
                CreateStiffeners(state.ExecutionContext, state.ConnectionModel, state.Parameter, state.Beam, state.CrossSection, ref state.Bounds, state.Plates, ref state.Origin, ref state.Direction, state.Plate, state.Material2, ref centerPoint, null);
            }

            // Extension and acceptance run once over every plate created by any branch.
            Marker027.InvokeMember(state.Plates, DelegateCache.Instance.ApplyPlateExtension);
            PlateExtensions.Accept(state.Plates, default(char?));
            if (state.Parameter is IMemberTransversalStiffenerParam)
            {
                // For transversal stiffener params, every plate gets a string built from that
                // value and the plate's own value. The suffix stays empty when the plate's value
                // passes the same Sentinel100 check.
                if (!Sentinel100.Invoke(InstanceHolder1178.InvokeMember(state.Parameter)))
                {
                    foreach (IPlate item in state.Plates)
                    {
                        SingletonHolder302.InvokeMember(item, AuditRegistry.Invoke(InstanceHolder1178.InvokeMember(state.Parameter), Sentinel100.Invoke(SingletonHolder0332.InvokeMember(item)) ? string.Empty : AuditRegistry.Invoke(ResourceStrings.Get(11200), SingletonHolder0332.InvokeMember(item))));
                    }
                }
            }

            return Sentinel37.InvokeMember(state.Plates);
        }
    }
}
