using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AnalysisModel;
using AnalysisModelCreator;
using CI.Geometry3D;
using CI.K2Solver;
using ConModeler.ConnectionPlugIn;
using ConModeler.DataProviderService;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionChecks.CBFEM;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class PlasticFEAnalysisTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "PlasticFEAnalysisTests_" + Guid.NewGuid().ToString("N"));

        // A connection of two active load effects, with its calculation cases made as the editor makes them.
        private (ConItemFEM Fem, ConnItemPersitence Data, ItemModel Model) Item(params int[] loadEffects)
        {
            var data = new ConnItemPersitence(null, new ConnectionDataContract());
            data.SetProjectWorkingDir(dir);
            var model = new ItemModel(data);
            data.DataWs.HeaderData.Name = "CON12";
            data.DataWs.Forces[1] = new InternalForcesData { Id = 1, BeamId = 5, IsBegin = true, N = -10 };
            foreach (int id in loadEffects)
            {
                data.DataWs.Loads[id] = new LoadEffectData { Id = id, Name = "LE" + id, IsActive = true, Purpose = LoadEffectData.ePurpose.Common, InternalForces = new List<int> { 1 } };
            }

            var fem = new ConItemFEM(model) { AnalysisModel = AnalysisModelK2.GetInstance(Path.Combine(dir, "Archiv", data.ConnectionID.ToString())) };
            fem.FullRegenerateCalcCases();
            return (fem, data, model);
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EachCaseModelIsWrittenInItsFolder_AndTheSolverServiceTakesOneTaskForEach()
        {
            var (fem, data, item) = Item(3, 4);
            // The analysis model as the dispatch leaves it (its making reads WPF's geometry): a plate's shell.
            var model = (AnalysisModelK2)fem.AnalysisModel;
            for (int i = 1; i <= 4; i++)
            {
                model.Nodes.Add(new Node(new Point3D(i == 2 || i == 3 ? 0.2 : 0, i >= 3 ? 0.1 : 0, 0)) { Id = i });
            }
            model.FemElements2D.Add(new FemElement2D { ID = 1, IdPshell = 7, IdNode0 = 1, IdNode1 = 2, IdNode2 = 3, IdNode3 = 4, IsQuad4 = true });
            // Member 5, along X, takes its forces at its start in node 1.
            item.ConnectionModel.Beams[5] = new ConnectedBeam(item.ConnectionModel) { Id = 5 };
            model.MapReferencePoints[5] = new Dictionary<int, Node> { [0] = (Node)model.Nodes[0] };
            ConnectionSetupHelper.SetMeshData(model, data.ConnectionAnalysisSetup, data.DataWs);
            var analysis = new ConnectionEditorAnalysis(data.ConnectionID, dir, true);

            IDictionary<int, string> nasPaths = analysis.WriteModelsForPlasticAnalysis(new ConnectionAnalysisDispatch(), model, fem.CalcCases, null, CancellationToken.None);

            // The input files stand where the item reads each case's results.
            Assert.Equal(fem.NasPaths.OrderBy(p => p.Key), nasPaths.OrderBy(p => p.Key));
            foreach (string path in nasPaths.Values)
            {
                string[] lines = File.ReadAllLines(path);
                Assert.Equal(4, lines.Count(l => l.StartsWith("GRID")));
                Assert.Contains(lines, l => l.StartsWith("CQUAD4  1       7       1       2       3       4"));
                Assert.Equal("FORCE   1       1       0       1.      -10.    0.      0.", lines[lines.Length - 2].TrimEnd());
                Assert.Equal("ENDDATA", lines.Last());
            }

            // With load factors (the plastic run after a total capacity one) each case is loaded by its factor, and a case of none is not analysed.
            Assert.Equal(new[] { 4 }, analysis.WriteModelsForPlasticAnalysis(new ConnectionAnalysisDispatch(), model, fem.CalcCases, new Dictionary<int, double> { [4] = 1.15 }, CancellationToken.None).Keys);
            Assert.Equal("FORCE   1       1       0       1.      -11.5   0.      0.", File.ReadAllLines(nasPaths[4]).Reverse().Skip(1).First().TrimEnd());

            var tasks = new List<FemSolverServiceTask>();
            using (var service = new ConFemSolverService(null))
            {
                new AnalysisExecutor(service, fem, CancellationToken.None, null).FillSolverTasks(nasPaths, ref tasks);
                service.RunAnalysis(tasks, true).Wait();
            }

            Assert.Equal(new[] { (3, "LE3", "CON12", nasPaths[3]), (4, "LE4", "CON12", nasPaths[4]) },
                tasks.Select(t => (t.CalcCaseId, t.CalcCaseDescription, t.StructureDescription, t.SolverInputFile)).OrderBy(t => t.CalcCaseId));
            // The solver program is not had: each task is started and left without a status.
            Assert.All(tasks, t => Assert.Equal(SolverTaskStatus.StatusFlags.RUNNING, t.SolverTaskStatus.CurrentStatus));
        }

        [Fact]
        public void AConnectionOfNoCaseOrOfAnAnalysisErrorIsNotAnalysed()
        {
            var (fem, data, item) = Item();
            var analysis = new PlasticFEAnalysis(new ConFemSolverService(null), null);

            IFESolverResults results = analysis.RunAnalysis(fem, CancellationToken.None);

            Assert.False(results.Success);
            Assert.Empty(results.SoverTasks);

            (fem, data, item) = Item(3);
            item.ScriptContext.NonConformities.Add(new OperationError("mesh") { IsAnalysis = true, Severity = GALVENO.Services.NonConformity.NonConformitySeverity.Error });

            results = analysis.RunAnalysis(fem, CancellationToken.None);

            Assert.False(results.Success);
            Assert.Empty(results.SoverTasks);
            Assert.False(Directory.Exists(Path.Combine(dir, "Archiv", data.ConnectionID.ToString(), "3")));
        }
    }
}
