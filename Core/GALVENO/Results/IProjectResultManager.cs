using AnalysisModel;
using CI.StructModel;

namespace GALVENO.Results
{
  public interface IProjectResultManager
  {
    SolverResultManager GetFirstSolverResultManager();

    void AddAnalysisModel(IAnalysisModelDescriptor descriptor, IAnalysisModel analysisModel);
  }
}
