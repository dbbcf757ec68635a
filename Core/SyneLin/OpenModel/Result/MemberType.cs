namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The kind of member a result belongs to.
  /// </summary>
  public enum MemberType
  {
    Member1D,
  }
}
