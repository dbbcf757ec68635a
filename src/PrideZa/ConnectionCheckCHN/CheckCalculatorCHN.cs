/*
 * Runs the CHN-code checks for the parts of a connection (anchors, bolts, preloaded bolts, welds
 * and concrete blocks) and returns result objects keyed by item id. Each Check method first builds
 * lookup dictionaries from the input grids. It then loops over every load case and every item,
 * creating a fresh result object and a code-specific calculator, initializing and executing it,
 * and merging the outcome through CalculatorUtil.UpdateCheckResults. The only shared state is
 * read-only and set in the constructor: the edition data, the detailing constraints and the steel
 * settings. Pin and base plate shear checks return empty dictionaries, and WeldEstimationConstants
 * throws.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AnalysisModelCreatorConnection;
using CI.Analysis;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheckCHN.Calculators.Anchors;
using PrideZa.ConnectionCheckCHN.Calculators;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheckCHN.Calculators;
using SyneLin.ConnectionCalculator;


namespace PrideZa.ConnectionCheckCHN;

public class CheckCalculatorCHN : ICheckCalculator
{
	/// <summary>
	/// Passed to AnchorageTypeFactory; the other methods pass CodeType.CHN inline.
	/// </summary>
	private const CodeType codeType = CodeType.CHN;

	private readonly ICodeBridge codeBridge;

	private readonly ICodeEditionData codeEditionData;
	private readonly IDetailingConstraints detailingConstraints;

    /// <summary>
    /// Resolved once from the provider at construction. Its
    /// CalculationCommon.Analysis.AnalysisGeneral.Detailing flag decides whether bolt and
    /// preloaded-bolt detailing checks run.
    /// </summary>
    private readonly SteelCHN steelSettings;

	/// <summary>
	/// Every dependency is null-checked before any field is assigned, so a failed construction
	/// leaves no partly set instance.
	/// </summary>
	public CheckCalculatorCHN(ICodeBridge codeBridge, ICodeEditionData codeEditionData, ISteelSettingsProvider steelSettingsProvider, IDetailingConstraints detailingConstraints)
	{
		ArgumentNullException.ThrowIfNull(codeBridge, "codeBridge");
		ArgumentNullException.ThrowIfNull(codeEditionData, "codeEditionData");
		ArgumentNullException.ThrowIfNull(steelSettingsProvider, "steelSettingsProvider");
		ArgumentNullException.ThrowIfNull(detailingConstraints, "detailingConstraints");
		this.codeBridge = codeBridge;
		this.codeEditionData = codeEditionData;
		this.detailingConstraints = detailingConstraints;
		steelSettings = steelSettingsProvider.Get<SteelCHN>();
	}

	/// <summary>
	/// Results are keyed by anchor UniqueId. Every load case must have integral forces, bolt forces
	/// and concrete block stress data, and every anchor must have a grid, forces and block stress
	/// entry. Any gap throws KeyNotFoundException with no message.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckAnchors(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
	{
		Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
		// Flattens the anchors of all anchor grids. ToDictionary throws ArgumentException if two
		// anchors share a UniqueId.
		Dictionary<int, IConnector> connectors = (from c in connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners)
			select new { id = c.UniqueId, c = c }).ToDictionary(_ => _.id, _ => _.c);
		// With no anchors, the cone breakout and interaction setup below is skipped and an empty
		// dictionary is returned.
		if (!connectors.Any())
		{
			return results;
		}
		// Keyed by connector UniqueId, matching the lookup inside the connector loop.
		IDictionary<int, IOpenAnchorGrid> anchorGrids = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
		// Keyed by load case id, so it is looked up with loadCase.Key rather than a connector id.
		IDictionary<int, IInternalForce> connectorsIntegralForce = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, connectors.Keys.ToList());
		// Computed once from all grids and handed to every anchor calculator, so the answer
		// reflects the whole connection, not a single plate.
		bool areBasePlatesAnchorsOfSameType = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
		AnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates = new AnchorsInteractionBetweenBasePlates(connectorData.AnchorGrids);
		ConeBreakoutChecksCHN coneBreakoutSpecificCheck = new ConeBreakoutChecksCHN();
		// Built over all anchor grids and all load cases together, with CHN-specific cone breakout
		// rules.
		ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, CodeType.CHN, coneBreakoutSpecificCheck);
		// Runs once before the loops. The loop below then only reads per-connector, per-load-case
		// geometry from it through GetAnchorGeometryData.
		coneBreakoutAreasCalculatorWrapper.ExecuteCalculations();
		AnchorageTypeFactory anchorageTypeFactory = new AnchorageTypeFactory(codeType, codeEditionData);
		// The outer loop is over load cases, so one anchor id is reported to UpdateCheckResults
		// once per load case.
		foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
		{
			if (!connectorsIntegralForce.TryGetValue(loadCase.Key, out var integralForce))
			{
				throw new KeyNotFoundException();
			}
			if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var boltInternalForces))
			{
				throw new KeyNotFoundException();
			}
			// Only checks that the load case has concrete block stress data; the per-block lookup
			// follows inside the connector loop.
			if (!connectorLoadData.ConcreteBlocksStressDataLoadCases.TryGetValue(loadCase.Key, out var concreteBlocksStress))
			{
				throw new KeyNotFoundException();
			}
			foreach (IConnector connector in connectors.Values)
			{
				if (!anchorGrids.TryGetValue(connector.UniqueId, out var anchorGrid))
				{
					throw new KeyNotFoundException();
				}
				if (!boltInternalForces.BoltsForces.TryGetValue(connector.UniqueId, out var boltForces))
				{
					throw new KeyNotFoundException();
				}
				// The block is found through the anchor's grid, so every anchor grid's concrete
				// block must appear in this load case's stress data.
				if (!concreteBlocksStress.TryGetValue(anchorGrid.ConcreteBlock.UniqueId, out var concreteBlockStress))
				{
					throw new KeyNotFoundException();
				}
				AnchorGeometryData anchorGeometryData = coneBreakoutAreasCalculatorWrapper.GetAnchorGeometryData(connector, loadCase.Key);
				// A new result object and calculator per anchor and load case, so nothing carries
				// over between load cases except through UpdateCheckResults.
				AnchorCheckResDataExt anchorCheckResDataExt = new AnchorCheckResDataExt();
				AnchorCalculatorCHN anchorCalculatorCHN = new AnchorCalculatorCHN(anchorCheckResDataExt, steelSettings, anchorageTypeFactory);
				// Initialize must come before ExecuteChecks, which fills anchorCheckResDataExt
				// through the reference given to the constructor.
				anchorCalculatorCHN.Initialize(connector, anchorGrid, loadCase, boltForces, integralForce, anchorGeometryData, areBasePlatesAnchorsOfSameType, anchorsInteractionBetweenBasePlates);
				anchorCalculatorCHN.ExecuteChecks();
				CalculatorUtil.UpdateCheckResults(results, anchorCheckResDataExt, connector.UniqueId);
			}
		}
		return results;
	}

	/// <summary>
	/// Unlike CheckAnchors, there is no early return; with no bolts the loops do nothing and an
	/// empty dictionary is returned. Missing data throws through GetOrThrow, which receives the
	/// name of the collection being read.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
	{
		Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
		// Duplicate bolt UniqueIds across grids make ToDictionary throw.
		Dictionary<int, IConnector> connectors = (from c in connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners)
			select new { id = c.UniqueId, c = c }).ToDictionary(_ => _.id, _ => _.c);
		// Maps each bolt id to the plates it passes through, used both by the strength checks and
		// by detailing.
		IDictionary<int, IList<IOpenConnectorGridPart>> connectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
		IDictionary<int, IMatrix44> connectorsGridsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
		foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
		{
			BoltInternalForces boltInternalForces = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases, loadCase.Key, "BoltInternalForcesLoadCases");
			BearingGeometryData bearingGeometryData = CalculatorUtil.GetOrThrow(connectorLoadData.BearingGeometryDataByLoadCaseID, loadCase.Key, "BearingGeometryDataByLoadCaseID");
			// Computed once per load case for all bolts and shared by every detailing check in
			// that case.
			IDictionary<int, IList<double>> edPerp = CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, boltInternalForces, connectorData.BoltsLCS);
			foreach (IConnector connector in connectors.Values)
			{
				IMatrix44 boltLCS = CalculatorUtil.GetOrThrow(connectorData.BoltsLCS, connector.UniqueId, "BoltsLCS");
				IList<IOpenConnectorGridPart> boltConnectedPlates = CalculatorUtil.GetOrThrow(connectedPlates, connector.UniqueId, "allConnectedPlatesConnector");
				BoltInternalForcesShearPlanes boltForces = CalculatorUtil.GetOrThrow(boltInternalForces.BoltsForces, connector.UniqueId, "BoltsForces");
				BoltCheckResDataExt boltCheckResDataExt = new BoltCheckResDataExt();
				// The calculator writes into boltCheckResDataExt, so the same object later also
				// receives the detailing status.
				BoltCalculatorCHN boltCalculatorCHN = new BoltCalculatorCHN(boltCheckResDataExt);
				boltCalculatorCHN.Initialize(connector, boltConnectedPlates, loadCase, boltForces, boltLCS, connectorData);
				boltCalculatorCHN.ExecuteChecks();
				// Detailing is optional. When the flag is off, IsDetailingStatusOK and
				// DetailingChecksBolt stay at whatever BoltCheckResDataExt holds by default.
				if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
				{
					// Bolts sharing a connected plate feed the spacing-type detailing data for
					// this bolt.
					IList<IConnector> commonPlateConnectors = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
					BoltDetailingDataCHN data = new BoltDetailingDataCHN(connector, commonPlateConnectors, boltConnectedPlates, connectorsGridsLCS, bearingGeometryData.EdgeDistancesByBoltID, edPerp, BoltShearType.SHEAR, connectorData);
					DetailingChecksBolt detailingChecksBolt = new DetailingChecksBolt(connector);
					new BoltDetailingCalculatorCHN(connector, data, detailingConstraints, boltCheckResDataExt, detailingChecksBolt).ExecuteChecks();
					// Two statuses are kept: one for overall pass/fail and one for how the report
					// shows detailing.
					boltCheckResDataExt.IsDetailingStatusOK = detailingChecksBolt.AreAllDetailingChecksSatisfying();
					boltCheckResDataExt.IsDetailingStatusForReportOK = detailingChecksBolt.IsDetailingStatusForReportOK();
					boltCheckResDataExt.DetailingChecksBolt = detailingChecksBolt;
				}
				CalculatorUtil.UpdateCheckResults(results, boltCheckResDataExt, connector.UniqueId);
			}
		}
		return results;
	}

	/// <summary>
	/// Follows the same shape as CheckBolts, but a bolt without connected plates or forces in a
	/// load case is skipped silently instead of throwing. Only missing bearing geometry throws, as
	/// an ArgumentException.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
	{
		Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
		Dictionary<int, IConnector> connectors = (from c in connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners)
			select new { id = c.UniqueId, c = c }).ToDictionary(_ => _.id, _ => _.c);
		IDictionary<int, IList<IOpenConnectorGridPart>> connectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
		IDictionary<int, IMatrix44> connectorsGridsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
		// The pretension force table is built once and reused for every bolt and load case.
		GenericTable<double> boltPretensionForcesTable = UtilCHN.InitializeBoltPretensionForcesTable();
		foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
		{
			// The result is ignored, so boltInternalForces is null when the load case has no bolt
			// forces. It is still passed to the edge distance helper, and the check below then
			// skips every bolt.
			connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var boltInternalForces);
			if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out var bearingGeometryData))
			{
				throw new ArgumentException();
			}
			IDictionary<int, IList<double>> edPerp = CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, boltInternalForces, connectorData.BoltsLCS);
			foreach (KeyValuePair<int, IConnector> item in connectors)
			{
				IConnector connector = item.Value;
				// All three conditions must hold for a bolt to be checked. For example, a bolt
				// with no force entry in one load case gets no result for that case but may get
				// one for another.
				if (connectedPlates.TryGetValue(connector.UniqueId, out var boltConnectedPlates) && boltInternalForces != null && boltInternalForces.BoltsForces.TryGetValue(connector.UniqueId, out var boltForces))
				{
					PreloadedBoltCheckResDataExt preloadedBoltCheckResDataExt = new PreloadedBoltCheckResDataExt();
					PreBoltCalculatorCHN preBoltCalculatorCHN = new PreBoltCalculatorCHN(preloadedBoltCheckResDataExt, steelSettings);
					preBoltCalculatorCHN.Initialize(connector, loadCase, boltForces, boltPretensionForcesTable);
					preBoltCalculatorCHN.ExecuteChecks();
					if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
					{
						IList<IConnector> commonPlateConnectors = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
						// Uses PRELOADED_SHEAR instead of SHEAR, so detailing rules for preloaded
						// bolts apply.
						BoltDetailingDataCHN data = new BoltDetailingDataCHN(connector, commonPlateConnectors, boltConnectedPlates, connectorsGridsLCS, bearingGeometryData.EdgeDistancesByBoltID, edPerp, BoltShearType.PRELOADED_SHEAR, connectorData);
						DetailingChecksBolt detailingChecksBolt = new DetailingChecksBolt(connector);
						new BoltDetailingCalculatorCHN(connector, data, detailingConstraints, preloadedBoltCheckResDataExt, detailingChecksBolt).ExecuteChecks();
						preloadedBoltCheckResDataExt.IsDetailingStatusOK = detailingChecksBolt.AreAllDetailingChecksSatisfying();
						preloadedBoltCheckResDataExt.IsDetailingStatusForReportOK = detailingChecksBolt.IsDetailingStatusForReportOK();
						preloadedBoltCheckResDataExt.DetailingChecksBolt = detailingChecksBolt;
					}
					CalculatorUtil.UpdateCheckResults(results, preloadedBoltCheckResDataExt, connector.UniqueId);
				}
			}
		}
		return results;
	}

	/// <summary>
	/// Always returns a new empty dictionary, so no pin results are produced for this code.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData)
	{
		return new Dictionary<int, IBaseCheckResData>();
	}
	
	/// <summary>
	/// Butt weld results are written into checkResults first, before any load case is processed.
	/// Load cases without weld results, and stress entries whose id is not in ConnectionWelds, are
	/// skipped without error.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper)
	{
		 IDictionary<int, IBaseCheckResData> checkResults = new Dictionary<int, IBaseCheckResData>();
        
        // Set butt welds
        CalculatorUtil.SetButtWelds(
            weldStructData,
            checkResults,
            CodeType.CHN,
            detailingConstraints,
            steelSettings);
        
        foreach (KeyValuePair<int, string> kvp in weldLoadData.LoadCases)
        {
            if (weldLoadData.WeldResultValuesLoadCases.TryGetValue(kvp.Key, out WeldResultValues resultValues))
            {
                foreach (KeyValuePair<int, WeldStressValuesElements> weldStress in resultValues.WeldStresses)
                {
                    if (weldStructData.ConnectionWelds.TryGetValue(weldStress.Key, out IOpenWeld weld))
                    {
                        WeldCheckResDataExt weldResult = new WeldCheckResDataExt();
                        // One calculator per weld and load case. It writes into weldResult, which
                        // the detailing call then also updates.
                        WeldCalculatorCHN calculator = new WeldCalculatorCHN(weldResult, steelSettings);
                        calculator.Initialize(weld, weldStress.Value, kvp);
                        calculator.ExecuteChecks();
                        
                        // Called for every checked weld and load case with the steel settings
                        // passed along. No detailing flag is tested here, unlike the bolt methods.
                        CalculatorUtil.CheckWeldsDetailing(CodeType.CHN, weld, weldResult, this.detailingConstraints, steelSettings);
                        
                        // Stress keys are weld ids, so results merge per weld across load cases
                        // and alongside the earlier butt weld entries.
                        CalculatorUtil.UpdateCheckResults(checkResults, weldResult, weldStress.Key);
                    }
                }
            }
        }
        
        return checkResults;
	}

	/// <summary>
	/// Stress data and base plate shear data are read with the indexer, so a load case missing
	/// either throws KeyNotFoundException. Bolt forces are optional and may be null.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
	{
		IDictionary<int, IBaseCheckResData> checkResults = new Dictionary<int, IBaseCheckResData>();
        
        // Keyed by concrete block id, matching the keys of the per-load-case stress data.
        IDictionary<int, IConcreteBlock> concreteBlocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);
        ConnectorsManager connectorsManager = new ConnectorsManager(
            connectorData.AnchorGrids
                .SelectMany(g => g.Fasteners)
                .ToList());

        foreach (KeyValuePair<int, string> kvp in connectorLoadData.LoadCases)
        {
            ConcreteBlocksStressData concreteBlockStressData = connectorLoadData.ConcreteBlocksStressDataLoadCases[kvp.Key];
            // The value is discarded; the indexer only enforces that base plate shear data exists
            // for the load case.
            _ = connectorLoadData.BasePlateShearDataLoadCases[kvp.Key];
            connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(kvp.Key, out BoltInternalForces boltInternalForces);

            // Forces are set per load case before blocks are checked, so
            // GetConnectorsInCompression reflects the current case only.
            connectorsManager.SetForces(boltInternalForces);

            foreach (KeyValuePair<int, ConcreteBlockStressData> pairCB in concreteBlockStressData)
            {
                // Blocks that have stress data but belong to no anchor grid are skipped.
                if (concreteBlocks.TryGetValue(pairCB.Key, out IConcreteBlock concreteBlock))
                {
                    ConcreteBlockCheckResDataExt concreteBlockResult = new ConcreteBlockCheckResDataExt();
                    ConcreteBlockCalculatorCHN calculator = new ConcreteBlockCalculatorCHN(concreteBlockResult, steelSettings);
                    // Each block receives the anchors in compression across all anchor grids, not
                    // only its own grid.
                    calculator.Initialize(concreteBlock, pairCB.Value, kvp, connectorsManager.GetConnectorsInCompression());
                    calculator.ExecuteChecks();

                    CalculatorUtil.UpdateCheckResults(checkResults, concreteBlockResult, pairCB.Key);
                }
            }
        }

        return checkResults;
	}

	/// <summary>
	/// Always returns a new empty dictionary; no base plate shear results are produced for this
	/// code.
	/// </summary>
	public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
	{
		return new Dictionary<int, IBaseCheckResData>();
	}

	/// <summary>
	/// Never returns; it always throws the exception built by
	/// CalculatorUtil.InvalidWeldEstimationConstants.
	/// </summary>
	public IWeldEstimationConstants WeldEstimationConstants()
	{
		throw CalculatorUtil.InvalidWeldEstimationConstants();
	}
}
