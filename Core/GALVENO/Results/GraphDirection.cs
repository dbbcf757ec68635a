namespace GALVENO.Results
{
  /// <summary>
  /// Which way a result's diagram is drawn from its member.
  /// </summary>
  public enum GraphDirection
  {
    VerticalUp,
    Horizontal,
    PositiveNegative
  }
}
