namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// Which part of a member a cut takes away: the whole member's (IgnoreSegment) or its first segment's.
  /// </summary>
  public enum CutPart
  {
    IgnoreSegment,
    FirstSegment,
  }
}
