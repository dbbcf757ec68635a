/*
 * Runs the ultimate-limit-state checks of a three-span purlin for every combination that carries
 * ULS data, and reduces them to one result per span. For each combination it builds section forces
 * and deflections, splits the force entries by span (entries 0–1, 2–4, and 5 onward), and checks
 * each span with cross-section checks plus either a composite buckling resistance or a strut-based
 * interaction ratio. Per-span results are collected for every combination, then
 * AssignDeflectionMaxima writes one value per span into results and negativeDeflectionInfo. The
 * span steps share checkController, the buckling parameter objects and the stability and
 * panelStiffness locals, which are reset before each span.
 */
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using System;
using System.Linq;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using CI;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        #region Private Функции

        /// <summary>
        /// results and negativeDeflectionInfo are written at indices 0–2, and combiParams,
        /// countryKey and data.ExtendedData are read at 0–2, so each needs at least three entries;
        /// load becomes the buckling Length for every span.
        /// </summary>
        private void CalculateSameSpanResults(ProfileCheckCalculator3 checkController,
            ParticleState progress, SameSpanData data, IList<Checks.InputParams> combiParams,
            ProfileChars[] countryKey, double load, IList<ProfileResult> results, IList<NegativeDeflectionInfo> negativeDeflectionInfo,
            VariableSpanData initialData, VariableSpanFemResultsService variableSpanFemResultsProvider, IList<IDangerousCombinationUlsSls> uls)
        {
            // собираем внутренние усилия для всех сочетаний
            List<ValueTuple<ProfileResult, NegativeDeflectionInfo>>[] profileItemsByFactors = new List<ValueTuple<ProfileResult, NegativeDeflectionInfo>>[3]
            {
                new List<ValueTuple<ProfileResult, NegativeDeflectionInfo>>(),
                new List<ValueTuple<ProfileResult, NegativeDeflectionInfo>>(),
                new List<ValueTuple<ProfileResult, NegativeDeflectionInfo>>()
            };

            // Combinations without ULS data are skipped entirely, so they add no entry to any
            // span's list.
            foreach (var item in uls.Where(x => x.Uls != null))
            {
                // Item1 holds the section force entries and Item2 holds the per-span deflection
                // info, with Item2 indexed 0–2 by span.
                var loadResults = BuildSectionForcesAndDeflections(item, variableSpanFemResultsProvider, initialData, null);
                // The normal force of the first span's parameters is applied to the force entries
                // of all spans.
                var internalForces = SectionForcesHelper.SetNormalForce(loadResults.Item1, combiParams[0].N);

                var hasForceInSpan1 = false;
                var hasForceInSpan2 = false;
                var hasForceInSpan3 = false;

                // These three flags are only set for load-cross combinations with a non-zero
                // normal force (tolerance 1e-10); each is the inverse of IsWithinShearCapacity,
                // evaluated at the span's own moment entry.
                if (item.Uls.CombiDescr.CombiRule.IsLoadCrossCombination())
                {
                    if (!combiParams[0].N.IsEqual(0d, 1e-10))
                    {
                        // Span 1 is judged at force entry 1, the second of its two entries.
                        hasForceInSpan1 = !ProfileCheckBase.IsWithinShearCapacity(combiParams[0].N, internalForces[1].M, countryKey[0], data.CalculationSettings.CompressedFlangeCoeff);
                    }
                }
                if (item.Uls.CombiDescr.CombiRule.IsLoadCrossCombination())
                {
                    if (!combiParams[1].N.IsEqual(0d, 1e-10))
                    {
                        hasForceInSpan2 = !ProfileCheckBase.IsWithinShearCapacity(combiParams[1].N, internalForces[4].M, countryKey[1], data.CalculationSettings.CompressedFlangeCoeff);
                    }
                }
                if (item.Uls.CombiDescr.CombiRule.IsLoadCrossCombination())
                {
                    if (!combiParams[2].N.IsEqual(0d, 1e-10))
                    {
                        // Span 3 uses the larger signed moment of entries 7 and 10; for example M7
                        // = -4 and M10 = 3 gives 3, not the larger magnitude.
                        hasForceInSpan3 = !ProfileCheckBase.IsWithinShearCapacity(combiParams[2].N, Math.Max(internalForces[7].M, internalForces[10].M), countryKey[2], data.CalculationSettings.CompressedFlangeCoeff);
                    }
                }


                var isNegativeDeflectionSpan1 = false;
                var isNegativeDeflectionSpan2 = false;
                var isNegativeDeflectionSpan3 = false;

                // A missing deflection entry for a span counts as no negative deflection, through
                // the null-conditional and the false default.
                isNegativeDeflectionSpan1 = loadResults.Item2[0]?.IsNegativeDeflection ?? false;
                isNegativeDeflectionSpan2 = loadResults.Item2[1]?.IsNegativeDeflection ?? false;
                isNegativeDeflectionSpan3 = loadResults.Item2[2]?.IsNegativeDeflection ?? false;

                // не смотря ни на что в сочетаниях типа ForceLocal нужно считать все 

                if (item.Uls?.LoadSituation == LoadSituationType.ForceLocal)
                {
                    // Clearing the flags here also means no NegativeDeflectionInfo is stored for
                    // any span of a ForceLocal combination.
                    isNegativeDeflectionSpan1 = false;
                    isNegativeDeflectionSpan2 = false;
                    isNegativeDeflectionSpan3 = false;
                }



                // Each combination gets fresh result objects per span; they are only filled by
                // FindDownIndex and the sandwich-panel and critical-combination assignments below.
                var checkResultFirstSpan = new ProfileResult();
                var checkResultSecondSpan = new ProfileResult();
                var checkResultThirdSpan = new ProfileResult();
                NegativeDeflectionInfo negativeDeflectionInfoFirstSpan = null;
                NegativeDeflectionInfo negativeDeflectionInfoSecondSpan = null;
                NegativeDeflectionInfo negativeDeflectionInfoThirdSpan = null;

                // Progress is reported per span index 0, 1, 2 before each span's checks; a null
                // progress is skipped.
                progress?.CopyEntry(checkController, 0);
                IList<Calibration> checkByParts;
                double calcResult;

                // Without a reinforcing profile, the first span's section checks run over all
                // force entries with the plain profile.
                if (data.ReinforceProfile == null)
                {
                    checkByParts = checkController.CalculateSectionChecks(internalForces, countryKey[0],
                              BuildDistorsionCalculation(data));
                }
                else
                {
                    // With reinforcement, only the first span's two force entries are checked,
                    // once with the combined profile and once with the plain one. The second check
                    // keeps the plain results but takes the Weight of the reinforced check for
                    // entry 1; the element is read, changed and written back, so this also works
                    // if Calibration is a struct.
                    var strutedProfile = countryKey[0].Add(data.ReinforceProfile.GetProfileChars(data.CountryCode));
                    var strutedParts = checkController.CalculateSectionChecks(internalForces.Take(2).ToArray(),
                           strutedProfile, BuildDistorsionCalculation(data));
                    checkByParts = checkController.CalculateSectionChecks(internalForces.Take(2).ToArray(),
                        countryKey[0], BuildDistorsionCalculation(data));
                    var strutedPart = checkByParts[1];

                    strutedPart.Weight = strutedParts[1].Weight;
                    checkByParts[1] = strutedPart;
                }
                // The two parameter sets differ only in BetaFireResistance (standard for the end
                // span, alternate for inner spans). Both start with span 1's strut count; only
                // innerSpanBuckling is used again for spans 2 and 3, after its StrutsCount is
                // updated.
                var endSpanBuckling = new ProfileCheckCalculator3.BucklingParameters
                {
                    StrutsCount = data.ExtendedData[0].StrutsCount,
                    Length = load,
                    Eta = ElongationCalculator.GetSectionCoefficients,
                    KappaR = ElongationCalculator.CalculateCapacity,
                    M0fz = ElongationCalculator.CalculateUniformMoment,
                    Distortion = data.CalculationSettings.Distorsion,
                    BetaFireResistance = ElongationCalculator.GetLoadFactorsStandard
                };
                var innerSpanBuckling = new ProfileCheckCalculator3.BucklingParameters
                {
                    StrutsCount = data.ExtendedData[0].StrutsCount,
                    Length = load,
                    Eta = ElongationCalculator.GetSectionCoefficients,
                    KappaR = ElongationCalculator.CalculateCapacity,
                    M0fz = ElongationCalculator.CalculateUniformMoment,
                    Distortion = data.CalculationSettings.Distorsion,
                    BetaFireResistance = ElongationCalculator.GetLoadFactorsAlternate
                };
                // Absolute maximum over entries 0 and 1; for example M = -12.5 and 8 gives 12.5.
                var maxMomentOfFirstSpan = internalForces.Take(2).Max(x => Math.Abs(x.M));

                var stability = data.PurlinStability;
                double? panelStiffness = null;
                // For sandwich panels the panel is computed first and the stability is then
                // treated as the default restriction, so the composite-resistance branch below
                // always runs for panels. The panel's stiffness K is passed on only when the panel
                // is marked for use in calculation.
                if (stability.IsSandwichPanel())
                {
                    var sandwichPanel = data.PurlinStability == StabilityRestriction.PanelsPUR_PIR ? data.SandwichPanelDataPUR : data.SandwichPanelDataMW;
                    // The true argument is passed only for the first span; spans 2 and 3 pass
                    // false.
                    var panel = checkController.CalculateSandwichPanel(data.PurlinStability, countryKey[0], data.BayLength, data.CalculationSettings.Condition_ForSP, sandwichPanel, true, 1);
                    stability = default(StabilityRestriction);
                    if (panel != null)
                    {
                        checkResultFirstSpan.SandwichPanel = panel;
                        if (panel.Use_ForCalculation)
                        {
                            panelStiffness = panel.K;
                        }
                    }
                }
                // The default enum value, or a sandwich panel mapped to it, takes the composite
                // resistance path; any other restriction uses struts and the interaction ratio.
                if (stability == default(StabilityRestriction))
                {
                    var downLoadCoefficient = GetDownLoadCoefficient(combiParams[0], countryKey[0]);
                    // The shear flag is recomputed here with an exact comparison to zero,
                    // replacing the value from the tolerance test above; in the strut branch that
                    // earlier value is never passed on.
                    hasForceInSpan1 = false;
                    if (item.Uls.CombiDescr.CombiRule.IsLoadCrossCombination())
                    {
                        if (!combiParams[0].N.Equals(0d))
                        {
                            hasForceInSpan1 = !ProfileCheckBase.IsWithinShearCapacity(combiParams[0].N, internalForces[1].M, countryKey[0], data.CalculationSettings.CompressedFlangeCoeff);
                        }
                    }
                    // Span 1 passes true for the flag that inner spans pass as false, together
                    // with endSpanBuckling; every span uses EndCondition.Reduced.
                    calcResult = checkController.CalculateCompositeResistanceDetailed(countryKey[0], endSpanBuckling, downLoadCoefficient, combiParams[0].N, maxMomentOfFirstSpan,
                        false, true, panelStiffness, ProfileCheckCalculator3.EndCondition.Reduced, isNegativeDeflectionSpan1, hasForceInSpan1);
                }
                else
                {
                    // The strut branch uses bay length and strut count to get bearing positions
                    // and converts end-span coefficient rows with the standard load factors into
                    // the resource table passed to the interaction-ratio check.
                    var supports = data.ExtendedData[0].StrutsCount;
                    var bearingPlaceMmStruts = ProfileCheckCalculator3.DivideByCount(data.BayLength, supports, null);
                    var combiResource = PurlinReportBase.ConvertRows(ElongationCalculator.GetEndSpanCoefficients(supports, data.CalculationSettings), countryKey[0], data.CalculationSettings, false,
                       ElongationCalculator.GetLoadFactorsStandard, supports);

                    calcResult = checkController.CalculateMaxInteractionRatio(countryKey[0], data.BayLength, bearingPlaceMmStruts, data.BayLength, combiParams[0].N, maxMomentOfFirstSpan,
                        combiResource);
                }



                // The indices name the force entries of this span, matching the slice used for its
                // maximum moment; the returned value is not used further.
                var finalCheck = ProfileCheckBase.FindDownIndex(checkResultFirstSpan, checkByParts, calcResult,
                    new[] { 0, 1 });
                // The critical combination comes from the span parameters, not from the loop item,
                // so every combination gets the same value for a span.
                checkResultFirstSpan.CombinationCriticalDownLoad = combiParams[0].CombinationCritical;
                if (isNegativeDeflectionSpan1)
                {
                    negativeDeflectionInfoFirstSpan = loadResults.Item2[0];
                }

                progress?.CopyEntry(checkController, 1);
                // Spans 2 and 3 always use all force entries and their own profile; the
                // reinforcing profile applies only to span 1.
                checkByParts = checkController.CalculateSectionChecks(internalForces, countryKey[1],
                        BuildDistorsionCalculation(data));
                endSpanBuckling.StrutsCount = data.ExtendedData[1].StrutsCount;
                innerSpanBuckling.StrutsCount = data.ExtendedData[1].StrutsCount;
                // Entries 2, 3 and 4 make up the second span.
                var maxMomentOfSecondSpan = internalForces.Skip(2).Take(3).Max(x => Math.Abs(x.M));
                stability = data.PurlinStability;
                panelStiffness = null;
                if (stability.IsSandwichPanel())
                {
                    var sandwichPanel = data.PurlinStability == StabilityRestriction.PanelsPUR_PIR ? data.SandwichPanelDataPUR : data.SandwichPanelDataMW;
                    // The flag is false for inner spans, unlike the first span's call.
                    var panel = checkController.CalculateSandwichPanel(data.PurlinStability, countryKey[1], data.BayLength, data.CalculationSettings.Condition_ForSP, sandwichPanel, false, 1);
                    stability = default(StabilityRestriction);
                    if (panel != null)
                    {
                        checkResultSecondSpan.SandwichPanel = panel;
                        if (panel.Use_ForCalculation)
                        {
                            panelStiffness = panel.K;
                        }
                    }
                }
                if (stability == default(StabilityRestriction))
                {
                    var downLoadCoefficient = GetDownLoadCoefficient(combiParams[1], countryKey[1]);
                    hasForceInSpan2 = false;
                    if (item.Uls.CombiDescr.CombiRule.IsLoadCrossCombination())
                    {
                        if (!combiParams[1].N.Equals(0d))
                        {
                            hasForceInSpan2 = !ProfileCheckBase.IsWithinShearCapacity(combiParams[1].N, internalForces[4].M, countryKey[1], data.CalculationSettings.CompressedFlangeCoeff);
                        }
                    }
                    calcResult = checkController.CalculateCompositeResistanceDetailed(countryKey[1], innerSpanBuckling, downLoadCoefficient, combiParams[1].N, maxMomentOfSecondSpan,
                        false, false, panelStiffness, ProfileCheckCalculator3.EndCondition.Reduced, isNegativeDeflectionSpan2, hasForceInSpan2);
                }
                else
                {
                    var supports = data.ExtendedData[1].StrutsCount;
                    var bearingPlaceMmStruts = ProfileCheckCalculator3.DivideByCount(data.BayLength, supports, null);
                    // Inner spans use interior-span coefficients and the alternate load factors.
                    var combiResource = PurlinReportBase.ConvertRows(ElongationCalculator.GetInteriorSpanCoefficients(supports, data.CalculationSettings), countryKey[1], data.CalculationSettings, false,
                       ElongationCalculator.GetLoadFactorsAlternate, supports);

                    calcResult = checkController.CalculateMaxInteractionRatio(countryKey[1], data.BayLength, bearingPlaceMmStruts, data.BayLength, combiParams[1].N, maxMomentOfSecondSpan,
                        combiResource);
                }
                finalCheck = ProfileCheckBase.FindDownIndex(checkResultSecondSpan, checkByParts, calcResult,
                    new[] { 2, 3, 4 });
                if (isNegativeDeflectionSpan2)
                {
                    negativeDeflectionInfoSecondSpan = loadResults.Item2[1];
                }
                checkResultSecondSpan.CombinationCriticalDownLoad = combiParams[1].CombinationCritical;


                progress?.CopyEntry(checkController, 2);
                checkByParts = checkController.CalculateSectionChecks(internalForces, countryKey[2],
                     BuildDistorsionCalculation(data));
                endSpanBuckling.StrutsCount = data.ExtendedData[2].StrutsCount;
                innerSpanBuckling.StrutsCount = data.ExtendedData[2].StrutsCount;
                // Skip(5) takes every entry from index 5 to the end, which must include entries 7
                // and 10 read by the shear test.
                var maxMomentOfThirdSpan = internalForces.Skip(5).Max(x => Math.Abs(x.M));
                stability = data.PurlinStability;
                panelStiffness = null;
                if (stability.IsSandwichPanel())
                {
                    var sandwichPanel = data.PurlinStability == StabilityRestriction.PanelsPUR_PIR ? data.SandwichPanelDataPUR : data.SandwichPanelDataMW;
                    var panel = checkController.CalculateSandwichPanel(data.PurlinStability, countryKey[2], data.BayLength, data.CalculationSettings.Condition_ForSP, sandwichPanel, false, 1);
                    stability = default(StabilityRestriction);
                    if (panel != null)
                    {
                        checkResultThirdSpan.SandwichPanel = panel;
                        if (panel.Use_ForCalculation)
                        {
                            panelStiffness = panel.K;
                        }
                    }
                }
                if (stability == default(StabilityRestriction))
                {
                    var downLoadCoefficient = GetDownLoadCoefficient(combiParams[2], countryKey[2]);
                    hasForceInSpan3 = false;
                    if (item.Uls.CombiDescr.CombiRule.IsLoadCrossCombination())
                    {
                        if (!combiParams[2].N.Equals(0d))
                        {
                            hasForceInSpan3 = !ProfileCheckBase.IsWithinShearCapacity(combiParams[2].N, Math.Max(internalForces[7].M, internalForces[10].M), countryKey[2], data.CalculationSettings.CompressedFlangeCoeff);
                        }
                    }
                    calcResult = checkController.CalculateCompositeResistanceDetailed(countryKey[2], innerSpanBuckling, downLoadCoefficient, combiParams[2].N, maxMomentOfThirdSpan,
                        false, false, panelStiffness, ProfileCheckCalculator3.EndCondition.Reduced, isNegativeDeflectionSpan3, hasForceInSpan3);
                }
                else
                {
                    var supports = data.ExtendedData[2].StrutsCount;
                    var bearingPlaceMmStruts = ProfileCheckCalculator3.DivideByCount(data.BayLength, supports, null);

                    var combiResource = PurlinReportBase.ConvertRows(ElongationCalculator.GetInteriorSpanCoefficients(supports, data.CalculationSettings), countryKey[2], data.CalculationSettings, false,
                       ElongationCalculator.GetLoadFactorsAlternate, supports);

                    calcResult = checkController.CalculateMaxInteractionRatio(countryKey[2], data.BayLength, bearingPlaceMmStruts, data.BayLength, combiParams[2].N, maxMomentOfThirdSpan,
                        combiResource);
                }
                // Span 3 is bound to entries 5 through 10.
                finalCheck = ProfileCheckBase.FindDownIndex(checkResultThirdSpan, checkByParts, calcResult,
                    new[] { 5, 6, 7, 8, 9, 10 });
                if (isNegativeDeflectionSpan3)
                {
                    negativeDeflectionInfoThirdSpan = loadResults.Item2[2];
                }
                checkResultThirdSpan.CombinationCriticalDownLoad = combiParams[2].CombinationCritical;

                // Each list gets one tuple per processed combination, in the same order for all
                // three spans; the deflection info stays null unless the span had a negative
                // deflection.
                profileItemsByFactors[0].Add((checkResultFirstSpan, negativeDeflectionInfoFirstSpan));
                profileItemsByFactors[1].Add((checkResultSecondSpan, negativeDeflectionInfoSecondSpan));
                profileItemsByFactors[2].Add((checkResultThirdSpan, negativeDeflectionInfoThirdSpan));
            }

            // для каждого пролета берем максимальное усилие
            NegativeDeflectionInfo dummyVar = null;
            // The same variable is passed by ref to all three calls, so the second and third calls
            // start with the value the previous call left; each outcome is copied to its span slot
            // right after the call.
            AssignDeflectionMaxima(profileItemsByFactors[0], results[0], ref dummyVar);
            negativeDeflectionInfo[0] = dummyVar;
            AssignDeflectionMaxima(profileItemsByFactors[1], results[1], ref dummyVar);
            negativeDeflectionInfo[1] = dummyVar;
            AssignDeflectionMaxima(profileItemsByFactors[2], results[2], ref dummyVar);
            negativeDeflectionInfo[2] = dummyVar;

            if (data.PurlinStability.IsSandwichPanel())
            {
                // The panel is taken from the first combination's result for each span, so at
                // least one combination with ULS data is required here; otherwise indexing the
                // empty list throws ArgumentOutOfRangeException.
                CopySandwichPanel(profileItemsByFactors[0][0].Item1, results[0]);
                CopySandwichPanel(profileItemsByFactors[1][0].Item1, results[1]);
                CopySandwichPanel(profileItemsByFactors[2][0].Item1, results[2]);
            }
        }
        #endregion
    }
}
