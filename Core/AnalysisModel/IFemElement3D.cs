namespace AnalysisModel
{
  /// <summary>
  /// A solid element of the analysis model.
  /// </summary>
  public interface IFemElement3D
  {
  }
}
