namespace GALVENO.Services.Setup.Steel.ECEN
{
  /// <summary>
  /// The deflection a design group's check allows, as a part of the span.
  /// </summary>
  public enum DeflectionCriterium
  {
    L2000
  }
}
