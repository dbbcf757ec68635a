namespace CI.GraphicModel
{
  /// <summary>
  /// How a grid is drawn.
  /// </summary>
  public enum GridStrategy
  {
    Basic
  }
}
