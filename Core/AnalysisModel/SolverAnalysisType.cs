namespace AnalysisModel
{
  /// <summary>
  /// The analysis a model is made for.
  /// </summary>
  public enum SolverAnalysisType
  {
    FEM,
    BucklingAnalysis
  }
}
