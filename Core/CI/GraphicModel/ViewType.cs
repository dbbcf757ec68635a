namespace CI.GraphicModel
{
  /// <summary>
  /// The direction a viewport looks at its scene from.
  /// </summary>
  public enum ViewType
  {
    Left,
    Right,
    Front,
    Back,
    Top,
    Bottom,
    Isonometric,
    Trimetric
  }
}
