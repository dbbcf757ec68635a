namespace GALVENO.Results
{
  /// <summary>
  /// Turns the values of a result quantity into the ones shown.
  /// </summary>
  public interface IResultsPropertyConverter
  {
  }
}
