namespace CI.GraphicModel
{
  /// <summary>
  /// The system a solid is extruded in.
  /// </summary>
  public enum Alignment
  {
    LCS,
    GCS
  }
}
