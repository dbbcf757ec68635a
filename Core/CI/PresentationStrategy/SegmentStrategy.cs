namespace CI.PresentationStrategy
{
  /// <summary>
  /// How a segment item is drawn.
  /// </summary>
  public enum SegmentStrategy
  {
    Edge
  }
}
