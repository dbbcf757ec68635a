namespace CI.PresentationStrategy
{
  /// <summary>
  /// How a line item is drawn.
  /// </summary>
  public enum PolylineStrategyTypes
  {
    RestraintLine,
    SteelMemberData,
    Studs,
    Cylindric
  }
}
