/*
 * Runs per-load-case design checks on a connection's anchors, bolts, preloaded bolts, welds,
 * concrete blocks and base-plate shear, using code type 5, and returns result objects keyed by
 * element id. Each Check method walks the load cases in the load data. For each element it creates
 * a new result object, gives it to a code-specific calculator through the constructor, calls
 * Initialize and then ExecuteChecks, and passes the filled result to
 * CalculatorUtil.UpdateCheckResults. Anchors and bolts also run detailing checks when the steel
 * settings' Detailing flag is set. Missing lookups throw for anchors and bolts, while preloaded
 * bolts, welds and unmatched concrete blocks are skipped instead.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheckAUS;
using CI.Analysis;
using CI.BasicTypes;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using SyneLin.Connections;
using AnalysisModelCreatorConnection;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace PrideZa.ConnectionCheckAUS
{
    /// <summary>
    /// Every field is readonly and set in the constructor, so each Check method builds its lookups
    /// and calculators anew from its arguments.
    /// </summary>
    public class CheckCalculatorAUS : ICheckCalculator
    {
        private readonly ICodeBridge codeBridge;

        /// <summary>
        /// Read here only to build the AnchorageTypeFactory in CheckAnchors.
        /// </summary>
        private readonly ICodeEditionData codeEditionData;
        
        /// <summary>
        /// Shared by the anchor and bolt detailing calculators and by the weld helpers in
        /// CalculatorUtil.
        /// </summary>
        private readonly IDetailingConstraints detailingConstraints;

        /// <summary>
        /// Passed to the cone breakout wrapper, the anchorage type factory, the weld helpers and
        /// the shear transfer support test, so every check uses the same code selector.
        /// </summary>
        private const CodeType codeType = (CodeType)5;

        /// <summary>
        /// Fetched once in the constructor, and each calculator receives this same instance. Its
        /// CalculationCommon.Analysis.AnalysisGeneral.Detailing flag decides whether connector
        /// detailing runs.
        /// </summary>
        private readonly SteelAUS steelSettings;
        
        public CheckCalculatorAUS(ICodeBridge codeBridge, ICodeEditionData codeEditionData, ISteelSettingsProvider steelSettingsProvider, IDetailingConstraints detailingConstraints)
        {
            // Any null argument throws ArgumentNullException before a field is set, so the three
            // injected fields are never null.
            System.ArgumentNullException.ThrowIfNull(codeBridge, nameof(codeBridge));
            System.ArgumentNullException.ThrowIfNull(codeEditionData, nameof(codeEditionData));
            System.ArgumentNullException.ThrowIfNull(steelSettingsProvider, nameof(steelSettingsProvider));
            System.ArgumentNullException.ThrowIfNull(detailingConstraints, nameof(detailingConstraints));

            this.codeBridge = codeBridge;
            this.codeEditionData = codeEditionData; // still need this to pass to the calculations
            this.detailingConstraints = detailingConstraints;
            this.steelSettings = steelSettingsProvider.Get<SteelAUS>();
        }

        /// <summary>
        /// Anchor geometry maps and cone breakout areas are built once. Then, for each load case
        /// and anchor, the forces, plates, grid and concrete stress data are looked up, an
        /// AnchorCalculatorAUS fills an AnchorCheckResDataExt, optional detailing adds its status,
        /// and the result goes out under the anchor's UniqueId. For example, 2 load cases and 4
        /// anchors run 8 calculators.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckAnchors(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();

            // Flattens all anchor grids into one id-to-anchor map; ToDictionary throws
            // ArgumentException if two fasteners share a UniqueId.
            Dictionary<int, IConnector> anchors = connectorData.AnchorGrids.SelectMany(g => g.Fasteners).ToDictionary(c => c.UniqueId, c => c);

            // With no anchors the empty map is returned before any geometry or cone breakout work,
            // and the load data are never examined.
            if (!anchors.Any())
            {
                return results;
            }

            // Built once for all load cases: the plates connected to each anchor, the grid owning
            // each anchor, and each grid's coordinate system, which feeds only detailing.
            IDictionary<int, IList<IOpenConnectorGridPart>> cpToAllAnchorsOnIt = CalculatorUtil.GetConnectedPlates(connectorData.AnchorGrids);
            IDictionary<int, IOpenAnchorGrid> anchorToGrid = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
            IDictionary<int, IMatrix44> anchorToLCS = CalculatorUtil.AnchorsGridsLCS(connectorData.AnchorGrids);
            // This map is looked up by load case id at the start of each load-case iteration, and
            // that one force is passed to every anchor calculator in the case.
            IDictionary<int, IInternalForce> globalForcesPerAnchorID = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, anchors.Keys.ToList());

            // Computed once for all grids and passed to every anchor calculator as
            // commonPlateAnchorsUnitCheck.
            bool commonPlateAnchorsUnitCheck = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
            IBoltBearingDistancesCalculator boltBearingCalculator = new BoltBearingCalculatorAUS();

            // Built from all anchor grids together and shared by every anchor calculator in every
            // load case.
            AnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates = new AnchorsInteractionBetweenBasePlates(connectorData.AnchorGrids);

            // code check related calculations
            ConeBreakoutChecksAUS coneBreakoutChecks = new ConeBreakoutChecksAUS();
            // ExecuteCalculations has to run before the loop, because GetAnchorGeometryData reads
            // its results per anchor and load case.
            ConeBreakoutAreasCalculatorWrapper coneBreakoutsCalc = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, codeType, coneBreakoutChecks);
            coneBreakoutsCalc.ExecuteCalculations();

            // One factory serves all anchors and load cases.
            AnchorageTypeFactory anchorageTypeFactory = new AnchorageTypeFactory(codeType, this.codeEditionData);
            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                // Four per-load-case lookups. Any missing one throws KeyNotFoundException with no
                // message, which ends the whole check and discards results already collected.
                if (!globalForcesPerAnchorID.TryGetValue(loadCase.Key, out IInternalForce globalForcesPerAnchor))
                {
                    throw new KeyNotFoundException();
                }

                if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out BoltInternalForces boltForcesPerAnchor))
                {
                    throw new KeyNotFoundException();
                }

                if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out BearingGeometryData bearingGeometryData))
                {
                    throw new KeyNotFoundException();
                }

                if (!connectorLoadData.ConcreteBlocksStressDataLoadCases.TryGetValue(loadCase.Key, out ConcreteBlocksStressData concreteStressDataPerAll))
                {
                    throw new KeyNotFoundException();
                }

                foreach (IConnector connector in anchors.Values)
                {
                    // Per-anchor lookups. Concrete stress data is found by the owning grid's
                    // concrete block id, so anchors of grids on the same block share it.
                    if (!cpToAllAnchorsOnIt.TryGetValue(connector.UniqueId, out IList<IOpenConnectorGridPart> allConnectedPlatesOnThis))
                    {
                        throw new KeyNotFoundException();
                    }

                    if (!anchorToGrid.TryGetValue(connector.UniqueId, out IOpenAnchorGrid grid))
                    {
                        throw new KeyNotFoundException();
                    }

                    if (!boltForcesPerAnchor.BoltsForces.TryGetValue(connector.UniqueId, out BoltInternalForcesShearPlanes forcesPerPlane))
                    {
                        throw new KeyNotFoundException();
                    }

                    if (!concreteStressDataPerAll.TryGetValue(grid.ConcreteBlock.UniqueId, out ConcreteBlockStressData concreteStressData))
                    {
                        throw new KeyNotFoundException();
                    }


                    // Reads the cone breakout geometry for this anchor under this load case from
                    // the calculations run before the loop.
                    AnchorGeometryData coneBreakoutData = coneBreakoutsCalc.GetAnchorGeometryData(connector, loadCase.Key);

                    IList<double> boltBearingDistances = boltBearingCalculator.GetCodeSpecificBoltBearingDistances(bearingGeometryData, connector);
                    // A new result for each anchor and load case: the calculator writes into it,
                    // detailing adds to it, and then it goes to UpdateCheckResults.
                    AnchorCheckResDataExt anchorRes = new AnchorCheckResDataExt();

                    // All check inputs arrive through Initialize rather than the constructor, so
                    // Initialize must come before ExecuteChecks.
                    AnchorCalculatorAUS calculator = new AnchorCalculatorAUS(anchorRes, this.steelSettings, anchorageTypeFactory);
                    calculator.Initialize(connector, grid, allConnectedPlatesOnThis, boltBearingDistances, loadCase, forcesPerPlane, globalForcesPerAnchor, coneBreakoutData, commonPlateAnchorsUnitCheck, concreteStressData, anchorsInteractionBetweenBasePlates);
                    calculator.ExecuteChecks();

                    // Detailing uses only geometry inputs, yet it runs in every load-case
                    // iteration for the same anchor.
                    if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
                    {
                        // Gathers the anchors that share a connected plate with this one, together
                        // with this anchor's plates and every grid's coordinate system.
                        AnchorDetailingData detailingData = new AnchorDetailingData(allConnectors: CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.AnchorGrids), connectorGridParts: allConnectedPlatesOnThis, gridsLCS: anchorToLCS);
                        // Declared through the interface for the status queries, then cast back to
                        // DetailingChecksAnchor for the calculator and the result; the object is
                        // created here, so the cast holds.
                        IDetailingChecks detailingChecks = new DetailingChecksAnchor(connector);

                        AnchorDetailingCalculator detailingChecksCalculator = new AnchorDetailingCalculator(currentConnector: connector, anchorDetailingData: detailingData, anchorDetailingConstraints: detailingConstraints, detailingChecks: (DetailingChecksAnchor)detailingChecks);
                        detailingChecksCalculator.ExecuteChecks();

                        // The statuses are read only after ExecuteChecks has filled the detailing
                        // checks.
                        anchorRes.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
                        anchorRes.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
                        anchorRes.DetailingChecksAnchor = (DetailingChecksAnchor)detailingChecks;
                    }

                    // Results from successive load cases for the same anchor all reach
                    // UpdateCheckResults under one key; how they combine is decided there.
                    CalculatorUtil.UpdateCheckResults(results, anchorRes, connector.UniqueId);
                }
            }

            // Keys are anchor UniqueIds; the map is empty when there are no anchors or no load
            // cases.
            return results;
        }

        /// <summary>
        /// Follows the anchor pattern for the bolts of connectorData.Grids, without cone breakout
        /// or concrete data. Missing lookups fail through CalculatorUtil.GetOrThrow, which is given
        /// a name for the source dictionary. There is no early return, so no bolts or no load cases
        /// simply give an empty map.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            // ToDictionary throws ArgumentException on duplicate UniqueIds.
            Dictionary<int, IConnector> bolts = connectorData.Grids.SelectMany(g => g.Fasteners).ToDictionary(c => c.UniqueId, c => c);


            // These maps are built from connectorData.Grids, so despite the anchor names they
            // describe bolts.
            IDictionary<int, IList<IOpenConnectorGridPart>> cpToAllAnchorsOnIt = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
            IDictionary<int, IOpenConnectorGrid> anchorToGrid = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
            IDictionary<int, IMatrix44> anchorToLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);


            IBoltBearingDistancesCalculator boltBearingDistancesCalculator = new BoltBearingCalculatorAUS();
            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                // Looked up once per load case and shared by every bolt in it.
                BoltInternalForces boltForces = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases, loadCase.Key, "BoltInternalForcesLoadCases");                
                BearingGeometryData bearingGeometryData = CalculatorUtil.GetOrThrow(connectorLoadData.BearingGeometryDataByLoadCaseID, loadCase.Key, "BearingGeometryDataByLoadCaseID");

                foreach (IConnector connector in bolts.Values)
                {
                    // Each bolt's own LCS comes from connectorData.BoltsLCS by bolt id; the grid
                    // LCS map feeds only detailing.
                    IMatrix44 lcs = CalculatorUtil.GetOrThrow(connectorData.BoltsLCS, connector.UniqueId, "BoltsLCS");
                    IOpenConnectorGrid connectorGrid = CalculatorUtil.GetOrThrow(anchorToGrid, connector.UniqueId, "connectorGrids");
                    IList<IOpenConnectorGridPart> allConnectedPlatesConnector = CalculatorUtil.GetOrThrow(cpToAllAnchorsOnIt, connector.UniqueId, "allConnectedPlatesConnector");
                    BoltInternalForcesShearPlanes boltInternalForces = CalculatorUtil.GetOrThrow(boltForces.BoltsForces, connector.UniqueId, "BoltsForces");
                    IList<double> boltBearingDistances = boltBearingDistancesCalculator.GetCodeSpecificBoltBearingDistances(bearingGeometryData, connector);

                    BoltCheckResDataExt boltRes = new BoltCheckResDataExt();
                    // The bolt calculator also receives the whole connectorData through
                    // Initialize, which the anchor calculator does not.
                    BoltCalculatorAUS boltCalculator = new BoltCalculatorAUS(boltRes, this.steelSettings);
                    boltCalculator.Initialize(connector, allConnectedPlatesConnector, loadCase, boltInternalForces, lcs, connectorGrid, boltBearingDistances, connectorData);
                    boltCalculator.ExecuteChecks();

                    if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
                    {
                        IList<IConnector> connectorsWithCommonPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
                        BoltDetailingData detailingData = new BoltDetailingData(connector: connector, allConnectors: connectorsWithCommonPlates, connectorGridParts: allConnectedPlatesConnector, gridsLCS: anchorToLCS, connectorData: connectorData);
                        IDetailingChecks detailingChecks = new DetailingChecksBolt(connector);

                        // Unlike the anchor detailing calculator, this one is also given the
                        // bolt's check result, boltRes.
                        BoltDetailingCalculator detailingChecksCalculator = new BoltDetailingCalculator(currentConnector: connector, boltDetailingData: detailingData, boltDetailingConstraints: detailingConstraints, baseCheckResData: boltRes, boltDetailingChecks: (DetailingChecksBolt)detailingChecks);
                        detailingChecksCalculator.ExecuteChecks();

                        boltRes.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
                        boltRes.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
                        boltRes.DetailingChecksBolt = (DetailingChecksBolt)detailingChecks;
                    }

                    // As with anchors, every load case's result for this bolt goes to
                    // UpdateCheckResults under the same bolt id.
                    CalculatorUtil.UpdateCheckResults(results, boltRes, connector.UniqueId);
                }
            }
            return results;
        }

        /// <summary>
        /// Lookups here are lenient. A load case without bolt forces, or a bolt without connected
        /// plates or forces, is skipped rather than throwing, so that bolt gets no result for the
        /// case. PreBoltCalculatorAUS needs only the connector, the load case and the shear-plane
        /// forces.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            Dictionary<int, IConnector> bolts = connectorData.Grids.SelectMany(g => g.Fasteners).ToDictionary(c => c.UniqueId, c => c);

            IDictionary<int, IList<IOpenConnectorGridPart>> cpToAllAnchorsOnIt = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
            IDictionary<int, IMatrix44> anchorToLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);

            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                // The return value of TryGetValue is ignored. boltForces stays null when the load
                // case is missing, and the condition below then skips every bolt of that case.
                connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out BoltInternalForces? boltForces);

                foreach (KeyValuePair<int, IConnector> connectorKeyValue in bolts)
                {
                    IConnector connector = connectorKeyValue.Value;
                    // Because && short-circuits, BoltsForces is never read while boltForces is
                    // null, and allConnectedPlatesConnector is always set when the body runs.
                    if (cpToAllAnchorsOnIt.TryGetValue(connector.UniqueId, out IList<IOpenConnectorGridPart>? allConnectedPlatesConnector) && boltForces != null && boltForces.BoltsForces.TryGetValue(connector.UniqueId, out BoltInternalForcesShearPlanes? boltInternalForces))
                    {
                        PreloadedBoltCheckResDataExt preboltRes = new PreloadedBoltCheckResDataExt();
                        PreBoltCalculatorAUS boltCalculator = new PreBoltCalculatorAUS(preboltRes, this.steelSettings);
                        boltCalculator.Initialize(connector, loadCase, boltInternalForces);
                        boltCalculator.ExecuteChecks();

                        // Same bolt detailing as in CheckBolts, with preboltRes passed as the base
                        // result.
                        if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
                        {
                            IList<IConnector> connectorsWithCommonPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
                            BoltDetailingData detailingData = new BoltDetailingData(connector: connector, allConnectors: connectorsWithCommonPlates, connectorGridParts: allConnectedPlatesConnector, gridsLCS: anchorToLCS, connectorData: connectorData);
                            IDetailingChecks detailingChecks = new DetailingChecksBolt(connector);

                            BoltDetailingCalculator detailingChecksCalculator = new BoltDetailingCalculator(currentConnector: connector, boltDetailingData: detailingData, boltDetailingConstraints: detailingConstraints, baseCheckResData: preboltRes, boltDetailingChecks: (DetailingChecksBolt)detailingChecks);
                            detailingChecksCalculator.ExecuteChecks();

                            preboltRes.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
                            preboltRes.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
                            preboltRes.DetailingChecksBolt = (DetailingChecksBolt)detailingChecks;
                        }

                        CalculatorUtil.UpdateCheckResults(results, preboltRes, connector.UniqueId);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns a new empty map for any input, so no pin results are produced.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData)
        {
            return new Dictionary<int, IBaseCheckResData>();
        }

        /// <summary>
        /// The results map goes to CalculatorUtil.SetButtWelds before any load case is read. Each
        /// weld that has stresses in a load case and an entry in ConnectionWelds then gets a
        /// WeldCalculatorAUS run. Load cases without weld results, and stress entries for welds
        /// missing from ConnectionWelds, are skipped without error.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            // Writes into the same results map that the loop below updates.
            CalculatorUtil.SetButtWelds(weldStructData, results, codeType, detailingConstraints, steelSettings);
            
            foreach (KeyValuePair<int, string> loadCase in weldLoadData.LoadCases)
            {
                if (weldLoadData.WeldResultValuesLoadCases.TryGetValue(loadCase.Key, out WeldResultValues? weldResultValues))
                {
                    foreach (KeyValuePair<int, WeldStressValuesElements> weldLoadDataElements in weldResultValues.WeldStresses)
                    {
                        int weldKey = weldLoadDataElements.Key;

                        // Only welds whose stress key matches a ConnectionWelds key are checked.
                        if (weldStructData.ConnectionWelds.TryGetValue(weldLoadDataElements.Key, out IOpenWeld? openWeld))
                        {
                            WeldCheckResDataExt weldRes = new WeldCheckResDataExt();
                            WeldCalculatorAUS weldCalculator = new WeldCalculatorAUS(weldRes, this.steelSettings);
                            weldCalculator.Initialize(openWeld, weldLoadDataElements.Value, loadCase);
                            weldCalculator.ExecuteChecks();

                            // Weld detailing is not gated by the Detailing flag here; the code
                            // type, constraints and settings all go to
                            // CalculatorUtil.CheckWeldsDetailing.
                            CalculatorUtil.CheckWeldsDetailing(codeType, openWeld, weldRes, detailingConstraints, steelSettings);
                            CalculatorUtil.UpdateCheckResults(results, weldRes, weldKey);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Concrete blocks come from the anchor grids. In each load case, every block that has
        /// stress data and appears in those grids gets a ConcreteBlockCalculatorAUS run, and
        /// results are keyed by concrete block id.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            IDictionary<int, IConcreteBlock> concreteBlocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);

            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                // These indexers throw KeyNotFoundException if the load case has no concrete
                // stress data or no base-plate shear data.
                ConcreteBlocksStressData concreteStressDataPerAll = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];

                BasePlateShearData basePlateShearDataLoadCase = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];

                foreach (KeyValuePair<int, ConcreteBlockStressData> concreteBlockStressData in concreteStressDataPerAll)
                {
                    // Stress entries for blocks not found among the anchor grids' blocks are
                    // skipped.
                    if (concreteBlocks.TryGetValue(concreteBlockStressData.Key, out IConcreteBlock? concreteBlock))
                    {

                        ConcreteBlockCheckResDataExt concreteBlockRes = new ConcreteBlockCheckResDataExt();
                        ConcreteBlockCalculatorAUS concreteBlockCalculator = new ConcreteBlockCalculatorAUS(concreteBlockRes, this.steelSettings);
                        concreteBlockCalculator.Initialize(concreteBlock, concreteBlockStressData.Value, loadCase);
                        concreteBlockCalculator.ExecuteChecks();

                        CalculatorUtil.UpdateCheckResults(results, concreteBlockRes, concreteBlockStressData.Key);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// For each load case and each concrete block with stress data, finds the anchor grid. If
        /// the code supports that grid's shear transfer method, either a shear lug or a friction
        /// calculation fills one result keyed by the block id.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();

            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                // Both indexers throw KeyNotFoundException when the load case is missing.
                ConcreteBlocksStressData concreteStressDataPerAll = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];
                BasePlateShearData basePlateShearDataLoadCase = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];

                foreach (KeyValuePair<int, ConcreteBlockStressData> concreteBlockStressData in concreteStressDataPerAll)
                {
                    // Can be null, and then the block is skipped.
                    IOpenAnchorGrid? grid = CalculatorUtil.GetAnchorGrid(connectorData.AnchorGrids, concreteBlockStressData);

                    // Blocks whose grid uses a shear transfer method unsupported for codeType get
                    // no result.
                    if (grid != null && CalculatorUtil.IsShearForceTransferMethodSupported(codeType, grid.ShearForceTransfer))
                    {
                        BasePlateShearCheckResDataExt shearCheckResData = new BasePlateShearCheckResDataExt();
                        // In the lug case, the breakout area calculator is built from the grid's
                        // ShearIron, the grid and its block, and its segment projection areas are
                        // computed before Initialize.
                        if (CalculatorUtil.IsShearForceTransferedByShearLug(grid.ShearForceTransfer))
                        {
                            ShearLugShearBreakoutAreaCalculator calculator = new ShearLugShearBreakoutAreaCalculator(grid.ShearIron, grid, grid.ConcreteBlock);
                            BasePlateShearLugCalculatorAUS shearLugCalculator = new BasePlateShearLugCalculatorAUS(shearCheckResData, this.steelSettings);
                            // basePlateShearDataLoadCase is indexed by block id and throws
                            // KeyNotFoundException when that block has no shear data.
                            shearLugCalculator.Initialize(loadCase, grid.ShearIron, basePlateShearDataLoadCase[concreteBlockStressData.Key], grid, calculator.GetSegmentProjectionAreas());
                            shearLugCalculator.ExecuteChecks();
                        }
                        else
                        {
                            // The friction case also takes the block's concrete stress data, which
                            // the lug case does not use.
                            BasePlateShearFrictionCalculatorAUS shearFrictionCalculator = new BasePlateShearFrictionCalculatorAUS(shearCheckResData, this.steelSettings);
                            shearFrictionCalculator.Initialize(grid, loadCase, concreteBlockStressData.Value, basePlateShearDataLoadCase[concreteBlockStressData.Key]);
                            shearFrictionCalculator.ExecuteChecks();
                        }

                        CalculatorUtil.UpdateCheckResults(results, shearCheckResData, concreteBlockStressData.Key);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Every call throws the exception built by CalculatorUtil.InvalidWeldEstimationConstants,
        /// so callers never get constants from this calculator.
        /// </summary>
        public IWeldEstimationConstants WeldEstimationConstants()
        {
            throw CalculatorUtil.InvalidWeldEstimationConstants();
        }
    }
}
