namespace GALVENO.Services.NonConformity
{
  /// <summary>
  /// How much a non-conformity weighs: an error or a critical one makes the check fail, a warning
  /// or a hint only tells.
  /// </summary>
  public enum NonConformitySeverity
  {
    Error,
    Warning,
    Hint,
    Critical,
    sError = Error,
    sWarning = Warning
  }
}
