namespace GALVENO.Results
{
  /// <summary>
  /// The deflections of a 1D member: displacements and rotations.
  /// </summary>
  public enum Deflection1D
  {
    DX,
    DY,
    DZ,
    RX,
    RY,
    RZ
  }
}
