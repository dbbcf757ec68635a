namespace SyneLin.Connections.Model
{
  /// <summary>
  /// What clashes: two plates, or a weld and a plate.
  /// </summary>
  public enum ClashType
  {
    PlateClash,
    WeldClash,
    TriangleHole,
  }
}
