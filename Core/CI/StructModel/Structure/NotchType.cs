namespace CI.StructModel.Structure
{
  /// <summary>
  /// The shape of a notch at a member's end.
  /// </summary>
  public enum NotchType
  {
    Rectangular
  }
}
