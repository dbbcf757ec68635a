namespace GALVENO.Results
{
  /// <summary>
  /// The diagram of a result along a beam, as drawn in 3D.
  /// </summary>
  public interface IResultsBeamDrawData3D
  {
  }
}
