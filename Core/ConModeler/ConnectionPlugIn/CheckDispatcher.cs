using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using ConModeler.Properties;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The dispatch of a connection's checks that read the finite-element results themselves: the
    /// plates' strains, contact stresses and local deformations, the bolts' info, the stiffness,
    /// total capacity and summary of the checks, the EN checks through the code's calculator, the
    /// welds' stresses and the concrete blocks' centres, written into the check data it is made with.
    /// </summary>
    public class CheckDispatcher
    {
        private readonly IConnectionSetup setup;
        private readonly IConItemFEM conItemFem;
        private IResultsData resultsData;

        /// <summary>The check data and the owner are those each check is handed; they are not kept.</summary>
        public CheckDispatcher(IConnectionSetup setup, CheckResultsData checkData, IConItemChecks owner, IConItemFEM conItemFem)
        {
            this.setup = setup;
            this.conItemFem = conItemFem;
        }

        public IConnectionModel ConnectionModel { get; set; }

        public CodeType DesignCode { get; set; }

        public AmericanSubcode DesignSubcode { get; set; }

        public ConnectionHeaderData.AnalysisCheckType AnalysisCheck { get; set; }

        /// <summary>
        /// The results, with the settings they are read with (the connection's data is not read).
        /// </summary>
        public void SetResultsProperty(IResultsData resultsData, ConnectionDataContract dataWs)
        {
            this.resultsData = resultsData;
        }

        /// <summary>
        /// Each plate's highest equivalent stress and plastic strain over the cases, from the shell
        /// elements the analysis model maps to it: the case of the highest strain is kept (of the
        /// highest stress where the strains are equal), checked against the setup's strain limit.
        /// </summary>
        public void SetCheckResultsStrain(Dictionary<int, PlateCheckResData> plates, IDictionary<int, ConnectionCalcCase> calcCases)
        {
            IAnalysisModel analysisModel = conItemFem.AnalysisModel;
            double limit = setup?.PlasticStrainLimit ?? 0.0;
            foreach (var calcCase in calcCases)
            {
                if (calcCase.Value == null || !CaseSolved(calcCase.Key, analysisModel))
                {
                    continue;
                }
                var strains = Reader(TypeResults.StrainsOnXfem).PlateStrains(analysisModel);
                foreach (IPlate plate in ConnectionModel.AllPlates.Values)
                {
                    float[] max = MaxOfPlate(strains, plate.UniqueId, analysisModel, 2);
                    if (max == null || (plates.TryGetValue(plate.UniqueId, out PlateCheckResData old)
                        && (old.MaxStrain > max[1] || (old.MaxStrain == max[1] && old.MaxStress >= max[0]))))
                    {
                        continue;
                    }
                    plates[plate.UniqueId] = new PlateCheckResData
                    {
                        Id = plate.UniqueId,
                        Name = plate.Name,
                        MaterialName = plate.Material?.Name,
                        MaterialFy = (plate.Material as IMatSteel)?.fy ?? 0.0,
                        Thickness = plate.Thickness,
                        LoadCaseId = calcCase.Key,
                        LoadCase = calcCase.Value.Name,
                        MaxStress = max[0],
                        MaxStrain = max[1],
                        MaxUnityCheck = limit > 0 ? max[1] / limit : 0.0,
                        CheckStatus = max[1] <= limit,
                    };
                }
            }
        }

        /// <summary>
        /// Where the setup asks for it, each member's largest local deformation over the cases: the
        /// displacement of its plates' nodes relative to its reference node, by the size of its cross
        /// section (d0), checked against the limit (a share of d0).
        /// </summary>
        public void SetCheckResultsLocalDeformation(Dictionary<int, PlateCheckLocalDeformation> platesDeformation, IDictionary<int, ConnectionCalcCase> calcCases, double limitDeformation)
        {
            if (setup != null && !setup.LimitDeformationCheck)
            {
                return;
            }
            IAnalysisModel analysisModel = conItemFem.AnalysisModel;
            foreach (var calcCase in calcCases)
            {
                if (calcCase.Value == null || !CaseSolved(calcCase.Key, analysisModel))
                {
                    continue;
                }
                IDictionary<int, IPoint3D> dxyz = Reader(TypeResults.Displacements).NodesDxyzConnection(analysisModel, null, 0);
                foreach (IConnectedBeam beam in ConnectionModel.Beams.Values)
                {
                    double size = CssSize(beam.CrossSection);
                    IPoint3D origin = analysisModel.MapBeamReferenceNode.TryGetValue(beam.Id, out Node reference) && dxyz.TryGetValue(reference.Id, out IPoint3D d) ? d : new Point3D();
                    double max = (beam.Plates?.Keys ?? Enumerable.Empty<int>()).Where(analysisModel.MapStructuralElem2D.ContainsKey)
                        .SelectMany(id => analysisModel.MapStructuralElem2D[id]).SelectMany(e => e.Nodes).Where(dxyz.ContainsKey)
                        .Select(n => GeomOperation.Distance(dxyz[n], origin)).DefaultIfEmpty(0.0).Max();
                    if (size <= 0 || (platesDeformation.TryGetValue(beam.Id, out PlateCheckLocalDeformation old) && old.MaxDeformationRatio >= max / size))
                    {
                        continue;
                    }
                    platesDeformation[beam.Id] = new PlateCheckLocalDeformation
                    {
                        Id = beam.Id,
                        Name = beam.Name,
                        LoadCaseId = calcCase.Key,
                        LoadCase = calcCase.Value.Name,
                        Csize = size,
                        MaxDeformation = max,
                        LimitDeformation = limitDeformation * size,
                        MaxDeformationRatio = max / size,
                        MaxUnityCheck = limitDeformation > 0 ? max / size / limitDeformation : 0.0,
                        CheckStatus = max / size <= limitDeformation,
                    };
                }
            }
        }

        /// <summary>
        /// The analysed member's joint stiffness in each case of the stiffness analysis: for its normal
        /// force and each bending moment it carries, the deformation of its reference node (its
        /// displacement along the member, its rotation about the member's y or z axis) and the
        /// stiffness they give; in bending classified between the bounds of a rigid joint (kb E I / L,
        /// kb 8 in a braced frame, else 25) and a pinned one (0.5 E I / L), L the member's
        /// theoretical length about that axis.
        /// </summary>
        public void SetCheckResultStifffness(CheckResultsData checkData, IConnectionSetup connectionSetup, IDictionary<int, ConnectionCalcCase> calcCases)
        {
            IConnectedBeam beam = conItemFem.GetAnalysedMember();
            IAnalysisModel model = conItemFem.AnalysisModelStiffness;
            if (beam == null || model == null || !model.MapBeamReferenceNode.TryGetValue(beam.Id, out Node reference))
            {
                return;
            }
            ConnectionModel.ConnectionData.BeamProperties.Items.TryGetValue(beam.Id, out CreateSegmentCommandData properties);
            double e = (beam.Material as IMatSteel)?.E ?? 0.0;
            double kb = connectionSetup != null && connectionSetup.StiffnessFrameBraced ? 8.0 : 25.0;
            foreach (var calcCase in calcCases)
            {
                InternalForceOnSegmentData forces = calcCase.Value?.ForcesOnSegments.FirstOrDefault(f => f.BeamSegmentId == beam.Id);
                if (forces == null || !CaseSolved(calcCase.Key, model))
                {
                    continue;
                }
                IGeneralResultsReader reader = Reader(TypeResults.Displacements);
                IPoint3D d = reader.NodesDxyzConnection(model, new[] { reference.Id }, 0).TryGetValue(reference.Id, out IPoint3D dxyz) ? dxyz : new Point3D();
                float[] r = reader.NodesRotations(model).TryGetValue(reference.Id, out IDictionary<int, float[]> rotations) ? rotations.Values.First() : new float[3];
                Func<Vector3D, IPoint3D, double> along = (axis, v) => axis.DirectionX * v.X + axis.DirectionY * v.Y + axis.DirectionZ * v.Z;
                var rotation = new Point3D(r[0], r[1], r[2]);
                if (forces.N != 0)
                {
                    double dx = along(beam.LCS.AxisX, d);
                    AddStiffness(checkData, new StiffnessChekData { Name = beam.Name, ComponentId = StiffnessChekData.LoadComponent.N, Component = "N", LoadCase = calcCase.Value.Name, Nx = forces.N, Dx = dx, Kx = dx != 0 ? Math.Abs(forces.N / dx) : 0.0 });
                }
                if (forces.My != 0)
                {
                    AddBending(checkData, beam, calcCase.Value.Name, StiffnessChekData.LoadComponent.My, forces.My, along(beam.LCS.AxisY, rotation), e * (beam.CrossSection?.CssCharact?.Ix ?? 0.0), properties?.TheoreticalLengthY ?? 0.0, kb);
                }
                if (forces.Mz != 0)
                {
                    AddBending(checkData, beam, calcCase.Value.Name, StiffnessChekData.LoadComponent.Mz, forces.Mz, along(beam.LCS.AxisZ, rotation), e * (beam.CrossSection?.CssCharact?.Iy ?? 0.0), properties?.TheoreticalLengthZ ?? 0.0, kb);
                }
            }
        }

        private static void AddBending(CheckResultsData checkData, IConnectedBeam beam, string loadCase, StiffnessChekData.LoadComponent component, double moment, double rotation, double ei, double length, double kb)
        {
            double stiffness = rotation != 0 ? Math.Abs(moment / rotation) : 0.0;
            double rigid = length > 0 ? kb * ei / length : 0.0;
            double pinned = length > 0 ? 0.5 * ei / length : 0.0;
            AddStiffness(checkData, new StiffnessChekData
            {
                Name = beam.Name,
                ComponentId = component,
                Component = component.ToString(),
                LoadCase = loadCase,
                Myz = moment,
                Ryz = rotation,
                Kyz = stiffness,
                Sjini = stiffness,
                TheoreticalLength = length,
                KyzLimitRigid = rigid,
                KyzLimitPinned = pinned,
                KyzClassification = stiffness >= rigid ? "Rigid" : stiffness <= pinned ? "Pinned" : "Semi-rigid",
            });
        }

        private static void AddStiffness(CheckResultsData checkData, StiffnessChekData data)
        {
            checkData.Stiffness.Add(NextKey(checkData.Stiffness), data);
        }

        /// <summary>
        /// The forces of the bolts through timber, each in the case of its largest shear: the shear of
        /// its most loaded plane, its tension and the angle (rad) of that shear to the grain, the axis
        /// of the timber member (else of the timber plate) the grid goes through. A connector's shear
        /// acts along its grid's y (Qy) and -x (Qz).
        /// </summary>
        public void SetCheckResultsBoltsTimberForces(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCases, IConnectionSetup connectionSetup)
        {
            var grids = ConnectionModel.FastenerGrids.Values.Where(AnalysisModelCreatorOperations.IsTimberGrid).ToList();
            IAnalysisModel analysisModel = conItemFem.AnalysisModel;
            foreach (var calcCase in calcCases)
            {
                if (!grids.Any() || calcCase.Value == null || !CaseSolved(calcCase.Key, analysisModel))
                {
                    continue;
                }
                var forces = Reader(TypeResults.InternalForces).GetBoltForces(analysisModel);
                foreach (IFastenerGrid grid in grids)
                {
                    IPlate timber = grid.Parts.Select(p => p.Plate).First(p => p?.Material is IMatTimber);
                    IConnectedBeam member = ConnectionModel.Beams.Values.FirstOrDefault(b => b.Plates != null && b.Plates.ContainsKey(timber.UniqueId));
                    Vector3D grain = (member?.LCS ?? timber.LCS).AxisX;
                    for (int i = 0; i < grid.Connectors.Count; i++)
                    {
                        IConnector connector = grid.Connectors[i];
                        if (!forces.TryGetValue(connector.UniqueId, out IDictionary<int, float[]> planes) || !planes.Any())
                        {
                            continue;
                        }
                        float[] plane = planes.Values.OrderByDescending(f => Math.Sqrt(f[1] * f[1] + f[2] * f[2])).First();
                        double shear = Math.Sqrt(plane[1] * plane[1] + plane[2] * plane[2]);
                        if (checkData.BoltsTimber.TryGetValue(connector.UniqueId, out BoltCheckResData old) && old.BoltShearForce >= shear)
                        {
                            continue;
                        }
                        Vector3D x = grid.LCS.AxisX, y = grid.LCS.AxisY;
                        double vx = plane[1] * y.DirectionX - plane[2] * x.DirectionX, vy = plane[1] * y.DirectionY - plane[2] * x.DirectionY, vz = plane[1] * y.DirectionZ - plane[2] * x.DirectionZ;
                        double grainLength = Math.Sqrt(grain.DirectionX * grain.DirectionX + grain.DirectionY * grain.DirectionY + grain.DirectionZ * grain.DirectionZ);
                        double cos = shear > 0 && grainLength > 0 ? Math.Abs(vx * grain.DirectionX + vy * grain.DirectionY + vz * grain.DirectionZ) / (shear * grainLength) : 1.0;
                        checkData.BoltsTimber[connector.UniqueId] = new BoltCheckResData
                        {
                            Id = connector.UniqueId,
                            Name = grid.Name + "-" + (i + 1),
                            BoltAssemblyName = connector.Properties?.BoltAssemblyName,
                            LoadCaseId = calcCase.Key,
                            LoadCase = calcCase.Value.Name,
                            BoltShearForce = shear,
                            BoltTensionForce = planes.Values.Max(f => f[0]),
                            Angle = Math.Acos(Math.Min(1.0, cos)),
                        };
                    }
                }
            }
        }

        /// <summary>
        /// The plates' materials, each once, with the limit plastic strain they are checked against.
        /// </summary>
        public void SetCheckResultsStrainInfo(Dictionary<int, PlateCheckResData> plates, Dictionary<int, PlateInfoResDataInfo> platesInfo, double limitPlasticStrain)
        {
            foreach (PlateCheckResData plate in plates.OrderBy(p => p.Key).Select(p => p.Value))
            {
                if (!platesInfo.Values.Any(i => i.Name == plate.MaterialName))
                {
                    platesInfo.Add(NextKey(platesInfo), new PlateInfoResDataInfo { Name = plate.MaterialName, MaterialFy = plate.MaterialFy, LimitPlasticStrain = limitPlasticStrain });
                }
            }
        }

        /// <summary>
        /// Each plate's highest contact stress, in the case its strain was checked in.
        /// </summary>
        public void SetCheckResultsContactStress(Dictionary<int, PlateCheckResData> plates)
        {
            IAnalysisModel analysisModel = conItemFem.AnalysisModel;
            foreach (var byCase in plates.Values.GroupBy(p => p.LoadCaseId))
            {
                if (!CaseSolved(byCase.Key, analysisModel))
                {
                    continue;
                }
                var stresses = Reader(TypeResults.StressesOnXfem).ContactStresses(analysisModel);
                foreach (PlateCheckResData plate in byCase)
                {
                    plate.ContactStress = MaxOfPlate(stresses, plate.Id, analysisModel, 1)?[0] ?? 0.0;
                }
            }
        }

        /// <summary>
        /// The plates' design yield strength: their yield strength by the setup's partial factor γM0.
        /// </summary>
        public void SetCheckResultProject(CheckResultsData checkData, IConnectionSetup connectionSetup)
        {
            double gammaM0 = connectionSetup != null && connectionSetup.GammaM0 > 0 ? connectionSetup.GammaM0 : 1.0;
            foreach (PlateCheckResData plate in checkData.Plates.Values)
            {
                plate.MaterialDesignFy = plate.MaterialFy / gammaM0;
            }
        }

        /// <summary>
        /// The bolt assemblies used, each once (as its first bolt gives them), with their resistances.
        /// </summary>
        public void SetCheckResultsBoltsInfo(Dictionary<int, BoltCheckResData> bolts, Dictionary<int, BoltInfoResDataInfo> boltsInfo)
        {
            foreach (BoltCheckResData bolt in bolts.OrderBy(b => b.Key).Select(b => b.Value))
            {
                if (!boltsInfo.Values.Any(i => i.Name == bolt.BoltAssemblyName))
                {
                    boltsInfo.Add(NextKey(boltsInfo), new BoltInfoResDataInfo
                    {
                        Name = bolt.BoltAssemblyName,
                        BoltTensionResistance = bolt.BoltTensionResistance,
                        BoltPunchingResistance = bolt.BoltPunchingResistance,
                        BoltShearResistance = bolt.BoltShearResistance,
                    });
                }
            }
        }

        /// <summary>
        /// The preloaded bolt assemblies used, each once, with their resistances.
        /// </summary>
        public void SetCheckResultsPreBoltsInfo(Dictionary<int, BoltCheckResData> preBolts, Dictionary<int, BoltInfoResDataInfo> preBoltsInfo)
        {
            SetCheckResultsBoltsInfo(preBolts, preBoltsInfo);
        }

        /// <summary>
        /// The share of the load the total capacity analysis of each case reached (its load factor).
        /// </summary>
        public void SetCheckResultTotal(CheckResultsData checkData, IConnectionSetup connectionSetup, Dictionary<int, ConnectionCalcCase> calcCases, IConItemFEM fem, IConItemChecks checks)
        {
            IAnalysisModel total = fem.AnalysisModelTotal;
            foreach (var calcCase in calcCases)
            {
                if (total == null || calcCase.Value == null || !CaseSolved(calcCase.Key, total))
                {
                    continue;
                }
                double factor = fem.GetLoadFactor(total);
                checkData.TotalCapacity[calcCase.Key] = new AnalysisCheckResData
                {
                    Id = calcCase.Key,
                    Name = calcCase.Value.Name,
                    LoadCase = calcCase.Value.Name,
                    LoadCaseId = calcCase.Key,
                    AppliedLoadPercentage = factor,
                    CheckStatus = factor >= 1.0,
                };
            }
        }

        /// <summary>
        /// One summary line a kind of check that has results: the analysis (the lowest share of the
        /// load reached), the plates (the highest plastic strain against the setup's limit), their
        /// local deformation, the bolts, anchors, welds, concrete blocks, base plates' shear (their
        /// highest unity check) and the buckling (the lowest factor). A line fails when one of its
        /// results fails.
        /// </summary>
        public static void SetCheckResultSummary(CheckResultsData checkData, IConnectionSetup connectionSetup, ConnectionHeaderData headerData, IConnectionModel connectionModel)
        {
            checkData.Summary.Clear();
            if (checkData.Analysis.Any())
            {
                double reached = checkData.Analysis.Values.Min(a => a.AppliedLoadPercentage);
                AddSummary(checkData, Resources.Analysis, reached, checkData.Analysis.Values.All(a => a.CheckStatus), Percent(reached) + "%");
            }
            if (checkData.Plates.Any())
            {
                double strain = checkData.Plates.Values.Max(p => p.MaxStrain);
                double limit = connectionSetup?.PlasticStrainLimit ?? 0.0;
                bool ok = checkData.Plates.Values.All(p => p.CheckStatus);
                AddSummary(checkData, Resources.Plates, strain, ok, Percent(strain) + (strain <= limit ? " < " : " > ") + Percent(limit) + "%");
            }
            AddUnitySummary(checkData, Resources.LocDeformation, checkData.PlatesDeformation.Values);
            AddUnitySummary(checkData, Resources.Bolts, checkData.Bolts.Values.Concat(checkData.PreBolts.Values));
            AddUnitySummary(checkData, Resources.AnchorCheck, checkData.BoltsAnchor.Values.Concat(checkData.BoltsAnchorCompression.Values));
            AddUnitySummary(checkData, Resources.Welds, checkData.Welds.Values);
            AddUnitySummary(checkData, Resources.ConcreteBlock, checkData.ConcreteBlocks.Values);
            AddUnitySummary(checkData, Resources.BaseShearCheck, checkData.BasePlateShear.Values);
            if (checkData.Bucklings.Any())
            {
                double factor = checkData.Bucklings.Values.Min(b => b.BuckligLoadCoefficient);
                AddSummary(checkData, Resources.Buckling, factor, true, factor.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Whether a plate's shell elements moved further than the whole analysis model measures (a
        /// part the analysis found unsupported).
        /// </summary>
        public static bool PlateDeformed(int plateId, IDictionary<int, IPoint3D> nodeDxyz, IAnalysisModel analysisModel)
        {
            return analysisModel.MapStructuralElem2D.TryGetValue(plateId, out IList<IFemElement2D> elements)
                && Deformed(elements.SelectMany(e => e.Nodes), nodeDxyz, analysisModel);
        }

        /// <summary>
        /// Whether a weld's elements, or the nodes the RBE3 tree ties to their nodes, moved further
        /// than the whole analysis model measures.
        /// </summary>
        public static bool WeldDeformed(int weldPlateId, IDictionary<int, IPoint3D> nodeDxyz, IDictionary<int, IList<int>> nodeTreeRBE3, IAnalysisModel analysisModel)
        {
            if (!analysisModel.MapStructuralElem2D.TryGetValue(weldPlateId, out IList<IFemElement2D> elements))
            {
                return false;
            }
            var nodes = elements.SelectMany(e => e.Nodes).ToList();
            if (nodeTreeRBE3 != null)
            {
                nodes.AddRange(nodes.Where(nodeTreeRBE3.ContainsKey).SelectMany(n => nodeTreeRBE3[n]).ToList());
            }
            return Deformed(nodes, nodeDxyz, analysisModel);
        }

        /// <summary>
        /// A weld's title: the parts it joins ("member-plate" for a member's plate), else its name.
        /// </summary>
        public static string WeldTitle(IWeld weld, IConnectionModel connectionModel)
        {
            var names = (weld.ConnectedParts ?? new IWeldable[0]).Where(p => p != null).Select(p =>
            {
                IConnectedBeam beam = connectionModel?.Beams.Values.FirstOrDefault(b => b.Plates != null && b.Plates.ContainsKey(p.UniqueId));
                return beam != null ? beam.Name + "-" + p.Name : p.Name;
            }).ToList();
            return names.Any() ? string.Join(" / ", names) : weld.Name;
        }

        /// <summary>
        /// The resultant of the supports' reactions in the analysis model's folder: the forces X, Y, Z
        /// and the moments Rx, Ry, Rz about the origin (the nodes' moments with those of their
        /// forces); left null where there are none.
        /// </summary>
        public static void ReactionResultant(IAnalysisModel analysisModel, ref float[] reactions)
        {
            var nodes = new K2Results().Reactions(analysisModel);
            if (!nodes.Any())
            {
                return;
            }
            reactions = new float[6];
            foreach (var node in nodes)
            {
                analysisModel.MapedNodes.TryGetValue(node.Key, out IPoint3D p);
                foreach (float[] r in node.Value.Values.Where(r => r.Length >= 6))
                {
                    for (int i = 0; i < 6; i++)
                    {
                        reactions[i] += r[i];
                    }
                    if (p != null)
                    {
                        reactions[3] += (float)(p.Y * r[2] - p.Z * r[1]);
                        reactions[4] += (float)(p.Z * r[0] - p.X * r[2]);
                        reactions[5] += (float)(p.X * r[1] - p.Y * r[0]);
                    }
                }
            }
        }

        private static void AddUnitySummary(CheckResultsData checkData, string name, IEnumerable<BaseCheckResData> results)
        {
            var list = results.ToList();
            if (list.Any())
            {
                double max = list.Max(r => r.MaxUnityCheck);
                AddSummary(checkData, name, max, list.All(r => r.CheckStatus), Percent(max) + (max <= 1.0 ? " < " : " > ") + "100%");
            }
        }

        private static void AddSummary(CheckResultsData checkData, string name, double value, bool status, string message)
        {
            int id = checkData.Summary.Count;
            checkData.Summary.Add(id, new SummaryCheckResData { Id = id, Name = name, MaxUnityCheck = value, CheckStatus = status, UnityCheckMessage = message });
        }

        private static string Percent(double value)
        {
            return (value * 100.0).ToString("0.0", CultureInfo.InvariantCulture);
        }

        private static int NextKey<T>(IDictionary<int, T> items)
        {
            return items.Count == 0 ? 0 : items.Keys.Max() + 1;
        }

        /// <summary>
        /// The larger of a cross-section's height and width (0 where it has no outline).
        /// </summary>
        private static double CssSize(ICrossSection crossSection)
        {
            var points = crossSection?.Components?.Items.Select(c => c.Geometry).OfType<ParametricRegion2D>()
                .SelectMany(r => r.Contours).Where(c => !c.Hole).SelectMany(c => c.Points).ToList();
            return points == null || points.Count == 0 ? 0.0 : Math.Max(points.Max(p => p.Y) - points.Min(p => p.Y), points.Max(p => p.Z) - points.Min(p => p.Z));
        }

        private static bool Deformed(IEnumerable<int> nodes, IDictionary<int, IPoint3D> nodeDxyz, IAnalysisModel analysisModel)
        {
            if (nodeDxyz == null)
            {
                return false;
            }
            var points = analysisModel.MapedNodes.Values.Where(p => p != null).ToList();
            double size = points.Any()
                ? Math.Sqrt(Math.Pow(points.Max(p => p.X) - points.Min(p => p.X), 2) + Math.Pow(points.Max(p => p.Y) - points.Min(p => p.Y), 2) + Math.Pow(points.Max(p => p.Z) - points.Min(p => p.Z), 2))
                : 0.0;
            return nodes.Any(n => nodeDxyz.TryGetValue(n, out IPoint3D d) && Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z) > size);
        }

        /// <summary>
        /// Points the model at the case's solver folder; whether the solver's status there is read.
        /// </summary>
        private bool CaseSolved(int idLoadCase, IAnalysisModel analysisModel)
        {
            if (analysisModel == null || conItemFem.NasPaths == null || !conItemFem.NasPaths.TryGetValue(idLoadCase, out string nasPath))
            {
                return false;
            }
            analysisModel.Directory = Path.GetDirectoryName(nasPath);
            return analysisModel.SolverStatus(out ISolverStatus _);
        }

        private IGeneralResultsReader Reader(TypeResults type)
        {
            IGeneralResultsReader reader = conItemFem.ResultManagerFEM.GetReader(type);
            reader.ResultSettings = resultsData?.ResultsSettings;
            return reader;
        }

        /// <summary>
        /// The highest of each of the first values over the nodes of the shell elements mapped to
        /// the item; null where none of them has results.
        /// </summary>
        private static float[] MaxOfPlate(IDictionary<int, IDictionary<int, float[]>> results, int itemId, IAnalysisModel analysisModel, int count)
        {
            float[] max = null;
            if (analysisModel.MapStructuralElem2D.TryGetValue(itemId, out IList<IFemElement2D> elements))
            {
                foreach (IFemElement2D element in elements)
                {
                    if (!results.TryGetValue(element.ID, out IDictionary<int, float[]> nodes))
                    {
                        continue;
                    }
                    foreach (float[] values in nodes.Values.Where(v => v.Length >= count))
                    {
                        max = max ?? Enumerable.Repeat(float.MinValue, count).ToArray();
                        for (int i = 0; i < count; i++)
                        {
                            max[i] = Math.Max(max[i], values[i]);
                        }
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// The bolts: each case's results of the code's check (dictTemp, by case and bolt) against the
        /// calculator's resistances, into Bolts.
        /// </summary>
        public void SetCheckResultsBolts(CheckResultsData checkData, IDictionary<int, IDictionary<int, IBaseCheckResData>> dictTemp, IDictionary<int, ConnectionCalcCase> calcCases, ICalculator calculator, ICalculatorFormulas calculatorFormulas, IConnectionSetup connectionSetup)
        {
            if (dictTemp == null)
            {
                return;
            }

            var bolts = new Dictionary<int, BoltCheckResData>();
            IDictionary<int, IConnector> connectors = ConnectionModel.AllConnectors;
            foreach (IBaseCheckResData temp in dictTemp.Values.SelectMany(c => c.Values))
            {
                if (!calcCases.ContainsKey(temp.LoadCaseId) || !connectors.TryGetValue(temp.Id, out IConnector connector))
                {
                    continue;
                }

                if (temp is BoltCheckResDataExt bolt)
                {
                    KeepGoverning(bolts, Bolt(bolt, BoltDataOf(connector, bolt), calculator, calculatorFormulas));
                }
            }

            // They stand for what the code's results gave for the same bolts.
            foreach (BoltCheckResData bolt in bolts.Values)
            {
                checkData.Bolts[bolt.Id] = bolt;
            }
        }

        /// <summary>
        /// The welds by the directional method (EN 1993-1-8 4.5.3.2 (6)): the governing element's
        /// equivalent stress against fu / (beta_w gM2) and its perpendicular stress against 0.9 fu / gM2.
        /// </summary>
        public void SetCheckResultsWeldsElastic(Dictionary<int, WeldCheckResData> welds, IDictionary<int, ConnectionCalcCase> calcCases, ICalculator calculator, IConnectionSetup connectionSetup, ICalculatorFormulas calculatorFormulas)
        {
            SetCheckResultsWelds(welds, calcCases, calculator, calculatorFormulas, false);
        }

        /// <summary>
        /// The welds with their stress taken as pure tension on the throat: the resultant of the
        /// governing element's stresses against fu / (beta_w gM2), the weld yielding along its length.
        /// </summary>
        public void SetCheckResultsWeldsPlastic(Dictionary<int, WeldCheckResData> welds, IDictionary<int, ConnectionCalcCase> calcCases, ICalculator calculator, IConnectionSetup connectionSetup, ICalculatorFormulas calculatorFormulas)
        {
            SetCheckResultsWelds(welds, calcCases, calculator, calculatorFormulas, true);
        }

        /// <summary>
        /// The connection's weld strengths, one entry for each base metal strength its welds join (EN
        /// takes the weaker joined part's fu): beta_w, gM2 and the two resistances of the directional method.
        /// </summary>
        public void SetCheckResultsWeldsInfo(Dictionary<int, WeldInfoResDataInfo> weldsInfo, ICalculator calculator)
        {
            if (calculator == null)
            {
                return;
            }

            foreach (var strength in ConnectionModel.Welds.Values.GroupBy(AnalysisModelCreatorOperations.GetWeldedItemsMinFu))
            {
                double fu = strength.Key;
                weldsInfo[weldsInfo.Count] = new WeldInfoResDataInfo
                {
                    Name = string.Join(", ", strength.Select(w => w.Material?.Name).Distinct()),
                    MaterialFu = fu,
                    BetaW = calculator.WeldCorrelationFactor(fu),
                    GammaM2 = calculator.GammaM2,
                    EquivalentStressResistance = calculator.WeldEquivalentStressResistance(fu),
                    SigmaPerpendicularResistance = calculator.WeldPerpendicularStressResistance(fu)
                };
            }
        }

        /// <summary>
        /// The concrete under the base plates (EN 1993-1-8 6.2.5): the average stress on the contact
        /// area against fjd; each block's compression by case is handed on to the base plates' shear.
        /// </summary>
        public void SetCheckResultsConcreteBlock(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCases, ICalculator calculator, IConnectionSetup connectionSetup, IDictionary<int, IDictionary<int, double>> basePlateShearForces)
        {
            foreach (ConcreteBlockCheckResData block in checkData.ConcreteBlocks.Values.Where(b => calcCases.ContainsKey(b.LoadCaseId)))
            {
                if (!basePlateShearForces.TryGetValue(block.Id, out IDictionary<int, double> compressions))
                {
                    basePlateShearForces[block.Id] = compressions = new Dictionary<int, double>();
                }

                compressions[block.LoadCaseId] = block.Nsd;
                if (calculator == null || block.Aeff <= 0.0)
                {
                    continue;
                }

                block.AlphaCC = connectionSetup.AlphaCC;
                block.GammaC = connectionSetup.GammaC;
                block.Betaj = calculator.ConcreteJointCoefficient();
                block.Kj = calculator.ConcreteConcentrationFactor(block.Aeff, block.Aeff2);
                block.Fjd = block.CrtBearingStrength = calculator.ConcreteBearingStrength(block.Fck, block.Kj);
                block.AverageStress = block.Nsd / block.Aeff;
                block.MaxUnityCheck = block.UnityCheckStress = block.AverageStress / block.Fjd;
                block.CheckStatus = block.MaxUnityCheck <= 1.0;
            }
        }

        /// <summary>
        /// The base plates whose shear passes by friction (EN 1993-1-8 6.2.2 (6)): the shear against
        /// Ff,Rd = Cf,d Nc,Ed, with the compression the concrete block step handed on.
        /// </summary>
        public void SetCheckResultBasePlateShear(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCases, ICalculator calculator, IConnectionSetup connectionSetup, IDictionary<int, IDictionary<int, double>> basePlateShearForces)
        {
            if (calculator == null)
            {
                return;
            }

            foreach (BasePlateShearCheckResData shear in checkData.BasePlateShear.Values.Where(s => calcCases.ContainsKey(s.LoadCaseId) && s.ShearForceTransfer == ShearForceTransferConfig.FrictionOnly))
            {
                if (basePlateShearForces.TryGetValue(shear.Id, out IDictionary<int, double> compressions) && compressions.TryGetValue(shear.LoadCaseId, out double compression))
                {
                    shear.Nsd = compression;
                }

                shear.FrictionCoefficient = connectionSetup.FrictionCoefficient;
                shear.Vr = shear.Vrdx = shear.Vrdy = calculator.BasePlateFrictionResistance(shear.Nsd);
                shear.MaxUnityCheck = shear.UnityCheck = shear.V / shear.Vr;
                shear.CheckStatus = shear.UnityCheck <= 1.0;
            }
        }

        /// <summary>
        /// Where the setup asks for detailing: the bolts' end and edge distances and spacings
        /// (EN 1993-1-8 Table 3.3) and the welds' throats and lengths (4.5.2).
        /// </summary>
        public void SetCheckResultsDetailing(CheckResultsData checkData, IConnectionSetup connectionSetup, ICalculator calculator)
        {
            if (calculator == null || !connectionSetup.CheckDetailing)
            {
                return;
            }

            foreach (BoltCheckResData bolt in checkData.Bolts.Values)
            {
                bolt.Detailing = calculator.BoltDistancesSatisfied(bolt.BoreHoleDiameter, bolt.BearingEdgeDist_e1_EN, bolt.BearingEdgeDist_e2_EN, bolt.BearingInterDist_p1_EN, bolt.BearingInterDist_p2_EN);
            }

            foreach (WeldCheckResData result in checkData.Welds.Values)
            {
                IWeld weld = WeldOfResult(result.Id);
                if (weld != null)
                {
                    result.Detailing = calculator.WeldDimensionsSatisfied(weld.Size, GeomOperation.GetLength(weld.Geometry.Line1));
                }
            }
        }

        private void SetCheckResultsWelds(Dictionary<int, WeldCheckResData> welds, IDictionary<int, ConnectionCalcCase> calcCases, ICalculator calculator, ICalculatorFormulas calculatorFormulas, bool plastic)
        {
            if (calculator == null)
            {
                return;
            }

            foreach (WeldCheckResData result in welds.Values.Where(w => calcCases.ContainsKey(w.LoadCaseId) && !w.IsButtWeld))
            {
                IWeld weld = WeldOfResult(result.Id);
                if (weld == null)
                {
                    continue;
                }

                double fu = AnalysisModelCreatorOperations.GetWeldedItemsMinFu(weld);
                result.MaterialFu = fu;
                result.BetaW = calculator.WeldCorrelationFactor(fu);
                result.EquivalentStressResistance = result.Rnd = calculator.WeldEquivalentStressResistance(fu);
                result.SigmaPerpendicularResistance = calculator.WeldPerpendicularStressResistance(fu);
                if (plastic)
                {
                    result.MaxEquivalentStress = Math.Sqrt(result.SigmaPerpendicular * result.SigmaPerpendicular + result.Taux * result.Taux + result.Tauy * result.Tauy);
                }

                result.Fn = result.MaxEquivalentStress;
                result.UnityCheckWeld = result.MaxEquivalentStress / result.EquivalentStressResistance;
                result.MaxUnityCheck = result.UnityCheckStress = plastic
                    ? result.UnityCheckWeld
                    : Math.Max(result.UnityCheckWeld, Math.Abs(result.SigmaPerpendicular) / result.SigmaPerpendicularResistance);
                result.CheckStatus = result.MaxUnityCheck <= 1.0;
                calculatorFormulas?.SetFormulasWelds(result);
            }
        }

        /// <summary>The weld a result stands for: its elements' key is the weld's front or rear side id.</summary>
        private IWeld WeldOfResult(int id)
        {
            return ConnectionModel.Welds.Values.FirstOrDefault(w => w != null && (AnalysisModelCreatorOperations.GetProperWeldPlateId(w, false) == id || AnalysisModelCreatorOperations.GetProperWeldPlateId(w, true) == id));
        }

        /// <summary>
        /// The bolt's assembly as the calculator takes it, with the shear plane's thread and beta_p
        /// that the code's check found for its grid and plates.
        /// </summary>
        private static BoltData BoltDataOf(IConnector connector, BoltCheckResDataExt bolt)
        {
            ConnectorProperties properties = connector.Properties;
            return new BoltData
            {
                Connector = connector,
                GrossArea = properties.ConnectorGrossArea,
                TensionArea = properties.ConnectorTensileArea,
                GradeName = properties.GradeName,
                BoltAssemblyName = properties.BoltAssemblyName,
                Fub = properties.fu,
                Fyb = properties.fy,
                Diameter = properties.Diameter,
                BoreHole = properties.BoreHole,
                CrossThread = bolt.ShearPlaneThread,
                Betap = bolt.Beta_p_EN
            };
        }

        private static void KeepGoverning(Dictionary<int, BoltCheckResData> results, BoltCheckResData result)
        {
            if (!results.TryGetValue(result.Id, out BoltCheckResData kept) || result.MaxUnityCheck > kept.MaxUnityCheck)
            {
                results[result.Id] = result;
            }
        }

        /// <summary>
        /// A bolt by EN 1993-1-8 Table 3.4: tension against the lesser of Ft,Rd and Bp,Rd, shear against
        /// Fv,Rd, bearing against the governing plate's Fb,Rd, and their interaction.
        /// </summary>
        private static BoltCheckResData Bolt(BoltCheckResDataExt bolt, BoltData boltData, ICalculator calculator, ICalculatorFormulas calculatorFormulas)
        {
            var result = new BoltCheckResData
            {
                Id = bolt.Id,
                Name = bolt.Name,
                LoadCaseId = bolt.LoadCaseId,
                LoadCase = bolt.LoadCase,
                BoltAssemblyName = bolt.BoltAssemblyName,
                BoltTensionForce = bolt.BoltTensionForce,
                BoltShearForces = bolt.BoltShearForces,
                BoltShearForce = bolt.BoltShearForce,
                BoltBearingForce = bolt.BoltBearingForce,
                ConnectorDiameter = bolt.ConnectorDiameter,
                ConnectorGrossArea = bolt.ConnectorGrossArea,
                BoreHoleDiameter = bolt.BoreHoleDiameter,
                ShearPlaneThread = boltData.CrossThread,
                CrossThread = boltData.CrossThread,
                BoltTensionResistance = bolt.BoltTensionResistance,
                BoltShearResistance = bolt.BoltShearResistance,
                BoltPunchingResistance = bolt.BoltPunchingResistance,
                BoltBearingResistance = bolt.BoltBearingResistance
            };
            var bearing = new BearingData
            {
                D_fbrd = bolt.ConnectorDiameter,
                d0 = bolt.BoreHoleDiameter,
                Th_fbrd = bolt.CriticalPlateThickness,
                K1 = bolt.K1_EN,
                Alpha_b = bolt.Alpha_b_EN,
                Fu = bolt.CriticalPlateBearingStrength,
                SlottedHole = bolt.IsHoleInDecisivePlateSlotted,
                Kt = bolt.Kt_EN,
                BearingEdgeDist_e1_EN = bolt.Distance_e1_EN,
                BearingEdgeDist_e2_EN = bolt.Distance_e2_EN,
                BearingInterDist_p1_EN = bolt.Spacing_p1_EN,
                BearingInterDist_p2_EN = bolt.Spacing_p2_EN,
                ApplyBearingCheck = true
            };
            if (calculator != null)
            {
                result.BoltTensionResistance = calculator.BoltTensionResistance(boltData);
                result.BoltShearResistance = calculator.BoltShearResistance(boltData);
                result.BoltPunchingResistance = calculator.BoltPunchingResistance(bolt.PlateFuForPunching, bolt.PlateThicknessForPunching, bolt.BoltHeadOrNutDimension);
                result.BoltBearingResistance = calculator.BoltBearingResistance(bearing);
            }

            result.UnityCheckTension = result.BoltTensionForce / Math.Min(result.BoltTensionResistance, result.BoltPunchingResistance);
            result.UnityCheckShear = result.BoltShearForce / result.BoltShearResistance;
            result.UnityCheckBearing = result.BoltBearingForce / result.BoltBearingResistance;
            result.UnityCheckShearMax = Math.Max(result.UnityCheckShear, result.UnityCheckBearing);
            result.InteractionTensionShear = calculator?.InteractionTensionShear(result.BoltShearForce, result.BoltShearResistance, result.BoltTensionForce, result.BoltTensionResistance) ?? bolt.InteractionTensionShear;
            result.MaxUnityCheck = new[] { result.UnityCheckTension, result.UnityCheckShearMax, result.InteractionTensionShear }.Max();
            result.CheckStatus = result.MaxUnityCheck <= 1.0;
            calculatorFormulas?.SetFormulasBoltTensionShear(result, boltData);
            calculatorFormulas?.SetFormulasDataPunching(result, bolt.PlateFuForPunching, bolt.PlateThicknessForPunching, bolt.BoltHeadOrNutDimension);
            calculatorFormulas?.SetFormulasDataBearing(result, bearing);
            return result;
        }

        /// <summary>
        /// The contact stress beside the connection's welds in the case whose results the analysis model
        /// points at, by the weld's analysis id and node (values as IGeneralResultsReader.WeldContactStresses).
        /// </summary>
        public static IDictionary<int, IDictionary<int, float[]>> ReadWeldStresses(IConItemFEM conItemFem, IConnectionModel connectionModel)
        {
            return ConnectionWelds(StressesReader(conItemFem).WeldContactStresses(conItemFem.AnalysisModel), connectionModel);
        }

        /// <summary>
        /// The stresses on the throats of the connection's welds in the case whose results the analysis
        /// model points at, by the weld's analysis id and node (values as IGeneralResultsReader.WeldStresses).
        /// </summary>
        public static IDictionary<int, IDictionary<int, float[]>> ReadWeldCriteria(IConItemFEM conItemFem, IConnectionModel connectionModel)
        {
            return ConnectionWelds(StressesReader(conItemFem).WeldStresses(conItemFem.AnalysisModel), connectionModel);
        }

        /// <summary>
        /// Sets the stresses along one weld (its analysis id) into the result, node by node in order along
        /// the weld: sigma_perp, tau_perp, tau_par, the contact stress beside it (0 where it has none) and
        /// the equivalent stress sqrt(sigma_perp^2 + 3 (tau_perp^2 + tau_par^2)).
        /// </summary>
        public static void SetWeldStresses(WeldCheckResData weldCheckResData, IConItemFEM conItemFem, int weldId, IDictionary<int, float[]> weldAna, IDictionary<int, float[]> weldContAna)
        {
            var nodes = new Dictionary<int, float[]>();
            foreach (int node in AlongWeld(weldAna.Keys, conItemFem.AnalysisModel.MapedNodes))
            {
                float[] stress = weldAna[node];
                float contact = weldContAna.TryGetValue(node, out float[] sigma) && sigma.Length > 0 ? sigma[0] : 0f;
                float equivalent = (float)Math.Sqrt(stress[0] * stress[0] + 3.0 * (stress[1] * stress[1] + stress[2] * stress[2]));
                nodes.Add(node, new[] { stress[0], stress[1], stress[2], contact, equivalent });
            }
            weldCheckResData.ForcesAllItems[weldId] = nodes;
        }

        /// <summary>
        /// Adds the welds' stresses of one result to those of another; a weld both hold gets the nodes it lacks.
        /// </summary>
        public static void Append(IDictionary<int, IDictionary<int, float[]>> forcesAllItems, IDictionary<int, IDictionary<int, float[]>> forcesItem)
        {
            foreach (var weld in forcesItem)
            {
                if (!forcesAllItems.TryGetValue(weld.Key, out IDictionary<int, float[]> nodes))
                {
                    forcesAllItems.Add(weld.Key, nodes = new Dictionary<int, float[]>());
                }
                foreach (var node in weld.Value.Where(n => !nodes.ContainsKey(n.Key)))
                {
                    nodes.Add(node.Key, node.Value);
                }
            }
        }

        /// <summary>
        /// The plate of the block's anchor grids that bears on the block; null where none does.
        /// </summary>
        public static IPlate BasePlateBlock(IConcreteBlock concreteBlock, IList<IAnchorGrid> anchorGrids)
        {
            return anchorGrids.Where(g => g.ConcreteBlock == null || g.ConcreteBlock.UniqueId == concreteBlock.UniqueId)
                .Select(AnalysisModelCreatorOperations.AnchorBasePlateFoundation).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The centre of the anchors' tension on the top of the block (its LCS): the anchors' positions
        /// weighted by their tensile forces; null where no anchor pulls.
        /// </summary>
        public static IPoint3D CenterTension(IList<IAnchorGrid> anchorGrids, IDictionary<int, BoltCheckResData> boltsAnchor, IMatrix44 lcs)
        {
            return AnchorsCenter(anchorGrids, boltsAnchor, lcs, r => Math.Max(r.BoltTensionForce, 0.0));
        }

        /// <summary>
        /// The centre of the compression of the anchors in compression on the top of the block (its LCS):
        /// their positions weighted by their forces; null where none presses.
        /// </summary>
        public static IPoint3D CenterCompression(IList<IAnchorGrid> anchorGrids, IDictionary<int, BoltCheckResData> boltsAnchorCompression, IMatrix44 lcs)
        {
            return AnchorsCenter(anchorGrids, boltsAnchorCompression, lcs, r => Math.Abs(r.BoltTensionForce));
        }

        /// <summary>
        /// The centre of the base plates' contact stress on the foundation in the case whose results the
        /// analysis model points at, put on the top of the block (its LCS): the centres of the elements that
        /// bear on the foundation under each plate, weighted by their mean contact stress times their area;
        /// null where nothing presses.
        /// </summary>
        public static IPoint3D CenterCompression(IList<IPlate> basePlates, IMatrix44 lcs, IAnalysisModel analysisModel)
        {
            IDictionary<int, IDictionary<int, float[]>> stresses = new K2Results().ContactStresses(analysisModel);
            double force = 0.0, x = 0.0, y = 0.0, z = 0.0;
            foreach (var (_, corners, pressure, area) in ContactElements(basePlates, analysisModel, stresses))
            {
                if (pressure <= 0)
                {
                    continue;
                }
                double f = pressure * area;
                force += f;
                x += f * corners.Average(c => c.X);
                y += f * corners.Average(c => c.Y);
                z += f * corners.Average(c => c.Z);
            }
            return force > 0 ? OnBlock(lcs, new Point3D(x / force, y / force, z / force)) : null;
        }

        /// <summary>
        /// The centre of the base plates' contact stress on the foundation (CenterCompression), as the
        /// support areas' calculation takes it; the first plate's origin where nothing presses.
        /// </summary>
        public static System.Windows.Media.Media3D.Point3D GetCrtCompressionCenter(IList<IPlate> basePlates, IMatrix44 lcs, IAnalysisModel analysisModel)
        {
            IPoint3D center = CenterCompression(basePlates, lcs, analysisModel) ?? basePlates.FirstOrDefault()?.LCS.Origin ?? new Point3D();
            return new System.Windows.Media.Media3D.Point3D(center.X, center.Y, center.Z);
        }

        /// <summary>
        /// The regions where the base plates on the block press on it, by plate: the elements whose mean
        /// contact stress (as the opened files give it) reaches the share effStressCoeff of the highest,
        /// each given in the plane of the first plate.
        /// </summary>
        public static IDictionary<int, IList<IRegion2D>> GetContactStressBorder(SolverK2Files solverK2Files, IAnalysisModel analysisModel, int concreteBlockId, IList<IPlate> basePlates, double effStressCoeff)
        {
            IMatrix44 lcs = basePlates.FirstOrDefault()?.LCS;
            var pressed = basePlates.ToDictionary(p => p.UniqueId, p => ContactElements(new[] { p }, analysisModel, solverK2Files.FondationStresses).Where(e => e.Pressure > 0).ToList());
            double max = pressed.Values.SelectMany(e => e).Select(e => e.Pressure).DefaultIfEmpty(0.0).Max();
            return pressed.ToDictionary(p => p.Key, p => (IList<IRegion2D>)p.Value.Where(e => e.Pressure >= effStressCoeff * max)
                .Select(e => (IRegion2D)new Region2D(GeometryTools.ConvertTo2D(new PolyLine3D(e.Corners.Select((c, i) => (ISegment3D)new LineSegment3D(c, e.Corners[(i + 1) % e.Corners.Count]))), lcs))).ToList());
        }

        /// <summary>
        /// The forces of the bolts checked in the case, by bolt, in the connector's system as their checks
        /// hold them: the tension along its axis (x) and the shear's resultant (y).
        /// </summary>
        public static IDictionary<int, Vector3D> GetLoadBolts(IDictionary<int, BoltCheckResData> bolts, int idLoadCase)
        {
            return bolts.Where(b => b.Value.LoadCaseId == idLoadCase).ToDictionary(b => b.Key, b => new Vector3D(b.Value.BoltTensionForce, b.Value.BoltShearForce, 0.0));
        }

        /// <summary>
        /// The finite elements of the plates (of the subsoil under a plate that has one), each with its
        /// mapped corners, its mean contact stress and its area; an element of under three mapped corners
        /// is given with no stress and no area.
        /// </summary>
        internal static IEnumerable<(IFemElement2D Element, IList<IPoint3D> Corners, double Pressure, double Area)> ContactElements(IEnumerable<IPlate> plates, IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> stresses)
        {
            foreach (IPlate plate in plates)
            {
                IList<int> members = analysisModel.MapSubsoil.TryGetValue(plate.UniqueId, out IList<int> subsoil) ? subsoil : new[] { plate.UniqueId };
                foreach (IFemElement2D element in members.SelectMany(m => analysisModel.MapStructuralElem2D.TryGetValue(m, out IList<IFemElement2D> elements) ? elements : new List<IFemElement2D>()))
                {
                    IList<IPoint3D> corners = element.Nodes.Where(analysisModel.MapedNodes.ContainsKey).Select(n => analysisModel.MapedNodes[n]).ToList();
                    if (corners.Count < 3)
                    {
                        yield return (element, corners, 0.0, 0.0);
                        continue;
                    }
                    double pressure = stresses.TryGetValue(element.ID, out IDictionary<int, float[]> nodes) ? nodes.Values.Where(v => v.Length > 0).Select(v => (double)v[0]).DefaultIfEmpty(0.0).Average() : 0.0;
                    yield return (element, corners, pressure, element.Area > 0 ? element.Area : GeomOperation.GetNormal(corners).Magnitude / 2.0);
                }
            }
        }

        /// <summary>
        /// The centre of gravity of the base plates' effective areas, given in the plane of the base plate
        /// whose LCS is given; null where they have no area.
        /// </summary>
        public static IPoint3D AeffCenterGravity(IDictionary<int, IRegion2D> effAreaOfBasePlates, IMatrix44 lcs)
        {
            double area = 0.0, sx = 0.0, sy = 0.0;
            foreach (IRegion2D region in effAreaOfBasePlates.Values.Where(r => r?.Outline != null))
            {
                foreach (IPolyLine2D outline in region.Openings.Prepend(region.Outline))
                {
                    var points = PolyLine2D.GetPoints(outline);
                    double a = 0.0, mx = 0.0, my = 0.0;
                    for (int i = 0; i < points.Count; i++)
                    {
                        var (x0, y0) = points[i];
                        var (x1, y1) = points[(i + 1) % points.Count];
                        double cross = x0 * y1 - x1 * y0;
                        a += cross / 2.0;
                        mx += (x0 + x1) * cross / 6.0;
                        my += (y0 + y1) * cross / 6.0;
                    }
                    // The outline adds its area and the openings take theirs away, whichever way they run.
                    double sign = (a < 0 ? -1.0 : 1.0) * (outline == region.Outline ? 1.0 : -1.0);
                    area += sign * a;
                    sx += sign * mx;
                    sy += sign * my;
                }
            }
            return area > 0 ? lcs.TransformToGCS(new Point3D(sx / area, sy / area, 0.0)) : null;
        }

        /// <summary>
        /// Marks the results of the connection's anchors as anchors, and whether they take the base plate's
        /// shear: not where a shear lug or the friction of the plate on the block (its shear springs in the
        /// analysis model) takes it.
        /// </summary>
        public static void SetAnchorSystem(IDictionary<int, BoltCheckResData> boltsAnchor, IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            foreach (IAnchorGrid grid in AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel))
            {
                IPlate basePlate = AnalysisModelCreatorOperations.AnchorBasePlate(grid);
                bool shearByPlate = grid.ShearForceTransfer == ShearForceTransferMethods.ShearLug
                    || basePlate != null && analysisModel != null && analysisModel.MapShearSprings.ContainsKey(basePlate.UniqueId);
                foreach (IConnector anchor in grid.Connectors)
                {
                    if (boltsAnchor.TryGetValue(anchor.UniqueId, out BoltCheckResData result))
                    {
                        result.Anchor = true;
                        result.AnchorShear = !shearByPlate;
                    }
                }
            }
        }

        private static IGeneralResultsReader StressesReader(IConItemFEM conItemFem)
        {
            IGeneralResultsReader reader = conItemFem.ResultManagerFEM.GetReader(TypeResults.StressesOnNode);
            reader.ResultSettings = conItemFem.ResultsData.ResultsSettings;
            return reader;
        }

        /// <summary>The results of the connection's welds only, both sides of each.</summary>
        private static IDictionary<int, IDictionary<int, float[]>> ConnectionWelds(IDictionary<int, IDictionary<int, float[]>> results, IConnectionModel connectionModel)
        {
            var ids = new HashSet<int>(connectionModel.Welds.Values.Where(w => w != null)
                .SelectMany(w => new[] { AnalysisModelCreatorOperations.GetProperWeldPlateId(w, false), AnalysisModelCreatorOperations.GetProperWeldPlateId(w, true) }));
            return results.Where(r => ids.Contains(r.Key)).ToDictionary(r => r.Key, r => r.Value);
        }

        /// <summary>
        /// The weld's nodes in order along it: from the node farthest from their centre, each next the
        /// nearest of the rest; nodes the model does not place come last.
        /// </summary>
        private static IEnumerable<int> AlongWeld(IEnumerable<int> nodes, IDictionary<int, IPoint3D> points)
        {
            var placed = nodes.Where(points.ContainsKey).ToList();
            if (placed.Count > 0)
            {
                var centre = new Point3D(placed.Average(n => points[n].X), placed.Average(n => points[n].Y), placed.Average(n => points[n].Z));
                int current = placed.OrderByDescending(n => GeomOperation.Distance(points[n], centre)).First();
                while (placed.Remove(current))
                {
                    yield return current;
                    if (placed.Count > 0)
                    {
                        int from = current;
                        current = placed.OrderBy(n => GeomOperation.Distance(points[n], points[from])).First();
                    }
                }
            }
            foreach (int node in nodes.Where(n => !points.ContainsKey(n)))
            {
                yield return node;
            }
        }

        private static IPoint3D AnchorsCenter(IList<IAnchorGrid> anchorGrids, IDictionary<int, BoltCheckResData> anchors, IMatrix44 lcs, Func<BoltCheckResData, double> force)
        {
            double total = 0.0, x = 0.0, y = 0.0;
            foreach (IConnector anchor in anchorGrids.SelectMany(g => g.Connectors))
            {
                double f = anchors.TryGetValue(anchor.UniqueId, out BoltCheckResData result) ? force(result) : 0.0;
                total += f;
                x += f * anchor.PositionInGrid.X;
                y += f * anchor.PositionInGrid.Y;
            }
            return total > 0 ? lcs.TransformToGCS(new Point3D(x / total, y / total, 0.0)) : null;
        }

        /// <summary>The point put on the top of the block, along the block's normal.</summary>
        private static IPoint3D OnBlock(IMatrix44 lcs, IPoint3D point)
        {
            IPoint3D local = lcs.TransformToLCS(point);
            return lcs.TransformToGCS(new Point3D(local.X, local.Y, 0.0));
        }
    }
}
