namespace GALVENO.Results
{
  /// <summary>
  /// Whether a value is added to a stored one or taken from it.
  /// </summary>
  public enum TypeMupltiple
  {
    Add,
    Substract
  }
}
