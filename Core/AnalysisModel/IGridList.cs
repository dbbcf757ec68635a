namespace AnalysisModel
{
  /// <summary>
  /// A list of grid nodes of the analysis model.
  /// </summary>
  public interface IGridList
  {
  }
}
