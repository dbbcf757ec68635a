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

    /// <summary>The ids of the members left out of the model.</summary>
    ICollection<int> DeactivatedBeams { get; }

    /// <summary>The section of the given name (with the given material where the name needs one); null where none is known.</summary>
    CI.StructModel.Libraries.CrossSection.ICrossSection GetCrossSectionByName(string name, string materialName);

    /// <summary>The length of a member in the joint where its data give none.</summary>
    double DefaultBeamSegmentLength { get; set; }

    /// <summary>The default member length as a multiple of the largest section dimension.</summary>
    double MemberLengthRatio { get; }

    /// <summary>The largest radius of a circular hollow member.</summary>
    double MaxDiameterCHS { get; set; }

    /// <summary>The supported member (0: none, -1: the bearing members).</summary>
    int SupportedMemberId { get; set; }

    /// <summary>Whether the plates and welds of a finished model are checked for clashes.</summary>
    bool PlateWeldClashCheck { get; }
  }
}
