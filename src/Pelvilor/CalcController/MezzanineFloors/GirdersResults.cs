using Pelvilor.CalcController.Checks;
using System.Collections.Generic;
using Pelvilor.DataModel;
using System.Runtime.Serialization;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

/// <summary>
///  Výsledky posouzení nosníků patra.
///  Nejsou odvozeny od <see cref="LocalProfileResults"/>, protože se nepoužívají profily.
/// </summary>
public class GirdersResults 
{
    /// <summary>
    /// Starts at -1, outside any list index range, until set.
    /// </summary>
    private int selectedResultIndex = -1;

    /// <summary>
    ///  Výsledky za nosníky.
    /// </summary>
    [DataMember]
    public IList<GirderResults> ProfileResults { get; set; }

    [DataMember]
    public StabilityRestriction PurlinStability { get; set; }

    [DataMember]
    public int SelectedResultIndex { get => selectedResultIndex; set => selectedResultIndex = value; }

    /// <summary>
    /// Created empty so Reactions is not null after construction, while ProfileResults stays null
    /// until assigned.
    /// </summary>
    [DataMember]
    public LoadCasesModelReaction3D Reactions { get; set; } = new();
}
