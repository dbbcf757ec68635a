namespace Pelvilor.Resources.Languages
{
  /// <summary>
  /// Messages of the calculations.
  /// </summary>
  public static class WebCalculations
  {
    public static string DataModelAtributesIsNullException => "The data model is not set.";
  }
}
