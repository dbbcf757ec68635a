using System.Collections.Generic;
using System.Threading.Tasks;

namespace CI.K2Solver
{
  /// <summary>
  /// Runs the finite-element solver on the input files of a connection's analysis tasks.
  /// </summary>
  public interface IConFemSolverService
  {
    Task RunAnalysis(IEnumerable<FemSolverServiceTask> solverTasks, bool silent);
  }
}
