namespace GALVENO.Results
{
  /// <summary>
  /// The internal forces of a 1D member.
  /// </summary>
  public enum InternalForces1D
  {
    N,
    Vy,
    Vz,
    Mx,
    My,
    Mz
  }
}
