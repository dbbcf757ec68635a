using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace AnalysisModelCreatorConnection
{
    /// <summary>
    /// Material values the joint's analysis and checks read, and the connection model's parts, stiffnesses and
    /// resistances the analysis model is made from.
    /// </summary>
    public static class AnalysisModelCreatorOperations
    {
        /// <summary>The ultimate strength of a steel for the thickness (0 for a material that is no steel).</summary>
        public static double GetMaterialFu(IMaterial material, double thickness)
        {
            return material is IMatSteel steel ? steel.GetFu(thickness) : 0.0;
        }

        /// <summary>
        /// The ultimate strength a weld is designed with: its consumable's where one is given, else the
        /// weld material's, and where neither is given the weakest joined part's.
        /// </summary>
        public static double GetWeldMaterialFu(IOpenWeld weld)
        {
            if (weld.Material?.WeldingMaterial is IWeldingMaterial consumable && consumable.Fu > 0)
            {
                return consumable.Fu;
            }

            if (weld.Material != null && weld.Material.Fu > 0)
            {
                return weld.Material.Fu;
            }

            return weld.ConnectedParts.Min(p => GetMaterialFu(p.Material, p.Thickness));
        }

        /// <summary>The yield strength of a steel for the thickness (0 for a material that is no steel).</summary>
        public static double GetMaterialFy(IMaterial material, double thickness)
        {
            return material is IMatSteel steel ? steel.GetFy(thickness) : 0.0;
        }

        /// <summary>The ultimate strength a weld is designed with: its consumable's, else the weakest joined part's.</summary>
        public static double GetWeldMaterialFu(IWeld weld)
        {
            if (weld.Material is IWeldingMaterial consumable && consumable.Fu > 0)
            {
                return consumable.Fu;
            }

            return GetWeldedItemsMinFu(weld);
        }

        /// <summary>The lowest ultimate strength of the parts a weld joins.</summary>
        public static double GetWeldedItemsMinFu(IWeld weld)
        {
            return weld.ConnectedParts.Where(p => p != null).Select(p => GetMaterialFu(p.Material, p.Thickness)).DefaultIfEmpty(0.0).Min();
        }

        /// <summary>The highest yield strength of the parts a weld joins.</summary>
        public static double GetWeldedItemsMaxFy(IWeld weld)
        {
            return weld.ConnectedParts.Where(p => p != null).Select(p => GetMaterialFy(p.Material, p.Thickness)).DefaultIfEmpty(0.0).Max();
        }

        /// <summary>A copy of the steel (of its own kind), for a part whose strength the analysis changes.</summary>
        public static IMaterial CloneMaterial(IMatSteel material)
        {
            var clone = typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return (IMaterial)clone.Invoke(material, null);
        }

        /// <summary>The id of the nonlinear material of the plate's shell: its shell property's membrane material, else the analysis material of its material.</summary>
        public static int GetPlateNelMatId(this IPlate plate, IAnalysisModel analysisModel)
        {
            var model = analysisModel as AnalysisModelK2;
            Pshell shell = model?.Pshells.FirstOrDefault(p => p.ID == plate.UniqueId);
            if (shell != null)
            {
                return shell.IdMaterialMembrane;
            }

            return plate.Material != null && model != null && model.MapMaterials.TryGetValue(plate.Material, out int material) ? material : -1;
        }

        /// <summary>The member whose plate the plate is.</summary>
        public static IConnectedBeam GetPlateBeam(IPlate plate, IConnectionModel connectionModel)
        {
            if (plate == null)
            {
                return null;
            }

            return connectionModel.Beams.Values.FirstOrDefault(b => b.Plates.Values.Contains(plate)) ?? plate.Beam;
        }

        /// <summary>A weld between a rod and a plate: the rod and the plate.</summary>
        public static bool GetRODparts(IWeld weld, ref IConnectedBeam beam, ref IPlate plate)
        {
            beam = weld.ConnectedParts.OfType<IConnectedBeam>().FirstOrDefault(b => b.IsRod());
            plate = weld.ConnectedParts.OfType<IPlate>().FirstOrDefault();
            return beam != null && plate != null;
        }

        /// <summary>The ids of the connection's plates that no weld joins (fillers held by the bolts alone).</summary>
        public static IList<int> GetPlateNotConnected(IConnectionModel connectionModel)
        {
            var welded = new HashSet<int>(connectionModel.Welds.Values.SelectMany(w => w.ConnectedParts).Where(p => p != null).Select(p => p.UniqueId));
            return connectionModel.Plates.Values.Where(p => !welded.Contains(p.UniqueId)).Select(p => p.UniqueId).ToList();
        }

        /// <summary>The highest id of the connection's and its members' plates (0 with none).</summary>
        public static int GetMaxUidPlates(IConnectionModel connectionModel)
        {
            return connectionModel.AllPlates.Keys.DefaultIfEmpty(0).Max();
        }

        /// <summary>The plates that model welds (auxiliary plates the connection adds to simplify its geometry).</summary>
        public static IEnumerable<IPlate> CreateModelWeldPlate(IConnectionModel connectionModel)
        {
            return connectionModel.AllPlates.Values.Where(p => (p.PartType & ConnectionPartType.Auxiliary) != 0).ToList();
        }

        /// <summary>The member the connection is analysed for.</summary>
        public static IConnectedBeam GetAnalysedBeam(IConnectionModel connectionModel)
        {
            return connectionModel.GetAnalysedBeam();
        }

        /// <summary>The anchor grids that go into a concrete block.</summary>
        public static IEnumerable<IAnchorGrid> GetBasePlateAnchorings(IConnectionModel connectionModel)
        {
            return connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().Where(g => g.ConcreteBlock != null).ToList();
        }

        /// <summary>The plates that bear on a concrete block, with their block.</summary>
        public static IDictionary<IPlate, IConcreteBlock> GetBasePlates(IConnectionModel connectionModel)
        {
            var plates = new Dictionary<IPlate, IConcreteBlock>();
            foreach (IAnchorGrid grid in GetBasePlateAnchorings(connectionModel))
            {
                IPlate plate = AnchorBasePlateFoundation(grid);
                if (plate != null && !plates.ContainsKey(plate))
                {
                    plates.Add(plate, grid.ConcreteBlock);
                }
            }
            return plates;
        }

        /// <summary>The base plate of an anchor grid: its own, else the first plate it joins.</summary>
        public static IPlate AnchorBasePlate(IAnchorGrid grid)
        {
            return grid.BasePlate ?? grid.ConnectedParts.FirstOrDefault()?.Plate;
        }

        /// <summary>Whether the plate's normal points the way the block's does (their z axes).</summary>
        public static bool CommonDirrection(IPlate plate, IConcreteBlock concreteBlock)
        {
            Vector3D a = plate.LCS.AxisZ, b = concreteBlock.LCS.AxisZ;
            return a.DirectionX * b.DirectionX + a.DirectionY * b.DirectionY + a.DirectionZ * b.DirectionZ > 0;
        }

        /// <summary>The plate of an anchor grid that bears on the foundation: the last plate it joins, else its base plate.</summary>
        public static IPlate AnchorBasePlateFoundation(IAnchorGrid grid)
        {
            return grid.ConnectedParts.LastOrDefault()?.Plate ?? grid.BasePlate;
        }

        /// <summary>The base plate welded to one of the member's plates (a plate on a concrete block or of the base plate kind).</summary>
        public static IPlate ConnectedBasePlate(IConnectionModel connectionModel, IConnectedBeam beam)
        {
            var basePlates = new HashSet<IPlate>(GetBasePlates(connectionModel).Keys.Concat(connectionModel.AllPlates.Values.Where(p => (p.PartType & ConnectionPartType.BasePlate) != 0)));
            var memberPlates = new HashSet<IWeldable>(beam.Plates.Values);
            foreach (IWeld weld in connectionModel.Welds.Values)
            {
                IPlate basePlate = weld.ConnectedParts.OfType<IPlate>().FirstOrDefault(basePlates.Contains);
                if (basePlate != null && weld.ConnectedParts.Any(p => p is IConnectedBeam b && b == beam || memberPlates.Contains(p)))
                {
                    return basePlate;
                }
            }
            return null;
        }

        /// <summary>The thickness of the grout or mortar under the member's base plate (0 where it bears directly).</summary>
        public static double GroudingThickness(IConnectionModel connectionModel, IConnectedBeam beam)
        {
            IPlate basePlate = ConnectedBasePlate(connectionModel, beam);
            IAnchorGrid grid = GetBasePlateAnchorings(connectionModel).FirstOrDefault(g => AnchorBasePlateFoundation(g) == basePlate || g.BasePlate == basePlate);
            return grid?.BasePlateContact == null || grid.BasePlateContact.Type == BasePlateContactType.Direct ? 0.0 : grid.BasePlateContact.Thickness;
        }

        /// <summary>The shear iron (shear lug) under the base plate.</summary>
        public static IShearIron ShearIronData(IPlate plate, IConnectionModel connectionModel)
        {
            return GetBasePlateAnchorings(connectionModel).FirstOrDefault(g => g.ShearIron != null && (g.BasePlate == plate || AnchorBasePlateFoundation(g) == plate))?.ShearIron;
        }

        /// <summary>The thickness of the member's flanges (its thickest flange plate, else its thickest plate).</summary>
        public static double GetFlangeThickness(IConnectedBeam beam)
        {
            const ConnectionPartType flanges = ConnectionPartType.Flange | ConnectionPartType.Column_TopFlange | ConnectionPartType.Column_BottomFlange;
            var plates = beam.Plates.Values.Where(p => (p.PartType & flanges) != 0).ToList();
            return (plates.Count > 0 ? plates : beam.Plates.Values.ToList()).Select(p => p.Thickness).DefaultIfEmpty(0.0).Max();
        }

        /// <summary>A grid through timber: any of the plates it joins is timber.</summary>
        public static bool IsTimberGrid(IFastenerGrid grid)
        {
            return grid.Parts.Any(p => p.Plate?.Material is IMatTimber);
        }

        /// <summary>The welds that are contacts only.</summary>
        public static IList<IWeld> WeldsWithContact(IList<IWeld> welds)
        {
            return welds.Where(w => w != null && (w.WeldType & WeldTypeCode.Contact) != 0).ToList();
        }

        /// <summary>The key of a weld's elements: its id for the front side, its negative id for the rear side.</summary>
        public static int GetProperWeldPlateId(IWeld weld, bool rearSide)
        {
            return GetProperWeldPlateId(weld.UniqueId, rearSide);
        }

        /// <summary>The key of the elements of the weld of this id on the side given.</summary>
        public static int GetProperWeldPlateId(int weldId, bool rearSide)
        {
            return rearSide ? -weldId : weldId;
        }

        /// <summary>The grid nodes of the model's interpolation elements (RBE3), by their reference node.</summary>
        public static IDictionary<int, IList<int>> Rbe3Tree(IAnalysisModel analysisModel)
        {
            var tree = new Dictionary<int, IList<int>>();
            foreach (IRbe3 rbe in analysisModel.Rbes3)
            {
                if (!tree.TryGetValue(rbe.GridNode, out IList<int> nodes))
                {
                    tree[rbe.GridNode] = nodes = new List<int>();
                }
                foreach (int node in rbe.GridNodes.Where(n => !nodes.Contains(n)))
                {
                    nodes.Add(node);
                }
            }
            return tree;
        }

        /// <summary>The root and the throat's far point of a weld's section (a triangle root, toe, toe), or the middles of a partial penetration weld's two sides.</summary>
        public static void GetThicknessPoints(IList<IPoint3D> points, bool isPJP, out IPoint3D root, out IPoint3D throat)
        {
            if (isPJP && points.Count >= 4)
            {
                root = Middle(points[0], points[1]);
                throat = Middle(points[2], points[3]);
                return;
            }

            root = points[0];
            throat = Middle(points[1], points[points.Count - 1]);
        }

        /// <summary>The three corners of a weld's section: its root and its two toes.</summary>
        public static void GetHeightPoints(IList<IPoint3D> points, out IPoint3D root, out IPoint3D toe1, out IPoint3D toe2)
        {
            root = points[0];
            toe1 = points[1];
            toe2 = points[points.Count - 1];
        }

        /// <summary>A weld whose section has no area (its points on one line).</summary>
        public static bool PlaneWeld(IList<IPoint3D> points)
        {
            if (points == null || points.Count < 3)
            {
                return true;
            }

            Vector3D normal = GeomOperation.GetNormal(points);
            return normal.Magnitude < 1e-12;
        }

        /// <summary>The nodes of a rod's elements in their order.</summary>
        public static IList<IPoint3D> GetRodNodes(IAnalysisModel analysisModel, IList<IFemElement1D> elements)
        {
            var nodes = new List<IPoint3D>();
            foreach (IFemElement1D element in elements)
            {
                foreach (int id in new[] { element.IdBeginNode, element.IdEndNode })
                {
                    if (analysisModel.MapedNodes.TryGetValue(id, out IPoint3D node) && !nodes.Contains(node))
                    {
                        nodes.Add(node);
                    }
                }
            }
            return nodes;
        }

        /// <summary>For each rod node, the two points at the distance on either side of it along the weld region's normal.</summary>
        public static IDictionary<int, IList<IPoint3D>> GetRodNodesBush(IAnalysisModel analysisModel, IMatrix44 lcsRegionWeld, IList<IPoint3D> rodNodes, double distance)
        {
            var points = new Dictionary<int, IList<IPoint3D>>();
            Vector3D normal = lcsRegionWeld.AxisZ.Normalize * distance;
            foreach (IPoint3D node in rodNodes)
            {
                points[node.Id] = new List<IPoint3D>
                {
                    new Point3D(node.X + normal.DirectionX, node.Y + normal.DirectionY, node.Z + normal.DirectionZ),
                    new Point3D(node.X - normal.DirectionX, node.Y - normal.DirectionY, node.Z - normal.DirectionZ)
                };
            }
            return points;
        }

        /// <summary>
        /// A bolt's or anchor's data for the code bridges: its assembly's strengths and areas, the grid's shear
        /// kind and the plates it grips, the fillers among them and beta_p (EN 1993-1-8 3.6.1(12): 9 d / (8 d + 3 tp),
        /// at most 1, for fillers of thickness tp over d / 3, where asked for).
        /// </summary>
        public static BoltData CreateBoltData(IConnector connector, IOpenAnchorGrid grid, bool isAnchor, bool applyBetapInfluence, IList<int> fillerPlatesIDs, IFastenerGrid fastenerGrid)
        {
            ConnectorProperties properties = connector.Properties;
            var data = new BoltData
            {
                Connector = connector,
                GrossArea = properties.ConnectorGrossArea,
                TensionArea = properties.ConnectorTensileArea,
                GradeName = properties.GradeName,
                BoltAssemblyName = properties.BoltAssemblyName,
                Fub = properties.fu,
                Fyb = properties.fy,
                Diameter = properties.Diameter,
                HeadDiameter = properties.HeadDiameter,
                BoreHole = properties.BoreHole,
                IsAnchor = isAnchor,
                FastenersCount = fastenerGrid.Connectors.Count,
                MaxSlottedSizeFactor = connector.GetMaxSlottedHoleSizeFactor(),
                ConnectorGripLength = fastenerGrid.InnerLengthOfShank,
                FillerPlatesIDs = fillerPlatesIDs ?? new List<int>(),
                Betap = 1.0
            };

            if (grid is IOpenConnectorGrid bolts)
            {
                data.IsPreloadedBolt = bolts.ApplyInteractionBolt == BoltShearType.Friction || bolts.ApplyInteractionBolt == BoltShearType.Preload || bolts.ApplyInteractionBolt == BoltShearType.PRELOADED_SHEAR || bolts.ApplyInteractionBolt == BoltShearType.Category_B || bolts.ApplyInteractionBolt == BoltShearType.Category_C;
                data.CrossThread = grid.ShearPlaneThread;
            }

            var plates = fastenerGrid.Parts.Select(p => p.Plate).Where(p => p != null).ToList();
            data.AllConnectedPlatesConnector[connector.UniqueId] = plates;
            data.AllConnectors[connector.UniqueId] = connector;
            if (applyBetapInfluence && data.Diameter > 0)
            {
                double tp = plates.Where(p => data.FillerPlatesIDs.Contains(p.UniqueId)).Sum(p => p.Thickness);
                if (tp > data.Diameter / 3.0)
                {
                    data.Betap = Math.Min(1.0, 9.0 * data.Diameter / ((8.0 * data.Diameter) + (3.0 * tp)));
                }
            }

            return data;
        }

        /// <summary>The forces at a member's end (its reference line's length from its connection point, along its x axis) moved to its connection point.</summary>
        public static InternalForceOnSegmentData AdaptLoadImpulsToOrigin(IConnectedBeam beam, InternalForceOnSegmentData forces)
        {
            double d = beam == null ? 0.0 : GeomOperation.GetLength(beam.ReferenceLine);
            return new InternalForceOnSegmentData
            {
                BeamSegmentId = forces.BeamSegmentId,
                Position = forces.Position,
                N = forces.N,
                Qy = forces.Qy,
                Qz = forces.Qz,
                Mx = forces.Mx,
                My = forces.My - (d * forces.Qz),
                Mz = forces.Mz + (d * forces.Qy)
            };
        }

        /// <summary>
        /// The forces of a load case given in per cent of the member's resistances (N_pl, V_pl of the shear
        /// areas, the torsion of the walls, M_pl about both axes, with the code's design yield strength).
        /// </summary>
        public static InternalForceOnSegmentData CalculatePercentage(InternalForceOnSegmentData forces, IConnectedBeam beam, ICodeBridge codeBridge)
        {
            var css = beam.CrossSection;
            var characteristics = css.CssCharact;
            double thickness = GetFlangeThickness(beam);
            double fyd = css.Components.Items[0].Material is IMatSteel steel ? codeBridge.GetDesignYieldStrength(steel, thickness) : 0.0;
            double tau = fyd / Math.Sqrt(3.0);
            return new InternalForceOnSegmentData
            {
                BeamSegmentId = forces.BeamSegmentId,
                Position = forces.Position,
                N = forces.N / 100.0 * characteristics.A * fyd,
                Qy = forces.Qy / 100.0 * characteristics.Av1 * tau,
                Qz = forces.Qz / 100.0 * characteristics.Av2 * tau,
                Mx = thickness > 0 ? forces.Mx / 100.0 * characteristics.It / thickness * tau : 0.0,
                My = forces.My / 100.0 * Mpl(beam, 4),
                Mz = forces.Mz / 100.0 * Mpl(beam, 5)
            };
        }

        /// <summary>The member's plastic moment about its y axis (component 4) or z axis (component 5): W_pl f_y (the elastic modulus of its bounds where no plastic one is given).</summary>
        public static double Mpl(IConnectedBeam beam, int component)
        {
            var css = beam.CrossSection;
            var characteristics = css.CssCharact;
            double fy = GetMaterialFy(css.Components.Items[0].Material, GetFlangeThickness(beam));
            var bounds = css.Bounds;
            double w = component == 4
                ? (characteristics.Wpl1 > 0 ? characteristics.Wpl1 : characteristics.Ix / (0.5 * bounds.Height))
                : (characteristics.Wpl2 > 0 ? characteristics.Wpl2 : characteristics.Iy / (0.5 * bounds.Width));
            return w * fy;
        }

        /// <summary>
        /// The factor a load is scaled by to lie within the linear interaction of the moments' limits (and of the
        /// normal force's limit where one other than the force is given): 1 where it already does.
        /// </summary>
        public static double LoadInteaction(double normalForce, double my, double mz, double normalForceLimit, double mylimit, double mzLimit)
        {
            double use = (mylimit > 0 ? Math.Abs(my) / mylimit : 0.0) + (mzLimit > 0 ? Math.Abs(mz) / mzLimit : 0.0);
            if (normalForceLimit != normalForce && Math.Abs(normalForceLimit) > 0)
            {
                use += Math.Abs(normalForce / normalForceLimit);
            }
            return use > 1.0 ? 1.0 / use : 1.0;
        }

        /// <summary>
        /// A bolt's shear stiffness (N/m) by EN 1993-1-8 Table 6.11: the bolt in shear k11 = 16 d2 fub / (E dM16) in
        /// series with its bearing k12 = 24 kb kt d fu / E (kb 1.25, kt = 1.5 tp / dM16 at most 2.5), times E.
        /// </summary>
        public static double StiffnessBoltShear(double e, double d, double fub, double fup, double thp)
        {
            const double dM16 = 0.016;
            double k11 = 16.0 * d * d * fub / (e * dM16);
            double kt = Math.Min(1.5 * thp / dM16, 2.5);
            double k12 = 24.0 * 1.25 * kt * d * fup / e;
            return e / ((1.0 / k11) + (1.0 / k12));
        }

        /// <summary>
        /// A bolt's axial stiffness (N/m) by its resilience (VDI 2230): the head (0.5 d) and the shank through the
        /// grip and washers on the gross area, the engaged thread (0.5 d) on the tensile area and the nut (0.4 d),
        /// the diameter d being the shank's.
        /// </summary>
        public static double StiffnessBoltTension(double e, double shankDiameter, double headDiameter, double threadDiameter, double washerDiameter, double washersThickness, double grip, double friction, double area, double tensionArea)
        {
            double d = shankDiameter;
            double resilience = (((0.5 * d) + grip + washersThickness + (0.4 * d)) / (e * area)) + ((0.5 * d) / (e * tensionArea));
            return 1.0 / resilience;
        }

        /// <summary>An anchor's shear stiffness (N/m): the bolt's in the base plate in series with the concrete's bearing over its diameter (E_c d).</summary>
        public static double StiffnessAnchorShear(double e, double d, double fub, double fup, double thp, double eConcrete)
        {
            double bolt = StiffnessBoltShear(e, d, fub, fup, thp);
            double concrete = eConcrete * d;
            return 1.0 / ((1.0 / bolt) + (1.0 / concrete));
        }

        /// <summary>A headed stud's or a bar's shear stiffness in the concrete (N/m): its bearing over its diameter (E_c d).</summary>
        public static double StiffnessAnchorShearHeadedStudAndReinforcement(double d, double eConcrete)
        {
            return eConcrete * d;
        }

        private static IPoint3D Middle(IPoint3D a, IPoint3D b)
        {
            return new Point3D((a.X + b.X) * 0.5, (a.Y + b.Y) * 0.5, (a.Z + b.Z) * 0.5);
        }
    }
}
