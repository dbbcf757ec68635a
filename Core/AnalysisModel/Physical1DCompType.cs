namespace AnalysisModel
{
  /// <summary>
  /// How a fibre of a composed 1D section carries load.
  /// </summary>
  public enum Physical1DCompType
  {
    Compressive
  }
}
