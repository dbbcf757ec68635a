namespace GALVENO.Results
{
  /// <summary>
  /// The reactions at a support, as drawn in 3D.
  /// </summary>
  public interface IResultsReactionDrawData3D
  {
  }
}
