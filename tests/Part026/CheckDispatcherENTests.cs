using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using GALVENO.Services.Setup.Steel.ECEN;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part026
{
    /// <summary>
    /// The EN path of a connection's checks: the code's results of each case worked again by
    /// CalculatorEN through CheckDispatcher's EN members, as ConItemChecks runs them.
    /// </summary>
    public class CheckDispatcherENTests
    {
        private static readonly Dictionary<int, ConnectionCalcCase> Cases = new Dictionary<int, ConnectionCalcCase>
        {
            [1] = new ConnectionCalcCase { Id = 1, Name = "LE1" },
            [2] = new ConnectionCalcCase { Id = 2, Name = "LE2" },
        };

        private static readonly double As = 0.78 * Math.PI * 0.02 * 0.02 / 4;

        private static ConnectionAnalysisSetup Setup() => new ConnectionAnalysisSetup(new SteelSetupECEN()) { FrictionCoefficient = 0.2 };

        private static (CheckDispatcher Dispatcher, CheckResultsData Data) Dispatcher(ConnectionAnalysisSetup setup)
        {
            var data = new CheckResultsData();
            var model = new BoltedModel();
            var plates = new[] { new Plate { UniqueId = 11, Thickness = 0.01, Material = JointModel.Steel() }, new Plate { UniqueId = 12, Thickness = 0.01, Material = JointModel.Steel() } };
            var weld = new ConnectionWeld { UniqueId = 20, Name = "W1", Welded = plates, Geometry = new WeldGeometry { Line1 = new PolyLine3D(new[] { (ISegment3D)new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0.2, 0, 0)) }) } };
            weld.Size = 0.005;
            model.Welds[20] = weld;
            return (new CheckDispatcher(setup, data, null, null) { ConnectionModel = model }, data);
        }

        /// <summary>A connection whose M20 8.8 bolt 1 stands alone (a fastener grid needs WPF's types).</summary>
        private class BoltedModel : ConnectionModel, IConnectionModel
        {
            IDictionary<int, IConnector> IConnectionModel.AllConnectors { get; } = new Dictionary<int, IConnector> { [1] = JointModel.Bolt(1, 0, 0) };
        }

        /// <summary>The M20 8.8 bolt's results by the code's check in each case, by case and bolt.</summary>
        private static IDictionary<int, IDictionary<int, IBaseCheckResData>> BoltResults(params (double Tension, double Shear)[] forces)
        {
            var settings = new CheckServices.Settings<SteelEN>();
            var checker = new PrideZa.ConnectionCheckEN.CheckCalculatorEN(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.EN, settings));
            var results = new Dictionary<int, IDictionary<int, IBaseCheckResData>>();
            for (int i = 0; i < forces.Length; i++)
            {
                var (data, loads) = JointModel.BoltedJoint(forces[i].Tension, forces[i].Shear);
                loads.LoadCases.Clear();
                loads.LoadCases[i + 1] = Cases[i + 1].Name;
                loads.BoltInternalForcesLoadCases[i + 1] = loads.BoltInternalForcesLoadCases[1];
                loads.BearingGeometryDataByLoadCaseID.Clear();
                results[i + 1] = checker.CheckBolts(data, loads, null);
            }
            return results;
        }

        private static void SetBolts(bool horizontalTying, IDictionary<int, IDictionary<int, IBaseCheckResData>> results, out BoltCheckResData bolt)
        {
            var setup = Setup();
            var (dispatcher, data) = Dispatcher(setup);
            var steel = (ISteelSetupECEN)setup.SteelSetup;
            dispatcher.SetCheckResultsBolts(data, results, Cases, new CalculatorEN(steel, setup, horizontalTying), new CalculatorFormulasEN(steel, horizontalTying), setup);
            bolt = data.Bolts[1];
        }

        [Fact]
        public void BoltKeepsTheCaseOfItsLargestUnityCheckAgainstEnResistances()
        {
            SetBolts(false, BoltResults((30e3, 50e3), (60e3, 20e3)), out BoltCheckResData bolt);

            double ftRd = 0.9 * 8e8 * As / 1.25, fvRd = 0.6 * 8e8 * As / 1.25, fbRd = 2.5 * 1.0 * 3.6e8 * 0.02 * 0.01 / 1.25;
            Assert.Equal(1, bolt.LoadCaseId);
            Assert.Equal(ftRd, bolt.BoltTensionResistance, 6);
            Assert.Equal(fbRd, bolt.BoltBearingResistance, 6);
            Assert.Equal(50e3 / fbRd, bolt.UnityCheckBearing, 9);
            Assert.Equal(50e3 / fvRd, bolt.UnityCheckShearMax, 9);
            Assert.Equal(50e3 / fvRd + 30e3 / (1.4 * ftRd), bolt.InteractionTensionShear, 9);
            Assert.Equal(bolt.InteractionTensionShear, bolt.MaxUnityCheck, 9);
            Assert.Equal(8e8, bolt.Fub);
            Assert.Equal(1.25, bolt.GammaM2);
        }

        [Fact]
        public void HorizontalTyingTakesGammaMuForGammaM2()
        {
            SetBolts(true, BoltResults((30e3, 50e3)), out BoltCheckResData bolt);

            Assert.Equal(0.9 * 8e8 * As / 1.1, bolt.BoltTensionResistance, 6);
            Assert.Equal(0.6 * 8e8 * As / 1.1, bolt.BoltShearResistance, 6);
            Assert.Equal(1.1, bolt.GammaM2);
        }

        private static WeldCheckResData Weld() => new WeldCheckResData { Id = 20, LoadCaseId = 1, SigmaPerpendicular = 300e6, Taux = 100e6, Tauy = 50e6, MaxEquivalentStress = Math.Sqrt(300e6 * 300e6 + 3 * (100e6 * 100e6 + 50e6 * 50e6)) };

        [Fact]
        public void WeldsAreCheckedByTheDirectionalMethodOrAsPureTension()
        {
            var setup = Setup();
            var (dispatcher, data) = Dispatcher(setup);
            var calculator = new CalculatorEN((ISteelSetupECEN)setup.SteelSetup, setup, false);
            var elastic = new Dictionary<int, WeldCheckResData> { [20] = Weld() };
            var plastic = new Dictionary<int, WeldCheckResData> { [20] = Weld() };

            dispatcher.SetCheckResultsWeldsElastic(elastic, Cases, calculator, setup, null);
            dispatcher.SetCheckResultsWeldsPlastic(plastic, Cases, calculator, setup, null);

            // S235 (fu 360 MPa): beta_w 0.8, fu / (beta_w gM2) = 360 MPa, 0.9 fu / gM2 = 259.2 MPa.
            Assert.Equal(0.8, elastic[20].BetaW);
            Assert.Equal(360e6, elastic[20].EquivalentStressResistance, 3);
            Assert.Equal(300e6 / 259.2e6, elastic[20].MaxUnityCheck, 9);
            Assert.False(elastic[20].CheckStatus);
            Assert.Equal(Math.Sqrt(300e6 * 300e6 + 100e6 * 100e6 + 50e6 * 50e6) / 360e6, plastic[20].MaxUnityCheck, 9);
            Assert.True(plastic[20].CheckStatus);

            dispatcher.SetCheckResultsWeldsInfo(data.WeldsInfo, calculator);
            Assert.Equal(360e6, data.WeldsInfo.Values.Single().EquivalentStressResistance, 3);
        }

        [Fact]
        public void ConcreteBlockHandsItsCompressionToTheBasePlatesFriction()
        {
            var setup = Setup();
            var (dispatcher, data) = Dispatcher(setup);
            var calculator = new CalculatorEN((ISteelSetupECEN)setup.SteelSetup, setup, false);
            data.ConcreteBlocks[5] = new ConcreteBlockCheckResData { Id = 5, LoadCaseId = 2, Nsd = 180e3, Aeff = 0.09, Aeff2 = 0.81, Fck = 25e6 };
            data.BasePlateShear[5] = new BasePlateShearCheckResData { Id = 5, LoadCaseId = 2, V = 40e3, ShearForceTransfer = ShearForceTransferConfig.FrictionOnly };
            var compressions = new Dictionary<int, IDictionary<int, double>>();

            dispatcher.SetCheckResultsConcreteBlock(data, Cases, calculator, setup, compressions);
            dispatcher.SetCheckResultBasePlateShear(data, Cases, calculator, setup, compressions);

            // fjd = 2/3 * min(sqrt(0.81 / 0.09), 3) * 25 / 1.5 MPa; Ff,Rd = 0.2 * 180 kN.
            Assert.Equal(3.0, data.ConcreteBlocks[5].Kj, 9);
            Assert.Equal(180e3 / 0.09 / (2.0 / 3.0 * 3.0 * 25e6 / 1.5), data.ConcreteBlocks[5].UnityCheckStress, 9);
            Assert.Equal(180e3, data.BasePlateShear[5].Nsd);
            Assert.Equal(40e3 / 36e3, data.BasePlateShear[5].UnityCheck, 9);
            Assert.False(data.BasePlateShear[5].CheckStatus);
        }

        [Fact]
        public void DetailingMarksTooCloseBoltsAndTooShortWeldsWhereTheSetupAsks()
        {
            var setup = Setup();
            var (dispatcher, data) = Dispatcher(setup);
            var calculator = new CalculatorEN((ISteelSetupECEN)setup.SteelSetup, setup, false);
            data.Bolts[1] = new BoltCheckResData { Id = 1, BoreHoleDiameter = 0.022, BearingEdgeDist_e1_EN = 0.025, BearingInterDist_p1_EN = 0.06 };
            data.Bolts[2] = new BoltCheckResData { Id = 2, BoreHoleDiameter = 0.022, BearingEdgeDist_e1_EN = 0.03, BearingInterDist_p1_EN = 0.06 };
            data.Bolts[3] = new BoltCheckResData { Id = 3, BoreHoleDiameter = 0.022, BearingEdgeDist_e1_EN = double.NaN };
            data.Welds[20] = new WeldCheckResData { Id = 20 };

            dispatcher.SetCheckResultsDetailing(data, setup, calculator);
            Assert.True(data.Bolts.Values.All(b => b.Detailing));

            setup.CheckDetailing = true;
            ((ConnectionWeld)dispatcher.ConnectionModel.Welds[20]).Geometry.Line1 = new PolyLine3D(new[] { (ISegment3D)new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0.025, 0, 0)) });
            dispatcher.SetCheckResultsDetailing(data, setup, calculator);

            // e1 at least 1.2 d0 = 26.4 mm (bolt 3 without bearing geometry has none); a weld at least 30 mm long.
            Assert.False(data.Bolts[1].Detailing);
            Assert.True(data.Bolts[2].Detailing);
            Assert.True(data.Bolts[3].Detailing);
            Assert.False(data.Welds[20].Detailing);
        }
    }
}
