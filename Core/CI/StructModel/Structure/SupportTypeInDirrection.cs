namespace CI.StructModel.Structure
{
  /// <summary>
  /// How a support holds one displacement or rotation.
  /// </summary>
  public enum SupportTypeInDirrection
  {
    Free,
    Rigid,
    Flexible,
    Supported = Rigid,
    Fixed = Rigid,
    Yes = Rigid,
    No = Free,
    Nothing = Free,
    Restrained = Rigid
  }
}
