using System;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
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

        private static BoltInternalForcesShearPlanes Forces(double n, double qy) => new BoltInternalForcesShearPlanes(new IInternalForce[] { new InternalForce(n, qy, 0, 0, 0, 0) });

        private static BearingGeometryData Bearing(int id) => new BearingGeometryData { EdgeDistancesByBoltID = { [id] = new[] { 0.05, 0.05 } }, InternalDistancesByBoltID = { [id] = new[] { 0.1, 0.1 } } };

        private static (ConnectorData Data, ConnectorLoadData Loads) BoltedJoint(double tension, double shear)
        {
            var grid = new Grid { Id = 1 };
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 1, Name = "EP", Thickness = 0.01, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(-0.1, -0.1, 0.1, 0.1)) } });
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 2, Name = "FL", Thickness = 0.01, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(-0.1, -0.1, 0.1, 0.1)) } });
            grid.Fasteners.Add(JointModel.Bolt(1, 0, 0));
            var data = new ConnectorData { Grids = new[] { grid }, BoltsAndPreloadedBoltsGrids = new[] { grid }, BoltsLCS = { [1] = new Matrix44() } };
            var loads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            loads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [1] = Forces(tension, shear) } };
            loads.BearingGeometryDataByLoadCaseID[1] = Bearing(1);
            return (data, loads);
        }

        [Fact]
        public void ChnConnectionGivesTheUtilisationsOfTheCodesFormulas()
        {
            var checker = Calculator();

            // M20 8.8 bearing bolt (GB 50017-2017 11.4.1): ftb 400 MPa on Ae, fvb 320 MPa on the
            // shank, fcb 405 MPa on the 10 mm Q235 plates (class A/B bolt).
            var (data, loads) = BoltedJoint(30e3, 50e3);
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
            var (data, loads) = BoltedJoint(150e3, 0.0);
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckTension > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }
}
