namespace GALVENO.Results
{
  /// <summary>
  /// The results of a 2D element, as drawn in 3D.
  /// </summary>
  public interface IResults2DDataDraw3D
  {
  }
}
