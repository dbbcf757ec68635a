using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The EN checks of the dispatch: the results the code's check calculator gave for each case
    /// worked again with the code's calculator (ICalculator: horizontal tying's GammaMu for GammaM2,
    /// the connection setup's factors) and its formulas' values for the report, each item's case of
    /// the largest unity check kept. Without a calculator (AISC) the code's results stand as given.
    /// </summary>
    public partial class CheckDispatcher
    {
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
    }
}
