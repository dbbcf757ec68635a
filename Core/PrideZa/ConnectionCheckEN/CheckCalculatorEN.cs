using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionCheckEN
{
    /// <summary>
    /// The connection checks by the Eurocodes, in the shape of the other codes' check calculators:
    /// bolts, preloaded bolts, welds and the concrete under base plates by EN 1993-1-8, anchors by
    /// EN 1992-4, each load case over each part, folded into one result per part (the one of the
    /// largest unity check) by CalculatorUtil.UpdateCheckResults; with 038's EN detailing, bearing
    /// distances and cone breakout geometry. Pins are not checked by this code's calculator.
    /// </summary>
    public class CheckCalculatorEN : ICheckCalculator
    {
        private const CodeType codeType = CodeType.EN;

        private readonly ICodeBridge codeBridge;
        private readonly ICodeEditionData codeEditionData;
        private readonly IDetailingConstraints detailingConstraints;
        private readonly SteelEN steelSettings;

        public CheckCalculatorEN(ICodeBridge codeBridge, ICodeEditionData codeEditionData, ISteelSettingsProvider steelSettingsProvider, IDetailingConstraints detailingConstraints)
        {
            ArgumentNullException.ThrowIfNull(codeBridge, nameof(codeBridge));
            ArgumentNullException.ThrowIfNull(codeEditionData, nameof(codeEditionData));
            ArgumentNullException.ThrowIfNull(steelSettingsProvider, nameof(steelSettingsProvider));
            ArgumentNullException.ThrowIfNull(detailingConstraints, nameof(detailingConstraints));
            this.codeBridge = codeBridge;
            this.codeEditionData = codeEditionData;
            this.detailingConstraints = detailingConstraints;
            steelSettings = steelSettingsProvider.Get<SteelEN>();
        }

        private bool Detailing => steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;

        public IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            var results = new Dictionary<int, IBaseCheckResData>();
            Dictionary<int, IConnector> bolts = connectorData.Grids.SelectMany(g => g.Fasteners).ToDictionary(c => c.UniqueId, c => c);
            IDictionary<int, IList<IOpenConnectorGridPart>> plates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
            IDictionary<int, IOpenConnectorGrid> grids = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
            IDictionary<int, IMatrix44> gridsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
            var bearing = new BoltBearingCalculatorEN();

            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                BoltInternalForces boltForces = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases, loadCase.Key, "BoltInternalForcesLoadCases");
                connectorLoadData.BearingGeometryDataByLoadCaseID.TryGetValue(loadCase.Key, out BearingGeometryData bearingGeometry);
                foreach (IConnector bolt in bolts.Values)
                {
                    IList<IOpenConnectorGridPart> boltPlates = CalculatorUtil.GetOrThrow(plates, bolt.UniqueId, "allConnectedPlatesConnector");
                    IList<double> endDistances = bearingGeometry == null ? null : bearing.GetCodeSpecificEdgeDistances(bearingGeometry, bolt);
                    IList<double> spacings = null;
                    bearingGeometry?.InternalDistancesByBoltID.TryGetValue(bolt.UniqueId, out spacings);

                    var result = new BoltCheckResDataExt();
                    var calculator = new BoltCalculatorEN(result, steelSettings);
                    calculator.Initialize(bolt, boltPlates, loadCase, CalculatorUtil.GetOrThrow(boltForces.BoltsForces, bolt.UniqueId, "BoltsForces"), CalculatorUtil.GetOrThrow(connectorData.BoltsLCS, bolt.UniqueId, "BoltsLCS"), CalculatorUtil.GetOrThrow(grids, bolt.UniqueId, "connectorGrids"), endDistances, spacings);
                    calculator.ExecuteChecks();
                    if (Detailing)
                    {
                        result.DetailingChecksBolt = DetailBolt(bolt, boltPlates, gridsLCS, connectorData, result);
                        result.IsDetailingStatusOK = result.DetailingChecksBolt.AreAllDetailingChecksSatisfying();
                        result.IsDetailingStatusForReportOK = result.DetailingChecksBolt.IsDetailingStatusForReportOK();
                    }

                    CalculatorUtil.UpdateCheckResults(results, result, bolt.UniqueId);
                }
            }

            return results;
        }

        public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            var results = new Dictionary<int, IBaseCheckResData>();
            Dictionary<int, IConnector> bolts = connectorData.Grids.SelectMany(g => g.Fasteners).ToDictionary(c => c.UniqueId, c => c);
            IDictionary<int, IList<IOpenConnectorGridPart>> plates = CalculatorUtil.GetConnectedPlates(connectorData.Grids);
            IDictionary<int, IMatrix44> gridsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);

            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out BoltInternalForces boltForces);
                foreach (IConnector bolt in bolts.Values)
                {
                    if (boltForces != null && plates.TryGetValue(bolt.UniqueId, out IList<IOpenConnectorGridPart> boltPlates) && boltForces.BoltsForces.TryGetValue(bolt.UniqueId, out BoltInternalForcesShearPlanes forces))
                    {
                        var result = new PreloadedBoltCheckResDataExt();
                        var calculator = new PreBoltCalculatorEN(result, steelSettings);
                        calculator.Initialize(bolt, boltPlates, loadCase, forces);
                        calculator.ExecuteChecks();
                        if (Detailing)
                        {
                            result.DetailingChecksBolt = DetailBolt(bolt, boltPlates, gridsLCS, connectorData, result);
                            result.IsDetailingStatusOK = result.DetailingChecksBolt.AreAllDetailingChecksSatisfying();
                            result.IsDetailingStatusForReportOK = result.DetailingChecksBolt.IsDetailingStatusForReportOK();
                        }

                        CalculatorUtil.UpdateCheckResults(results, result, bolt.UniqueId);
                    }
                }
            }

            return results;
        }

        public IDictionary<int, IBaseCheckResData> CheckAnchors(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            var results = new Dictionary<int, IBaseCheckResData>();
            Dictionary<int, IConnector> anchors = connectorData.AnchorGrids.SelectMany(g => g.Fasteners).ToDictionary(c => c.UniqueId, c => c);
            if (!anchors.Any())
            {
                return results;
            }

            IDictionary<int, IOpenAnchorGrid> anchorToGrid = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
            IDictionary<int, IList<IOpenConnectorGridPart>> plates = CalculatorUtil.GetConnectedPlates(connectorData.AnchorGrids);
            IDictionary<int, IMatrix44> anchorToLCS = CalculatorUtil.AnchorsGridsLCS(connectorData.AnchorGrids);
            bool sameType = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
            var interaction = new AnchorsInteractionBetweenBasePlates(connectorData.AnchorGrids);
            var cones = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, codeType, new ConeBreakoutChecksEN());
            cones.ExecuteCalculations();

            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                BoltInternalForces forces = CalculatorUtil.GetOrThrow(connectorLoadData.BoltInternalForcesLoadCases, loadCase.Key, "BoltInternalForcesLoadCases");
                foreach (IConnector anchor in anchors.Values)
                {
                    IOpenAnchorGrid grid = CalculatorUtil.GetOrThrow(anchorToGrid, anchor.UniqueId, "anchorGrids");
                    var result = new AnchorCheckResDataExt();
                    var calculator = new AnchorCalculatorEN(result, steelSettings);
                    calculator.Initialize(anchor, grid, loadCase, CalculatorUtil.GetOrThrow(forces.BoltsForces, anchor.UniqueId, "BoltsForces"), cones.GetAnchorGeometryData(anchor, loadCase.Key), sameType, interaction);
                    calculator.ExecuteChecks();
                    if (Detailing)
                    {
                        var detailingData = new AnchorDetailingData(CalculatorUtil.GetConnectorsWithCommonConnectedPlates(anchor, connectorData.AnchorGrids), CalculatorUtil.GetOrThrow(plates, anchor.UniqueId, "allConnectedPlatesConnector"), anchorToLCS);
                        var checks = new DetailingChecksAnchor(anchor);
                        new AnchorDetailingCalculator(anchor, detailingData, detailingConstraints, checks).ExecuteChecks();
                        result.IsDetailingStatusOK = checks.AreAllDetailingChecksSatisfying();
                        result.IsDetailingStatusForReportOK = checks.IsDetailingStatusForReportOK();
                        result.DetailingChecksAnchor = checks;
                    }

                    CalculatorUtil.UpdateCheckResults(results, result, anchor.UniqueId);
                }
            }

            return results;
        }

        /// <summary>Pins are not checked by this code's calculator; the result is empty, as the other codes' are.</summary>
        public IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData)
        {
            return new Dictionary<int, IBaseCheckResData>();
        }

        public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            CalculatorUtil.SetButtWelds(weldStructData, results, codeType, detailingConstraints, steelSettings);
            foreach (KeyValuePair<int, string> loadCase in weldLoadData.LoadCases)
            {
                if (!weldLoadData.WeldResultValuesLoadCases.TryGetValue(loadCase.Key, out WeldResultValues values))
                {
                    continue;
                }

                foreach (KeyValuePair<int, WeldStressValuesElements> stresses in values.WeldStresses)
                {
                    if (weldStructData.ConnectionWelds.TryGetValue(stresses.Key, out IOpenWeld weld) && !weld.WeldType.IsButtWeld())
                    {
                        var result = new WeldCheckResDataExt();
                        var calculator = new WeldCalculatorEN(result, steelSettings);
                        calculator.Initialize(weld, stresses.Value, loadCase);
                        calculator.ExecuteChecks();
                        CalculatorUtil.CheckWeldsDetailing(codeType, weld, result, detailingConstraints, steelSettings);
                        CalculatorUtil.UpdateCheckResults(results, result, stresses.Key);
                    }
                }
            }

            return results;
        }

        public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            IDictionary<int, IConcreteBlock> blocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);
            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                if (!connectorLoadData.ConcreteBlocksStressDataLoadCases.TryGetValue(loadCase.Key, out ConcreteBlocksStressData stresses))
                {
                    continue;
                }

                foreach (KeyValuePair<int, ConcreteBlockStressData> stress in stresses)
                {
                    if (blocks.TryGetValue(stress.Key, out IConcreteBlock block))
                    {
                        var result = new ConcreteBlockCheckResDataExt();
                        var calculator = new ConcreteBlockCalculatorEN(result, steelSettings);
                        calculator.Initialize(block, stress.Value, loadCase);
                        calculator.ExecuteChecks();
                        CalculatorUtil.UpdateCheckResults(results, result, stress.Key);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// A base plate whose shear passes by friction: its shear against Ff,Rd = Cf,d Nc,Ed
        /// (EN 1993-1-8 6.2.2 (6)); plates whose anchors carry the shear get no result here.
        /// </summary>
        public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper)
        {
            IDictionary<int, IBaseCheckResData> results = new Dictionary<int, IBaseCheckResData>();
            foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
            {
                if (!connectorLoadData.ConcreteBlocksStressDataLoadCases.TryGetValue(loadCase.Key, out ConcreteBlocksStressData stresses)
                    || !connectorLoadData.BasePlateShearDataLoadCases.TryGetValue(loadCase.Key, out BasePlateShearData shears))
                {
                    continue;
                }

                foreach (KeyValuePair<int, ConcreteBlockStressData> stress in stresses)
                {
                    IOpenAnchorGrid grid = CalculatorUtil.GetAnchorGrid(connectorData.AnchorGrids, stress);
                    if (grid == null || grid.ShearForceTransfer != ShearForceTransferMethods.Friction || !shears.TryGetValue(stress.Key, out Vector3D shear))
                    {
                        continue;
                    }

                    var result = new BasePlateShearCheckResDataExt
                    {
                        Id = stress.Key,
                        Name = grid.BasePlate?.Name,
                        LoadCaseId = loadCase.Key,
                        LoadCase = loadCase.Value,
                        ShearForceTransferMethod = grid.ShearForceTransfer,
                        Vx = shear.DirectionX,
                        Vy = shear.DirectionY,
                        V = Math.Sqrt(shear.DirectionX * shear.DirectionX + shear.DirectionY * shear.DirectionY),
                        Nsd = stress.Value.NormalForceResultant,
                        FrictionCoefficient = steelSettings.CalculationCommon.Analysis.ConcreteBlock.FrictionCoefficientConcrete
                    };
                    result.Vr = result.FrictionCoefficient * Math.Max(0.0, result.Nsd);
                    result.UnityCheck = result.V / result.Vr;
                    result.MaxUnityCheck = result.UnityCheck;
                    result.CheckStatus = result.UnityCheck <= 1.0;
                    CalculatorUtil.UpdateCheckResults(results, result, stress.Key);
                }
            }

            return results;
        }

        public IWeldEstimationConstants WeldEstimationConstants()
        {
            throw CalculatorUtil.InvalidWeldEstimationConstants();
        }

        private DetailingChecksBolt DetailBolt(IConnector bolt, IList<IOpenConnectorGridPart> boltPlates, IDictionary<int, IMatrix44> gridsLCS, IConnectorData connectorData, IBaseCheckResData result)
        {
            var data = new BoltDetailingData(bolt, CalculatorUtil.GetConnectorsWithCommonConnectedPlates(bolt, connectorData.Grids), boltPlates, gridsLCS, connectorData);
            var checks = new DetailingChecksBolt(bolt);
            new BoltDetailingCalculatorEN(bolt, data, detailingConstraints, result, checks).ExecuteChecks();
            return checks;
        }
    }
}
