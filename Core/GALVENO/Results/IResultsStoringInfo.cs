namespace GALVENO.Results
{
  /// <summary>
  /// How many load cases, sections and values an item's results hold.
  /// </summary>
  public interface IResultsStoringInfo
  {
  }
}
