namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// The shape of a fastener's washer.
  /// </summary>
  public enum WasherShape
  {
    Round,
    Square
  }
}
