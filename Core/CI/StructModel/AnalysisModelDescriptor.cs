using CI.DataModel;

namespace CI.StructModel
{
  public class AnalysisModelDescriptor : ModelItem, IAnalysisModelDescriptor
  {
    public SolverType AnalysisSolverType { get; set; }

    public string RelativePath { get; set; }

    public bool AnalysisDone { get; set; }
  }
}
