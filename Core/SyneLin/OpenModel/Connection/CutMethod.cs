namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// How a member is cut by another object: exactly along its surface, or backward to the nearest plane
  /// of the member's section; the other names are the connection model's CutMethod, by which a cut's
  /// method is converted.
  /// </summary>
  public enum CutMethod
  {
    Exact,
    Backward,
    BoltsColumn,
    BoltsPlate,
    NotGiven,
    Surface,
    Perpendicular,
  }
}
