namespace CI.StructModel.Loading
{
  /// <summary>
  /// What a result class gathers: CO, the load combinations the checks read.
  /// </summary>
  public enum TypeResultsClass
  {
    CO
  }
}
