/*
 * Runs the design checks for the CodeType_IS code: anchors, ordinary and preloaded bolts, welds
 * and concrete blocks, each giving a dictionary of check results keyed by element id. Each check
 * method first builds lookup tables keyed by fastener, weld or block UniqueId. It then loops over
 * load cases and, inside that, over elements, creating a fresh result object and calculator for
 * each pair. Every calculator is given its data through Initialize before ExecuteChecks runs. The
 * result is then merged into the dictionary through CalculatorUtil.UpdateCheckResults. Anchor
 * checks also depend on cone breakout calculations that must be executed before any per-anchor
 * geometry is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using SyneLin.Connections.Model;
using CI.Geometry3D;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.IS;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.QuaroMex.Calculators.Anchors;
using PrideZa.QuaroMex.Calculators;
using PrideZa.QuaroMex.Calculators;
using PrideZa.Diagnostics;
using AnalysisModelCreatorConnection;
using CI.Connections.Data.Detailing;
using CI.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.QuaroMex
{
	/// <summary>
	/// The fields are set only in the constructor, so one instance can serve repeated check calls
	/// with the same code edition, settings and detailing constraints.
	/// </summary>
	public class CheckCalculatorIS : ICheckCalculator
	{
		/// <summary>
		/// Used only by CheckConcreteBlocks, to trace load cases that have no concrete stress data.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("quaromex.checkcalculatoris");

		/// <summary>
		/// Passed to the cone breakout wrapper, the anchorage type factory and the weld helpers, so
		/// they apply this code's rules.
		/// </summary>
		private const CodeType codeType = CodeType.CodeType_IS;

		private readonly ICodeBridge codeBridge;

		private readonly ICodeEditionData codeEditionData;

		private readonly IDetailingConstraints detailingConstraints;

		/// <summary>
		/// Passed to every element calculator; its AnalysisGeneral.Detailing flag decides whether
		/// bolt detailing checks run.
		/// </summary>
		private readonly SteelIND steelSettings;

		public CheckCalculatorIS(ICodeBridge codeBridge, ICodeEditionData codeEditionData, ISteelSettingsProvider steelSettingsProvider, IDetailingConstraints detailingConstraints)
		{
			// Each dependency is checked at construction, so a missing one fails here and not
			// partway through a check run.
			ArgumentNullException.ThrowIfNull(codeBridge, nameof(codeBridge));
			ArgumentNullException.ThrowIfNull(codeEditionData, nameof(codeEditionData));
			ArgumentNullException.ThrowIfNull(steelSettingsProvider, nameof(steelSettingsProvider));
			ArgumentNullException.ThrowIfNull(detailingConstraints, nameof(detailingConstraints));

			this.codeBridge = codeBridge;
			this.codeEditionData = codeEditionData;
			this.detailingConstraints = detailingConstraints;

			// The provider is only needed to resolve the steel settings once and is not stored.
			steelSettings = steelSettingsProvider.Get<SteelIND>();
		}

		/// <summary>
		/// Checks every anchor in every load case and returns one merged result per anchor
		/// UniqueId. Any missing lookup entry throws KeyNotFoundException, which ends the whole
		/// call and returns none of the results gathered so far.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckAnchors(
			IConnectorData connectorData,
			ConnectorLoadData connectorLoadData,
			IUnitConverterWrapper unitConverterWrapper)
		{
			var checkResultsByBoltId = new Dictionary<int, IBaseCheckResData>();

			// ToDictionary throws ArgumentException if two anchors in different grids share a
			// UniqueId.
			var anchorByUniqueId = connectorData.AnchorGrids
				.SelectMany(g => g.Fasteners)
				.ToDictionary(c => c.UniqueId, c => c);

			// With no anchors, the method returns an empty dictionary before any connected-plate
			// or cone breakout work is done.
			if (!anchorByUniqueId.Any())
			{
				return checkResultsByBoltId;
			}

			var allConnectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.AnchorGrids);
			var anchorGridsByPartUniqueId = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
			// This is keyed by load case id, while the connected-plate and grid tables above are
			// keyed by anchor UniqueId.
			var integralForcesAnchor = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, anchorByUniqueId.Keys.ToList());
			bool areBasePlatesAnchorsOfSameType = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
			// Built once from all anchor grids and shared by every anchor calculator in every load
			// case.
			var anchorsBetweenBasePlatesInteractionCalculator = new AnchorsInteractionBetweenBasePlates(connectorData.AnchorGrids);
			var splittingChecksIS = new ConeBreakoutChecksIS();

			var coneBreakoutCalc = new ConeBreakoutAreasCalculatorWrapper(
				connectorData.AnchorGrids.ToList(),
				connectorLoadData,
				connectorData.BoltsLCS,
				codeType,
				splittingChecksIS);
			// Must run before the loop, because GetAnchorGeometryData reads the geometry computed
			// here for each anchor and load case.
			coneBreakoutCalc.ExecuteCalculations();

			AnchorageTypeFactory anchorageTypeFactory = new AnchorageTypeFactory(codeType, codeEditionData);

			foreach (var loadCase in connectorLoadData.LoadCases)
			{
				// These four tables are read per load case; the loop requires each one to contain
				// the load case id.
				if (!integralForcesAnchor.TryGetValue(loadCase.Key, out var integralForcesAnchorCurrent))
				{
					throw new KeyNotFoundException();
				}

				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var boltInternalForcesLoadCase))
				{
					throw new KeyNotFoundException();
				}

				if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out var connectedPartsGeometryData))
				{
					throw new KeyNotFoundException();
				}

				if (!connectorLoadData.ConcreteBlocksStressDataLoadCases.TryGetValue(loadCase.Key, out var loadAndResistanceBlocks))
				{
					throw new KeyNotFoundException();
				}

				foreach (var anchor in anchorByUniqueId.Values)
				{
					if (!allConnectedPlates.TryGetValue(anchor.UniqueId, out var allConnectedPlatesAnchor))
					{
						throw new KeyNotFoundException();
					}

					if (!anchorGridsByPartUniqueId.TryGetValue(anchor.UniqueId, out var anchorGrid))
					{
						throw new KeyNotFoundException();
					}

					if (!connectedPartsGeometryData.EdgeDistancesByBoltID.TryGetValue(anchor.UniqueId, out var edgeDistancesByAnchorId))
					{
						throw new KeyNotFoundException();
					}

					if (!connectedPartsGeometryData.InternalDistancesByBoltID.TryGetValue(anchor.UniqueId, out var internalDistancesByPlateId))
					{
						throw new KeyNotFoundException();
					}

					if (!boltInternalForcesLoadCase.BoltsForces.TryGetValue(anchor.UniqueId, out var anchorForcesOfAnchor))
					{
						throw new KeyNotFoundException();
					}

					// The concrete stress data is found by the id of the concrete block that the
					// anchor's grid sits on, not by the anchor id. All anchors on one block
					// therefore share the same stress data.
					if (!loadAndResistanceBlocks.TryGetValue(anchorGrid.ConcreteBlock.UniqueId, out var concreteBlockStressData))
					{
						throw new KeyNotFoundException();
					}

					AnchorGeometryData geometryData = coneBreakoutCalc.GetAnchorGeometryData(anchor, loadCase.Key);
					var anchorCheckResult = new AnchorCheckResDataExt();

					// A new result object and calculator are made for each anchor and load case,
					// so no calculator state carries over between load cases.
					AnchorCalculatorIS anchorCalc = new(anchorCheckResult, steelSettings, anchorageTypeFactory);
					anchorCalc.Initialize(anchor, allConnectedPlatesAnchor, edgeDistancesByAnchorId, internalDistancesByPlateId, loadCase, anchorForcesOfAnchor, anchorGrid, integralForcesAnchorCurrent, geometryData, concreteBlockStressData, areBasePlatesAnchorsOfSameType, anchorsBetweenBasePlatesInteractionCalculator);

					anchorCalc.ExecuteChecks();

					// Results for the same anchor id from later load cases are combined with
					// earlier ones by UpdateCheckResults.
					CalculatorUtil.UpdateCheckResults(checkResultsByBoltId, anchorCheckResult, anchor.UniqueId);
				}
			}

			return checkResultsByBoltId;
		}

		/// <summary>
		/// Checks the fasteners of the ordinary connector grids. GetOrThrow labels each lookup so
		/// that a missing entry names its table.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			var checkResultsByBoltId = new Dictionary<int, IBaseCheckResData>();

			var connectorByUniqueId = connectorData.Grids
				.SelectMany(g => g.Fasteners)
				.ToDictionary(c => c.UniqueId, c => c);

			var allConnectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
			var connectorGrids = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			var connectorGridsLcs = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			// Grip lengths are optional per bolt; a bolt absent from this table is checked with
			// NaN below instead of failing.
			var connectorGripLengths = CheckBoltHelper.GetConnectorGripLengths(connectorData.Grids);

			foreach (var loadCase in connectorLoadData.LoadCases)
			{
				var boltForceLoadCase = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases,
					loadCase.Key, "BoltInternalForcesLoadCases");

				var bearingGeometryData = CalculatorUtil.GetOrThrow(connectorLoadData.BearingGeometryDataByLoadCaseID,
					loadCase.Key, "BearingGeometryDataByLoadCaseID");

				// Runs once per load case, before the bolt loop, using that load case's bolt
				// forces and the bolt coordinate systems.
				CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, boltForceLoadCase, connectorData.BoltsLCS);

				foreach (var boltKvp in connectorByUniqueId)
				{
					var bolt = boltKvp.Value;
					double gripLength = connectorGripLengths.TryGetValue(bolt.UniqueId, out var val) ? val : double.NaN;
					var lcs = CalculatorUtil.GetOrThrow(connectorData.BoltsLCS, bolt.UniqueId, "BoltsLCS");
					var edgeDistances = CalculatorUtil.GetOrThrow(bearingGeometryData.EdgeDistancesByBoltID, bolt.UniqueId, "EdgeDistancesByBoltID");
					var internalDistances = CalculatorUtil.GetOrThrow(bearingGeometryData.InternalDistancesByBoltID, bolt.UniqueId, "InternalDistancesByBoltID");
					var connectedPlates = CalculatorUtil.GetOrThrow(allConnectedPlates, bolt.UniqueId, "allConnectedPlatesConnector");
					var boltForces = CalculatorUtil.GetOrThrow(boltForceLoadCase.BoltsForces, bolt.UniqueId, "BoltsForces");
					var connectorGrid = CalculatorUtil.GetOrThrow(connectorGrids, bolt.UniqueId, "connectorGrids");

					var boltCheckRes = new BoltCheckResDataExt();
					var boltCalculator = new BoltCalculatorIS(boltCheckRes, steelSettings);
					// connectorData is passed whole, as well as the per-bolt values picked out
					// above.
					boltCalculator.Initialize(bolt, connectedPlates, loadCase, boltForces, lcs, connectorGrid, gripLength, edgeDistances, internalDistances, connectorData);

					boltCalculator.ExecuteChecks();

					// Detailing runs after the strength checks and writes into the same
					// boltCheckRes, so both kinds of outcome reach UpdateCheckResults together.
					if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
					{
						var plateConnectors = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(
							bolt, connectorData.Grids);

						var detailingData = new BoltDetailingDataIS(
							bolt, plateConnectors, connectedPlates, connectorGridsLcs,
							gripLength, connectorData);

						var detailingChecks = new DetailingChecksBolt(bolt);
						var detailingCalculator = new BoltDetailingCalculatorIS(
							bolt, detailingData, detailingConstraints, boltCheckRes, detailingChecks);
						detailingCalculator.ExecuteChecks();

						// The overall detailing status and the report status are stored
						// separately, along with the detailed checks.
						boltCheckRes.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
						boltCheckRes.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
						boltCheckRes.DetailingChecksBolt = detailingChecks;
					}

					CalculatorUtil.UpdateCheckResults(checkResultsByBoltId, boltCheckRes, bolt.UniqueId);
				}
			}

			return checkResultsByBoltId;
		}

		/// <summary>
		/// Unlike CheckBolts, missing bolt forces or connected plates do not throw here. A bolt
		/// lacking either is skipped for that load case and gets no entry from it.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			var checkResultsByBoltId = new Dictionary<int, IBaseCheckResData>();

			var connectorByUniqueId = connectorData.Grids
				.SelectMany(g => g.Fasteners)
				.ToDictionary(c => c.UniqueId, c => c);

			var allConnectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
			var lcsMatricesOfConnectors = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			var connectorGripLengths = CheckBoltHelper.GetConnectorGripLengths(connectorData.Grids);

			foreach (var loadCase in connectorLoadData.LoadCases)
			{
				// When the load case has no bolt forces, boltInternalForcesLoadCase stays null,
				// and the bolt condition below then skips every bolt in this load case.
				connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var boltInternalForcesLoadCase);

				// Bearing geometry is still required for each load case and throws
				// KeyNotFoundException if absent.
				if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out var connectedPartsGeometryLoadCase))
				{
					throw new KeyNotFoundException();
				}

				CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, boltInternalForcesLoadCase, connectorData.BoltsLCS);

				foreach (var boltKvp in connectorByUniqueId)
				{
					IConnector bolt = boltKvp.Value;
					double gripLength = connectorGripLengths.TryGetValue(bolt.UniqueId, out double val) ? val : double.NaN;

					if (allConnectedPlates.TryGetValue(bolt.UniqueId, out IList<IOpenConnectorGridPart> allConnectedPlatesBolt) &&
					    boltInternalForcesLoadCase != null &&
						boltInternalForcesLoadCase.BoltsForces.TryGetValue(bolt.UniqueId, out var boltForces))
					{
						var boltCheckRes = new PreloadedBoltCheckResDataExt();

						// The preloaded calculator is initialised with just the bolt, load case
						// and forces; plates and grip length are used only by the detailing step.
						var boltCalculator = new PreBoltCalculatorIS(boltCheckRes, steelSettings);
						boltCalculator.Initialize(bolt, loadCase, boltForces);

						boltCalculator.ExecuteChecks();

						// Same detailing sequence as in CheckBolts, here feeding the preloaded
						// result object.
						if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
						{
							var plateConnectors = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(
							bolt, connectorData.Grids);

							var detailingData = new BoltDetailingDataIS(
							bolt, plateConnectors, allConnectedPlatesBolt, lcsMatricesOfConnectors,
							gripLength, connectorData);

							var detailingChecks = new DetailingChecksBolt(bolt);
							var detailingCalculator = new BoltDetailingCalculatorIS(
							bolt, detailingData, detailingConstraints, boltCheckRes, detailingChecks);
							detailingCalculator.ExecuteChecks();

							boltCheckRes.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
							boltCheckRes.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
							boltCheckRes.DetailingChecksBolt = detailingChecks;
						}

						CalculatorUtil.UpdateCheckResults(checkResultsByBoltId, boltCheckRes, bolt.UniqueId);
					}
				}
			}

			return checkResultsByBoltId;
		}

		/// <summary>
		/// Returns a new empty dictionary, so callers get no pin results from this calculator.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData)
		{
			IDictionary<int, IBaseCheckResData> checkResultsByBoltId = new Dictionary<int, IBaseCheckResData>();

			return checkResultsByBoltId;
		}

		/// <summary>
		/// Keys of the returned dictionary are weld ids rather than bolt ids, despite the variable
		/// name.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			IDictionary<int, IBaseCheckResData> checkResultsByBoltId = new Dictionary<int, IBaseCheckResData>();

			// Butt welds are handled by the shared utility before the load case loop, writing
			// straight into the same result dictionary.
			CalculatorUtil.SetButtWelds(weldStructData, checkResultsByBoltId, codeType, detailingConstraints, steelSettings);

			foreach (var loadCase in weldLoadData.LoadCases)
			{
				// A load case without weld stress values is skipped without logging or throwing.
				if (weldLoadData.WeldResultValuesLoadCases.TryGetValue(loadCase.Key, out var weldResultValuesLoadCase))
				{
					foreach (var weldStresses in weldResultValuesLoadCase.WeldStresses)
					{
						// Stress entries whose weld id is not in ConnectionWelds are ignored.
						if (weldStructData.ConnectionWelds.TryGetValue(weldStresses.Key, out var weld))
						{
							var weldCheckRes = new WeldCheckResDataExt();
							WeldCalculatorIS weldCalculator = new(weldCheckRes, steelSettings);
							weldCalculator.Initialize(weld, weldStresses.Value, loadCase);
							weldCalculator.ExecuteChecks();

							// Weld detailing is called for every weld checked here, without the
							// Detailing flag test used for bolts; steelSettings is passed along to
							// the utility.
							CalculatorUtil.CheckWeldsDetailing(codeType, weld, weldCheckRes, detailingConstraints, steelSettings);

							CalculatorUtil.UpdateCheckResults(checkResultsByBoltId, weldCheckRes, weldStresses.Key);
						}
					}
				}
			}

			return checkResultsByBoltId;
		}

		/// <summary>
		/// Keys of the returned dictionary are concrete block UniqueIds. A load case without stress
		/// data is traced and skipped instead of throwing.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(
			IConnectorData connectorData,
			ConnectorLoadData connectorLoadData,
			IUnitConverterWrapper unitConverterWrapper)
		{
			var checkResultsByBoltId = new Dictionary<int, IBaseCheckResData>();

			var concreteBlocksByBlockUniqueId = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);

			foreach (var loadCase in connectorLoadData.LoadCases)
			{
				if (!connectorLoadData.ConcreteBlocksStressDataLoadCases.TryGetValue(loadCase.Key, out var loadAndResistanceBlocks))
				{
					ideaLogger.LogTrace("CheckConcreteBlocks - connectorLoadData.ConcreteBlocksStressDataLoadCases did not get loadCase.Key {0}", loadCase.Key);
					continue;
				}

				foreach (var crtStressData in loadAndResistanceBlocks)
				{
					// The anchor grid list is rebuilt for every stress entry, and Find takes the
					// first grid on this block. The base plate from that grid is the only one
					// given to the concrete calculator.
					var anchorGrid = connectorData.AnchorGrids.ToList().Find(a => a.ConcreteBlock.UniqueId == crtStressData.Key);
					// A block is checked only when both an anchor grid and a block object exist
					// for its id; otherwise its stress data is ignored.
					if (anchorGrid != null && concreteBlocksByBlockUniqueId.TryGetValue(crtStressData.Key, out IConcreteBlock concreteBlock))
					{
						var crtCheckResultsExt = new ConcreteBlockCheckResDataExt();

						ConcreteBlockCalculatorIS concreteCalculator = new(crtCheckResultsExt, steelSettings);
						concreteCalculator.Initialize(concreteBlock, crtStressData.Value, loadCase, anchorGrid.BasePlate);

						concreteCalculator.ExecuteChecks();

						CalculatorUtil.UpdateCheckResults(checkResultsByBoltId, crtCheckResultsExt, crtStressData.Key);
					}
				}
			}

			return checkResultsByBoltId;
		}

		/// <summary>
		/// Returns an empty dictionary, so no base plate shear results come from this calculator.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		/// <summary>
		/// Always throws the exception supplied by CalculatorUtil.InvalidWeldEstimationConstants,
		/// so this code provides no weld estimation constants.
		/// </summary>
		public IWeldEstimationConstants WeldEstimationConstants()
		{
			throw CalculatorUtil.InvalidWeldEstimationConstants();
		}
	}
}
