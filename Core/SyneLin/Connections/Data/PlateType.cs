namespace SyneLin.Connections.Data
{
  /// <summary>
  /// What a general plate is made for: a plate of its own, the stem of a stub, or a cut-out (a negative volume).
  /// </summary>
  public enum PlateType
  {
    General,
    Stem,
    Cut,
  }
}
