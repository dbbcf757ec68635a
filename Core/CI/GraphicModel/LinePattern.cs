namespace CI.GraphicModel
{
  /// <summary>
  /// The pattern a line is drawn with.
  /// </summary>
  public enum LinePattern
  {
    Solid
  }
}
