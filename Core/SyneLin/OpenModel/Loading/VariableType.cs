namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// How a variable load case acts.
  /// </summary>
  public enum VariableType
  {
    Standard,
  }
}
