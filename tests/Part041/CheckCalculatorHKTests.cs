using System;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckHK;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.CheckCalculatorEN;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part041
{
    public class CheckCalculatorHKTests
    {
        private static CheckCalculatorHK Calculator()
        {
            var settings = new CheckServices.Settings<SteelHKG>();
            return new CheckCalculatorHK(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.HK, settings));
        }

        [Fact]
        public void HkConnectionGivesTheUtilisationsOfTheCodesFormulas()
        {
            var checker = Calculator();
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4;
            double pbs = 0.67 * (3.6e8 + 2.35e8);

            // M20 8.8: pt 560, ps 375 MPa; the plates bear d t pbs.
            var (data, loads) = JointModel.BoltedJoint(30e3, 50e3);
            var bolt = (BoltCheckResDataExt)checker.CheckBolts(data, loads, null)[1];
            double pt = asArea * 560e6, ps = asArea * 375e6, bearing = 0.02 * 0.01 * pbs;
            Assert.Equal(30e3 / pt, bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / ps, bolt.UnityCheckShear, 9);
            Assert.Equal(50e3 / bearing, bolt.UnityCheckShearMax, 9);
            Assert.Equal(50e3 / 1.4 / ps + 30e3 / 1.4 / pt, bolt.InteractionTensionShear, 9);
            Assert.Equal(50e3 / bearing, bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);

            // An M20 4.6 anchor through a 20 mm base plate: its bearing (pbb 460 MPa) and the plate's.
            var basePlate = new JointPlate { UniqueId = 9, Name = "BP", Thickness = 0.02, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(0.3, 0.3, 0.7, 0.7)) };
            var anchorGrid = new Grid { Id = 2, BasePlate = basePlate, ConcreteBlock = new ConcreteBlock { UniqueId = 5, Depth = 0.6, Geometry = new Region3D(JointModel.Rectangle(0, 0, 1, 1)) } };
            anchorGrid.ConnectedParts.Add(new GridPart { Plate = basePlate });
            anchorGrid.Fasteners.Add(JointModel.Bolt(7, 0.5, 0.5, fub: 4e8, fyb: 2.4e8, length: 0.2));
            anchorGrid.Fasteners.OfType<Connector>().Single().Properties.GradeName = "4.6";
            var anchorData = new ConnectorData { AnchorGrids = new[] { anchorGrid }, BoltsLCS = { [7] = new Matrix44() } };
            var anchorLoads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            anchorLoads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [7] = JointModel.Forces(20e3, 30e3) } };
            anchorLoads.BearingGeometryDataByLoadCaseID[1] = JointModel.Bearing(7);
            var anchor = (AnchorCheckResDataExt)checker.CheckAnchors(anchorData, anchorLoads, null)[7];
            Assert.Equal(30e3 / Math.Min(0.02 * 0.02 * 460e6, 0.02 * 0.02 * pbs), anchor.UnityCheckBearing, 9);

            // A fillet weld by the simple method: the resultant stress on the throat against 0.38 Ue.
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "E42", Fu = 4.9e8 } };
            weld.ConnectedParts = data.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];
            Assert.Equal(Math.Sqrt(100 * 100 + 80 * 80 + 50 * 50) / (0.38 * 490), weldResult.UnityCheckWeld, 9);
        }

        [Fact]
        public void HkAnchorBearingTakesTheForceOfThePlateWhoseResistanceGoverns()
        {
            // A weak base plate bears 30 kN in the first shear plane, a second S235 plate 40 kN between the planes.
            var basePlate = new JointPlate { UniqueId = 9, Name = "BP", Thickness = 0.02, Material = JointModel.Steel(fy: 1.5e8, fu: 2e8), Geometry = new Region3D(JointModel.Rectangle(0.3, 0.3, 0.7, 0.7)) };
            var anchorGrid = new Grid { Id = 2, BasePlate = basePlate, ConcreteBlock = new ConcreteBlock { UniqueId = 5, Depth = 0.6, Geometry = new Region3D(JointModel.Rectangle(0, 0, 1, 1)) } };
            anchorGrid.ConnectedParts.Add(new GridPart { Plate = basePlate });
            anchorGrid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 10, Name = "P2", Thickness = 0.02, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(0.3, 0.3, 0.7, 0.7)) } });
            anchorGrid.Fasteners.Add(JointModel.Bolt(7, 0.5, 0.5, fub: 4e8, fyb: 2.4e8, length: 0.2));
            anchorGrid.Fasteners.OfType<Connector>().Single().Properties.GradeName = "4.6";
            var anchorData = new ConnectorData { AnchorGrids = new[] { anchorGrid }, BoltsLCS = { [7] = new Matrix44() } };
            var anchorLoads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            anchorLoads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [7] = new BoltInternalForcesShearPlanes(new CI.Analysis.IInternalForce[] { new InternalForce(0, 30e3, 0, 0, 0, 0), new InternalForce(0, -10e3, 0, 0, 0, 0) }) } };
            anchorLoads.BearingGeometryDataByLoadCaseID[1] = JointModel.Bearing(7);

            var anchor = (AnchorCheckResDataExt)Calculator().CheckAnchors(anchorData, anchorLoads, null)[7];

            // The base plate's bearing d t 0.67 (fu + fy) governs, under its own force.
            Assert.Equal(30e3 / (0.02 * 0.02 * 0.67 * (2e8 + 1.5e8)), anchor.UnityCheckBearing, 9);
        }

        [Fact]
        public void HkFilletWeldByTheDirectionalMethodWhenTheSettingsAskForIt()
        {
            var settings = new CheckServices.Settings<SteelHKG>();
            settings.Steel.Calculation.Analysis.AnalysisGeneral.FilletWeldCheck = PrideZa.ConnectionBasicTypes.Data.WeldCheckMethodHK.DirectionalMethod;
            var checker = new CheckCalculatorHK(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.HK, settings));

            var (data, _) = JointModel.BoltedJoint(0.0, 0.0);
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "E42", Fu = 4.9e8 } };
            weld.ConnectedParts = data.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];

            // Longitudinal force against a pw per length, transverse force against K a pw, K by the angle of the resultant.
            double a = weldResult.Thickness, pw = 0.38 * 490e6, theta = Math.Atan(100.0 / 50.0);
            double k = 1.25 * Math.Sqrt(1.5 / (1 + Math.Cos(theta) * Math.Cos(theta)));
            double expected = Math.Pow(80e6 * a / (a * pw), 2) + Math.Pow(Math.Sqrt(100e6 * 100e6 + 50e6 * 50e6) * a / (k * a * pw), 2);
            Assert.Equal(expected, weldResult.UnityCheckWeld, 9);
        }

        [Fact]
        public void HkBoltPastItsResistanceIsNotSatisfied()
        {
            var (data, loads) = JointModel.BoltedJoint(150e3, 0.0);
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckTension > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }
}
