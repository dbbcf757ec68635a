namespace CI.StructModel.Structure
{
  /// <summary>
  /// A span that the span element creator makes (a gap filled, a span split, turned or trimmed),
  /// not one the user gave.
  /// </summary>
  public class SpanGenerated : Span
  {
  }
}
