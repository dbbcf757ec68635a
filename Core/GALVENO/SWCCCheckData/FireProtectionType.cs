namespace GALVENO.SWCCCheckData
{
  /// <summary>
  /// The protection of a member against fire.
  /// </summary>
  public enum FireProtectionType
  {
    NoProtection
  }
}
