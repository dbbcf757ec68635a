/*
 * Runs the SNIP design checks for a connection's anchors, bolts, preloaded bolts, welds, concrete
 * blocks and base-plate shear, and returns one result per part id. Each check method first builds
 * lookup tables keyed by part id. It then loops over load cases and, inside each, over parts,
 * giving every part a fresh result object and a SNIP calculator that must be initialized before
 * ExecuteChecks runs. When the Detailing setting is on, detailing checks then adjust the detailing
 * flags on the same result object. Results from all load cases are merged into one dictionary
 * keyed by part id, so each entry reflects the governing load case. The steel settings and
 * detailing constraints are fixed at construction and only read afterwards.
 */
using AnalysisModelCreatorConnection;
using CI.Analysis;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheckSNIP.Calculators.Anchors;
using PrideZa.ConnectionCheckSNIP;
using System;
using System.Collections.Generic;
using System.Linq;
using ExtensionMethods = PrideZa.ConnectionCheck.ExtensionMethods;

namespace PrideZa.ConnectionCheckSNIP
{
	public class CheckCalculatorSNIP : ICheckCalculator
	{
		private const CodeType codeType = CodeType.SNIP;

		private readonly ICodeBridge codeBridge;

		private readonly ICodeEditionData codeEditionData;

		private readonly IDetailingConstraints detailingConstraints;

		private readonly SteelRU steelSettings;

		/// <summary>
		/// Every dependency is checked for null up front, so a missing one fails here rather than
		/// inside a later check. The SteelRU settings are fetched once and then read by every check
		/// method.
		/// </summary>
		public CheckCalculatorSNIP(ICodeBridge codeBridge, ICodeEditionData codeEditionData, ISteelSettingsProvider steelSettingsProvider, IDetailingConstraints detailingConstraints)
		{
			ArgumentNullException.ThrowIfNull(codeBridge, "codeBridge");
			ArgumentNullException.ThrowIfNull(codeEditionData, "codeEditionData");
			ArgumentNullException.ThrowIfNull(steelSettingsProvider, "steelSettingsProvider");
			ArgumentNullException.ThrowIfNull(detailingConstraints, "detailingConstraints");
			this.codeBridge = codeBridge;
			this.codeEditionData = codeEditionData;
			this.detailingConstraints = detailingConstraints;
			steelSettings = steelSettingsProvider.Get<SteelRU>();
		}

