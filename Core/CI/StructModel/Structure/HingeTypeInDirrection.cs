namespace CI.StructModel.Structure
{
  /// <summary>
  /// How a hinge at a member end passes on one rotation.
  /// </summary>
  public enum HingeTypeInDirrection
  {
    Rigid,
    Free,
    Flexible
  }
}
