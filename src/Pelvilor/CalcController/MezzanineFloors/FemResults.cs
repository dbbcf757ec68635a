/*
 * Holds one FEM output: a list of section forces, lists of deflection and reaction values, and
 * three separate SectionForces entries for the bending, shear and web crash extremes.
 */
using Pelvilor.CalcController.Checks;
using System.Collections.Generic;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

public sealed class FemResults
{
    private IList<SectionForces> forceMap;

    public IList<SectionForces> Forces { get => forceMap; set => forceMap = value; }

    public IList<double> Deflections { get; set; }

    public IList<double> Reactions { get; set; }

    public SectionForces ExtremeBendingForces { get; set; }

    public SectionForces ExtremeShearForces { get; set; }

    public SectionForces ExtremeWebCrashForces { get; set; }
}
