namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// The kind of a load group.
  /// </summary>
  public enum LoadGroupType
  {
    Permanent,
  }
}
