using System.Collections.Generic;
using CI.K2Solver;

namespace PrideZa.ConnectionChecks.CBFEM
{
    /// <summary>
    /// What a connection's finite-element analysis reports: whether it succeeded, and the solver
    /// tasks it ran (one for each calculation case's input file).
    /// </summary>
    public interface IFESolverResults
    {
        bool Success { get; }

        List<FemSolverServiceTask> SoverTasks { get; }
    }
}
