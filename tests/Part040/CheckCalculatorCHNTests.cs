using System;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckCHN;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.CheckCalculatorEN;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part040
{
    public class CheckCalculatorCHNTests
    {
        private static CheckCalculatorCHN Calculator()
        {
            var settings = new CheckServices.Settings<SteelCHN>();
            return new CheckCalculatorCHN(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.CHN, settings));
        }

        [Fact]
        public void ChnConnectionGivesTheUtilisationsOfTheCodesFormulas()
        {
            var checker = Calculator();

            // M20 8.8 bearing bolt (GB 50017-2017 11.4.1): ftb 400 MPa on Ae, fvb 320 MPa on the
            // shank, fcb 405 MPa on the 10 mm Q235 plates (class A/B bolt).
            var (data, loads) = JointModel.BoltedJoint(30e3, 50e3);
            var bolt = (BoltCheckResDataExt)checker.CheckBolts(data, loads, null)[1];
            double ntb = 0.78 * Math.PI * 0.02 * 0.02 / 4 * 400e6, nvb = Math.PI * 0.02 * 0.02 / 4 * 320e6, ncb = 0.02 * 0.01 * 405e6;
            Assert.Equal(30e3 / ntb, bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / nvb, bolt.UnityCheckShear, 9);
            Assert.Equal(50e3 / ncb, bolt.UnityCheckBearing, 9);
            Assert.Equal(Math.Sqrt(Math.Pow(30e3 / ntb, 2) + Math.Pow(50e3 / nvb, 2)), bolt.InteractionTensionShear, 9);
            Assert.Equal(50e3 / ncb, bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);

            // A fillet weld (11.2.2): sqrt((sigma_f / beta_f)^2 + tau_f^2) against ffw = 200 MPa (E50),
            // beta_f = 1.22.
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "E50", Fu = 4.9e8 } };
            weld.ConnectedParts = data.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];
            double sigmaF = Math.Sqrt(100 * 100 + 50 * 50);
            Assert.Equal(Math.Sqrt(Math.Pow(sigmaF / 1.22, 2) + 80 * 80) / 200, weldResult.UnityCheckWeld, 9);
            Assert.True(weldResult.CheckStatus);
        }

        [Fact]
        public void ChnBoltPastItsResistanceIsNotSatisfied()
        {
            var (data, loads) = JointModel.BoltedJoint(150e3, 0.0);
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckTension > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }
}
