namespace GALVENO.Results
{
  /// <summary>
  /// A load case of the stored results.
  /// </summary>
  public class LoadCaseCoeff
  {
  }
}
