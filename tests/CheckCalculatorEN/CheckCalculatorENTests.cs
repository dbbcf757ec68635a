using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckEN;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using ZalveVan.Tests.Part038;
using JointModel = ZalveVan.Tests.Part038.JointModel;

namespace ZalveVan.Tests.CheckCalculatorEN
{
    public class CheckCalculatorENTests
    {
        private static PrideZa.ConnectionCheckEN.CheckCalculatorEN Calculator()
        {
            var settings = new CheckServices.Settings<SteelEN>();
            IDetailingConstraints constraints = DetailingFactory.CreateConstraints(CodeType.EN, settings);
            return new PrideZa.ConnectionCheckEN.CheckCalculatorEN(CheckServices.CodeBridge(), CheckServices.Editions(), settings, constraints);
        }

        private static BoltInternalForcesShearPlanes Forces(double n, double qy, double qz = 0) => new BoltInternalForcesShearPlanes(new IInternalForce[] { new InternalForce(n, qy, qz, 0, 0, 0) });

        /// <summary>An end plate and a flange, 10 mm S235, joined by one M20 8.8 bolt in one shear plane.</summary>
        private static (ConnectorData Data, ConnectorLoadData Loads) BoltedJoint(double tension, double shear)
        {
            var grid = new Grid { Id = 1 };
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 1, Name = "EP", Thickness = 0.01, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(-0.1, -0.1, 0.1, 0.1)) } });
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 2, Name = "FL", Thickness = 0.01, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(-0.1, -0.1, 0.1, 0.1)) } });
            grid.Fasteners.Add(JointModel.Bolt(1, 0, 0));
            var data = new ConnectorData { Grids = new[] { grid }, BoltsAndPreloadedBoltsGrids = new[] { grid }, BoltsLCS = { [1] = new Matrix44() } };
            var loads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            loads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [1] = Forces(tension, shear) } };
            return (data, loads);
        }

        [Fact]
        public void EnConnectionGivesTheUtilisationsOfEn1993And1992Formulas()
        {
            var checker = Calculator();

            // Bolt M20 8.8 (As = 245 mm2), 30 kN tension and 50 kN shear through its thread.
            var (boltData, boltLoads) = BoltedJoint(30e3, 50e3);
            var bolt = (BoltCheckResDataExt)checker.CheckBolts(boltData, boltLoads, null)[1];
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4;
            double fvRd = 0.6 * 8e8 * asArea / 1.25, ftRd = 0.9 * 8e8 * asArea / 1.25, fbRd = 2.5 * 1.0 * 3.6e8 * 0.02 * 0.01 / 1.25;
            Assert.Equal(50e3 / fvRd, bolt.UnityCheckShear, 9);
            Assert.Equal(30e3 / ftRd, bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / fbRd, bolt.UnityCheckBearing, 9);
            Assert.Equal(50e3 / fvRd + 30e3 / (1.4 * ftRd), bolt.InteractionTensionShear, 9);
            Assert.Equal(bolt.InteractionTensionShear, bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);
            Assert.True(bolt.IsDetailingStatusOK);

            // Anchor M20 4.6 with hef = 0.2 m in the middle of a 1 m block of C25, 20 kN tension.
            var block = new ConcreteBlock { UniqueId = 5, Depth = 0.6, Geometry = new Region3D(JointModel.Rectangle(0, 0, 1, 1)) };
            var basePlate = new JointPlate { UniqueId = 9, Name = "BP", Thickness = 0.02, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(0.3, 0.3, 0.7, 0.7)) };
            var grid = new Grid { Id = 2, ConcreteBlock = block, BasePlate = basePlate, AnchorTypeData = AnchorType.Bolt };
            grid.ConnectedParts.Add(new GridPart { Plate = basePlate });
            grid.Fasteners.Add(JointModel.Bolt(7, 0.5, 0.5, fub: 4e8, fyb: 2.4e8, length: 0.2));
            var anchorData = new ConnectorData { AnchorGrids = new[] { grid }, BoltsLCS = { [7] = new Matrix44() } };
            var anchorLoads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            anchorLoads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [7] = Forces(20e3, 0) } };
            anchorLoads.ConcreteBlocksStressDataLoadCases[1] = new ConcreteBlocksStressData { [5] = new ConcreteBlockStressData { NormalForceResultant = 180e3, StressArea = 0.09, SupportingArea = 0.81 } };
            var anchor = (AnchorCheckResDataExt)checker.CheckAnchors(anchorData, anchorLoads, null)[7];
            double nRds = 4e8 * asArea / Math.Max(1.4, 1.2 * 4e8 / 2.4e8);
            double nRdc = 7.7 * Math.Sqrt(25) * Math.Pow(200, 1.5) / 1.5;
            Assert.Equal(20e3 / nRds, anchor.UnityCheckTension, 9);
            Assert.Equal(20e3 / nRdc, anchor.UnityCheckConeTensionRes, 9);
            Assert.Equal(0.36, anchor.Acn, 9);
            Assert.Equal(20e3 / nRds, anchor.MaxUnityCheck, 9);
            Assert.True(anchor.CheckStatus);

            // The concrete under the base plate: fjd = 2/3 * min(sqrt(0.81 / 0.09), 3) * 25 / 1.5 MPa.
            var concrete = (ConcreteBlockCheckResDataExt)checker.CheckConcreteBlocks(anchorData, anchorLoads, null)[5];
            Assert.Equal(2e6 / (2.0 / 3.0 * 3.0 * 25e6 / 1.5), concrete.UnityCheckStress, 9);

            // A fillet weld of S235 parts (beta_w = 0.8) with sigma_perp 100, tau_perp 50 and tau_par 80 MPa.
            var weld = new Weld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Size = 0.005, Material = new WeldMaterial { Name = "S235" }, Geometry = new WeldLine(new LineSegment3D(new CI.Geometry3D.Point3D(0, 0, 0), new CI.Geometry3D.Point3D(0.2, 0, 0))) };
            weld.ConnectedParts = boltData.Grids.First().ConnectedParts.Select(p => (IWeldable)p.Plate).ToArray();
            var weldLoads = new WeldLoadData { LoadCases = { [1] = "ULS" } };
            weldLoads.WeldResultValuesLoadCases[1] = new WeldResultValues { WeldStresses = { [3] = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = 100e6, Tauy = 50e6, Taux = 80e6, ElementArea = 0.2 * 0.005 } } } };
            var weldResult = (WeldCheckResDataExt)checker.CheckWelds(new WeldStructData { ConnectionWelds = { [3] = weld } }, weldLoads, null)[3];
            Assert.Equal(Math.Sqrt(100 * 100 + 3 * (50 * 50 + 80 * 80)) / (360 / (0.8 * 1.25)), weldResult.UnityCheckWeld, 9);
            Assert.Equal(weldResult.UnityCheckWeld, weldResult.MaxUnityCheck, 9);
        }

        [Fact]
        public void BoltPastItsShearResistanceIsNotSatisfied()
        {
            var (data, loads) = BoltedJoint(0, 120e3);
            var bolt = (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
            Assert.True(bolt.UnityCheckShear > 1.0);
            Assert.False(bolt.CheckStatus);
        }
    }

    internal class Weld : IOpenWeld
    {
        public int UniqueId { get; set; }
        public string Name { get; set; }
        public WeldTypeCode WeldType { get; set; }
        public double Size { get; set; }
        public WeldLinePlacemet Placement { get; set; }
        public WeldMaterial Material { get; set; }
        public IWeldGeometry Geometry { get; set; }
        public IWeldable[] ConnectedParts { get; set; }
    }

    internal class WeldLine : IWeldGeometry
    {
        public WeldLine(ISegment3D line) => Line1 = line;

        public ISegment3D Line1 { get; }
    }
}
