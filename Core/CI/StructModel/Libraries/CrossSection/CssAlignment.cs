namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Where the webs of a box stand between its flanges. The pairs of names are one alignment under
  /// the names the converters use.
  /// </summary>
  public enum CssAlignment
  {
    Center = 0,
    Middle = Center,
    Left = 1,
    Top = Left,
    Right = 2,
    Bottom = Right,
  }
}
