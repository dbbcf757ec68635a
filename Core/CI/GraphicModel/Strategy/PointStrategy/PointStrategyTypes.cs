namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// How a point item is drawn.
  /// </summary>
  public enum PointStrategyTypes
  {
    Position,
    Round,
    Sphere,
    ModelSupport,
    Notch,
    WebOpening,
    Support,
    Restraint
  }
}
