namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// Whether a position along a member is a length or a part of its length.
  /// </summary>
  public enum AbsoluteRelative
  {
    Absolute,
    Relative,
  }
}
