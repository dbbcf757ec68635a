namespace AnalysisModelCreator
{
  /// <summary>
  /// A relative position (0 at a segment's start, 1 at its end) where the segment's mesh must have a node.
  /// </summary>
  public class AddPosition
  {
    public double RelativePosition { get; set; }
  }
}
