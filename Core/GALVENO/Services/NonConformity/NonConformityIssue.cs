using System;

namespace GALVENO.Services.NonConformity
{
  /// <summary>
  /// A kind of non-conformity that a check can raise: its severity, its text and the Guid that
  /// names it.
  /// </summary>
  public abstract class NonConformityIssue
  {
    public NonConformitySeverity Severity { get; set; }

    public abstract string Description { get; }

    public Guid Guid => GetMyGuid();

    protected abstract Guid GetMyGuid();
  }
}
