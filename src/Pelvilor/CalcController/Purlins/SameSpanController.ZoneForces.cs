/*
 * Runs the ultimate-limit-state checks for a same-span purlin series across three zones, using one
 * set of section forces built from the first combination that has a ULS part. The zones are taken
 * in order: index 0 (sections 0–1), index 1 (sections 2–4) and index 2 (sections 5–10). For each
 * zone that carries force, the particle state is copied into the shared calculator and the section
 * checks run. A stability ratio then comes either from composite resistance calls or from a
 * maximum interaction ratio, and both are merged into that zone's ProfileResult. The calculator
 * and the two BucklingParameters objects are shared across the zones; the objects get their
 * StrutsCount overwritten before zones 1 and 2.
 */
using CI;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel;
using Pelvilor.Common.Helpers;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        /// <summary>
        /// Writes results into profileResultList in place and returns nothing. inputParamsList,
        /// selectedProfileCharsList, profileResultList and purlinSerie.ExtendedData are indexed 0
        /// to 2, so each needs at least three entries. The built section force list is indexed up
        /// to 10, so it needs at least eleven.
        /// </summary>
        private static void CalculateSameSpanForces(ProfileCheckCalculator3 calculator, ParticleState particleState, SameSpanData purlinSerie, IList<InputParams> inputParamsList, ProfileChars[] selectedProfileCharsList, IList<ProfileResult> profileResultList, VariableSpanData variableSpanData, VariableSpanFemResultsService femResults, IList<IDangerousCombinationUlsSls> dangerousCombinations)
        {
            // When no zone carries force, nothing is computed and profileResultList keeps whatever
            // it held before.
            if (inputParamsList.Any(ip => ip.HasForce))
            {
                // Only the first combination with a non-null ULS part is used; its load situation
                // later decides which end-condition calls run in every zone.
                IDangerousCombinationUlsSls dangerousComb = dangerousCombinations.FirstOrDefault(dc => dc.Uls != null);
                // A mask aligned with inputParamsList, true for zones without force. It goes to
                // the builder and is also checked before each zone's stability work.
                var noForce = inputParamsList.Select(ip => !ip.HasForce).ToArray();
                var tuple = BuildSectionForcesAndDeflections(dangerousComb, femResults, variableSpanData, noForce);
                // The normal force for the whole list is set from zone 0's Q only.
                var sectionForcesList = SectionForcesHelper.SetNormalForce(tuple.Item1, inputParamsList[0].Q);
                // One lateral-unbraced flag per zone (Ed1 for zone 0, Ed2 for zone 1, Span for
                // zone 2). A flag becomes true when the shear-capacity test fails, and it is
                // passed as the last argument of the composite resistance calls.
                bool isLatUnbrac0Ed1 = false, isLatUnbrac0Ed2 = false, isLatUnbrac0Span = false;

                // Q is treated as zero within 1e-10; a zero Q skips the shear test and leaves the
                // flag false.
                if (!inputParamsList[0].Q.IsEqual(0, 1e-10))
                {
                    if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[0].Q, sectionForcesList[1].M, selectedProfileCharsList[0], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                    {
                        isLatUnbrac0Ed1 = true;
                    }
                }
                if (!inputParamsList[1].Q.IsEqual(0, 1e-10))
                {
                    if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[1].Q, sectionForcesList[4].M, selectedProfileCharsList[1], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                    {
                        isLatUnbrac0Ed2 = true;
                    }
                }
                if (!inputParamsList[2].Q.IsEqual(0, 1e-10))
                {
                    // Uses the larger signed moment of sections 7 and 10, not the larger
                    // magnitude: for M7 = -12 and M10 = 5 it passes 5.
                    if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[2].Q, Math.Max(sectionForcesList[7].M, sectionForcesList[10].M), selectedProfileCharsList[2], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                    {
                        isLatUnbrac0Span = true;
                    }
                }

                // The two parameter sets share length, struts count, distortion and most
                // delegates. They differ only in the BetaFireResistance delegate: interior uses
                // the alternate load factors, end uses the standard ones.
                var interiorBuckling = new ProfileCheckCalculator3.BucklingParameters
                {
                    Length = purlinSerie.BayLength,
                    StrutsCount = purlinSerie.ExtendedData[0].StrutsCount,
                    Eta = ElongationCalculator.GetSectionCoefficients,
                    KappaR = ElongationCalculator.CalculateCapacity,
                    L0 = ElongationCalculator.ApplyBracingFactor,
                    M0fz = ElongationCalculator.CalculateUniformMoment,
                    Distorsion = purlinSerie.CalculationSettings.Distorsion,
                    BetaFireResistance = ElongationCalculator.GetLoadFactorsAlternate
                };
                // Zone 0 passes this set to its composite resistance calls; zones 1 and 2 pass
                // interiorBuckling, though both objects are updated per zone.
                var endBuckling = new ProfileCheckCalculator3.BucklingParameters
                {
                    Length = purlinSerie.BayLength,
                    StrutsCount = purlinSerie.ExtendedData[0].StrutsCount,
                    Eta = ElongationCalculator.GetSectionCoefficients,
                    KappaR = ElongationCalculator.CalculateCapacity,
                    L0 = ElongationCalculator.ApplyBracingFactor,
                    M0fz = ElongationCalculator.CalculateUniformMoment,
                    Distorsion = purlinSerie.CalculationSettings.Distorsion,
                    BetaFireResistance = ElongationCalculator.GetLoadFactorsStandard
                };

                // Loads zone 0's particle entry into the calculator before its section checks.
                // With no particle state the calculator is used as it stands.
                particleState?.CopyEntry(calculator, 0);
                IList<Calibration> checks = calculator.CalculateSectionChecks(sectionForcesList, selectedProfileCharsList[0], BuildDistorsionCalculation(purlinSerie));

                // Stays 0 when zone 0 has no force, so FindUpIndex then receives a zero stability
                // ratio for it.
                double maxDeflectionVector0 = 0;
                double maxDeflectionVector;
                if (!noForce[0])
                {
                    var pStability = purlinSerie.PurlinStability;
                    double? bPanelAdditionalSpanFiAdd = null;
                    // For sandwich panels the panel result is computed first. The restriction is
                    // then switched to None so the composite resistance path below runs. The sixth
                    // argument is true here and false for the other zones.
                    if (pStability.IsSandwichPanel())
                    {
                        // PanelsPUR_PIR selects the PUR data; any other sandwich-panel restriction
                        // uses the MW data.
                        SandwichPanelData bPanelSData = purlinSerie.PurlinStability == StabilityRestriction.PanelsPUR_PIR ? purlinSerie.SandwichPanelDataPUR : purlinSerie.SandwichPanelDataMW;
                        var pspResult = calculator.CalculateSandwichPanel(purlinSerie.PurlinStability, selectedProfileCharsList[0], purlinSerie.BayLength, purlinSerie.CalculationSettings.Condition_ForSP, bPanelSData, true, 1);
                        pStability = StabilityRestriction.None;
                        // A non-null panel result is stored, and the additional span value becomes
                        // 0. Being non-null, it forces the standard end-condition call under a
                        // MinusPlus load situation.
                        if (pspResult != null)
                        {
                            profileResultList[0].SandwichPanel = pspResult;
                            bPanelAdditionalSpanFiAdd = 0;
                        }
                    }

                    // Reached with no restriction or after the sandwich-panel branch; every other
                    // restriction goes to the interaction-ratio branch.
                    if (pStability == StabilityRestriction.None)
                    {
                        var upliftCoefficient = GetUpliftCoefficient(inputParamsList[0], selectedProfileCharsList[0]);
                        var mMax = Math.Abs(sectionForcesList[0].M);

                        // The flag is recomputed here from section 0's moment magnitude, replacing
                        // the value set from section 1 above.
                        isLatUnbrac0Ed1 = false;
                        if (!inputParamsList[0].Q.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[0].Q, mMax, selectedProfileCharsList[0], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                            {
                                isLatUnbrac0Ed1 = true;
                            }
                        }

                        mMax = Math.Abs(sectionForcesList[1].M);
                        // Reduced end condition, evaluated with section 1's moment magnitude and
                        // the flag derived from section 0.
                        double deflectionVector0 = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[0], endBuckling, upliftCoefficient, inputParamsList[0].Q, mMax, true, true, bPanelAdditionalSpanFiAdd, ProfileCheckCalculator3.EndCondition.Reduced, false, isLatUnbrac0Ed1);

                        // The standard end-condition call below uses section 0's moment magnitude.
                        mMax = Math.Abs(sectionForcesList[0].M);
                        isLatUnbrac0Ed1 = false;
                        if (!inputParamsList[0].Q.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[0].Q, mMax, selectedProfileCharsList[0], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                            {
                                isLatUnbrac0Ed1 = true;
                            }
                        }

                        // Stays 0 when no standard call runs, so the reduced result alone governs
                        // the maximum.
                        double crViaFactorsReturn = default(double);
                        // Under MinusPlus, the standard call runs only when a panel result exists
                        // or the zone is flagged laterally unbraced.
                        if (dangerousComb.Uls?.LoadSituation == LoadSituationType.MinusPlus)
                        {
                            if (bPanelAdditionalSpanFiAdd != null || isLatUnbrac0Ed1)
                            {
                                crViaFactorsReturn = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[0], endBuckling, upliftCoefficient, inputParamsList[0].Q, mMax, true, true, bPanelAdditionalSpanFiAdd, ProfileCheckCalculator3.EndCondition.Standard, false, isLatUnbrac0Ed1);
                            }
                        }

                        // Any other load situation, including a null ULS part, always runs the
                        // standard call.
                        if (dangerousComb.Uls?.LoadSituation != LoadSituationType.MinusPlus)
                        {
                            crViaFactorsReturn = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[0], endBuckling, upliftCoefficient, inputParamsList[0].Q, mMax, true, true, bPanelAdditionalSpanFiAdd, ProfileCheckCalculator3.EndCondition.Standard, false, isLatUnbrac0Ed1);
                        }

                        // The governing ratio is the larger of the two calls: for 0.82 reduced and
                        // 0.91 standard, 0.91 is kept.
                        maxDeflectionVector0 = Math.Max(deflectionVector0, crViaFactorsReturn);
                    }
                    else
                    {

                        // Takes the largest moment magnitude over sections 1 and 2. This throws
                        // if no section force has either id.
                        var mVector_1_2 = sectionForcesList.Where(sf => sf.SectionId == 1 || sf.SectionId == 2).Max(sf => Math.Abs(sf.M));

                        // l1 comes from DivideByCount applied to the bay length and zone 0's
                        // struts count.
                        int strutsCount = purlinSerie.ExtendedData[0].StrutsCount;
                        double l1 = ProfileCheckCalculator3.DivideByCount(purlinSerie.BayLength, strutsCount, null);
                        // Zone 0 builds its moment rows from the end-span coefficients with the
                        // standard load factors; zones 1 and 2 use the interior coefficients with
                        // the alternate factors.
                        var moments = PurlinReportBase.ConvertRows(ElongationCalculator.GetEndSpanCoefficients(strutsCount, purlinSerie.CalculationSettings), selectedProfileCharsList[0], purlinSerie.CalculationSettings, true, ElongationCalculator.GetLoadFactorsStandard, strutsCount);

                        // The bay length is passed both before and after l1.
                        maxDeflectionVector0 = calculator.CalculateMaxInteractionRatio(selectedProfileCharsList[0],
                                                            purlinSerie.BayLength,
                                                            l1,
                                                            purlinSerie.BayLength,
                                                            inputParamsList[0].Q,
                                                            mVector_1_2,
                                                            moments);
                    }
                }

                // Merges the section checks and the stability ratio into zone 0's result,
                // restricted to section indices 0 and 1.
                ProfileCheckBase.FindUpIndex(profileResultList[0], checks, maxDeflectionVector0, new int[] { 0, 1 });
                profileResultList[0].CombinationCriticalUplift = inputParamsList[0].CriticalUplift_RelativeShear;

                //Вторая опора - поле
                particleState?.CopyEntry(calculator, 1);
                // Zone 1 checks the same full section force list against profile 1, after its own
                // particle entry is copied in.
                checks = calculator.CalculateSectionChecks(sectionForcesList, selectedProfileCharsList[1], BuildDistorsionCalculation(purlinSerie));
                // Both parameter objects are changed in place; zone 2 overwrites these counts
                // again.
                endBuckling.StrutsCount = purlinSerie.ExtendedData[1].StrutsCount;
                interiorBuckling.StrutsCount = purlinSerie.ExtendedData[1].StrutsCount;

                maxDeflectionVector = 0;
                if (!noForce[1])
                {
                    var pStability = purlinSerie.PurlinStability;
                    double? bPanelAdditionalSpanFiAdd4 = null;
                    // Same sandwich-panel handling as zone 0, with false as the end flag.
                    if (pStability.IsSandwichPanel())
                    {
                        SandwichPanelData bPanelSData = purlinSerie.PurlinStability == StabilityRestriction.PanelsPUR_PIR ? purlinSerie.SandwichPanelDataPUR : purlinSerie.SandwichPanelDataMW;
                        var pspResult = calculator.CalculateSandwichPanel(purlinSerie.PurlinStability, selectedProfileCharsList[1], purlinSerie.BayLength, purlinSerie.CalculationSettings.Condition_ForSP, bPanelSData, false, 1);
                        pStability = StabilityRestriction.None;
                        if (pspResult != null)
                        {
                            profileResultList[1].SandwichPanel = pspResult;
                            bPanelAdditionalSpanFiAdd4 = 0;
                        }
                    }

                    if (pStability == StabilityRestriction.None)
                    {

                        var upliftCoefficient = GetUpliftCoefficient(inputParamsList[1], selectedProfileCharsList[1]);
                        // The flag uses the smaller magnitude of sections 2 and 3: for M2 = -8 and
                        // M3 = 6 it uses 6, while the standard call further down uses 8.
                        var mMax = Math.Min(Math.Abs(sectionForcesList[2].M), Math.Abs(sectionForcesList[3].M));

                        isLatUnbrac0Ed2 = false;
                        if (!inputParamsList[1].Q.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[1].Q, mMax, selectedProfileCharsList[1], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                            {
                                isLatUnbrac0Ed2 = true;
                            }
                        }

                        mMax = Math.Abs(sectionForcesList[4].M);
                        // Reduced end condition with section 4's moment magnitude. The seventh
                        // argument is false here, unlike zone 0.
                        double deflectionVector0 = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[1], interiorBuckling, upliftCoefficient, inputParamsList[1].Q, mMax, true, false, bPanelAdditionalSpanFiAdd4, ProfileCheckCalculator3.EndCondition.Reduced, false, isLatUnbrac0Ed2);

                        mMax = Math.Min(Math.Abs(sectionForcesList[2].M), Math.Abs(sectionForcesList[3].M));
                        isLatUnbrac0Ed2 = false;
                        if (!inputParamsList[1].Q.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[1].Q, mMax, selectedProfileCharsList[1], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                            {
                                isLatUnbrac0Ed2 = true;
                            }
                        }

                        double crViaFactorsReturn = 0;
                        // The standard call takes the larger magnitude of sections 2 and 3.
                        mMax = Math.Max(Math.Abs(sectionForcesList[2].M), Math.Abs(sectionForcesList[3].M));
                        // Same MinusPlus rule as zone 0: a standard call runs only with a panel
                        // result or a set flag; otherwise crViaFactorsReturn stays 0.
                        if (dangerousComb.Uls?.LoadSituation == LoadSituationType.MinusPlus)
                        {
                            if (bPanelAdditionalSpanFiAdd4 != null || isLatUnbrac0Ed2)
                            {
                                crViaFactorsReturn = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[1], interiorBuckling, upliftCoefficient, inputParamsList[1].Q, mMax, true, false, bPanelAdditionalSpanFiAdd4, ProfileCheckCalculator3.EndCondition.Standard, false, isLatUnbrac0Ed2);
                            }
                        }

                        if (dangerousComb.Uls?.LoadSituation != LoadSituationType.MinusPlus)
                        {
                            crViaFactorsReturn = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[1], interiorBuckling, upliftCoefficient, inputParamsList[1].Q, mMax, true, false, bPanelAdditionalSpanFiAdd4, ProfileCheckCalculator3.EndCondition.Standard, false, isLatUnbrac0Ed2);
                        }

                        // Zone 1's ratio is the larger of the reduced and standard results.
                        maxDeflectionVector = Math.Max(deflectionVector0, crViaFactorsReturn);
                    }
                    else
                    {
                        // Selects by list position (entries 2, 3 and 4), not by SectionId as zone
                        // 0's branch does.
                        var mVector2_3 = sectionForcesList.Skip(2).Take(3).Max(sf => Math.Abs(sf.M));
                        int strutsCount = purlinSerie.ExtendedData[1].StrutsCount;
                        double l1 = ProfileCheckCalculator3.DivideByCount(purlinSerie.BayLength, strutsCount, null);
                        // Interior-span coefficients with the alternate load factors, sized by
                        // zone 1's struts count.
                        var moments = PurlinReportBase.ConvertRows(ElongationCalculator.GetInteriorSpanCoefficients(strutsCount, purlinSerie.CalculationSettings), selectedProfileCharsList[1], purlinSerie.CalculationSettings, true, ElongationCalculator.GetLoadFactorsAlternate, strutsCount);

                        maxDeflectionVector = calculator.CalculateMaxInteractionRatio(selectedProfileCharsList[1],
                                                                purlinSerie.BayLength,
                                                                l1,
                                                                purlinSerie.BayLength,
                                                                inputParamsList[1].Q,
                                                                mVector2_3,
                                                                moments);
                    }
                }

                // Stores zone 1's outcome, restricted to section indices 2, 3 and 4.
                ProfileCheckBase.FindUpIndex(profileResultList[1], checks, maxDeflectionVector, new int[] { 2, 3, 4 });
                profileResultList[1].CombinationCriticalUplift = inputParamsList[1].CriticalUplift_RelativeShear;

                //Третяя опора - поле 
                particleState?.CopyEntry(calculator, 2);
                // Zone 2 uses profile 2 and its own particle entry.
                checks = calculator.CalculateSectionChecks(sectionForcesList, selectedProfileCharsList[2], BuildDistorsionCalculation(purlinSerie));
                endBuckling.StrutsCount = purlinSerie.ExtendedData[2].StrutsCount;
                interiorBuckling.StrutsCount = purlinSerie.ExtendedData[2].StrutsCount;

                maxDeflectionVector = 0;
                if (!noForce[2])
                {
                    var pStability = purlinSerie.PurlinStability;
                    double? bPanelAdditionalSpanFiAdd = null;
                    if (pStability.IsSandwichPanel())
                    {
                        SandwichPanelData bPanelSData = purlinSerie.PurlinStability == StabilityRestriction.PanelsPUR_PIR ? purlinSerie.SandwichPanelDataPUR : purlinSerie.SandwichPanelDataMW;
                        var pspResult = calculator.CalculateSandwichPanel(purlinSerie.PurlinStability, selectedProfileCharsList[2], purlinSerie.BayLength, purlinSerie.CalculationSettings.Condition_ForSP, bPanelSData, false, 1);
                        pStability = StabilityRestriction.None;
                        if (pspResult != null)
                        {
                            profileResultList[2].SandwichPanel = pspResult;
                            bPanelAdditionalSpanFiAdd = 0;
                        }
                    }

                    if (pStability == StabilityRestriction.None)
                    {
                        var upliftCoefficient = GetUpliftCoefficient(inputParamsList[2], selectedProfileCharsList[2]);
                        // The flag uses the smallest magnitude among sections 5, 6, 8 and 9;
                        // sections 7 and 10 are kept for the reduced call.
                        var mMax = MathHelper.Min(new double[]
                                           {
                                           Math.Abs(sectionForcesList[5].M),
                                           Math.Abs(sectionForcesList[6].M),
                                           Math.Abs(sectionForcesList[8].M),
                                           Math.Abs(sectionForcesList[9].M)
                                           });

                        isLatUnbrac0Span = false;
                        if (!inputParamsList[2].Q.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[2].Q, mMax, selectedProfileCharsList[2], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                            {
                                isLatUnbrac0Span = true;
                            }
                        }

                        // Takes the larger magnitude of sections 7 and 10: for -12 and 5 it gives
                        // 12, unlike the signed maximum used for the early flag.
                        mMax = Math.Abs(MathHelper.MaxAbs(sectionForcesList[7].M, sectionForcesList[10].M));

                        // Reduced end condition for zone 2 with interior buckling parameters.
                        double deflectionVector5 = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[2], interiorBuckling, upliftCoefficient, inputParamsList[2].Q, mMax, true, false, bPanelAdditionalSpanFiAdd, ProfileCheckCalculator3.EndCondition.Reduced, false, isLatUnbrac0Span);

                        // The same four span moments feed both the flag (smallest magnitude) and
                        // the standard call (largest magnitude).
                        var spanMoments = new double[] { sectionForcesList[5].M, sectionForcesList[6].M, sectionForcesList[8].M, sectionForcesList[9].M };
                        mMax = spanMoments.Min(m => Math.Abs(m));
                        isLatUnbrac0Span = false;
                        if (!inputParamsList[2].Q.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(inputParamsList[2].Q, mMax, selectedProfileCharsList[2], purlinSerie.CalculationSettings.CompressedFlangeCoeff))
                            {
                                isLatUnbrac0Span = true;
                            }
                        }

                        double crViaFactorsReturn = 0;
                        mMax = spanMoments.Max(m => Math.Abs(m));
                        // Same MinusPlus gating as the other zones.
                        if (dangerousComb.Uls?.LoadSituation == LoadSituationType.MinusPlus)
                        {
                            if (bPanelAdditionalSpanFiAdd != null || isLatUnbrac0Span)
                            {
                                crViaFactorsReturn = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[2], interiorBuckling, upliftCoefficient, inputParamsList[2].Q, mMax, true, false, bPanelAdditionalSpanFiAdd, ProfileCheckCalculator3.EndCondition.Standard, false, isLatUnbrac0Span);
                            }
                        }

                        if (dangerousComb.Uls?.LoadSituation != LoadSituationType.MinusPlus)
                        {
                            crViaFactorsReturn = calculator.CalculateCompositeResistanceDetailed(selectedProfileCharsList[2], interiorBuckling, upliftCoefficient, inputParamsList[2].Q, mMax, true, false, bPanelAdditionalSpanFiAdd, ProfileCheckCalculator3.EndCondition.Standard, false, isLatUnbrac0Span);
                        }

                        // Zone 2's ratio is the larger of the reduced and standard results.
                        maxDeflectionVector = Math.Max(deflectionVector5, crViaFactorsReturn);
                    }
                    else
                    {
                        // Skip(5) takes every entry from position 5 to the end of the list, so any
                        // entries past 10 are also included.
                        var mVector5_6_7_8_9_10 = sectionForcesList.Skip(5).Max(sf => Math.Abs(sf.M));
                        int strutsCount = purlinSerie.ExtendedData[2].StrutsCount;
                        double l1 = ProfileCheckCalculator3.DivideByCount(purlinSerie.BayLength, strutsCount, null);
                        // Interior coefficients with the alternate factors, sized by zone 2's
                        // struts count.
                        var moments = PurlinReportBase.ConvertRows(ElongationCalculator.GetInteriorSpanCoefficients(strutsCount, purlinSerie.CalculationSettings), selectedProfileCharsList[2], purlinSerie.CalculationSettings, true, ElongationCalculator.GetLoadFactorsAlternate, strutsCount);

                        maxDeflectionVector = calculator.CalculateMaxInteractionRatio(selectedProfileCharsList[2],
                                                                purlinSerie.BayLength,
                                                                l1,
                                                                purlinSerie.BayLength,
                                                                inputParamsList[2].Q,
                                                                mVector5_6_7_8_9_10,
                                                                moments);
                    }
                }

                // Stores zone 2's outcome, restricted to section indices 5 through 10.
                ProfileCheckBase.FindUpIndex(profileResultList[2], checks, maxDeflectionVector, new int[] { 5, 6, 7, 8, 9, 10 });
                // Zone 2's critical uplift value is copied from its input parameters, as for the
                // other zones.
                profileResultList[2].CombinationCriticalUplift = inputParamsList[2].CriticalUplift_RelativeShear;
            }
        }
    }
}
