namespace GALVENO.Results
{
  /// <summary>
  /// The range of check results a diagram shows.
  /// </summary>
  public class CheckResultsSettings
  {
  }
}
