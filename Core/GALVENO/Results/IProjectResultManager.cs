using System;
using AnalysisModel;
using CI.StructModel;

namespace GALVENO.Results
{
  public interface IProjectResultManager : IDisposable
  {
    ISolverResultManager GetFirstSolverResultManager();

    void AddAnalysisModel(IAnalysisModelDescriptor descriptor, IAnalysisModel analysisModel);

    void DeleteAllResults();
  }
}
