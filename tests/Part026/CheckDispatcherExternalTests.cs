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
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part026
{
    public class CheckDispatcherExternalTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CheckDispatcherExternalTests_" + Guid.NewGuid().ToString("N"));

        private sealed class ItemModel : IConItemModel
        {
            public IConnItemPersitence ConnItemPersitence => null;

            public IConnectionModel ConnectionModel { get; } = new ConnectionModel();

            public IScriptExecutionContext ScriptContext => null;

            public void FullRegenerateConnection()
            {
            }
        }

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
            var grid = new BoltGrid { Id = 1, UniqueId = 1, ApplyInteractionBolt = BoltShearType.Bearing, ShearPlaneThread = true };
            foreach (int id in new[] { 2, 3 })
            {
                var plate = new Plate { UniqueId = id, Name = "P" + id, Thickness = 0.01, Material = JointModel.Steel() };
                plate.ResetGeometry(new Region3D(JointModel.Rectangle(-0.1, -0.1, 0.1, 0.1)));
                grid.Parts.Add(new FastenerGridPart(plate));
            }
            grid.Connectors.Add(JointModel.Bolt(1, 0, 0));
            item.ConnectionModel.FastenerGrids[1] = grid;

            var fem = new ConItemFEM(item);
            // As ConItemFEM registers its reader (its own registration reaches WPF's converters).
            var manager = new GALVENO.Results.SolverResultManager();
            var reader = new GALVENO.Results.K2Results();
            manager.RegistreResultsLocation(GALVENO.Results.TypeResults.InternalForces, reader);
            manager.RegistreResultsLocation(GALVENO.Results.TypeResults.StressesOnXfem, reader);
            fem.AnalysisModel = AnalysisModelK2.GetInstance(dir);
            var calcCases = new Dictionary<int, ConnectionCalcCase>();
            foreach (var (id, n, q) in cases)
            {
                calcCases[id] = new ConnectionCalcCase { Id = id, Name = "LC" + id };
                fem.NasPaths[id] = Path.Combine(dir, id.ToString(), "SolverInput.nas");
                if (!double.IsNaN(n))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fem.NasPaths[id]));
                    new XElement("Status", new XElement("Caption", "done"), new XElement("Id", 1), new XElement("MsgType", "msg"), new XElement("StopReason", "didNotStop"),
                        new XElement("BoltForces", new XElement("Item", new XAttribute("Id", 1), new XAttribute("Node", 0), new XAttribute("Values", FormattableString.Invariant($"{n} {q} 0 0 0 0")))))
                        .Save(Path.ChangeExtension(fem.NasPaths[id], AnalysisModelK2.SolverErrFileExt));
                }
            }

            var data = new CheckResultsData();
            var dispatcher = new CheckDispatcherExternal(item.ConnectionModel, fem, null, new ConnectionHeaderData(), data, null, item, null);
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
    }
}
