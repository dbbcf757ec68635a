namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// The side of a cutting plane that a cut keeps.
  /// </summary>
  public enum CutOrientation
  {
    Normal,
    Opposite,
    UserDefined,
  }
}
