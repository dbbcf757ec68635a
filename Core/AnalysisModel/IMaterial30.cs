namespace AnalysisModel
{
  /// <summary>
  /// A subsoil material with Winkler and Pasternak moduli.
  /// </summary>
  public interface IMaterial30
  {
  }
}
