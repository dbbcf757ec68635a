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
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The dispatch of a connection's checks that read the finite-element results themselves: the
    /// plates' strains, contact stresses and local deformations, the bolts' info, the stiffness,
    /// total capacity and summary of the checks, written into the check data it is made with.
    /// </summary>
    public partial class CheckDispatcher
    {
        private readonly IConnectionSetup setup;
        private readonly CheckResultsData checkData;
        private readonly IConItemChecks owner;
        private readonly IConItemFEM conItemFem;
        private IResultsData resultsData;
        private ConnectionDataContract dataWs;

        public CheckDispatcher(IConnectionSetup setup, CheckResultsData checkData, IConItemChecks owner, IConItemFEM conItemFem)
        {
            this.setup = setup;
            this.checkData = checkData;
            this.owner = owner;
            this.conItemFem = conItemFem;
        }

        public IConnectionModel ConnectionModel { get; set; }

        public CodeType DesignCode { get; set; }

        public AmericanSubcode DesignSubcode { get; set; }

        public ConnectionHeaderData.AnalysisCheckType AnalysisCheck { get; set; }

        /// <summary>
        /// The results (with the settings they are read with) and the connection's data the checks read.
        /// </summary>
        public void SetResultsProperty(IResultsData resultsData, ConnectionDataContract dataWs)
        {
            this.resultsData = resultsData;
            this.dataWs = dataWs;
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
    }
}
