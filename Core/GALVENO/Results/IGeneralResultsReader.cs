namespace GALVENO.Results
{
  /// <summary>
  /// Reads the results that an analysis program left.
  /// </summary>
  public interface IGeneralResultsReader
  {
  }
}
