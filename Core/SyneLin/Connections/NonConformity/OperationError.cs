using System;
using System.Collections.Generic;
using GALVENO.Services.NonConformity;

namespace SyneLin.Connections.NonConformity
{
  /// <summary>
  /// A non-conformity an operation of a connection raises: its message and description, its
  /// severity, code, operation and member. Several names stand for one value, as the library's
  /// callers name them: the severity (Severity, ConformityState), the code (Code, Priority), the
  /// description (Description, NonConformityDescription, OriginMessage).
  /// </summary>
  public class OperationError : ConNonconformityBase
  {
    public OperationError(string message)
    {
      Message = message;
    }

    public OperationError(Guid id)
    {
      Guid = id;
    }

    public OperationError(NonConformityDescription description)
    {
      Description = description?.Text;
    }

    public Guid Guid { get; } = Guid.NewGuid();

    public string Message { get; set; }

    public NonConformitySeverity ConformityState { get => Severity; set => Severity = value; }

    public int Code { get; set; }

    public int Priority { get => Code; set => Code = value; }

    public string ErrorCode { get; set; }

    public string NonConformityDescription { get => Description; set => Description = value; }

    public string OriginMessage { get => Description; set => Description = value; }

    /// <summary>The number of the object the error concerns (int.MinValue: none).</summary>
    public int NoObjectNo { get; set; }

    public int OperationId { get; set; }

    public int BeamId { get; set; }

    public void SetSeverity(NonConformitySeverity severity) => Severity = severity;

    public void SetBeamId(int beamId) => BeamId = beamId;

    public void SetErrorCode(string code) => ErrorCode = code;

    public void SetOperationId(int operationId) => OperationId = operationId;

    public void SetMessage(string message) => Message = message;

    public static void Add(ICollection<OperationError> errors, OperationError error) => errors.Add(error);

    public override string ToString() => string.IsNullOrEmpty(Description) ? Message : Message + Environment.NewLine + Description;
  }
}
