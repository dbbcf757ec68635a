/*
 * Declares steps for building extreme section forces: InitSectionForces and Init set up a result
 * holder, AddSectionForces works from force functions and load-case combination results,
 * SumWithCoeff combines two holders with a coefficient, and AddSectionForcesForCheck yields a list
 * for checks.
 */
using System;
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
namespace Pelvilor.CalcController.Universal;

/// <summary>
/// Extreme index with internal forces
/// </summary>
public interface ICombinationResultsExtremeIndex
{
    void AddSectionForces(Func<double, SectionForces3D> f, Func<double, double> fuz, CombinationResultsExtremeSectionForces cresSectionForcesI, CombinationResultsExtremeSectionForces cresSectionForcesI2, Pelvilor.Common.Results.LoadCaseCombiResults results);

    void AddSectionForcesForCheck(out List<SectionForces3D> sectionForces2D, CombinationResultsExtremeSectionForces resultC);

    /// <summary>
    /// resultCI is passed by reference, so Init may replace the holder, not only fill it.
    /// </summary>
    void Init(ref CombinationResultsExtremeSectionForces resultCI, IList<SectionForces3D> results);

    void InitSectionForces(out CombinationResultsExtremeSectionForces resultSW);

    void SumWithCoeff(CombinationResultsExtremeSectionForces resultCI, CombinationResultsExtremeSectionForces resultSWI, float coeff, double e, double idefl);
}
