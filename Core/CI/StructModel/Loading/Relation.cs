namespace CI.StructModel.Loading
{
  /// <summary>
  /// How the load cases of a group go into one combination: any of them together (Standard), or
  /// only one at a time (Exclusive).
  /// </summary>
  public enum Relation
  {
    Standard,
    Exclusive
  }
}
