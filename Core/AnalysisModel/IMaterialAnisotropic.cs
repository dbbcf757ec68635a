namespace AnalysisModel
{
  /// <summary>
  /// A material that links materials for the x and y directions.
  /// </summary>
  public interface IMaterialAnisotropic
  {
  }
}
