using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using Xunit;
using Point3D = CI.Geometry3D.Point3D;

namespace ZalveVan.Tests.Part026
{
    public class CheckDispatcherWeldsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CheckDispatcherWeldsTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>The analysis side of a connection item: its analysis model and the results read through K2Results.</summary>
        public class Fem : DispatchProxy
        {
            public IAnalysisModel Model;

            private readonly SolverResultManager results = new SolverResultManager();

            public Fem() => results.RegistreResultsLocation(TypeResults.StressesOnNode, new K2Results());

            protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
            {
                "get_AnalysisModel" => Model,
                "get_ResultManagerFEM" => results,
                _ => new ResultsData(new ResultsSettings()),
            };
        }

        /// <summary>A case's status file in the analysis model's folder, with an Item per (kind, id, node, values).</summary>
        private static void WriteResults(IAnalysisModel model, params (string Kind, int Id, int Node, string Values)[] items)
        {
            Directory.CreateDirectory(model.Directory);
            new XElement("Status", items.GroupBy(i => i.Kind).Select(k => new XElement(k.Key, k.Select(i => new XElement("Item", new XAttribute("Id", i.Id), new XAttribute("Node", i.Node), new XAttribute("Values", i.Values))))))
                .Save(model.NameSolverInputFileNoExt + AnalysisModelK2.SolverErrFileExt);
        }

        private static void AddNode(IAnalysisModel model, int id, double x, double y, double z)
        {
            model.Nodes.Add(new Node(new Point3D(x, y, z)) { Id = id });
            model.RefreshMappedNodes();
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WeldStresses_OfTheConnectionsWelds_AreSetInOrderAlongTheWeld_WithTheContactAndEquivalentStress()
        {
            var data = new ConnItemPersitence(null, new ConnectionDataContract());
            data.SetProjectWorkingDir(dir);
            var item = new ItemModel(data);
            item.ConnectionModel.Welds[3] = new ConnectionWeld { UniqueId = 3 };
            var fem = DispatchProxy.Create<IConItemFEM, Fem>();
            ((Fem)(object)fem).Model = AnalysisModelK2.GetInstance(dir);
            fem.AnalysisModel.Directory = Path.Combine(dir, "case1");
            AddNode(fem.AnalysisModel, 10, 0.0, 0, 0);
            AddNode(fem.AnalysisModel, 11, 0.1, 0, 0);
            AddNode(fem.AnalysisModel, 12, 0.3, 0, 0);
            WriteResults(fem.AnalysisModel,
                ("WeldStresses", 3, 10, "100e6 0 0"), ("WeldStresses", 3, 12, "0 0 10e6"), ("WeldStresses", 3, 11, "60e6 20e6 30e6"),
                ("WeldStresses", -3, 10, "1 2 3"), ("WeldStresses", 8, 10, "1 2 3"), ("WeldContactStresses", 3, 11, "-50e6"));

            var criteria = CheckDispatcher.ReadWeldCriteria(fem, item.ConnectionModel);
            var contact = CheckDispatcher.ReadWeldStresses(fem, item.ConnectionModel);
            var result = new WeldCheckResData();
            CheckDispatcher.SetWeldStresses(result, fem, 3, criteria[3], contact[3]);

            Assert.Equal(new[] { -3, 3 }, criteria.Keys.OrderBy(k => k));
            Assert.Equal(new[] { 12, 11, 10 }, result.ForcesAllItems[3].Keys);
            float[] middle = result.ForcesAllItems[3][11];
            Assert.Equal(-50e6f, middle[3]);
            Assert.Equal(Math.Sqrt(7500) * 1e6, middle[4], 100.0);
            Assert.Equal(0f, result.ForcesAllItems[3][10][3]);
            Assert.Equal(Math.Sqrt(300) * 1e6, result.ForcesAllItems[3][12][4], 100.0);
        }

        [Fact]
        public void Append_AddsTheWeldsAndTheNodesTheResultLacks_AndKeepsThoseItHas()
        {
            var all = new Dictionary<int, IDictionary<int, float[]>> { [3] = new Dictionary<int, float[]> { [1] = new[] { 1f } } };

            CheckDispatcher.Append(all, new Dictionary<int, IDictionary<int, float[]>> { [3] = new Dictionary<int, float[]> { [1] = new[] { 9f }, [2] = new[] { 2f } }, [-3] = new Dictionary<int, float[]> { [5] = new[] { 5f } } });

            Assert.Equal(1f, all[3][1][0]);
            Assert.Equal(2f, all[3][2][0]);
            Assert.Equal(5f, all[-3][5][0]);
        }

        [Fact]
        public void CenterCompression_OfTheBasePlates_IsTheirPressureCentre_PutOnTheBlock()
        {
            IAnalysisModel model = AnalysisModelK2.GetInstance(Path.Combine(dir, "case1"));
            var plate = new Plate { UniqueId = 9 };
            for (int i = 0; i < 6; i++)
            {
                AddNode(model, i + 1, 0.1 * (i % 3), 0.1 * (i / 3), 0.01);
            }
            model.MapStructuralElem2D[9] = new List<IFemElement2D>
            {
                new FemElement2D { ID = 21, IsQuad4 = true, IdNode0 = 1, IdNode1 = 2, IdNode2 = 5, IdNode3 = 4 },
                new FemElement2D { ID = 22, IsQuad4 = true, IdNode0 = 2, IdNode1 = 3, IdNode2 = 6, IdNode3 = 5 },
            };
            var lcs = new Matrix44();

            Assert.Null(CheckDispatcher.CenterCompression(new List<IPlate> { plate }, lcs, model));
            WriteResults(model, ("ContactStresses", 21, 1, "1e6"), ("ContactStresses", 21, 2, "3e6"), ("ContactStresses", 22, 2, "1e6"));
            IPoint3D centre = CheckDispatcher.CenterCompression(new List<IPlate> { plate }, lcs, model);

            Assert.Equal(0.25 / 3, centre.X, 6);
            Assert.Equal(0.05, centre.Y, 6);
            Assert.Equal(0.0, centre.Z, 6);
        }
    }
}
