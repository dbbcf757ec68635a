using System;
using System.Collections.Generic;
using CI.K2Solver;
using ConModeler.DataProviderService;
using SyneLin.Common;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ConFemSolverServiceTests
    {
        private sealed class Callback : IWsCallback
        {
            public event EventHandler CancellationEvent;

            public bool Listening => CancellationEvent != null;

            public void RaiseException(string function, Exception exception) { }

            public void RaiseProgress(double percent, string message) { }

            public void RaiseProgress(double percent, string message, string iteration) { }

            public void RaiseHeader(string header) { }
        }

        [Fact]
        public void RunAnalysis_TakesEachTaskInTurnAndLetsGoOfTheCallbackAfter()
        {
            var callback = new Callback();
            var tasks = new List<FemSolverServiceTask>
            {
                new FemSolverServiceTask { CalcCaseId = 1, SolverInputFile = "a/SolverFile.xml" },
                new FemSolverServiceTask { CalcCaseId = 2, SolverInputFile = "b/SolverFile.xml" },
            };

            using (var service = new ConFemSolverService(callback))
                service.RunAnalysis(tasks, true).Wait();

            // No solver program is had here: each task is started, then skipped without a status.
            Assert.All(tasks, t => Assert.Equal(SolverTaskStatus.StatusFlags.RUNNING, t.SolverTaskStatus.CurrentStatus));
            Assert.False(callback.Listening);
        }
    }
}
