using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Analysis;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The dispatcher of a connection's checks to its code's check calculator: it gives the calculator the
    /// connection's fastener grids and welds and, of each filtered case whose analysis has results, their
    /// forces and stresses, and writes the calculator's results into the check results, each item with its
    /// governing case. The American subcode of the checks run last is kept for the report's code references
    /// and formulas.
    /// </summary>
    public partial class CheckDispatcherExternal
    {
        private readonly IConnectionModel connectionModel;

        private readonly IConItemFEM conItemFem;

        private readonly ConnectionHeaderData headerData;

        private readonly IConnectionSetup connectionSetup;

        private readonly CheckResultsData checkData;

        private readonly IConItemChecks owner;

        private ISolverResultManager resultManager;

        private IResultsData resultsData;

        private IDictionary<int, ConnectionCalcCase> calcCases = new Dictionary<int, ConnectionCalcCase>();

        private int fatigueReference;

        public CheckDispatcherExternal(IConnectionModel connectionModel, IConItemFEM conItemFem, IConnectionSetup connectionSetup, ConnectionHeaderData headerData, CheckResultsData checkData, IConItemChecks owner, IConItemModel conItemModel, IConnItemPersitence connItemPersitence)
        {
            this.connectionModel = connectionModel;
            this.conItemFem = conItemFem;
            this.headerData = headerData;
            this.connectionSetup = connectionSetup;
            this.checkData = checkData;
            this.owner = owner;
        }

        public static AmericanSubcode AiscSubcode { get; set; }

        public IAnalysisModel AnalysisModelStiffness { get; set; }

        public ConnectionHeaderData.AnalysisCheckType AnalysisCheck { get; set; }

        /// <summary>
        /// Takes the results' manager and settings the cases' results are read with, and the filtered cases.
        /// </summary>
        public void SetResultsProperty(ISolverResultManager resultManager, IResultsData resultsData, ConnectionDataContract dataWs, IDictionary<int, ConnectionCalcCase> calcCases)
        {
            this.resultManager = resultManager;
            this.resultsData = resultsData;
            this.calcCases = calcCases;
        }

        /// <summary>
        /// The bolts' results of each case on its own, by case and bolt (the EN bolt checks take them).
        /// </summary>
        public IDictionary<int, IDictionary<int, IBaseCheckResData>> SetCheckResultsBoltsTemp(ICheckCalculator checker, IUnitConverterWrapper unitConverter)
        {
            ConnectorData bolts = Connectors(grid => grid is IBoltGrid && !IsPreloaded(grid));
            ConnectorLoadData loads = ConnectorLoads(bolts);
            var results = new Dictionary<int, IDictionary<int, IBaseCheckResData>>();
            foreach (var loadCase in loads.LoadCases)
            {
                results[loadCase.Key] = checker.CheckBolts(bolts, OneCase(loads, loadCase), unitConverter);
            }
            return results;
        }

        /// <summary>
        /// The bolts', preloaded bolts' and anchors' results, each in its governing case.
        /// </summary>
        public void SetCheckResultsBolts(ICheckCalculator checker, IUnitConverterWrapper unitConverter)
        {
            AiscSubcode = headerData.DesignSubcode;
            ConnectorData bolts = Connectors(grid => grid is IBoltGrid && !IsPreloaded(grid));
            ConnectorData preloaded = Connectors(grid => grid is IBoltGrid && IsPreloaded(grid));
            ConnectorData anchors = Connectors(grid => grid is IAnchorGrid);
            Write(checkData.Bolts, checker.CheckBolts(bolts, ConnectorLoads(bolts), unitConverter));
            Write(checkData.PreBolts, checker.CheckPreloadedBolts(preloaded, ConnectorLoads(preloaded), unitConverter));

            // An anchor's governing case in tension stands in the anchors, in compression (a stand-off anchor's)
            // in the anchors in compression.
            ConnectorLoadData anchorLoads = ConnectorLoads(anchors);
            foreach (var loadCase in anchorLoads.LoadCases)
            {
                foreach (var result in checker.CheckAnchors(anchors, OneCase(anchorLoads, loadCase), unitConverter))
                {
                    var anchorResults = result.Value is IBoltCheckResData { BoltTensionForce: < 0 } ? checkData.BoltsAnchorCompression : checkData.BoltsAnchor;
                    if (!anchorResults.TryGetValue(result.Key, out BoltCheckResData governing) || governing.MaxUnityCheck < result.Value.MaxUnityCheck)
                    {
                        anchorResults[result.Key] = Copy<BoltCheckResData>(result.Value);
                    }
                }
            }
        }

        /// <summary>The connectors' loads of one case alone.</summary>
        private static ConnectorLoadData OneCase(ConnectorLoadData loads, KeyValuePair<int, string> loadCase)
        {
            var caseLoads = new ConnectorLoadData { LoadCases = { [loadCase.Key] = loadCase.Value } };
            caseLoads.BoltInternalForcesLoadCases[loadCase.Key] = loads.BoltInternalForcesLoadCases[loadCase.Key];
            caseLoads.BearingGeometryDataByLoadCaseID[loadCase.Key] = loads.BearingGeometryDataByLoadCaseID[loadCase.Key];
            caseLoads.ConcreteBlocksStressDataLoadCases[loadCase.Key] = loads.ConcreteBlocksStressDataLoadCases[loadCase.Key];
            caseLoads.BasePlateShearDataLoadCases[loadCase.Key] = loads.BasePlateShearDataLoadCases[loadCase.Key];
            return caseLoads;
        }

        /// <summary>
        /// The welds' results, each in its governing case, by the weld's side (its id, its negative id for the
        /// rear side).
        /// </summary>
        public void SetCheckResultsWelds(ICheckCalculator checker, IUnitConverterWrapper unitConverter)
        {
            WeldLoadData loads = WeldLoads();
            var welds = new WeldStructData();
            foreach (IWeld weld in connectionModel.Welds.Values)
            {
                IOpenWeld openWeld = weld.ToOpenWeld();
                welds.ConnectionWelds[weld.UniqueId] = openWeld;
                if (loads.WeldResultValuesLoadCases.Values.Any(v => v.WeldStresses.ContainsKey(-weld.UniqueId)))
                {
                    welds.ConnectionWelds[-weld.UniqueId] = openWeld;
                }
            }

            foreach (var result in checker.CheckWelds(welds, loads, unitConverter))
            {
                WeldCheckResData weld = Copy<WeldCheckResData>(result.Value);
                weld.Items.Add(welds.ConnectionWelds[result.Key].UniqueId);
                checkData.Welds[result.Key] = weld;
            }
        }

        /// <summary>
        /// Takes the fatigue's reference case, the first filtered case (EN 1993-1-9: the ranges of the bolts'
        /// forces and the welds' stresses in the other cases are taken from it). The plates' results come from
        /// the strain step that follows.
        /// </summary>
        public void SetCheckFatigue(CheckResultsData checkData, IUnitConverterWrapper unitConverter)
        {
            fatigueReference = calcCases.Keys.FirstOrDefault();
        }

        /// <summary>
        /// The bolts' fatigue by EN 1993-1-9 8 and Table 8.1 (details 14 and 15), at partial factors of 1: in each
        /// case other than the reference, the range of the bolt's tension on its tensile area against 50 MPa
        /// (times (30 / d)^0.25 over 30 mm) and of its shear (the largest of its shear planes') on its gross area
        /// against 100 MPa, and their interaction, ratio_sigma^3 + ratio_tau^5; each bolt in its governing case.
        /// </summary>
        public void SetCheckFatigueBolts(CheckResultsData checkData, IUnitConverterWrapper unitConverter)
        {
            ConnectorData bolts = Connectors(grid => grid is IBoltGrid);
            ConnectorLoadData loads = ConnectorLoads(bolts);
            if (!loads.BoltInternalForcesLoadCases.TryGetValue(fatigueReference, out BoltInternalForces reference))
            {
                return;
            }
            foreach (IConnector bolt in bolts.Grids.SelectMany(g => g.Fasteners).Where(b => reference.BoltsForces.ContainsKey(b.UniqueId)))
            {
                BoltInternalForcesShearPlanes start = reference.BoltsForces[bolt.UniqueId];
                foreach (var loadCase in loads.LoadCases.Where(c => c.Key != fatigueReference))
                {
                    if (!loads.BoltInternalForcesLoadCases[loadCase.Key].BoltsForces.TryGetValue(bolt.UniqueId, out BoltInternalForcesShearPlanes forces))
                    {
                        continue;
                    }
                    ConnectorProperties properties = bolt.Properties;
                    var result = new BoltCheckResData
                    {
                        Id = bolt.UniqueId,
                        Name = ConnectionBasicConstants.BoltLabel + bolt.UniqueId,
                        LoadCaseId = loadCase.Key,
                        LoadCase = loadCase.Value,
                        BoltAssemblyName = properties.BoltAssemblyName,
                        BoltTensionForce = System.Math.Abs(forces.GetTensionForce() - start.GetTensionForce()),
                        BoltShearForce = forces.Zip(start, (f, s) => System.Math.Sqrt(((f.Qy - s.Qy) * (f.Qy - s.Qy)) + ((f.Qz - s.Qz) * (f.Qz - s.Qz)))).DefaultIfEmpty(0.0).Max(),
                        BoltTensionResistance = 50e6 * (properties.Diameter > 0.03 ? System.Math.Pow(0.03 / properties.Diameter, 0.25) : 1.0) * properties.ConnectorTensileArea,
                        BoltShearResistance = 100e6 * properties.ConnectorGrossArea,
                    };
                    result.UnityCheckTension = result.BoltTensionForce / result.BoltTensionResistance;
                    result.UnityCheckShear = result.UnityCheckShearMax = result.BoltShearForce / result.BoltShearResistance;
                    result.InteractionTensionShear = System.Math.Pow(result.UnityCheckTension, 3) + System.Math.Pow(result.UnityCheckShear, 5);
                    result.MaxUnityCheck = new[] { result.UnityCheckTension, result.UnityCheckShear, result.InteractionTensionShear }.Max();
                    result.CheckStatus = result.MaxUnityCheck <= 1.0;
                    if (!checkData.Bolts.TryGetValue(bolt.UniqueId, out BoltCheckResData governing) || governing.MaxUnityCheck < result.MaxUnityCheck)
                    {
                        checkData.Bolts[bolt.UniqueId] = result;
                    }
                }
            }
        }

        /// <summary>
        /// The fillet welds' fatigue by EN 1993-1-9 8 and Table 8.5 (detail 8), at partial factors of 1: in each
        /// case other than the reference, at the element where it is largest, the range of the stress normal to
        /// the throat, sqrt(sigma_perp^2 + tau_perp^2), against 36 MPa and of the shear along it against 80 MPa,
        /// and their interaction, ratio_sigma^3 + ratio_tau^5; each weld's side in its governing case.
        /// </summary>
        public void SetCheckFatigueWelds(CheckResultsData checkData, IUnitConverterWrapper unitConverter)
        {
            WeldLoadData loads = WeldLoads();
            if (!loads.WeldResultValuesLoadCases.TryGetValue(fatigueReference, out WeldResultValues reference))
            {
                return;
            }
            foreach (var loadCase in loads.LoadCases.Where(c => c.Key != fatigueReference))
            {
                foreach (var side in loads.WeldResultValuesLoadCases[loadCase.Key].WeldStresses)
                {
                    if (!connectionModel.Welds.TryGetValue(System.Math.Abs(side.Key), out IWeld weld) || !reference.WeldStresses.TryGetValue(side.Key, out WeldStressValuesElements start))
                    {
                        continue;
                    }
                    foreach (var element in side.Value.Where(e => start.ContainsKey(e.Key)))
                    {
                        WeldStressValuesElement from = start[element.Key], to = element.Value;
                        double sigma = System.Math.Sqrt(((to.SigmaPerpendicular - from.SigmaPerpendicular) * (to.SigmaPerpendicular - from.SigmaPerpendicular)) + ((to.Tauy - from.Tauy) * (to.Tauy - from.Tauy)));
                        double tau = System.Math.Abs(to.Taux - from.Taux);
                        var result = new WeldCheckResData { Id = side.Key, Name = weld.Name, LoadCaseId = loadCase.Key, LoadCase = loadCase.Value, WeldType2 = weld.WeldType, SigmaPerpendicular = sigma, Taux = tau };
                        result.Items.Add(weld.UniqueId);
                        result.UnityCheckStress = System.Math.Max(sigma / 36e6, tau / 80e6);
                        result.MaxUnityCheck = System.Math.Max(result.UnityCheckStress, System.Math.Pow(sigma / 36e6, 3) + System.Math.Pow(tau / 80e6, 5));
                        result.CheckStatus = result.MaxUnityCheck <= 1.0;
                        if (!checkData.Welds.TryGetValue(side.Key, out WeldCheckResData governing) || governing.MaxUnityCheck < result.MaxUnityCheck)
                        {
                            checkData.Welds[side.Key] = result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The concrete blocks' results under the anchors' base plates, each in its governing case.
        /// </summary>
        public void SetCheckResultsConcreteBlock(ICheckCalculator checker, IUnitConverterWrapper unitConverter)
        {
            ConnectorData anchors = Connectors(grid => grid is IAnchorGrid);
            Write(checkData.ConcreteBlocks, checker.CheckConcreteBlocks(anchors, ConnectorLoads(anchors), unitConverter));
        }

        /// <summary>
        /// The results of the base plates' shear into the concrete blocks (where the code checks the grid's way of
        /// carrying it), each in its governing case, with the way (by a shear lug, else by friction).
        /// </summary>
        public void SetCheckResultsBasePlateShear(ICheckCalculator checker, IUnitConverterWrapper unitConverter)
        {
            ConnectorData anchors = Connectors(grid => grid is IAnchorGrid);
            Write(checkData.BasePlateShear, checker.CheckBasePlateShear(anchors, ConnectorLoads(anchors), unitConverter));
            foreach (var shear in checkData.BasePlateShear)
            {
                IOpenAnchorGrid grid = anchors.AnchorGrids.FirstOrDefault(g => g.ConcreteBlock?.UniqueId == shear.Key);
                if (grid != null)
                {
                    shear.Value.ShearForceTransfer = CalculatorUtil.IsShearForceTransferedByShearLug(grid.ShearForceTransfer) ? ShearForceTransferConfig.ShearLug : ShearForceTransferConfig.FrictionOnly;
                }
            }
        }

        /// <summary>Of each filtered case whose analysis has results, the welds' stresses by the weld's side and node.</summary>
        private WeldLoadData WeldLoads()
        {
            var loads = new WeldLoadData();
            IGeneralResultsReader reader = Reader(TypeResults.StressesOnNode);
            foreach (var calcCase in CasesWithResults())
            {
                var values = new WeldResultValues();
                foreach (var weld in reader.WeldStresses(conItemFem.AnalysisModel))
                {
                    var elements = new WeldStressValuesElements();
                    foreach (var element in weld.Value)
                    {
                        elements[element.Key] = new WeldStressValuesElement { SigmaPerpendicular = element.Value[0], Tauy = element.Value[1], Taux = element.Value[2], ElementArea = element.Value[3] };
                    }
                    values.WeldStresses[weld.Key] = elements;
                }
                loads.LoadCases[calcCase.Key] = calcCase.Value.Name;
                loads.WeldResultValuesLoadCases[calcCase.Key] = values;
            }
            return loads;
        }

        /// <summary>A grid of bolts preloaded to carry shear by friction (as the analysis model takes it).</summary>
        private static bool IsPreloaded(IFastenerGrid grid)
        {
            BoltShearType shear = ((IBoltGrid)grid).ApplyInteractionBolt;
            return shear == BoltShearType.Friction || shear == BoltShearType.Preload || shear == BoltShearType.PRELOADED_SHEAR || shear == BoltShearType.Category_B || shear == BoltShearType.Category_C;
        }

        /// <summary>
        /// The connection's grids that pass (timber grids left out: their bolts are checked apart), as the
        /// calculators take them, with each connector's system: x along its axis (the grid's z), y as the grid's.
        /// </summary>
        private ConnectorData Connectors(System.Func<IFastenerGrid, bool> kind)
        {
            var data = new ConnectorData();
            var grids = new List<IOpenConnectorGrid>();
            var anchorGrids = new List<IOpenAnchorGrid>();
            foreach (IFastenerGrid grid in connectionModel.FastenerGrids.Values.Where(g => kind(g) && !AnalysisModelCreatorOperations.IsTimberGrid(g)))
            {
                IOpenAnchorGrid openGrid = grid.ToSimpleConnectorGrid();
                if (grid is IAnchorGrid)
                {
                    anchorGrids.Add(openGrid);
                }
                else
                {
                    grids.Add((IOpenConnectorGrid)openGrid);
                }
                foreach (IConnector connector in grid.Fasteners)
                {
                    data.BoltsLCS[connector.UniqueId] = new Matrix44(grid.LCS.TransformToGCS(connector.PositionInGrid), grid.LCS.AxisZ, grid.LCS.AxisY, grid.LCS.AxisZ * grid.LCS.AxisY);
                }
            }
            data.Grids = grids;
            data.AnchorGrids = anchorGrids;
            data.BoltsAndPreloadedBoltsGrids = connectionModel.FastenerGrids.Values.Where(g => g is IBoltGrid && !AnalysisModelCreatorOperations.IsTimberGrid(g)).Select(g => (IOpenConnectorGrid)g.ToSimpleConnectorGrid()).ToList();
            return data;
        }

        /// <summary>
        /// Of each filtered case whose analysis has results: the connectors' forces, the bearing geometry they
        /// give, the concrete blocks' contact and the base plates' shear.
        /// </summary>
        private ConnectorLoadData ConnectorLoads(ConnectorData connectors)
        {
            var loads = new ConnectorLoadData();
            IGeneralResultsReader reader = Reader(TypeResults.InternalForces);
            foreach (var calcCase in CasesWithResults())
            {
                var forces = new BoltInternalForces();
                foreach (var connector in reader.GetBoltForces(conItemFem.AnalysisModel))
                {
                    forces.BoltsForces[connector.Key] = new BoltInternalForcesShearPlanes(connector.Value.OrderBy(p => p.Key).Select(p => (IInternalForce)new InternalForce(p.Value[0], p.Value[1], p.Value[2], p.Value[3], p.Value[4], p.Value[5])));
                }
                loads.LoadCases[calcCase.Key] = calcCase.Value.Name;
                loads.BoltInternalForcesLoadCases[calcCase.Key] = forces;
                loads.BearingGeometryDataByLoadCaseID[calcCase.Key] = CheckBoltHelper.BearingGeometry(connectors.Grids.Cast<IOpenGrid>().Concat(connectors.AnchorGrids), forces, connectors.BoltsLCS);
                loads.ConcreteBlocksStressDataLoadCases[calcCase.Key] = new ConcreteBlocksStressData();
                loads.BasePlateShearDataLoadCases[calcCase.Key] = new BasePlateShearData();
                if (connectors.AnchorGrids.Any())
                {
                    BlocksContact(loads.ConcreteBlocksStressDataLoadCases[calcCase.Key], loads.BasePlateShearDataLoadCases[calcCase.Key]);
                }
            }
            return loads;
        }

        /// <summary>
        /// Of each concrete block under base plates, in the case the analysis model points at: the compression of
        /// the plates' elements that press on it (their mean contact stress times their area), its area and centre,
        /// and the code's supporting area about it; and the plates' shear, the supports' reactions at those
        /// elements' nodes, in the first plate's system.
        /// </summary>
        private void BlocksContact(ConcreteBlocksStressData stresses, BasePlateShearData shears)
        {
            IAnalysisModel model = conItemFem.AnalysisModel;
            IDictionary<int, IDictionary<int, float[]>> contact = Reader(TypeResults.StressesOnNode).ContactStresses(model);
            IDictionary<int, IDictionary<int, float[]>> reactions = Reader(TypeResults.ReactionsOnNode).Reactions(model);
            foreach (var block in AnalysisModelCreatorOperations.GetBasePlates(connectionModel).GroupBy(p => p.Value, p => p.Key))
            {
                IPlate basePlate = block.First();
                var data = new ConcreteBlockStressData();
                var regions = new List<IRegion2D>();
                var nodes = new HashSet<int>();
                foreach (var (element, corners, pressure, area) in CheckDispatcher.ContactElements(block, model, contact))
                {
                    nodes.UnionWith(element.Nodes);
                    if (pressure <= 0)
                    {
                        continue;
                    }
                    data.NormalForceResultant += pressure * area;
                    data.StressArea += area;
                    regions.Add(new Region2D(GeometryTools.ConvertTo2D(new PolyLine3D(corners.Select((c, i) => (ISegment3D)new LineSegment3D(c, corners[(i + 1) % corners.Count]))), basePlate.LCS)));
                }
                // Where nothing presses, the middle of the first plate's outline.
                IList<IPoint3D> outline = basePlate.Region.Outline?.Segments.Select(g => g.StartPoint).ToList() ?? new List<IPoint3D>();
                data.CompressionCenter = CheckDispatcher.CenterCompression(block.ToList(), block.Key.LCS, model)
                    ?? (outline.Count > 0 ? new Point3D(outline.Average(p => p.X), outline.Average(p => p.Y), outline.Average(p => p.Z)) : basePlate.LCS.Origin);
                if (regions.Count > 0)
                {
                    data.SupportingArea = SupportingArea(regions, block.Key, data.CompressionCenter, basePlate);
                }
                stresses[block.Key.UniqueId] = data;

                Vector3D shear = new Vector3D(0, 0, 0);
                foreach (int node in nodes.Where(reactions.ContainsKey))
                {
                    float[] reaction = reactions[node].Values.First();
                    shear += new Vector3D(reaction[0], reaction[1], reaction[2]);
                }
                shear = basePlate.LCS.TransformToLCS(shear);
                shears[block.Key.UniqueId] = new Vector3D(shear.DirectionX, shear.DirectionY, 0);
            }
        }

        /// <summary>The code's supporting area about the pressed regions on the block (its rule from the code's objects).</summary>
        private double SupportingArea(IList<IRegion2D> regions, IConcreteBlock block, IPoint3D center, IPlate basePlate)
        {
            var wrapper = new CrtBlockSupportAreasCalculationWrapper(new PrideZa.ConnectionPlugIn.CodeObjFactory(headerData.DesignCode).GetCrtBlockSupportAreaCalculator());
            return wrapper.Calculate(new Dictionary<int, IList<IRegion2D>> { [basePlate.UniqueId] = regions }, block, new System.Windows.Media.Media3D.Point3D(center.X, center.Y, center.Z), basePlate, connectionModel, connectionSetup).SupportingArea;
        }

        /// <summary>The filtered cases whose analysis has results (the owner's check points the analysis model at each in turn).</summary>
        private IEnumerable<KeyValuePair<int, ConnectionCalcCase>> CasesWithResults()
        {
            return calcCases.Where(c => c.Value != null && owner.AnalysisResultsReady(c.Key));
        }

        private IGeneralResultsReader Reader(TypeResults kind)
        {
            IGeneralResultsReader reader = resultManager.GetReader(kind);
            reader.ResultSettings = resultsData?.ResultsSettings;
            return reader;
        }

        private static void Write<T>(IDictionary<int, T> items, IDictionary<int, IBaseCheckResData> results) where T : BaseCheckResData, new()
        {
            foreach (var result in results)
            {
                items[result.Key] = Copy<T>(result.Value);
            }
        }

        /// <summary>
        /// The calculator's result as the check results hold it (the report reads them by name): each of its
        /// values that the item has, by name; the detailing's status, where the result has one.
        /// </summary>
        private static T Copy<T>(IBaseCheckResData result) where T : BaseCheckResData, new()
        {
            var item = new T();
            foreach (var property in result.GetType().GetProperties().Where(p => p.CanRead))
            {
                var target = typeof(T).GetProperty(property.Name);
                if (target != null && target.CanWrite && target.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    target.SetValue(item, property.GetValue(result));
                }
            }
            if (result.GetType().GetProperty("IsDetailingStatusOK")?.GetValue(result) is bool detailing)
            {
                item.Detailing = detailing;
            }
            return item;
        }

        /// <summary>The connection's fastener grids as the check calculators take them.</summary>
        private class ConnectorData : IConnectorData
        {
            public IEnumerable<IOpenConnectorGrid> Grids { get; set; }

            public IEnumerable<IOpenAnchorGrid> AnchorGrids { get; set; }

            public IEnumerable<IOpenPinGrid> PinGrids { get; set; } = new List<IOpenPinGrid>();

            public IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; set; }

            public IDictionary<int, IMatrix44> BoltsLCS { get; set; } = new Dictionary<int, IMatrix44>();

            public IList<int> FillerPlates { get; set; } = new List<int>();

            public IEnumerable<IConnector> ConnectorsInBending { get; set; } = new List<IConnector>();
        }
    }
}