		/// <summary>
		/// Produces one anchor result per fastener UniqueId across all anchor grids. Each result is
		/// merged over all load cases through CalculatorUtil.UpdateCheckResults.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckAnchors(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
			// ToDictionary throws ArgumentException if two fasteners share a UniqueId, so ids must
			// be unique across all anchor grids.
			Dictionary<int, IConnector> connectors = (from c in connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners)
				select new
				{
					((IConnectionPart)c).UniqueId,
					c
				}).ToDictionary(x => x.UniqueId, x => x.c);
			// With no anchors, none of the per-grid tables or cone breakout calculations are
			// built, and an empty dictionary is returned.
			if (!connectors.Any())
			{
				return results;
			}
			IDictionary<int, IList<IOpenConnectorGridPart>> connectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.AnchorGrids);
			IDictionary<int, IOpenAnchorGrid> anchorGrids = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
			IDictionary<int, IMatrix44> anchorGridsLCS = CalculatorUtil.AnchorsGridsLCS(connectorData.AnchorGrids);
			// Integral forces are keyed by load case id. They are looked up per load case below,
			// and a missing entry raises KeyNotFoundException.
			IDictionary<int, IInternalForce> integralForces = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, connectors.Keys.ToList());
			bool sameAnchorType = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
			// The anchor interaction data and the cone breakout areas are built once for all load
			// cases and shared by every anchor calculator below.
			AnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates = new AnchorsInteractionBetweenBasePlates(connectorData.AnchorGrids);
			ConeBreakoutChecksSNIP codeSpecificCalculations = new ConeBreakoutChecksSNIP();
			ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, CodeType.SNIP, codeSpecificCalculations);
			// ExecuteCalculations must run before GetAnchorGeometryData is called per anchor and
			// load case inside the loop.
			coneBreakoutAreasCalculatorWrapper.ExecuteCalculations();
			AnchorageTypeFactory anchorageTypeFactory = new AnchorageTypeFactory(CodeType.SNIP, codeEditionData);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// Integral force, bolt forces and bearing geometry must all exist for every listed
				// load case. Any gap aborts the whole anchor check with KeyNotFoundException
				// instead of skipping the case.
				if (!integralForces.TryGetValue(loadCase.Key, out IInternalForce integralForce))
				{
					throw new KeyNotFoundException();
				}
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out BoltInternalForces boltForces))
				{
					throw new KeyNotFoundException();
				}
				if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out BearingGeometryData bearingGeometryData))
				{
					throw new KeyNotFoundException();
				}
				// These perpendicular edge distances depend on the load case's shear directions,
				// so they are recomputed per load case. They are only read by the detailing
				// calculator.
				IDictionary<int, IList<double>> distances = CheckBoltHelper.AnchorEdgeDistancesPerpendicularToShearDirections(connectorData.AnchorGrids, boltForces, connectorData.BoltsLCS);
				foreach (IConnector connector in connectors.Values)
				{
					int connectorId = ((IConnectionPart)connector).UniqueId;
					// Every anchor must appear in the connected-plate, grid, force and
					// bearing-distance tables. A missing entry in any of them throws rather than
					// skipping the anchor.
					if (!connectedPlates.TryGetValue(connectorId, out IList<IOpenConnectorGridPart> plates))
					{
						throw new KeyNotFoundException();
					}
					if (!anchorGrids.TryGetValue(connectorId, out IOpenAnchorGrid anchorGrid))
					{
						throw new KeyNotFoundException();
					}
					if (!boltForces.BoltsForces.TryGetValue(connectorId, out BoltInternalForcesShearPlanes shearPlanes))
					{
						throw new KeyNotFoundException();
					}
					if (!bearingGeometryData.EdgeDistancesByBoltID.TryGetValue(connectorId, out IList<double> edgeDistances))
					{
						throw new KeyNotFoundException();
					}
					if (!bearingGeometryData.InternalDistancesByBoltID.TryGetValue(connectorId, out IList<double> internalDistances))
					{
						throw new KeyNotFoundException();
					}
					AnchorGeometryData anchorGeometryData = coneBreakoutAreasCalculatorWrapper.GetAnchorGeometryData(connector, loadCase.Key);
					AnchorCheckResDataExt anchorCheckResDataExt = new AnchorCheckResDataExt();
					// A new result object and calculator are made per anchor and load case, so
					// nothing carries over between load cases except through the merge into
					// results.
					AnchorCalculatorSNIP anchorCalculatorSNIP = new AnchorCalculatorSNIP(anchorCheckResDataExt, steelSettings, anchorageTypeFactory);
					anchorCalculatorSNIP.Initialize(connector, plates, loadCase, shearPlanes, integralForce, anchorGrid, anchorGeometryData, edgeDistances, internalDistances, sameAnchorType, anchorsInteractionBetweenBasePlates);
					anchorCalculatorSNIP.ExecuteChecks();
					// Detailing runs only when the global Detailing setting is on. It writes its
					// checks and both detailing flags onto the same result object before the
					// merge.
					if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
					{
						AnchorDetailingData anchorDetailingData = new AnchorDetailingData(CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.AnchorGrids), plates, anchorGridsLCS);
						DetailingChecksAnchor checks = new DetailingChecksAnchor(connector);
						new AnchorDetailingCalculatorSNIP(connector, anchorDetailingData, detailingConstraints, checks, bearingGeometryData.EdgeDistancesByBoltID, distances).ExecuteChecks();
						anchorCheckResDataExt.IsDetailingStatusOK = checks.AreAllDetailingChecksSatisfying();
						anchorCheckResDataExt.IsDetailingStatusForReportOK = checks.IsDetailingStatusForReportOK();
						anchorCheckResDataExt.DetailingChecksAnchor = checks;
					}
					CalculatorUtil.UpdateCheckResults(results, anchorCheckResDataExt, connectorId);
				}
			}
			return results;
		}

		/// <summary>
		/// Produces one ordinary bolt result per fastener UniqueId across all connector grids,
		/// keeping the governing load case per bolt. Unlike CheckAnchors there is no early return,
		/// so empty grids simply give an empty dictionary.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
			Dictionary<int, IConnector> connectors = (from c in connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners)
				select new
				{
					((IConnectionPart)c).UniqueId,
					c
				}).ToDictionary(x => x.UniqueId, x => x.c);
			IDictionary<int, IList<IOpenConnectorGridPart>> connectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
			IDictionary<int, IOpenConnectorGrid> connectorGrids = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			IDictionary<int, IMatrix44> boltLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// GetOrThrow is given the table name so that a missing load case or bolt entry can
				// be named when it fails.
				BoltInternalForces forces = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases, loadCase.Key, "BoltInternalForcesLoadCases");
				BearingGeometryData bearingGeometryData = CalculatorUtil.GetOrThrow(connectorLoadData.BearingGeometryDataByLoadCaseID, loadCase.Key, "BearingGeometryDataByLoadCaseID");
				// The SNIP bearing calculator converts the load case's bearing geometry into
				// code-specific edge and inter-bolt distances for each bolt. These feed the
				// strength checks below.
				IBoltBearingDistancesCalculator boltBearingDistancesCalculator = new BoltBearingCalculatorSNIP();
				IDictionary<int, IList<double>> distances = CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, forces, connectorData.BoltsLCS);
				foreach (IConnector connector in connectors.Values)
				{
					int connectorId = ((IConnectionPart)connector).UniqueId;
					IMatrix44 connectorLCS = CalculatorUtil.GetOrThrow(connectorData.BoltsLCS, connectorId, "BoltsLCS");
					IList<IOpenConnectorGridPart> plates = CalculatorUtil.GetOrThrow(connectedPlates, connectorId, "allConnectedPlatesConnector");
					BoltInternalForcesShearPlanes shearPlanes = CalculatorUtil.GetOrThrow(forces.BoltsForces, connectorId, "BoltsForces");
					IOpenConnectorGrid connectorGrid = CalculatorUtil.GetOrThrow(connectorGrids, connectorId, "connectorGrids");
					IList<double> codeSpecificEdgeDistances = boltBearingDistancesCalculator.GetCodeSpecificEdgeDistances(bearingGeometryData, connector);
					IList<double> codeSpecificInterDistances = boltBearingDistancesCalculator.GetCodeSpecificInterDistances(bearingGeometryData, connector);
					BoltCheckResDataExt boltCheckResDataExt = new BoltCheckResDataExt();
					BoltCalculatorSNIP boltCalculatorSNIP = new BoltCalculatorSNIP(boltCheckResDataExt, steelSettings);
					boltCalculatorSNIP.Initialize(connector, plates, loadCase, shearPlanes, connectorLCS, connectorGrid, codeSpecificEdgeDistances, codeSpecificInterDistances, connectorData);
					boltCalculatorSNIP.ExecuteChecks();
					if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
					{
						IList<IConnector> commonConnectors = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
						BoltDetailingDataSNIP buildingData = new BoltDetailingDataSNIP(connector, commonConnectors, plates, boltLCS, bearingGeometryData.EdgeDistancesByBoltID, distances, BoltShearType.Normal, connectorData);
						DetailingChecksBolt checks = new DetailingChecksBolt(connector);
						new BoltDetailingCalculatorSNIP(connector, buildingData, detailingConstraints, boltCheckResDataExt, checks).ExecuteChecks();
						boltCheckResDataExt.IsDetailingStatusOK = checks.AreAllDetailingChecksSatisfying();
						boltCheckResDataExt.IsDetailingStatusForReportOK = checks.IsDetailingStatusForReportOK();
						boltCheckResDataExt.DetailingChecksBolt = checks;
						// Bearing detailing errors collected by the strength calculator override a
						// passing detailing result. Both detailing flags become false if that list
						// has any entry.
						DetailingChecksBolt bearingDetailingErrorsSNIP = boltCheckResDataExt.BearingDetailingErrorsSNIP;
						if (boltCheckResDataExt.IsDetailingStatusOK && bearingDetailingErrorsSNIP != null && bearingDetailingErrorsSNIP.Results.Count != 0)
						{
							boltCheckResDataExt.IsDetailingStatusOK = false;
							boltCheckResDataExt.IsDetailingStatusForReportOK = false;
						}
					}
					// Merge across load cases: with detailing on, a failed detailing status raises
					// a unity check to at least 1.1 for this comparison only, on the new side and
					// the stored side alike. For example, a stored 0.8 with detailing OK against a
					// new 0.6 with failed detailing compares 0.8 with 1.1, so the new values win.
					if (results.TryGetValue(connectorId, out IBaseCheckResData existing))
					{
						double existingUnityCheck = existing.MaxUnityCheck;
						double unityCheck = boltCheckResDataExt.MaxUnityCheck;
						if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
						{
							// Only the new result gets CheckStatus set to false. The raised 1.1 is
							// a local value and is not written into MaxUnityCheck.
							if (!boltCheckResDataExt.IsDetailingStatusOK)
							{
								boltCheckResDataExt.CheckStatus = false;
								unityCheck = Math.Max(unityCheck, 1.1);
							}
							if (existing is IBoltCheckResData checkResData && !checkResData.IsDetailingStatusOK)
							{
								existingUnityCheck = Math.Max(existingUnityCheck, 1.1);
							}
						}
						// Ties go to the later load case. The stored object stays in the
						// dictionary and takes the new values by property copy, so any reference
						// to it remains valid.
						if (existingUnityCheck <= unityCheck)
						{
							ExtensionMethods.CopyAllCommonPropertiesTo(boltCheckResDataExt, existing);
						}
					}
					else
					{
						results.Add(connectorId, boltCheckResDataExt);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Produces preloaded (friction) bolt results per fastener UniqueId. Bolts with no
		/// connected plates, or with no forces in a load case, are skipped and get no entry for
		/// that case.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
			Dictionary<int, IConnector> connectors = (from c in connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners)
				select new
				{
					((IConnectionPart)c).UniqueId,
					c
				}).ToDictionary(x => x.UniqueId, x => x.c);
			IDictionary<int, IList<IOpenConnectorGridPart>> connectedPlates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
			CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			IDictionary<int, IMatrix44> boltLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// No throw here: if the load case has no bolt forces, boltForces is null, and the
				// null check further down skips every bolt for that case.
				connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out BoltInternalForces boltForces);
				if (!connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out BearingGeometryData bearingGeometryData))
				{
					throw new KeyNotFoundException();
				}
				IDictionary<int, IList<double>> distances = CheckBoltHelper.EdgeDistancesPerpendicularToShearDirections(connectorData.Grids, boltForces, connectorData.BoltsLCS);
				foreach (KeyValuePair<int, IConnector> item in connectors)
				{
					IConnector connector = item.Value;
					int connectorId = ((IConnectionPart)connector).UniqueId;
					if (!connectedPlates.TryGetValue(connectorId, out IList<IOpenConnectorGridPart> plates))
					{
						continue;
					}
					// The friction joint service factor comes from the setup when
					// GetFrictionJointServiceFactorFromSetup succeeds. Otherwise it is derived
					// from the number of preloaded bolts on the plates this bolt shares, provided
					// that count can be obtained.
					if (!UtilSNIP.GetFrictionJointServiceFactorFromSetup(steelSettings.Calculation.Analysis.AnalysisGeneral.FrictionJointServiceFactor, out var frictionJointFactor) && UtilSNIP.GetNumberOfPreBoltsOnCommonPlates(connectorId, connectedPlates, out var numBolts))
					{
						frictionJointFactor = UtilSNIP.GetFrictionJointServiceFactor(numBolts);
					}
					// A bolt is checked only if this load case has a shear-plane entry for it.
					// That entry is the only force input the preloaded calculator receives besides
					// the friction factor.
					if (boltForces != null && boltForces.BoltsForces.TryGetValue(connectorId, out BoltInternalForcesShearPlanes shearPlanes))
					{
						PreloadedBoltCheckResDataExt preloadedBoltCheckResDataExt = new PreloadedBoltCheckResDataExt();
						PreBoltCalculatorSNIP preBoltCalculatorSNIP = new PreBoltCalculatorSNIP(preloadedBoltCheckResDataExt, steelSettings);
						preBoltCalculatorSNIP.Initialize(connector, loadCase, shearPlanes, frictionJointFactor);
						preBoltCalculatorSNIP.ExecuteChecks();
						if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
						{
							IList<IConnector> connectorsWithCommonConnectedPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(connector, connectorData.Grids);
							// This uses the same detailing data type as ordinary bolts, but with
							// BoltShearType.Preload.
							BoltDetailingDataSNIP buildingData = new BoltDetailingDataSNIP(connector, connectorsWithCommonConnectedPlates, plates, boltLCS, bearingGeometryData.EdgeDistancesByBoltID, distances, BoltShearType.Preload, connectorData);
							DetailingChecksBolt checks = new DetailingChecksBolt(connector);
							new BoltDetailingCalculatorSNIP(connector, buildingData, detailingConstraints, preloadedBoltCheckResDataExt, checks).ExecuteChecks();
							preloadedBoltCheckResDataExt.IsDetailingStatusOK = checks.AreAllDetailingChecksSatisfying();
							preloadedBoltCheckResDataExt.IsDetailingStatusForReportOK = checks.IsDetailingStatusForReportOK();
							preloadedBoltCheckResDataExt.DetailingChecksBolt = checks;
						}
						CalculatorUtil.UpdateCheckResults(results, preloadedBoltCheckResDataExt, connectorId);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// No SNIP pin check is run, so callers always receive an empty dictionary.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		/// <summary>
		/// Produces weld results keyed by weld id. Butt welds are put into results first by
		/// SetButtWelds, and fillet stresses from each load case are then checked and merged in.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
			CalculatorUtil.SetButtWelds(weldStructData, results, CodeType.SNIP, detailingConstraints, steelSettings);
			IDictionary<IOpenWeld, double> weldLengths = weldStructData.WeldLengths;
			foreach (KeyValuePair<int, string> loadCase in weldLoadData.LoadCases)
			{
				// Load cases without weld results are skipped. Stress entries whose id has no
				// matching connection weld are skipped as well.
				if (!weldLoadData.WeldResultValuesLoadCases.TryGetValue(loadCase.Key, out WeldResultValues weldResults))
				{
					continue;
				}
				foreach (KeyValuePair<int, WeldStressValuesElements> weldStress in weldResults.WeldStresses)
				{
					if (!weldStructData.ConnectionWelds.TryGetValue(weldStress.Key, out IOpenWeld weld))
					{
						continue;
					}
					WeldCheckResDataExt weldCheckResDataExt = new WeldCheckResDataExt();
					WeldCalculatorSNIP weldCalculatorSNIP = new WeldCalculatorSNIP(weldCheckResDataExt, steelSettings);
					weldCalculatorSNIP.Initialize(weld, weldStress.Value, loadCase, weldLengths);
					weldCalculatorSNIP.ExecuteChecks();
					// Weld detailing is delegated to CalculatorUtil with the SNIP code type. It
					// runs for each weld on every load case, before the merge.
					CalculatorUtil.CheckWeldsDetailing(CodeType.SNIP, weld, weldCheckResDataExt, detailingConstraints, steelSettings);
					CalculatorUtil.UpdateCheckResults(results, weldCheckResDataExt, weldStress.Key);
					// Length is set only for welds present in WeldLengths, and it is measured from
					// the first line of the weld geometry.
					if (weldLengths.TryGetValue(weld, out var _))
					{
						weldCheckResDataExt.Length = GeomOperation.GetLength(weld.Geometry.Line1);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Produces concrete block results keyed by block id, keeping the load case with the
		/// highest MaxUnityCheck for each block.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
			IDictionary<int, IConcreteBlock> concreteBlocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// Both indexers throw KeyNotFoundException if the load case lacks stress or
				// base-plate shear data. The discarded read only enforces that the shear data is
				// present.
				ConcreteBlocksStressData concreteBlocksStressData = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];
				_ = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];
				// The cast requires the stress data to be a Dictionary<int,
				// ConcreteBlockStressData>. Any other runtime type throws InvalidCastException.
				foreach (KeyValuePair<int, ConcreteBlockStressData> item in (Dictionary<int, ConcreteBlockStressData>)concreteBlocksStressData)
				{
					// Stress entries without a matching concrete block are ignored.
					if (!concreteBlocks.TryGetValue(item.Key, out IConcreteBlock concreteBlock))
					{
						continue;
					}
					ConcreteBlockCheckResDataExt concreteBlockCheckResDataExt = new ConcreteBlockCheckResDataExt();
					ConcreteBlockCalculatorSNIP concreteBlockCalculatorSNIP = new ConcreteBlockCalculatorSNIP(concreteBlockCheckResDataExt);
					concreteBlockCalculatorSNIP.Initialize(concreteBlock, item.Value, loadCase);
					concreteBlockCalculatorSNIP.ExecuteChecks();
					if (results.TryGetValue(item.Key, out IBaseCheckResData existing))
					{
						// Unlike bolts, the whole stored object is replaced here. Ties favour the
						// later load case: a stored 0.7 is replaced by a new 0.7.
						if (existing.MaxUnityCheck <= concreteBlockCheckResDataExt.MaxUnityCheck)
						{
							results[item.Key] = concreteBlockCheckResDataExt;
						}
					}
					else
					{
						results.Add(item.Key, concreteBlockCheckResDataExt);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Produces base-plate shear friction results keyed by the stress entry id. Only grids
		/// whose shear force transfer method SNIP supports are checked.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				ConcreteBlocksStressData concreteBlocksStressData = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];
				// Missing stress or shear data for a listed load case throws KeyNotFoundException,
				// and so does a missing shear entry for a stress id at the Initialize call.
				BasePlateShearData basePlateShearData = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];
				foreach (KeyValuePair<int, ConcreteBlockStressData> item in (Dictionary<int, ConcreteBlockStressData>)concreteBlocksStressData)
				{
					IOpenAnchorGrid anchorGrid = CalculatorUtil.GetAnchorGrid(connectorData.AnchorGrids, item);
					// Entries with no matching anchor grid, or with an unsupported shear force
					// transfer method, produce no result.
					if (anchorGrid != null && CalculatorUtil.IsShearForceTransferMethodSupported(CodeType.SNIP, anchorGrid.ShearForceTransfer))
					{
						BasePlateShearCheckResDataExt basePlateShearCheckResDataExt = new BasePlateShearCheckResDataExt();
						BasePlateShearFrictionCalculatorSNIP basePlateShearFrictionCalculatorSNIP = new BasePlateShearFrictionCalculatorSNIP(basePlateShearCheckResDataExt, steelSettings);
						basePlateShearFrictionCalculatorSNIP.Initialize(anchorGrid, loadCase, item.Value, basePlateShearData[item.Key]);
						basePlateShearFrictionCalculatorSNIP.ExecuteChecks();
						CalculatorUtil.UpdateCheckResults(results, basePlateShearCheckResDataExt, item.Key);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// SNIP has no weld estimation constants, so every call throws the exception built by
		/// CalculatorUtil.
		/// </summary>
		public IWeldEstimationConstants WeldEstimationConstants()
		{
			throw CalculatorUtil.InvalidWeldEstimationConstants();
		}
	}
}
