namespace SyneLin.WsLibCssService.Grcs
{
  /// <summary>
  /// How the dimension lines of the bars are drawn (the reinforcement setup names its default; no
  /// file gives the others).
  /// </summary>
  public enum DimLineBarsTypes
  {
    Standard = 0,
  }
}
