namespace CI.StructModel.Structure
{
  /// <summary>
  /// The point of a member's cross-sections that stays on the member's line where they differ:
  /// their centres, or an edge or corner of their bounding rectangles.
  /// </summary>
  public enum Alignment
  {
    Center,
    Top,
    Bottom,
    Left,
    Right,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
  }
}
