using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

/// <summary>
///  Výsledky posouzení nosníků patra.
///  Nejsou odvozeny od <see cref="LocalProfileResults"/>, protože se nepoužívají profily.
/// </summary>
public class FloorBeamResults : ICheckResults
{
    /// <summary>
    /// Starts at -1, outside any list index range, until a caller sets it.
    /// </summary>
    private int selectedResultIndex = -1;

    /// <summary>
    /// Also starts at -1 rather than 0 until set.
    /// </summary>
    private int beamsInGroup = -1;

    /// <summary>
    ///  Kombinace.
    /// </summary>
    public IList<LoadingResult> LoadingResults { get; set; }

    /// <summary>
    ///  Výsledky za nosník v patře.
    /// </summary>
    public IList<FloorBeamResult> ProfileResults { get; set; }
    public int SelectedResultIndex { get => selectedResultIndex; set => selectedResultIndex = value; }
    public ConnectionsResults? Connections { get; set; }
    public int BeamsInGroup { get => beamsInGroup; set => beamsInGroup = value; }
    public bool LocalEffects { get; set; }

    public StabilityRestriction PurlinStability { get; set; }

    /// <summary>
    /// Starts as UnknownProfileType until a caller selects a type.
    /// </summary>
    private ProfileType selectedProfileType = ProfileType.None;
    public ProfileType SelectedProfileType { get => selectedProfileType; set => selectedProfileType = value; }
    /// <summary>
    /// Only Reactions is created up front; LoadingResults, ProfileResults, Connections and
    /// PurlinStability keep their defaults until assigned.
    /// </summary>
    public LoadCasesModelReaction3D Reactions { get; set; } = new();
}
