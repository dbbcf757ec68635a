namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// An aligned dimension line to draw.
  /// </summary>
  public interface IAlignedDimensionDrawStrategyData : IDimensionDrawStrategyData
  {
  }
}
