namespace AnalysisModel
{
  /// <summary>
  /// An item of the analysis model with its id.
  /// </summary>
  public interface IAnalysisElemBase
  {
    int ID { get; set; }
  }
}
