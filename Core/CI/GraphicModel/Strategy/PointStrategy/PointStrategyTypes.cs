namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// How a point item is drawn; a label's alignments are flags added to its kind.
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
    Restraint,
    Bolt,
    BoltThroughTimber,
    Anchor,
    Pin,
    HollowPoint,
    SolidPoint,
    PointLoadArrows3D,
    Label,
    LeftTop = 1 << 8,
    Bottom = 1 << 9,
    TopLeftAlignVertical = 1 << 10,
  }
}
