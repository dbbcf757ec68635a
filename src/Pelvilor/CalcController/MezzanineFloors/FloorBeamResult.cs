/*
 * Pairs a beam's profile result with its FEM results and an optional fire-resistance FEM set.
 */
using Pelvilor.CalcController.Checks;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

public class FloorBeamResult
{
    /// <summary>
    /// Throws NullReferenceException while ProfileResult is null, because the operator only
    /// silences the compiler warning.
    /// </summary>
    public string? Profile => ProfileResult!.Profile;

    public ProfileResult? ProfileResult { get; set; }

    public FemResults Fem { get; set; }

    public FemResults? FemFireResistance { get; internal set; }


}
