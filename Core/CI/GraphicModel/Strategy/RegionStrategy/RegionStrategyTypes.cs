namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// How a region item is drawn.
  /// </summary>
  public enum RegionStrategyTypes
  {
    Framed,
    Solid
  }
}
