using AnalysisModel;
using CI.StructModel;

namespace GALVENO.Results
{
  public interface IProjectResultManager
  {
    ISolverResultManager GetFirstSolverResultManager();

    void AddAnalysisModel(IAnalysisModelDescriptor descriptor, IAnalysisModel analysisModel);
  }
}
