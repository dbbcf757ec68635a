/*
 * Runs the HK_10137 code checks for one connection: anchors, bolts, preloaded bolts, welds and
 * concrete blocks. Each check method first builds id-keyed lookups from the connector grids or
 * weld data. It then loops over the load cases and, for each element, creates a new result object
 * and an HK calculator, calls Initialize and then ExecuteChecks, and passes the result to
 * CalculatorUtil.UpdateCheckResults under the element's id. Steel settings are read once in the
 * constructor and shared by the preloaded-bolt and weld calculators and by the bolt detailing
 * switch. Pins and base plate shear return empty dictionaries, and weld estimation constants
 * always throw.
 */
using AnalysisModelCreatorConnection;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheckHK.Calculators;
using PrideZa.ConnectionCheckHK.Calculators.Weld;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheckHK.Calculators;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckHK
{
	public class CheckCalculatorHK : ICheckCalculator
	{
		/// <summary>
		/// Passed to the butt-weld and weld-detailing helpers so they know which design code
		/// applies.
		/// </summary>
		private const CodeType codeType = CodeType.HK_10137;

		private readonly ICodeBridge codeBridge;

		private readonly ICodeEditionData codeEditionData;

		private readonly IDetailingConstraints detailingConstraints;

		/// <summary>
		/// Fetched once in the constructor. The bolt checks read its Detailing flag, and the
		/// preloaded-bolt and weld calculators and the weld helpers receive it.
		/// </summary>
		private readonly SteelHKG steelSettings;

		public CheckCalculatorHK(ICodeBridge codeBridge, ICodeEditionData codeEditionData, ISteelSettingsProvider steelSettingsProvider, IDetailingConstraints detailingConstraints)
		{
			// Each dependency is required; a null one throws ArgumentNullException naming the
			// parameter before any field is assigned.
			System.ArgumentNullException.ThrowIfNull(codeBridge, "codeBridge");
			System.ArgumentNullException.ThrowIfNull(codeEditionData, "codeEditionData");
			System.ArgumentNullException.ThrowIfNull(steelSettingsProvider, "steelSettingsProvider");
			System.ArgumentNullException.ThrowIfNull(detailingConstraints, "detailingConstraints");
			this.codeBridge = codeBridge;
			this.codeEditionData = codeEditionData;
			this.detailingConstraints = detailingConstraints;
			steelSettings = steelSettingsProvider.Get<SteelHKG>();
		}

		public IDictionary<int, IBaseCheckResData> CheckAnchors(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			System.Collections.Generic.Dictionary<int, IBaseCheckResData> resultCH = new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
			// ToDictionary throws ArgumentException if two anchors across all anchor grids share a
			// UniqueId, so ids must be unique over the whole connection.
			System.Collections.Generic.Dictionary<int, IConnector> anchors = connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			// With no anchors the empty result is returned early, before the plate and grid
			// lookups are built.
			if (!anchors.Any())
			{
				return resultCH;
			}
			System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<IOpenConnectorGridPart>> plates = CalculatorUtil.GetConnectedPlates(connectorData.AnchorGrids);
			System.Collections.Generic.IDictionary<int, IOpenAnchorGrid> anchorsGrids = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
			foreach (System.Collections.Generic.KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// A load case without bolt forces leaves internalForceData null, so that case
				// gives no anchor results (see the guard below). Missing bearing geometry, by
				// contrast, throws.
				connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var internalForceData);
				if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out var bearingGeometryData))
				{
					throw new KeyNotFoundException();
				}
				foreach (System.Collections.Generic.KeyValuePair<int, IConnector> item in anchors)
				{
					IConnector anchor = item.Value;
					// Missing edge or internal distances leave the variables at their defaults,
					// and those values are passed to the calculator unchanged.
					bearingGeometryData.EdgeDistancesByBoltID.TryGetValue(anchor.UniqueId, out var edge);
					bearingGeometryData.InternalDistancesByBoltID.TryGetValue(anchor.UniqueId, out var internalDist);
					// Every anchor must belong to a grid in the lookup; otherwise the whole check
					// throws.
					if (!anchorsGrids.TryGetValue(anchor.UniqueId, out var grid))
					{
						throw new KeyNotFoundException();
					}
					// An anchor is only checked when this load case has forces for its id; anchors
					// without forces are skipped silently.
					if (internalForceData != null && internalForceData.BoltsForces.TryGetValue(anchor.UniqueId, out var boltInternalForcesData))
					{
						AnchorCheckResDataExt resData = new AnchorCheckResDataExt();
						AnchorCalculatorHK anchorCalculatorHK = new AnchorCalculatorHK(resData);
						// The plates indexer throws KeyNotFoundException if the anchor has no
						// connected-plates entry.
						anchorCalculatorHK.Initialize(anchor, grid, plates[anchor.UniqueId], edge, internalDist, loadCase, boltInternalForcesData);
						anchorCalculatorHK.ExecuteChecks();
						// Tension comes from the bolt forces, and BoltShearForce is the largest of
						// the per-plane shear forces.
						resData.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesData);
						resData.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesData);
						resData.BoltShearForce = resData.BoltShearForces.Max();
						// MaxUnityCheck is the vector sum of tension and maximum shear; for
						// example, T = 3 and V = 4 give sqrt(9 + 16) = 5, which
						// NormalizeUnityCheck then adjusts.
						resData.MaxUnityCheck = Math.Sqrt(Math.Pow(resData.BoltTensionForce, 2) + Math.Pow(resData.BoltShearForce, 2));
						resData.MaxUnityCheck = CalculatorUtil.NormalizeUnityCheck(resData.MaxUnityCheck);
						resData.CheckStatus = true;
						// Stores the result under the anchor id. How results for the same id from
						// several load cases are combined is left to UpdateCheckResults.
						CalculatorUtil.UpdateCheckResults(resultCH, resData, anchor.UniqueId);
					}
				}
			}
			return resultCH;
		}

		/// <summary>
		/// Stricter than the anchor and preloaded-bolt checks: every lookup goes through
		/// GetOrThrow, so any missing load-case or per-bolt data aborts the whole check, with the
		/// name of the missing collection as a label.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			System.Collections.Generic.Dictionary<int, IBaseCheckResData> resultCH = new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
			System.Collections.Generic.Dictionary<int, IConnector> connectors = connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<IOpenConnectorGridPart>> plates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
			System.Collections.Generic.IDictionary<int, IOpenConnectorGrid> connectorsGrids = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			// These LCS matrices are built from the grids and are used only for detailing. The
			// strength check instead takes each bolt's LCS from connectorData.BoltsLCS.
			System.Collections.Generic.IDictionary<int, IMatrix44> boltsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			System.Collections.Generic.IDictionary<int, double> gripLengths = CheckBoltHelper.GetConnectorGripLengths(connectorData.Grids);
			foreach (System.Collections.Generic.KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				BoltInternalForces internalForceData = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases, loadCase.Key, "BoltInternalForcesLoadCases");
				BearingGeometryData bearingGeometryData = CalculatorUtil.GetOrThrow(connectorLoadData.BearingGeometryDataByLoadCaseID, loadCase.Key, "BearingGeometryDataByLoadCaseID");
				// Runs once per load case before the bolt loop, using that case's forces, so
				// per-bolt edge distances match the current shear directions.
				CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, internalForceData, connectorData.BoltsLCS);
				foreach (IConnector connector in connectors.Values)
				{
					gripLengths.TryGetValue(connector.UniqueId, out var gripLength);
					IMatrix44 lcs = CalculatorUtil.GetOrThrow(connectorData.BoltsLCS, connector.UniqueId, "BoltsLCS");
					System.Collections.Generic.IList<double> edgeDistancesForBolt = CalculatorUtil.GetOrThrow(bearingGeometryData.EdgeDistancesByBoltID, connector.UniqueId, "EdgeDistancesByBoltID");
					System.Collections.Generic.IList<double> internalDistancesForBolt = CalculatorUtil.GetOrThrow(bearingGeometryData.InternalDistancesByBoltID, connector.UniqueId, "InternalDistancesByBoltID");
					System.Collections.Generic.IList<IOpenConnectorGridPart> allConnectedPlatesConnector = CalculatorUtil.GetOrThrow(plates, connector.UniqueId, "allConnectedPlatesConnector");
					BoltInternalForcesShearPlanes internalForceDataForBolt = CalculatorUtil.GetOrThrow(internalForceData.BoltsForces, connector.UniqueId, "BoltsForces");
					IOpenConnectorGrid boltGrid = CalculatorUtil.GetOrThrow(connectorsGrids, connector.UniqueId, "connectorGrids");
					BoltCheckResDataExt boltCheckResDataExt = new BoltCheckResDataExt();
					BoltCalculatorHK boltCalculatorHK = new BoltCalculatorHK(boltCheckResDataExt);
					// Each bolt receives its own result object, so no calculator state carries
					// over between bolts or load cases.
					boltCalculatorHK.Initialize(connector, allConnectedPlatesConnector, boltGrid, loadCase, internalForceDataForBolt, lcs, edgeDistancesForBolt, internalDistancesForBolt, connectorData);
					boltCalculatorHK.ExecuteChecks();
					// Detailing runs only when the steel settings enable it. It runs after the
					// strength checks and writes into the same result object.
					if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
					{
						// Bolts that share connected plates with this one feed the detailing data,
						// for example for spacing between neighbouring bolts.
						System.Collections.Generic.IList<IConnector> connectorsWithSameBasePlate = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
						BoltDetailingData detailingData = new BoltDetailingData(connector, connectorsWithSameBasePlate, allConnectedPlatesConnector, boltsLCS, connectorData);
						DetailingChecksBolt detailingChecks = new DetailingChecksBolt(connector);
						new BoltDetailingCalculator(connector, detailingData, detailingConstraints, boltCheckResDataExt, detailingChecks).ExecuteChecks();
						// Three things are kept from detailing: an overall pass flag, a separate
						// flag for the report, and the check object itself for later output.
						boltCheckResDataExt.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
						boltCheckResDataExt.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
						boltCheckResDataExt.DetailingChecksBolt = detailingChecks;
					}
					CalculatorUtil.UpdateCheckResults(resultCH, boltCheckResDataExt, connector.UniqueId);
				}
			}
			return resultCH;
		}

		/// <summary>
		/// Lenient version of the bolt loop: a bolt is checked only when both its connected plates
		/// and its forces for the load case are found; all other bolts are skipped.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			System.Collections.Generic.Dictionary<int, IBaseCheckResData> resultCH = new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
			System.Collections.Generic.Dictionary<int, IConnector> connectors = connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<IOpenConnectorGridPart>> plates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
			System.Collections.Generic.IDictionary<int, IMatrix44> boltsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			System.Collections.Generic.IDictionary<int, double> gripLengths = CheckBoltHelper.GetConnectorGripLengths(connectorData.Grids);
			foreach (System.Collections.Generic.KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var internalForceData);
				// Only the presence of bearing geometry is required here; the value itself is
				// discarded.
				if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out var _))
				{
					throw new KeyNotFoundException();
				}
				CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, internalForceData, connectorData.BoltsLCS);
				foreach (System.Collections.Generic.KeyValuePair<int, IConnector> item in connectors)
				{
					IConnector connector = item.Value;
					// A bolt without a grip length gets NaN rather than a default number.
					if (!gripLengths.TryGetValue(connector.UniqueId, out var gripLength))
					{
						gripLength = double.NaN;
					}
					if (plates.TryGetValue(connector.UniqueId, out var allConnectedPlatesConnector) && internalForceData != null && internalForceData.BoltsForces.TryGetValue(connector.UniqueId, out var internalForceDataForBolt))
					{
						PreloadedBoltCheckResDataExt boltCheckResDataExt = new PreloadedBoltCheckResDataExt();
						// The preloaded-bolt calculator receives the steel settings and is
						// initialized with only the connector, the load case and its forces;
						// plates, LCS and distances are not passed.
						PreBoltCalculatorHK preBoltCalculatorHK = new PreBoltCalculatorHK(boltCheckResDataExt, steelSettings);
						preBoltCalculatorHK.Initialize(connector, loadCase, internalForceDataForBolt);
						preBoltCalculatorHK.ExecuteChecks();
						// Same detailing sequence as in CheckBolts, writing into the
						// preloaded-bolt result object.
						if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
						{
							System.Collections.Generic.IList<IConnector> connectorsWithSameBasePlate = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
							BoltDetailingData detailingData = new BoltDetailingData(connector, connectorsWithSameBasePlate, allConnectedPlatesConnector, boltsLCS, connectorData);
							DetailingChecksBolt detailingChecks = new DetailingChecksBolt(connector);
							new BoltDetailingCalculator(connector, detailingData, detailingConstraints, boltCheckResDataExt, detailingChecks).ExecuteChecks();
							boltCheckResDataExt.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
							boltCheckResDataExt.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
							boltCheckResDataExt.DetailingChecksBolt = detailingChecks;
						}
						CalculatorUtil.UpdateCheckResults(resultCH, boltCheckResDataExt, connector.UniqueId);
					}
				}
			}
			return resultCH;
		}

		public IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData)
		{
			// No pin checks exist for this code, so callers always get an empty result.
			return new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
		}

		public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			System.Collections.Generic.IDictionary<int, IBaseCheckResData> resultCH = new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
			// Butt-weld results go into resultCH before any load case is processed, so they are
			// present even when no load case has weld stresses.
			CalculatorUtil.SetButtWelds(weldStructData, resultCH, codeType, detailingConstraints, steelSettings);
			foreach (System.Collections.Generic.KeyValuePair<int, string> loadCase in weldLoadData.LoadCases)
			{
				// Load cases without weld results are skipped instead of throwing.
				if (!weldLoadData.WeldResultValuesLoadCases.TryGetValue(loadCase.Key, out var weldManagerPerLoadCase))
				{
					continue;
				}
				foreach (System.Collections.Generic.KeyValuePair<int, WeldStressValuesElements> wmc in weldManagerPerLoadCase.WeldStresses)
				{
					// Stress entries whose key does not match a connection weld are ignored.
					if (weldStructData.ConnectionWelds.TryGetValue(wmc.Key, out var weld))
					{
						WeldCheckResDataExt resData = new WeldCheckResDataExt();
						WeldCalculatorHK calculatorHK = new WeldCalculatorHK(resData, steelSettings);
						calculatorHK.Initialize(weld, wmc.Value, loadCase);
						calculatorHK.ExecuteChecks();
						// The weld detailing helper is called for every checked weld, with the
						// code type, the constraints and the steel settings, after the strength
						// checks have filled resData.
						CalculatorUtil.CheckWeldsDetailing(codeType, weld, resData, detailingConstraints, steelSettings);
						CalculatorUtil.UpdateCheckResults(resultCH, resData, wmc.Key);
					}
				}
			}
			return resultCH;
		}

		public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			System.Collections.Generic.IDictionary<int, IBaseCheckResData> resultCH = new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
			System.Collections.Generic.IDictionary<int, IConcreteBlock> concreteBlocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);
			System.Collections.Generic.IList<IConnector> fasteners = connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners).ToList();
			foreach (System.Collections.Generic.KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// Both indexers throw KeyNotFoundException if a load case lacks concrete stress
				// data or base plate shear data. The shear value itself is discarded, so for it
				// only its presence is required.
				ConcreteBlocksStressData blocksStressDataPerCaseId = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];
				_ = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];
				connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var internalForceData);
				foreach (System.Collections.Generic.KeyValuePair<int, ConcreteBlockStressData> crtStressData in blocksStressDataPerCaseId)
				{
					// Finds the first anchor grid whose concrete block id equals the stress-data
					// key, using a linear search for each block and each load case.
					IOpenAnchorGrid anchorGrid = connectorData.AnchorGrids.ToList().Find((IOpenAnchorGrid a) => a.ConcreteBlock.UniqueId == crtStressData.Key);
					// A block is checked only if both an owning anchor grid and a block entry
					// exist; otherwise its stress data is ignored.
					if (anchorGrid != null && concreteBlocks.TryGetValue(crtStressData.Key, out var concreteBlock))
					{
						ConcreteBlockCheckResDataExt resData = new ConcreteBlockCheckResDataExt();
						ConcreteBlockCalculatorHK concreteBlockCalculatorHK = new ConcreteBlockCalculatorHK(resData);
						// The calculator receives the owning grid's base plate together with the
						// block's stresses for this load case.
						concreteBlockCalculatorHK.Initialize(concreteBlock, crtStressData.Value, loadCase, anchorGrid.BasePlate);
						concreteBlockCalculatorHK.ExecuteChecks();
						CalculatorUtil.UpdateCheckResults(resultCH, resData, crtStressData.Key);
					}
				}
			}
			return resultCH;
		}

		public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			// Base plate shear is not checked for this code, so callers always get an empty
			// result.
			return new System.Collections.Generic.Dictionary<int, IBaseCheckResData>();
		}

		public IWeldEstimationConstants WeldEstimationConstants()
		{
			// Any call throws the exception built by CalculatorUtil, so callers must not ask this
			// calculator for weld estimation constants.
			throw CalculatorUtil.InvalidWeldEstimationConstants();
		}
	}
}
