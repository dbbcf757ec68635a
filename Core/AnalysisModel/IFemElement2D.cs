namespace AnalysisModel
{
  /// <summary>
  /// A triangle or quadrilateral shell element of the analysis model.
  /// </summary>
  public interface IFemElement2D
  {
  }
}
