namespace AnalysisModel
{
  /// <summary>
  /// The load-step scale factors of the analysis model.
  /// </summary>
  public interface ILSteps
  {
  }
}
