namespace GALVENO.SWCCCheckData
{
  /// <summary>
  /// How the fire acts on a member.
  /// </summary>
  public enum FireExposionType
  {
    SchemeCurve
  }
}
