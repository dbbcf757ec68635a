namespace AnalysisModel
{
  /// <summary>
  /// A polygonal shell element of the analysis model.
  /// </summary>
  public interface IFemElement2DPoly
  {
  }
}
