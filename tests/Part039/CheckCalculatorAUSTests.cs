using System;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckAUS;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.CheckCalculatorEN;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part039
{
    public class CheckCalculatorAUSTests
    {
        private static CheckCalculatorAUS Calculator()
        {
            var settings = new CheckServices.Settings<SteelAUS>();
            return new CheckCalculatorAUS(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.AS, settings));
        }

        [Fact]
        public void AusConnectionGivesTheUtilisationsOfAs4100Formulas()
        {
            var checker = Calculator();
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4;

            // AS 4100 9.3.2: Ntf = phi As fuf, Vf = phi 0.62 fuf Ac (core area), Vb = phi min(3.2 df tp fup, ae tp fup)
            // with ae = e - d0 / 2 + df / 2, 038's AUS bearing distance.
            var (data, loads) = JointModel.BoltedJoint(30e3, 50e3);
            var bolt = (BoltCheckResDataExt)checker.CheckBolts(data, loads, null)[1];
            double ntf = 0.8 * asArea * 8e8, vf = 0.8 * 0.62 * 8e8 * asArea * 225 / 245, vb = 0.9 * Math.Min(3.2 * 0.02 * 0.01 * 3.6e8, (0.05 - 0.011 + 0.01) * 0.01 * 3.6e8);
            Assert.Equal(30e3 / ntf, bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / vf, bolt.UnityCheckShear, 9);
            Assert.Equal(50e3 / vb, bolt.UnityCheckBearing, 9);
            Assert.Equal(Math.Pow(30e3 / ntf, 2) + Math.Pow(50e3 / vf, 2), bolt.InteractionTensionShear, 9);
            Assert.Equal(50e3 / vf, bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);

            // An anchor (fu 400 MPa) in a block: phi As fu with phi 0.8 (breakout and steel).
            var (anchorData, anchorLoads) = JointModel.AnchoredBasePlate();
            var anchor = (AnchorCheckResDataExt)checker.CheckAnchors(anchorData, anchorLoads, null)[7];
            Assert.Equal(20e3 / (0.8 * asArea * 4e8), anchor.UnityCheckTension, 9);

            // A fillet weld (SP): the force per length on the throat against phi 0.6 fuw tt.
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "E49", Fu = 4.9e8 } };
            weld.ConnectedParts = data.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];
            Assert.Equal(Math.Sqrt(100 * 100 + 80 * 80 + 50 * 50) * 1e6 * 0.005 / (0.8 * 0.6 * 4.9e8 * 0.005), weldResult.UnityCheckWeld, 9);
        }

        [Fact]
        public void AusBoltPastItsResistanceIsNotSatisfied()
        {
            var (data, loads) = JointModel.BoltedJoint(180e3, 0.0);
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckTension > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }
}
