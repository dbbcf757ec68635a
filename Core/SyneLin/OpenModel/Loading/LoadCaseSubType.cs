namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// The kind of a load case within its type.
  /// </summary>
  public enum LoadCaseSubType
  {
    PermanentPrestress,
  }
}
