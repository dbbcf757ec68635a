namespace WelmeVan
{
  /// <summary>
  /// The direction of the loads that AnalysisFreeLoad spreads to a mesh's nodes (its directions 0, 1 and 2).
  /// </summary>
  public enum EAnalysedComponent
  {
    X = 0,
    Y = 1,
    Z = 2
  }
}
