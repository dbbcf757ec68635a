// Stands in for the runner of the K2 solver, an outside native program that cannot be had here: the
// process it hands out solves the analysis model in this process with the replacement beam FEM of
// AnalysisModel.AnalysisModelK2.
using AnalysisModel;

namespace CI.K2Solver
{
  public static class SolverRunner
  {
    public static SolverProcess SolverProcess(string workingDirectory, IAnalysisModel analysisModel, string arguments)
    {
      return new SolverProcess((AnalysisModelK2)analysisModel);
    }
  }
}
