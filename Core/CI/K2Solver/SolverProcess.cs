// Stands in for the process of the K2 solver (see SolverRunner): Start solves the model and writes
// its result and status files where the solver would.
using System;
using AnalysisModel;
using PurlinChecks;

namespace CI.K2Solver
{
  public sealed class SolverProcess : IDisposable
  {
    private readonly AnalysisModelK2 analysisModel;

    public SolverProcess(AnalysisModelK2 analysisModel)
    {
      this.analysisModel = analysisModel;
    }

    public bool EnableRaisingEvents { get; set; }

    public bool HasExited { get; private set; }

    public bool Start()
    {
      // The deformation files take the names under which the program copies them.
      analysisModel.Solve(TextResources.GetText(4881), TextResources.GetText(4895));
      return true;
    }

    public void WaitForExit()
    {
      HasExited = true;
    }

    public void Kill()
    {
      HasExited = true;
    }

    public void Dispose()
    {
    }
  }
}
