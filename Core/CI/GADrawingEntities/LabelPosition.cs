namespace CI.GADrawingEntities
{
  /// <summary>
  /// Where a grid line's label stands.
  /// </summary>
  public enum LabelPosition
  {
    Begin,
    End
  }
}
