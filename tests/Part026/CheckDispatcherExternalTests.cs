using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AnalysisModel;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckAUS;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;
using Point3D = CI.Geometry3D.Point3D;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part026
{
    public class CheckDispatcherExternalTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CheckDispatcherExternalTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// An end plate and a flange, 10 mm thick and 200 mm square, joined by one M20 8.8 bolt in its middle, with
        /// each case's solver status holding the bolt's tension and shear (in its y) when the case has them.
        /// </summary>
        private (CheckDispatcherExternal Dispatcher, CheckResultsData Data) Joint(params (int Case, double N, double Q)[] cases)
        {
            var item = new ItemModel();
            return Dispatcher(item, cases.ToDictionary(c => c.Case, c => double.IsNaN(c.N) ? null : new[] { new XElement("BoltForces", new XElement("Item", new XAttribute("Id", 1), new XAttribute("Node", 0), new XAttribute("Values", FormattableString.Invariant($"{c.N} {c.Q} 0 0 0 0")))) }), BoltJoint(item));
        }

        private static IConnectionModel BoltJoint(ItemModel item)
        {
            var grid = new BoltGrid { Id = 1, UniqueId = 1, ApplyInteractionBolt = BoltShearType.Bearing, ShearPlaneThread = true };
            foreach (int id in new[] { 2, 3 })
            {
                var plate = new Plate { UniqueId = id, Name = "P" + id, Thickness = 0.01, Material = JointModel.Steel() };
                plate.ResetGeometry(new Region3D(JointModel.Rectangle(-0.1, -0.1, 0.1, 0.1)));
                grid.Parts.Add(new FastenerGridPart(plate));
            }
            grid.Connectors.Add(JointModel.Bolt(1, 0, 0));
            item.ConnectionModel.FastenerGrids[1] = grid;
            return item.ConnectionModel;
        }

        /// <summary>The dispatcher of the model's checks, each case's solver status holding its results where it has them.</summary>
        private (CheckDispatcherExternal Dispatcher, CheckResultsData Data) Dispatcher(ItemModel item, IDictionary<int, XElement[]> cases, IConnectionModel model)
        {
            var fem = new ConItemFEM(item);
            // As ConItemFEM registers its reader (its own registration reaches WPF's converters).
            var manager = new GALVENO.Results.SolverResultManager();
            var reader = new GALVENO.Results.K2Results();
            manager.RegistreResultsLocation(GALVENO.Results.TypeResults.InternalForces, reader);
            manager.RegistreResultsLocation(GALVENO.Results.TypeResults.StressesOnXfem, reader);
            manager.RegistreResultsLocation(GALVENO.Results.TypeResults.StressesOnNode, reader);
            manager.RegistreResultsLocation(GALVENO.Results.TypeResults.ReactionsOnNode, reader);
            fem.AnalysisModel = AnalysisModelK2.GetInstance(dir);
            var calcCases = new Dictionary<int, ConnectionCalcCase>();
            foreach (var (id, results) in cases)
            {
                calcCases[id] = new ConnectionCalcCase { Id = id, Name = "LC" + id };
                fem.NasPaths[id] = Path.Combine(dir, id.ToString(), "SolverInput.nas");
                if (results != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fem.NasPaths[id]));
                    new XElement("Status", new XElement("Caption", "done"), new XElement("Id", 1), new XElement("MsgType", "msg"), new XElement("StopReason", "didNotStop"), results)
                        .Save(Path.ChangeExtension(fem.NasPaths[id], AnalysisModelK2.SolverErrFileExt));
                }
            }

            var data = new CheckResultsData();
            var dispatcher = new CheckDispatcherExternal(model, fem, null, new ConnectionHeaderData(), data, new ConItemChecks(null, fem, null, null, null, null), item, null);
            dispatcher.SetResultsProperty(manager, null, null, calcCases);
            return (dispatcher, data);
        }

        private static CheckCalculatorAUS Calculator()
        {
            var settings = new CheckServices.Settings<PrideZa.ConnectionBasicTypes.SharedSettings.Models.SteelAUS>();
            return new CheckCalculatorAUS(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.AS, settings));
        }

        [Fact]
        public void BoltResultsComeFromTheCaseForcesThroughTheCodeCalculator_WithTheEdgeAlongTheShear()
        {
            var (dispatcher, data) = Joint((1, 30e3, 50e3));

            dispatcher.SetCheckResultsBolts(Calculator(), null);

            // AS 4100 9.3.2 as 039's test: phi As fuf in tension, phi 0.62 fuf Ac in shear, and in bearing
            // phi min(3.2 df tp fup, ae tp fup) with the plates' edge 100 mm away along the shear (ae over 3.2 df).
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4;
            BoltCheckResData bolt = data.Bolts[1];
            Assert.Equal(30e3 / (0.8 * asArea * 8e8), bolt.UnityCheckTension, 9);
            Assert.Equal(50e3 / (0.8 * 0.62 * 8e8 * asArea * 225 / 245), bolt.UnityCheckShear, 9);
            Assert.Equal(50e3 / (0.9 * 3.2 * 0.02 * 0.01 * 3.6e8), bolt.UnityCheckBearing, 9);
            Assert.Equal((30e3, 50e3, "LC1", true), (bolt.BoltTensionForce, bolt.BoltShearForce, bolt.LoadCase, bolt.CheckStatus));
        }

        [Fact]
        public void EachCaseIsCheckedOnItsOwn_TheBoltKeepsItsGoverningCase_AndACaseWithoutResultsIsLeftOut()
        {
            var (dispatcher, data) = Joint((1, 30e3, 0), (2, 120e3, 0), (3, double.NaN, 0));

            var byCase = dispatcher.SetCheckResultsBoltsTemp(Calculator(), null);
            dispatcher.SetCheckResultsBolts(Calculator(), null);

            Assert.Equal(new[] { 1, 2 }, byCase.Keys.OrderBy(k => k));
            Assert.Equal(4.0, byCase[2][1].MaxUnityCheck / byCase[1][1].MaxUnityCheck, 9);
            Assert.Equal((2, 120e3), (data.Bolts[1].LoadCaseId, data.Bolts[1].BoltTensionForce));
            Assert.Equal(byCase[2][1].MaxUnityCheck, data.Bolts[1].MaxUnityCheck, 9);
        }
    
        [Fact]
        public void AnAnchorIsCheckedWithItsBlocksContactInTheCase_AndAWeldByItsSideWithItsWeld()
        {
            var item = new ItemModel();
            var block = new ConcreteBlock { UniqueId = 5, Depth = 0.6, Geometry = new Region3D(JointModel.Rectangle(0, 0, 1, 1)) };
            var basePlate = new Plate { UniqueId = 9, Name = "BP", Thickness = 0.02, Material = JointModel.Steel() };
            basePlate.ResetGeometry(new Region3D(JointModel.Rectangle(0.3, 0.3, 0.7, 0.7)));
            var stub = new Plate { UniqueId = 10, Name = "ST", Thickness = 0.01, Material = JointModel.Steel() };
            var grid = new AnchorGrid { Id = 2, UniqueId = 2, ConcreteBlock = block, BasePlate = basePlate, AnchorTypeData = AnchorType.Bolt, ShearForceTransfer = ShearForceTransferMethods.Anchors };
            grid.Parts.Add(new FastenerGridPart(basePlate));
            grid.Connectors.Add(JointModel.Bolt(7, 0.5, 0.5, fub: 4e8, fyb: 2.4e8, length: 0.2));
            item.ConnectionModel.FastenerGrids[2] = grid;
            var weld = new ConnectionWeld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.DoubleFillet, Welded = new IWeldable[] { basePlate, stub } };
            weld.Size = 0.005;
            weld.WeldGeometry.CenterLine = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0.4, 0.5, 0.02), new Point3D(0.6, 0.5, 0.02)) });
            item.ConnectionModel.Welds[3] = weld;

            string Item(int id, string values) => new XElement("Item", new XAttribute("Id", id), new XAttribute("Node", 0), new XAttribute("Values", values)).ToString();
            var results = XElement.Parse("<Results><BoltForces>" + Item(7, "20000 0 0 0 0 0") + "</BoltForces><WeldStresses>" + Item(-3, "100e6 50e6 80e6 0.001") + "</WeldStresses></Results>").Elements().ToArray();
            var compressed = XElement.Parse("<BoltForces>" + Item(7, "-15000 0 0 0 0 0") + "</BoltForces>");
            var (dispatcher, data) = Dispatcher(item, new Dictionary<int, XElement[]> { [1] = results, [2] = new[] { compressed } }, item.ConnectionModel);
            var checker = Calculator();

            dispatcher.SetCheckResultsBolts(checker, null);
            dispatcher.SetCheckResultsConcreteBlock(checker, null);
            dispatcher.SetCheckResultsWelds(checker, null);

            // The anchor (fu 400 MPa) against phi As fu, phi 0.8, as 039's test, and apart in the case that
            // compresses it; its block, on which nothing presses, has no contact to check.
            double asArea = 0.78 * Math.PI * 0.02 * 0.02 / 4;
            Assert.Equal(20e3 / (0.8 * asArea * 4e8), data.BoltsAnchor[7].UnityCheckTension, 9);
            Assert.Equal((2, -15e3), (data.BoltsAnchorCompression[7].LoadCaseId, data.BoltsAnchorCompression[7].BoltTensionForce));
            Assert.Empty(data.Bolts);
            Assert.Equal(0.0, data.ConcreteBlocks[5].MaxUnityCheck);

            // The weld's rear side (its negative id) with its stresses, of the weld it stands for: the force per
            // length on its throat against phi 0.6 fuw tt, fuw the weaker joined plate's (360 MPa).
            WeldCheckResData weldResult = data.Welds[-3];
            Assert.Equal(new[] { 3 }, weldResult.Items);
            Assert.Equal(Math.Sqrt(100 * 100 + 80 * 80 + 50 * 50) * 1e6 / (0.8 * 0.6 * 3.6e8), weldResult.UnityCheckWeld, 9);
        }
    
        [Fact]
        public void FatigueTakesTheBoltsForceRangesFromTheReferenceCase_AgainstTheDetailCategories()
        {
            var (dispatcher, data) = Joint((1, 100e3, 20e3), (2, 105e3, 30e3));

            dispatcher.SetCheckFatigue(data, null);
            dispatcher.SetCheckFatigueBolts(data, null);

            // EN 1993-1-9 Table 8.1: the tension range on As against 50 MPa, the shear range on A against 100 MPa.
            double d = 0.02, area = Math.PI * d * d / 4;
            BoltCheckResData bolt = data.Bolts[1];
            Assert.Equal((2, 5e3, 10e3), (bolt.LoadCaseId, bolt.BoltTensionForce, bolt.BoltShearForce));
            Assert.Equal(5e3 / (50e6 * 0.78 * area), bolt.UnityCheckTension, 9);
            Assert.Equal(10e3 / (100e6 * area), bolt.UnityCheckShear, 9);
            Assert.Equal(bolt.UnityCheckTension, bolt.MaxUnityCheck, 9);
            Assert.True(bolt.CheckStatus);
        }
    }
}
