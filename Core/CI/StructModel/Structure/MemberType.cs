namespace CI.StructModel.Structure
{
  /// <summary>
  /// The kind of a member whose reinforcement rules a design code gives (ReinfSectCodeOperations);
  /// no caller names a kind yet.
  /// </summary>
  public enum MemberType
  {
  }
}
