namespace CI.Geometry2D
{
  /// <summary>
  /// Where a point lies against a closed shape.
  /// </summary>
  public enum PointContainmentResult
  {
    Outside,
    Inside,
    Boundary,
  }
}
