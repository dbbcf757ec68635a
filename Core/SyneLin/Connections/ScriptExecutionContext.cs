using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using CI.StructModel.Libraries.CrossSection;
using GALVENO.Services.NonConformity;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;

namespace SyneLin.Connections
{
  /// <summary>
  /// The context a connection's operations run in (see <see cref="IScriptExecutionContext"/>).
  /// </summary>
  public class ScriptExecutionContext : IScriptExecutionContext, INonConformityIssues
  {
    public IConnectionModel Model { get; set; }

    public double MeshSizeFactor { get; set; } = 0.25;

    public int ActiveElementId { get; set; } = -1;

    public int CurrentOperationID { get; private set; }

    public int BimIdMode { get; set; } = -1;

    public ICollection<OperationError> NonConformities { get; } = new List<OperationError>();

    public INonConformityIssues NonConformityIssues => this;

    public IEnumerable<INonConformityIssue> NonConformity => NonConformities;

    public ICollection<OperationError> OperationWarningCollection { get; } = new List<OperationError>();

    public ICollection<OperationError> OperationLog { get; } = new List<OperationError>();

    public void SetCurrentOperationID(int operationId) => CurrentOperationID = operationId;

    public int GetMaxID() => CurrentOperationID;

    /// <summary>Ends the model's building: its members' boxes are made anew from the plates they hold now.</summary>
    public void FinishModel(IConnectionModel model, bool full) => model.InvalidateCache();

    /// <summary>No rounding, where no pre-design settings give one.</summary>
    public virtual PreferredRounding GetPreferredRounding() => PreferredRounding.None;

    public ICollection<int> DeactivatedBeams { get; } = new List<int>();

    /// <summary>The sections known to the context, by name.</summary>
    public IDictionary<string, ICrossSection> CrossSections { get; } = new Dictionary<string, ICrossSection>();

    public ICrossSection GetCrossSectionByName(string name, string materialName) => name != null && CrossSections.TryGetValue(name, out ICrossSection section) ? section : null;

    public double DefaultBeamSegmentLength { get; set; }

    public double MemberLengthRatio { get; } = SettingsSteelDefaults.DefaultMemberLengthRatio;

    public double MaxDiameterCHS { get; set; }

    public int SupportedMemberId { get; set; }

    public bool PlateWeldClashCheck { get; set; }
  }
}
