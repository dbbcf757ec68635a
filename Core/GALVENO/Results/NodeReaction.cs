namespace GALVENO.Results
{
  /// <summary>
  /// The reactions at a node: forces and moments.
  /// </summary>
  public enum NodeReaction
  {
    RX,
    RY,
    RZ,
    RMX,
    RMY,
    RMZ
  }
}
