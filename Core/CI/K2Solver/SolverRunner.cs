// Stands in for the runner of the K2 solver, an outside native program that cannot be had here: the
// process it hands out solves the analysis model in this process with the replacement beam FEM of
// AnalysisModel.AnalysisModelK2. The native solver of a connection's input files has no stand-in: no process.
using AnalysisModel;

namespace CI.K2Solver
{
  public static class SolverRunner
  {
    public static SolverProcess SolverProcess(string workingDirectory, IAnalysisModel analysisModel, string arguments)
    {
      return new SolverProcess((AnalysisModelK2)analysisModel);
    }

    /// <summary>
    /// The solver program for a connection's input file: it is not had here, so no process is made
    /// and the caller skips the task.
    /// </summary>
    public static System.Diagnostics.Process SolverProcess(string inputFile, bool encrypted, string pipeName)
    {
      return null;
    }
  }
}
