using Pelvilor.CalcController.Checks;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

/// <summary>
///  Výsledky pro posouzení z jednoho FEM modelu (tedy fenomén).
/// </summary>
public class GirderResults : ICheckResults
{
    /// <summary>
    /// Extreme, Fem and FemFireResistance are nullable and stay null until filled.
    /// </summary>
    public ProfileResult? Extreme { get; set; }

    public FemResults? Fem { get; set; }

    public FemResults? FemFireResistance { get; set; }

    /// <summary>
    /// The setter is internal, so only this assembly can change the flag.
    /// </summary>
    public bool UpdateFireResistanceMethod { get; internal set; }

    public LoadCasesModelReaction3D Reactions { get; set; } = new();
}
