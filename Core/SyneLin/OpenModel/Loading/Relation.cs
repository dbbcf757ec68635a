namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// How the load cases of a group act together.
  /// </summary>
  public enum Relation
  {
    Standard,
  }
}
