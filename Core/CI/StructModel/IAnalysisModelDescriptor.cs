using CI.DataModel;

namespace CI.StructModel
{
  /// <summary>
  /// Describes one analysis of a structural model: the solver, where its files lie relative to the
  /// model's analysis folder, and whether it has been run.
  /// </summary>
  public interface IAnalysisModelDescriptor : IModelItem
  {
    SolverType AnalysisSolverType { get; set; }

    string RelativePath { get; set; }

    bool AnalysisDone { get; set; }
  }
}
