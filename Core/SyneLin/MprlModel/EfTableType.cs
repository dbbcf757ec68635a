namespace SyneLin.MprlModel
{
  /// <summary>
  /// Whether a table comes with the program or is the user's own.
  /// </summary>
  public enum EfTableType
  {
    BuiltIn = 0,
    User = 1,
  }
}
