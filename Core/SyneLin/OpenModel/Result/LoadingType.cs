namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The kind of loading a result is for.
  /// </summary>
  public enum LoadingType
  {
    LoadCase,
  }
}
