namespace GALVENO.Services.Setup.Steel.ECEN
{
  /// <summary>
  /// Whether the check takes the internal forces of a first- or second-order analysis.
  /// </summary>
  public enum LoadingIfluence
  {
    SecondOrder
  }
}
