namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// A stationing dimension line to draw.
  /// </summary>
  public interface IStationingDrawStrategyData : IDimensionDrawStrategyData
  {
  }
}
