namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Where a general weld lies: along the edges of the welded part, or on the surface of the other part.
  /// </summary>
  public enum GeneralWeldPlacement
  {
    Edge,
    Surface,
  }
}
