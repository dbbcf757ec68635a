namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// Which plane of the cutting object a cut takes: the nearer one (Below).
  /// </summary>
  public enum DistanceComparison
  {
    Below,
  }
}
