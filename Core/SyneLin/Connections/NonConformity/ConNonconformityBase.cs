using GALVENO.Services.NonConformity;

namespace SyneLin.Connections.NonConformity
{
  /// <summary>
  /// A nonconformity of a connection: what it is, its severity, and whether the model's check for
  /// analysis raised it (else an operation did).
  /// </summary>
  public class ConNonconformityBase : INonConformityIssue
  {
    public string Description { get; set; }

    public NonConformitySeverity Severity { get; set; }

    public bool IsAnalysis { get; set; }

    public string ElementXPath => string.Empty;

    public string MessageMarkupString => Description;

    /// <summary>Its purpose is the Guid of its class: each kind of nonconformity is a class of its own.</summary>
    public NonConformityMessage GetNonConformity() => new NonConformityMessage { Purpose = GetType().GUID };
  }
}
