namespace SyneLin.Connections.Model
{
  /// <summary>
  /// How a member's end is held: fixed in its x, y and z directions, pinned about z, pinned (fixed in x, y and z, free to turn), or free.
  /// </summary>
  [System.Flags]
  public enum BeamSegmentEndFlags
  {
    None = 0,
    FixedX = 1,
    FixedY = 2,
    FixedZ = 4,
    PinZ = 8,
    Pinned = FixedX | FixedY | FixedZ
  }
}
