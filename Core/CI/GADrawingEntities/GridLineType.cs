namespace CI.GADrawingEntities
{
  /// <summary>
  /// The shape of a grid line.
  /// </summary>
  public enum GridLineType
  {
    Straight,
    Circular
  }
}
