namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The kind of a member's results.
  /// </summary>
  public enum ResultType
  {
    InternalForces,
  }
}
