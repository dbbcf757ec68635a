using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using GALVENO.Services.NonConformity;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;

namespace SyneLin.Connections
{
  /// <summary>
  /// The context a connection's operations and scripts run in: the model they change, the
  /// operation that runs, the analysis' mesh size factor and active element, and the
  /// non-conformities and warnings the operations raise, and the rounding of the dimensions they give.
  /// </summary>
  public interface IScriptExecutionContext
  {
    IConnectionModel Model { get; }

    double MeshSizeFactor { get; }

    /// <summary>The structural element the connection is designed for (-1: none).</summary>
    int ActiveElementId { get; }

    int CurrentOperationID { get; }

    int BimIdMode { get; }

    ICollection<OperationError> NonConformities { get; }

    /// <summary>The non-conformities as the checks read them.</summary>
    INonConformityIssues NonConformityIssues { get; }

    ICollection<OperationError> OperationWarningCollection { get; }

    ICollection<OperationError> OperationLog { get; }

    void SetCurrentOperationID(int operationId);

    int GetMaxID();

    void FinishModel(IConnectionModel model, bool full);

    /// <summary>How the dimensions the operations give are rounded.</summary>
    PreferredRounding GetPreferredRounding();
  }
}
