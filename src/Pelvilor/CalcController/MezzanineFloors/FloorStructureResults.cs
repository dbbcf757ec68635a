using System.Collections.Generic;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

/// <summary>
///  Výsledky posouzení nosníků patra.
///  Nejsou odvozeny od <see cref="LocalProfileResults"/>, protože se nepoužívají profily.
/// </summary>
public class FloorStructureResults : ICheckResults
{
    /// <summary>
    /// BeamsA and BeamsB are separate lists of beam group results; neither is created here, so both
    /// stay null until assigned.
    /// </summary>
    public IList<FloorBeamResults> BeamsA { get; set; }

    public IList<FloorBeamResults> BeamsB { get; set; }

    /// <summary>
    /// Unlike the beam lists, this is a concrete List of wrapped loads.
    /// </summary>
    public List<LoadForceWrapper> BeamsReactions { get; set; }

    public GirdersResults? Girders { get; set; }

    public ConnectionsResults? Connections { get; set; }

    public double RefProfileHeight { get; set; }

    public Pelvilor.DataModel.StabilityRestriction PurlinStability { get; set; }
}
