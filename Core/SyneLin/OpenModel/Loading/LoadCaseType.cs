namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// The kind of a load case.
  /// </summary>
  public enum LoadCaseType
  {
    Permanent,
  }
}
