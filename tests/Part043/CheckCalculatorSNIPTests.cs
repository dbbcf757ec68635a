using System;
using System.Linq;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.RUS;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckSNIP;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.CheckCalculatorEN;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part043
{
    public class CheckCalculatorSNIPTests
    {
        private sealed class SteelRUS : MatSteel, IMatSteelRUS
        {
            public double GammaOVfy => 1.0;

            public double GammaM => 1.025;
        }

        private static SteelRUS C245() => new SteelRUS { fy = 2.35e8, fu = 3.6e8, E = 2.1e11 };

        private static CheckCalculatorSNIP Calculator()
        {
            var settings = new CheckServices.Settings<SteelRU>();
            return new CheckCalculatorSNIP(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.SNIP, settings));
        }

        [Fact]
        public void SnipConnectionGivesTheUtilisationsOfSp16Formulas()
        {
            var checker = Calculator();
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4, grossArea = Math.PI * 0.02 * 0.02 / 4;

            // One M20 8.8 bolt (class B): Rbt = 0.5 Rbun, Rbs = 0.4 Rbun, Rbp = (0.6 + 410 Run / E) Run, gamma_b = 1.
            var (data, loads) = JointModel.BoltedJoint(30e3, 50e3, C245());
            var bolt = (BoltCheckResDataExt)checker.CheckBolts(data, loads, null)[1];
            double nbt = 0.5 * 8e8 * asArea, nbs = 0.4 * 8e8 * grossArea, nbp = (0.6 + 410 * 3.6e8 / 2.1e11) * 3.6e8 * 0.02 * 0.01;
            Assert.Equal(30e3 / nbt, bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / nbs, bolt.UnityCheckShear, 9);
            Assert.Equal(50e3 / nbp, bolt.UnityCheckBearing, 9);
            Assert.Equal(Math.Sqrt(Math.Pow(30e3 / nbt, 2) + Math.Pow(50e3 / nbs, 2)), bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);

            // An anchor (fy 240 MPa) through a base plate into a block: As 0.8 Ryn gamma_c / k0 (k0 = 1.05).
            var (anchorData, anchorLoads) = JointModel.AnchoredBasePlate(C245());
            var anchor = (AnchorCheckResDataExt)checker.CheckAnchors(anchorData, anchorLoads, null)[7];
            Assert.Equal(20e3 / (asArea * 0.8 * 2.4e8 / 1.05), anchor.UnityCheckTension, 9);

            // A manual fillet weld: the force per length on the throat against beta_f kf Rwf (Rwf = 0.55 Rwun / 1.25).
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "E42", Fu = 4.1e8 } };
            weld.ConnectedParts = data.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];
            double force = Math.Sqrt(100e6 * 100e6 + 80e6 * 80e6 + 50e6 * 50e6) * 0.005;
            Assert.Equal(force / (0.7 * 0.005 * Math.Sqrt(2) * 0.55 * 4.1e8 / 1.25), weldResult.UnityCheckWeld, 9);
        }

        [Fact]
        public void SnipBoltPastItsResistanceIsNotSatisfied()
        {
            var (data, loads) = JointModel.BoltedJoint(120e3, 0, C245());
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckTension > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }
}
