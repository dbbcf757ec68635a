namespace GALVENO.Services.Common.Setup
{
  /// <summary>
  /// The samples a pixel of the 3D scene takes for antialiasing.
  /// </summary>
  public enum Sampling
  {
    None,
    Two,
    Four,
    Eight,
    Sixteen
  }
}
