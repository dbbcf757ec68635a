using System;
using System.Linq;
using CI.StructModel.Libraries.Material.IND;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.QuaroMex;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.CheckCalculatorEN;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part042
{
    public class CheckCalculatorISTests
    {
        private sealed class ConcreteIND : Concrete, IMatConcreteIND
        {
            public double Fck => 25e6;
        }

        private static CheckCalculatorIS Calculator()
        {
            var settings = new CheckServices.Settings<SteelIND>();
            return new CheckCalculatorIS(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.IND, settings));
        }

        [Fact]
        public void IsConnectionGivesTheUtilisationsOfIs800Formulas()
        {
            var checker = Calculator();
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4, grossArea = Math.PI * 0.02 * 0.02 / 4;

            // IS 800 10.3.3, 10.3.4, 10.3.5, 10.3.6 for an M20 8.8 bolt with e = 50 mm and p = 100 mm.
            var (data, loads) = JointModel.BoltedJoint(30e3, 50e3);
            var bolt = (BoltCheckResDataExt)checker.CheckBolts(data, loads, null)[1];
            double tdb = Math.Min(0.9 * 8e8 * asArea, 6.4e8 * grossArea * 1.25 / 1.10) / 1.25;
            double vdsb = 8e8 * asArea / Math.Sqrt(3) / 1.25;
            double kb = 0.05 / 3 / 0.022;
            double vdpb = 2.5 * kb * 0.02 * 0.01 * 3.6e8 / 1.25;
            Assert.Equal(30e3 / tdb, bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / vdsb, bolt.UnityCheckShear, 9);
            Assert.Equal(50e3 / vdpb, bolt.UnityCheckBearing, 9);
            Assert.Equal(Math.Pow(50e3 / vdsb, 2) + Math.Pow(30e3 / tdb, 2), bolt.InteractionTensionShear, 9);
            Assert.Equal(50e3 / vdsb, bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);

            // An M20 anchor (fu 400, fy 240 MPa) in M25 concrete: fu As / max(1.4, 1.2 fu / fy).
            var (anchorData, anchorLoads) = JointModel.AnchoredBasePlate(concrete: new ConcreteIND());
            var anchor = (AnchorCheckResDataExt)checker.CheckAnchors(anchorData, anchorLoads, null)[7];
            Assert.Equal(20e3 / (4e8 * asArea / 2.0), anchor.UnityCheckTension, 9);

            // A fillet weld: fe = sqrt(fa^2 + 3 q^2) against fu / (sqrt(3) 1.25), fu of the weaker of weld and plates.
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "E41", Fu = 4.1e8 } };
            weld.ConnectedParts = data.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];
            Assert.Equal(Math.Sqrt(100 * 100 + 3 * (80 * 80 + 50 * 50)) / (360 / (Math.Sqrt(3) * 1.25)), weldResult.UnityCheckWeld, 9);
        }

        [Fact]
        public void IsBoltPastItsResistanceIsNotSatisfied()
        {
            var (data, loads) = JointModel.BoltedJoint(0, 100e3);
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckShear > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }
}
