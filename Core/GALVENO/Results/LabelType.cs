namespace GALVENO.Results
{
  /// <summary>
  /// Which values of a result diagram are labelled.
  /// </summary>
  public enum LabelType
  {
  }
}
