namespace CI.StructModel
{
  /// <summary>
  /// Gives the analyses recorded for a model.
  /// </summary>
  public interface IAnalysisModelManagerProvider
  {
    AnalysisModelManagerData AnalysisModelManagerData { get; }
  }
}
