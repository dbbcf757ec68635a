/*
 * Computes ultimate and serviceability results for a purlin profile over a run of bays, giving one
 * ProfileResult for the first span and one for the remaining spans. Section forces come from the
 * FEM results passed in or, when those are null, are built from the wind input's design loads and
 * the bay and overlap lengths. Each result goes through sandwich panel restraint, section checks,
 * a shear capacity test on the axial force, and a stability utilization from either composite
 * resistance or interaction ratio, first for downward and then for upward loads. Deflections then
 * come from the FEM result or are worked out from characteristic loads. The panel restraint state
 * is shared by ref and is reset before each result is processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    internal sealed partial class PurlinCheck : PurlinReportBase
    {
        /// <summary>
        /// Returns the first-span result and then the all-spans result, in that order, on both the
        /// early exit and the full path. The index is used as the Struts count of every
        /// BucklingParameters, in DivideByCount and in the same-span row sets. combinationCritical
        /// selects the ULS block, the SLS block or, when null, both.
        /// </summary>
        internal override ProfileResult[] CalculateCombinations(ProfileCheckCalculator3 calculator, InputParams inputParamsWind, InputParams inputParamsSnow, CombinationCritical combinationCritical, FemResultsForcesAndDeformations femResultsForcesAndDeformations, ProfileChars profile, int index)
        {
            // The context carries the calculator as its payload and is used only by the deflection
            // helpers in the analytical SLS branch.
            CalcContext context = default;
            context.Payload = calculator;

            var bayLength = SpanData.BayLength;
            // Both values come from fixed positions 6 and 15 of the profile's Values array.
            // axialStrain scales every length below, and workingFlangeWidth feeds the range check
            // and the deflection terms.
            var workingFlangeWidth = profile.Values[6];
            var axialStrain = profile.Values[15];

            var hebOverlap = profile.GetHebOverlap();
            var butOverlap = profile.GetSleevedOverlap();

            // The first span length covers two bays plus the end overlap. Example: bay 6000,
            // hebOverlap 500 and axialStrain 1.0 give 2 × 6500 × 1.0 = 13000.
            var firstSpanLength = 2 * (bayLength + hebOverlap) * axialStrain;
            double allSpansLength;
            // The remaining length covers BaysCount − 2 bays plus one sleeve overlap per joint;
            // with a double-span arrangement only every second joint counts. Example with 7 bays,
            // bay 6000, butOverlap 400 and axialStrain 1: double span gives 5 × 6000 + floor(4 /
            // 2) × 400 = 30800, otherwise 30000 + 4 × 400 = 31600.
            if (SpanData.DoubleSpanArrangement)
            {
                allSpansLength = (SpanData.BaysCount - 2) * bayLength * axialStrain + Math.Floor((SpanData.BaysCount - 3) / 2.0) * butOverlap * axialStrain;
            }
            else
            {
                allSpansLength = (SpanData.BaysCount - 2) * bayLength * axialStrain + (SpanData.BaysCount - 3) * butOverlap * axialStrain;
            }

            // Both results are built before the range check, so the early return still carries
            // their lengths.
            var resultForFirstSpan = BuildProfileResult(SpanData, profile, index, workingFlangeWidth, axialStrain, firstSpanLength);
            var resultForAllSpans = BuildProfileResult(SpanData, profile, index, workingFlangeWidth, axialStrain, allSpansLength);

            // A bay length and flange width outside the slenderness limits from the settings skip
            // every check. Both results get SetResultsTo10 and are returned at once, with no
            // section checks, utilizations or deflections filled in.
            if (ProfileCheckBase.IsOutOfRange(bayLength, workingFlangeWidth, SpanData.CalculationSettings.SlendernessLimLowerHeb, SpanData.CalculationSettings.SlendernessLimUpperButt))
            {
                resultForFirstSpan.SetResultsTo10();
                resultForAllSpans.SetResultsTo10();
                return new[] { resultForFirstSpan, resultForAllSpans };
            }

            // deflectionLength is passed only to CalculateMaxInteractionRatio in the
            // interaction-ratio branches.
            var deflectionLength = ProfileCheckCalculator3.DivideByCount(SpanData.BayLength, index, null);
            // These three values are outputs of ApplySandwichPanel through ref. A
            // stabilityRestriation equal to its default selects the composite resistance path, and
            // any other value selects the interaction-ratio path. A panelRestraint with a value
            // switches the moment selections to the LTB-SP predicates and, for downward loads,
            // sets the suppressed end condition to Fixed.
            var stabilityRestriation = SpanData.PurlinStability;
            double? panelRestraint = null;
            double? panelRestraintUplift = null;

            // This first call applies the panel data to the first-span result and sets the
            // restraint state used by the downward first-span check.
            ApplySandwichPanel(calculator, profile, resultForFirstSpan, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref stabilityRestriation, ref panelRestraint, ref panelRestraintUplift);

            // The ULS block runs for a ULS critical combination or when none is given. The SLS
            // block below follows the same rule, so a null combination runs both blocks.
            if (combinationCritical == null || combinationCritical.CombinationType == CombinationType.ULS)
            {
                //POSITIVE
                var qccForPositiveForces = InputParamsFactory.GetDesignLoadDown(inputParamsWind, profile);
                // Stays null when a FEM result has a load situation other than those listed. That
                // skips every downward check and leaves both results without a down index.
                IList<SectionForces> purlinSectionForcesPositive = null;
                // axialForce starts as the wind normal force and may be set to zero below; a zero
                // value skips every shear capacity test.
                var axialForce = inputParamsWind.NormalForce;
                NegativeDeflectionInfo negativeDeflection = null;

                if (femResultsForcesAndDeformations != null)
                {
                    // Only these downward ULS load situations take the FEM section forces,
                    // negative deflection and Qdd load.
                    if (femResultsForcesAndDeformations.LoadSituationTypeUls == LoadSituationType.UDP
                        || femResultsForcesAndDeformations.LoadSituationTypeUls == LoadSituationType.UlsAc1_minusWithPlus_BeamWithDoubleBlind
                        || femResultsForcesAndDeformations.LoadSituationTypeUls == LoadSituationType.UlsAc2_minusWithPlus_BeamWithDoubleBlind
                        || femResultsForcesAndDeformations.LoadSituationTypeUls == LoadSituationType.UlsAc4_minusWithPlus_BeamWithDoubleBlind)
                    {
                        purlinSectionForcesPositive = femResultsForcesAndDeformations.ListSectionForces;
                        negativeDeflection = femResultsForcesAndDeformations.NegativeDeflection;
                        // The normal force in the FEM list is first cleared, then set back to the
                        // wind normal force only for a climatic combination rule. For any other
                        // rule the local axialForce is zeroed as well, so the list and the scalar
                        // agree.
                        SectionForcesHelper.SetNormalForce(purlinSectionForcesPositive, 0.0);
                        if (SameSpanStructuralModelBuilder.IsClimaticLoad(femResultsForcesAndDeformations.Combi.Uls.CombiDescr.CombiRule))
                            SectionForcesHelper.SetNormalForce(purlinSectionForcesPositive, inputParamsWind.NormalForce);
                        else
                            axialForce = 0;
                        qccForPositiveForces = femResultsForcesAndDeformations.Qdd;
                    }
                }
                else
                {
                    // Without FEM results, section forces are derived from the design downward
                    // load, the bay length and both overlaps, and the wind normal force is written
                    // into the returned list.
                    purlinSectionForcesPositive = SectionForcesHelper.SetNormalForce(GetPurlinSectionForces(qccForPositiveForces, bayLength, hebOverlap, butOverlap), axialForce);
                }

                var firstSpanExceeded = false;
                var interiorSpanExceeded = false;

                if (purlinSectionForcesPositive != null)
                {
                    if (purlinSectionForcesPositive.Any())
                    {
                        // These stay at 0 and Standard when no entry matches the end-bay selector,
                        // so the composite calls then run with a zero moment.
                        double maxEndMoment = 0;
                        double endMomentSuppressed = 0;
                        double endMomentActive = 0;
                        var endCondition = ProfileCheckCalculator3.EndCondition.Standard;

                        if (purlinSectionForcesPositive.FirstOrDefault(ForceChecks.Instance.SelectIsEndBay) != null)
                        {
                            // DefaultIfEmpty keeps Max from throwing when the end-bay filter
                            // matches nothing, giving 0.
                            maxEndMoment = purlinSectionForcesPositive.Where(ForceChecks.Instance.CheckIsEndBay).Select(ForceChecks.Instance.SelectMoment).DefaultIfEmpty(0.0).Max(ForceChecks.Instance.AbsoluteValue);

                            IEnumerable<SectionForces> selection;
                            // With panel restraint, the suppressed moment comes from end-bay
                            // entries without LTB-SP and is checked under the Fixed end condition.
                            // Without it, the suppressed entries come from SuppressLtbInEndBay and
                            // are checked under Standard.
                            if (panelRestraint.HasValue)
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.IsEndBayWithoutLtbSp);
                                endCondition = ProfileCheckCalculator3.EndCondition.Fixed;
                            }
                            else
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.SuppressLtbInEndBay);
                            }

                            // Any guards Max, which throws on an empty sequence; with no match the
                            // moment stays 0.
                            if (selection.Any())
                            {
                                endMomentSuppressed = selection.Max(ForceChecks.Instance.AbsMoment);
                            }

                            // The active moment uses end-bay entries where LTB stays enabled,
                            // through the LTB-SP or the plain predicate depending on panel
                            // restraint. It is later checked under the Reduced end condition.
                            if (panelRestraint.HasValue)
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.LtbSpEnabledInEndBay);
                            }
                            else
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.LtbEnabledInEndBay);
                            }

                            if (selection.Any())
                            {
                                endMomentActive = selection.Max(ForceChecks.Instance.AbsMomentB);
                            }
                        }

                        // With FEM results the test uses the absolute moment of the entry at
                        // position 1, so the list needs at least two entries; without them it uses
                        // maxEndMoment. A failed test marks the first span as exceeded, and that
                        // flag goes on to both composite resistance calls.
                        if (femResultsForcesAndDeformations != null)
                        {
                            if (!axialForce.Equals(0.0))
                            {
                                if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, Math.Abs(purlinSectionForcesPositive[1].M), profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                                {
                                    firstSpanExceeded = true;
                                }
                            }
                        }
                        else if (!axialForce.Equals(0.0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, maxEndMoment, profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                firstSpanExceeded = true;
                            }
                        }

                        // Section checks are computed once for the downward forces and shared by
                        // the first-span and all-spans index searches.
                        var sectionChecksPositive = calculator.CalculateSectionChecks(purlinSectionForcesPositive, profile, CreateDistortionModel());

                        // The two downward BucklingParameters differ only in the fire resistance
                        // callback: GetLoadFactors for the first span and GetResistanceFactors for
                        // the interior spans.
                        var bucklingFirstSpan = new ProfileCheckCalculator3.BucklingParameters();
                        bucklingFirstSpan.Struts = index;
                        bucklingFirstSpan.BayLength = bayLength;
                        bucklingFirstSpan.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBaseCoefficients);
                        bucklingFirstSpan.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                        bucklingFirstSpan.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                        bucklingFirstSpan.Distorsion = SpanData.CalculationSettings.Distorsion;
                        bucklingFirstSpan.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors);

                        var bucklingInteriorSpan = new ProfileCheckCalculator3.BucklingParameters();
                        bucklingInteriorSpan.Struts = index;
                        bucklingInteriorSpan.BayLength = bayLength;
                        bucklingInteriorSpan.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBaseCoefficients);
                        bucklingInteriorSpan.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                        bucklingInteriorSpan.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                        bucklingInteriorSpan.Distorsion = SpanData.CalculationSettings.Distorsion;
                        bucklingInteriorSpan.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetResistanceFactors);

                        // endSpanMoment feeds only the interaction-ratio path of the first span;
                        // it stays 0 when no entry matches SelectIsEndBayB.
                        double endSpanMoment = 0;
                        if (purlinSectionForcesPositive.FirstOrDefault(ForceChecks.Instance.SelectIsEndBayB) != null)
                        {
                            endSpanMoment = purlinSectionForcesPositive.Where(ForceChecks.Instance.CheckIsEndBayB).Max(ForceChecks.Instance.AbsMomentC);
                        }

                        double utilizationFirstSpan = 0;
                        // A FEM result that is not for an end bay leaves the first-span
                        // utilization at 0.
                        if (femResultsForcesAndDeformations == null || femResultsForcesAndDeformations.IsEndBay)
                        {
                            // With no stability restriction, the utilization is the larger of two
                            // composite resistance checks. One uses the suppressed moment under
                            // the chosen end condition and the other uses the active moment under
                            // Reduced. A null negative deflection counts as false.
                            if (stabilityRestriation == default(StabilityRestriction))
                            {
                                var utilizationSuppressed = calculator.CalculateCompositeResistanceDetailed(profile, bucklingFirstSpan, qccForPositiveForces, axialForce, endMomentSuppressed, false, true, panelRestraint, endCondition, negativeDeflection?.IsNegativeDeflection ?? false, firstSpanExceeded);
                                var utilizationActive = calculator.CalculateCompositeResistanceDetailed(profile, bucklingFirstSpan, qccForPositiveForces, axialForce, endMomentActive, false, true, panelRestraint, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflection?.IsNegativeDeflection ?? false, firstSpanExceeded);
                                utilizationFirstSpan = Math.Max(utilizationSuppressed, utilizationActive);
                            }
                            else
                            {
                                // With a stability restriction, the utilization comes instead from
                                // the maximum interaction ratio over rows built from the end-bay
                                // sets for this index, with the boolean of ConvertRows false and
                                // GetLoadFactors as the callback.
                                var rows = ConvertRows(GetSameSpanEndSets(index, SpanData.CalculationSettings), profile, SpanData.CalculationSettings, false, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors), index);
                                utilizationFirstSpan = calculator.CalculateMaxInteractionRatio(profile, SpanData.BayLength, deflectionLength, SpanData.BayLength, axialForce, endSpanMoment, rows);
                            }
                        }

                        // FEM results update the first-span down index only when the list holds an
                        // end-bay entry, and no fixed positions are passed. Otherwise positions 0
                        // and 1 of the section checks are searched, while the interior search
                        // below uses positions 2 and 3.
                        if (femResultsForcesAndDeformations != null)
                        {
                            if (purlinSectionForcesPositive.FirstOrDefault(ForceChecks.Instance.CheckIsEndBayC) != null)
                            {
                                ProfileCheckBase.FindDownIndex(resultForFirstSpan, sectionChecksPositive, utilizationFirstSpan, null);
                            }
                        }
                        else
                        {
                            ProfileCheckBase.FindDownIndex(resultForFirstSpan, sectionChecksPositive, utilizationFirstSpan, new[] { 0, 1 });
                        }

                        // The restraint state is reset and ApplySandwichPanel is run again for the
                        // all-spans result, so the values from the first-span call do not carry
                        // over into the interior checks.
                        stabilityRestriation = SpanData.PurlinStability;
                        panelRestraint = null;
                        panelRestraintUplift = null;
                        ApplySandwichPanel(calculator, profile, resultForAllSpans, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref stabilityRestriation, ref panelRestraint, ref panelRestraintUplift);

                        // The interior moments mirror the end-bay ones but select entries outside
                        // the end bay. They stay 0 and Standard when there are none.
                        double maxInteriorMoment = 0;
                        double interiorMomentSuppressed = 0;
                        double interiorMomentActive = 0;
                        var interiorEndCondition = ProfileCheckCalculator3.EndCondition.Standard;

                        if (purlinSectionForcesPositive.FirstOrDefault(ForceChecks.Instance.IsNotEndBay) != null)
                        {
                            maxInteriorMoment = purlinSectionForcesPositive.Where(ForceChecks.Instance.IsNotEndBayB).Max(ForceChecks.Instance.AbsMomentD);

                            IEnumerable<SectionForces> selection;
                            if (panelRestraint.HasValue)
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.NonEndBayLtbSpSuppressed);
                                interiorEndCondition = ProfileCheckCalculator3.EndCondition.Fixed;
                            }
                            else
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.NonEndBayLtbSuppressed);
                            }

                            if (selection.Any())
                            {
                                interiorMomentSuppressed = selection.Max(ForceChecks.Instance.AbsMomentSection);
                            }

                            if (panelRestraint.HasValue)
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.NonEndBayLtbSpActive);
                            }
                            else
                            {
                                selection = purlinSectionForcesPositive.Where(ForceChecks.Instance.NonEndBayLtbActive);
                            }

                            if (selection.Any())
                            {
                                interiorMomentActive = selection.Max(ForceChecks.Instance.AbsMomentCheck);
                            }
                        }

                        // With FEM results only bay index 1 and bay index 2 are tested, using the
                        // absolute moment at position 1 or position 2; any other bay index leaves
                        // interiorSpanExceeded false. Without FEM results maxInteriorMoment is
                        // used.
                        if (femResultsForcesAndDeformations != null)
                        {
                            if (femResultsForcesAndDeformations.BayIndex == 1 && !axialForce.Equals(0.0))
                            {
                                if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, Math.Abs(purlinSectionForcesPositive[1].M), profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                                {
                                    interiorSpanExceeded = true;
                                }
                            }

                            if (femResultsForcesAndDeformations.BayIndex == 2 && !axialForce.Equals(0.0))
                            {
                                if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, Math.Abs(purlinSectionForcesPositive[2].M), profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                                {
                                    interiorSpanExceeded = true;
                                }
                            }
                        }
                        else if (!axialForce.Equals(0.0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, maxInteriorMoment, profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                interiorSpanExceeded = true;
                            }
                        }

                        double utilizationInteriorSpan = 0;
                        // Interior utilization is computed only without FEM results or when the
                        // FEM result is not for an end bay; otherwise it stays 0.
                        if (femResultsForcesAndDeformations == null || !femResultsForcesAndDeformations.IsEndBay)
                        {
                            // This follows the same pattern as the first span, but the second
                            // boolean argument is false and the interior moments and end condition
                            // are used.
                            if (stabilityRestriation == default(StabilityRestriction))
                            {
                                var utilizationSuppressed = calculator.CalculateCompositeResistanceDetailed(profile, bucklingInteriorSpan, qccForPositiveForces, axialForce, interiorMomentSuppressed, false, false, panelRestraint, interiorEndCondition, negativeDeflection?.IsNegativeDeflection ?? false, interiorSpanExceeded);
                                var utilizationActive = calculator.CalculateCompositeResistanceDetailed(profile, bucklingInteriorSpan, qccForPositiveForces, axialForce, interiorMomentActive, false, false, panelRestraint, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflection?.IsNegativeDeflection ?? false, interiorSpanExceeded);
                                utilizationInteriorSpan = Math.Max(utilizationSuppressed, utilizationActive);
                            }
                            else
                            {
                                // Interaction-ratio rows come from the interior sets and
                                // GetResistanceFactors, and the maximum interior moment is passed
                                // rather than a selected one.
                                var rows = ConvertRows(GetSameSpanInteriorSets(index, SpanData.CalculationSettings), profile, SpanData.CalculationSettings, false, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetResistanceFactors), index);
                                utilizationInteriorSpan = calculator.CalculateMaxInteractionRatio(profile, SpanData.BayLength, deflectionLength, SpanData.BayLength, axialForce, maxInteriorMoment, rows);
                            }
                        }

                        // Interior results fill the all-spans down index from positions 2 and 3
                        // without FEM results, or from the FEM list when it has a non-end-bay
                        // entry.
                        if (femResultsForcesAndDeformations != null)
                        {
                            if (purlinSectionForcesPositive.FirstOrDefault(ForceChecks.Instance.NotEndBay) != null)
                            {
                                ProfileCheckBase.FindDownIndex(resultForAllSpans, sectionChecksPositive, utilizationInteriorSpan, null);
                            }
                        }
                        else
                        {
                            ProfileCheckBase.FindDownIndex(resultForAllSpans, sectionChecksPositive, utilizationInteriorSpan, new[] { 2, 3 });
                        }
                    }
                }

                //NEGATIVE
                var qccForNegativeForces = InputParamsFactory.GetDesignLoadUp(inputParamsWind, profile);
                // Upward checks run whatever the downward outcome. The list stays null for FEM
                // load situations other than WUPL and the listed accidental case.
                IList<SectionForces> purlinSectionForcesNegative = null;
                // axialForce is restored here because the downward branch may have zeroed it.
                axialForce = inputParamsWind.NormalForce;

                if (femResultsForcesAndDeformations != null)
                {
                    if (femResultsForcesAndDeformations.LoadSituationTypeUls == LoadSituationType.WUPL
                        || femResultsForcesAndDeformations.LoadSituationTypeUls == LoadSituationType.UlsAc1_plusWithMinus_BeamWithDoubleBlind)
                    {
                        // The normal force is handled as in the downward branch, and Qud replaces
                        // the design upward load.
                        purlinSectionForcesNegative = femResultsForcesAndDeformations.ListSectionForces;
                        SectionForcesHelper.SetNormalForce(purlinSectionForcesNegative, 0.0);
                        if (SameSpanStructuralModelBuilder.IsClimaticLoad(femResultsForcesAndDeformations.Combi.Uls.CombiDescr.CombiRule))
                            SectionForcesHelper.SetNormalForce(purlinSectionForcesNegative, inputParamsWind.NormalForce);
                        else
                            axialForce = 0;
                        qccForNegativeForces = femResultsForcesAndDeformations.Qud;
                    }
                }
                else
                {
                    // Analytic upward forces use the same geometry with the design upward load.
                    purlinSectionForcesNegative = SectionForcesHelper.SetNormalForce(GetPurlinSectionForces(qccForNegativeForces, bayLength, hebOverlap, butOverlap), axialForce);
                }

                // A null or empty list skips every upward check and leaves the up indices of both
                // results untouched.
                if (purlinSectionForcesNegative != null && purlinSectionForcesNegative.Any())
                {
                    // Upward section checks are shared by both up index searches below.
                    var sectionChecksNegative = calculator.CalculateSectionChecks(purlinSectionForcesNegative, profile, CreateDistortionModel());

                    // The restraint state is reset and reapplied to the first-span result with the
                    // boolean argument true, which gives panelRestraintUplift its value for the
                    // upward calls.
                    stabilityRestriation = SpanData.PurlinStability;
                    panelRestraint = null;
                    panelRestraintUplift = null;
                    ApplySandwichPanel(calculator, profile, resultForFirstSpan, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref stabilityRestriation, ref panelRestraint, ref panelRestraintUplift);

                    // Three end-bay moments feed the three end conditions. With panel restraint,
                    // Fixed takes the LTB-SP suppressed entries and Standard takes the LTB-SP
                    // active ones. Without it, Standard takes the LTB-suppressed entries and Fixed
                    // stays 0. Reduced takes the EndBayLtbActive entries in both cases.
                    double maxEndMoment = 0;
                    double endMomentStandard = 0;
                    double endMomentFixed = 0;
                    double endMomentReduced = 0;

                    if (purlinSectionForcesNegative.FirstOrDefault(ForceChecks.Instance.IsEndBayFlag) != null)
                    {
                        maxEndMoment = purlinSectionForcesNegative.Where(ForceChecks.Instance.IsEndBayMatch).Max(ForceChecks.Instance.AbsMomentCase);

                        IEnumerable<SectionForces> selection;
                        if (panelRestraint.HasValue)
                        {
                            selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.EndBayLtbSpSuppressed);
                            if (selection.Any())
                            {
                                endMomentFixed = selection.Max(ForceChecks.Instance.AbsMomentRun);
                            }

                            selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.EndBayLtbSpActive);
                            if (selection.Any())
                            {
                                endMomentStandard = selection.Max(ForceChecks.Instance.AbsMomentStep);
                            }
                        }
                        else
                        {
                            selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.EndBayLtbSuppressed);
                            if (selection.Any())
                            {
                                endMomentStandard = selection.Max(ForceChecks.Instance.AbsMomentPoint);
                            }
                        }

                        selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.EndBayLtbActive);
                        if (selection.Any())
                        {
                            endMomentReduced = selection.Max(ForceChecks.Instance.AbsMomentBay);
                        }
                    }

                    // Interior moments follow the same assignment rules, using the non-end-bay
                    // predicates.
                    double maxInteriorMoment = 0;
                    double interiorMomentStandard = 0;
                    double interiorMomentFixed = 0;
                    double interiorMomentReduced = 0;

                    if (purlinSectionForcesNegative.FirstOrDefault(ForceChecks.Instance.NotEndBayFlag) != null)
                    {
                        maxInteriorMoment = purlinSectionForcesNegative.Where(ForceChecks.Instance.NotEndBayCheck).Max(ForceChecks.Instance.AbsMomentSpan);

                        IEnumerable<SectionForces> selection;
                        if (panelRestraint.HasValue)
                        {
                            selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.NonEndLtbSpSuppressed);
                            if (selection.Any())
                            {
                                interiorMomentFixed = selection.Max(ForceChecks.Instance.AbsMomentLoad);
                            }

                            selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.NonEndLtbSpActive);
                            if (selection.Any())
                            {
                                interiorMomentStandard = selection.Max(ForceChecks.Instance.AbsMomentGroup);
                            }
                        }
                        else
                        {
                            selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.NonEndLtbSuppressed);
                            if (selection.Any())
                            {
                                interiorMomentStandard = selection.Max(ForceChecks.Instance.AbsMomentState);
                            }
                        }

                        selection = purlinSectionForcesNegative.Where(ForceChecks.Instance.NonEndLtbActive);
                        if (selection.Any())
                        {
                            interiorMomentReduced = selection.Max(ForceChecks.Instance.AbsMomentUnit);
                        }
                    }

                    // Flags left by the downward branch are cleared before the upward shear
                    // capacity tests.
                    firstSpanExceeded = false;
                    interiorSpanExceeded = false;

                    // FEM results test the absolute moment at position 2. Analytic forces test the
                    // moment at position 0 as stored, without taking its absolute value.
                    if (femResultsForcesAndDeformations != null)
                    {
                        if (!axialForce.Equals(0.0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, Math.Abs(purlinSectionForcesNegative[2].M), profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                firstSpanExceeded = true;
                            }
                        }
                    }
                    else if (!axialForce.Equals(0.0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, purlinSectionForcesNegative[0].M, profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        {
                            firstSpanExceeded = true;
                        }
                    }

                    // For FEM bay index 1 the smaller absolute moment of positions 0 and 2 is
                    // tested, and for bay index 2 that of positions 1 and 3, so the list needs at
                    // least four entries there. Example: moments −12 and 8 at positions 0 and 2
                    // pass 8.
                    if (femResultsForcesAndDeformations != null)
                    {
                        if (femResultsForcesAndDeformations.BayIndex == 1)
                        {
                            if (!axialForce.Equals(0.0))
                            {
                                if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, Math.Min(Math.Abs(purlinSectionForcesNegative[0].M), Math.Abs(purlinSectionForcesNegative[2].M)), profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                                {
                                    interiorSpanExceeded = true;
                                }
                            }
                        }

                        if (femResultsForcesAndDeformations.BayIndex == 2 && !axialForce.Equals(0.0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, Math.Min(Math.Abs(purlinSectionForcesNegative[1].M), Math.Abs(purlinSectionForcesNegative[3].M)), profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                interiorSpanExceeded = true;
                            }
                        }
                    }
                    else if (!axialForce.Equals(0.0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(axialForce, maxInteriorMoment, profile, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        {
                            interiorSpanExceeded = true;
                        }
                    }

                    // Upward BucklingParameters add an L0 callback and use
                    // GetEtaAdjustedCoefficients for eta. Fire resistance again uses
                    // GetLoadFactors for the first span and GetResistanceFactors for the interior.
                    var bucklingFirstSpan = new ProfileCheckCalculator3.BucklingParameters();
                    bucklingFirstSpan.BayLength = SpanData.BayLength;
                    bucklingFirstSpan.Struts = index;
                    bucklingFirstSpan.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaAdjustedCoefficients);
                    bucklingFirstSpan.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                    bucklingFirstSpan.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetSectionFactor);
                    bucklingFirstSpan.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                    bucklingFirstSpan.Distorsion = SpanData.CalculationSettings.Distorsion;
                    bucklingFirstSpan.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors);

                    var bucklingInteriorSpan = new ProfileCheckCalculator3.BucklingParameters();
                    bucklingInteriorSpan.BayLength = SpanData.BayLength;
                    bucklingInteriorSpan.Struts = index;
                    bucklingInteriorSpan.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaAdjustedCoefficients);
                    bucklingInteriorSpan.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                    bucklingInteriorSpan.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetSectionFactor);
                    bucklingInteriorSpan.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                    bucklingInteriorSpan.Distorsion = SpanData.CalculationSettings.Distorsion;
                    bucklingInteriorSpan.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetResistanceFactors);

                    double utilizationFirstSpan = 0;
                    if (femResultsForcesAndDeformations == null || femResultsForcesAndDeformations.IsEndBay)
                    {
                        // Upward composite utilization is the maximum of three checks, one per end
                        // condition, each with its own moment. Each check has the first boolean
                        // true, takes panelRestraintUplift in place of panelRestraint and passes
                        // false for negative deflection.
                        if (stabilityRestriation == default(StabilityRestriction))
                        {
                            var utilizationFixed = calculator.CalculateCompositeResistanceDetailed(profile, bucklingFirstSpan, qccForNegativeForces, axialForce, endMomentFixed, true, true, panelRestraintUplift, ProfileCheckCalculator3.EndCondition.Fixed, false, firstSpanExceeded);
                            var utilizationStandard = calculator.CalculateCompositeResistanceDetailed(profile, bucklingFirstSpan, qccForNegativeForces, axialForce, endMomentStandard, true, true, panelRestraintUplift, ProfileCheckCalculator3.EndCondition.Standard, false, firstSpanExceeded);
                            var utilizationReduced = calculator.CalculateCompositeResistanceDetailed(profile, bucklingFirstSpan, qccForNegativeForces, axialForce, endMomentReduced, true, true, panelRestraintUplift, ProfileCheckCalculator3.EndCondition.Reduced, false, firstSpanExceeded);
                            utilizationFirstSpan = MathHelper.Max(new[] { utilizationStandard, utilizationFixed, utilizationReduced });
                        }
                        else
                        {
                            // The interaction-ratio path passes true as the boolean of ConvertRows
                            // and uses maxEndMoment.
                            var rows = ConvertRows(GetSameSpanEndSets(index, SpanData.CalculationSettings), profile, SpanData.CalculationSettings, true, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors), index);
                            utilizationFirstSpan = calculator.CalculateMaxInteractionRatio(profile, SpanData.BayLength, deflectionLength, SpanData.BayLength, axialForce, maxEndMoment, rows);
                        }
                    }

                    // The index rule matches the downward one: the FEM list when it holds an
                    // end-bay entry, otherwise section check positions 0 and 1.
                    if (femResultsForcesAndDeformations != null)
                    {
                        if (purlinSectionForcesNegative.FirstOrDefault(ForceChecks.Instance.IsEndBayProbe) != null)
                        {
                            ProfileCheckBase.FindUpIndex(resultForFirstSpan, sectionChecksNegative, utilizationFirstSpan, null);
                        }
                    }
                    else
                    {
                        ProfileCheckBase.FindUpIndex(resultForFirstSpan, sectionChecksNegative, utilizationFirstSpan, new[] { 0, 1 });
                    }

                    // The restraint state is reset and reapplied to the all-spans result with the
                    // boolean argument false. Its outputs drive the interior upward checks.
                    stabilityRestriation = SpanData.PurlinStability;
                    panelRestraint = null;
                    panelRestraintUplift = null;
                    ApplySandwichPanel(calculator, profile, resultForAllSpans, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref stabilityRestriation, ref panelRestraint, ref panelRestraintUplift);

                    double utilizationInteriorSpan = 0;
                    // Interior upward utilization mirrors the first span with the second boolean
                    // false and the interior moments. It stays 0 for a FEM end-bay result.
                    if (femResultsForcesAndDeformations == null || !femResultsForcesAndDeformations.IsEndBay)
                    {
                        if (stabilityRestriation == default(StabilityRestriction))
                        {
                            var utilizationFixed = calculator.CalculateCompositeResistanceDetailed(profile, bucklingInteriorSpan, qccForNegativeForces, axialForce, interiorMomentFixed, true, false, panelRestraintUplift, ProfileCheckCalculator3.EndCondition.Fixed, false, interiorSpanExceeded);
                            var utilizationStandard = calculator.CalculateCompositeResistanceDetailed(profile, bucklingInteriorSpan, qccForNegativeForces, axialForce, interiorMomentStandard, true, false, panelRestraintUplift, ProfileCheckCalculator3.EndCondition.Standard, false, interiorSpanExceeded);
                            var utilizationReduced = calculator.CalculateCompositeResistanceDetailed(profile, bucklingInteriorSpan, qccForNegativeForces, axialForce, interiorMomentReduced, true, false, panelRestraintUplift, ProfileCheckCalculator3.EndCondition.Reduced, false, interiorSpanExceeded);
                            utilizationInteriorSpan = MathHelper.Max(new[] { utilizationStandard, utilizationFixed, utilizationReduced });
                        }
                        else
                        {
                            var rows = ConvertRows(GetSameSpanInteriorSets(index, SpanData.CalculationSettings), profile, SpanData.CalculationSettings, true, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetResistanceFactors), index);
                            utilizationInteriorSpan = calculator.CalculateMaxInteractionRatio(profile, SpanData.BayLength, deflectionLength, SpanData.BayLength, axialForce, maxInteriorMoment, rows);
                        }
                    }

                    // The all-spans up index comes from positions 2 and 3 without FEM results, or
                    // from the FEM list when it holds a non-end-bay entry.
                    if (femResultsForcesAndDeformations != null)
                    {
                        if (purlinSectionForcesNegative.FirstOrDefault(ForceChecks.Instance.NotEndBayFree) != null)
                        {
                            ProfileCheckBase.FindUpIndex(resultForAllSpans, sectionChecksNegative, utilizationInteriorSpan, null);
                        }
                    }
                    else
                    {
                        ProfileCheckBase.FindUpIndex(resultForAllSpans, sectionChecksNegative, utilizationInteriorSpan, new[] { 2, 3 });
                    }
                }
            }

            if (combinationCritical == null || combinationCritical.CombinationType == CombinationType.SLS)
            {
                // Without FEM results, deflections are computed from the characteristic down, up
                // and additional loads. Each load gives a first-span value from the Pinned helper
                // and an all-spans value from the Fixed helper.
                if (femResultsForcesAndDeformations == null)
                {
                    var loadDown = InputParamsFactory.GetCharacteristicLoadDown(inputParamsWind, profile);
                    var loadUp = InputParamsFactory.GetCharacteristicLoadUp(inputParamsWind, profile);
                    var loadSecondary = inputParamsWind.AdditionalDeflectionLoad;

                    // The terms are shared by all six calls. FirstValue is the bay length squared,
                    // and SecondValue and FourthValue scale 153.8 and 384.0 by ratios in
                    // workingFlangeWidth / FirstValue. Example: at a ratio of 0.01, SecondValue =
                    // 153.8 × 1.2655 / 1.5175 ≈ 128.3 and FourthValue = 384 × 1.266 / 2.333 ≈
                    // 208.4. A zero flange width leaves 153.8 and 384.0.
                    DeflectionTerms deflectionTerms = default;
                    deflectionTerms.FirstValue = bayLength * bayLength;
                    deflectionTerms.SecondValue = 153.8 * (1.0 + 26.55 * workingFlangeWidth / deflectionTerms.FirstValue) / (1.0 + 51.75 * workingFlangeWidth / deflectionTerms.FirstValue);
                    deflectionTerms.FourthValue = 384.0 * (1.0 + 26.6 * workingFlangeWidth / deflectionTerms.FirstValue) / (1.0 + 133.3 * workingFlangeWidth / deflectionTerms.FirstValue);
                    // ThirdValue is the stiffness chosen by the StiffForDefl setting.
                    deflectionTerms.ThirdValue = ProfileCheckBase.SelectStiffness(profile, SpanData.CalculationSettings.StiffForDefl);

                    // context and deflectionTerms are passed by ref, so any change one call makes
                    // is seen by the calls that follow.
                    var deflectionDownFirstSpan = CalculateLateralBucklingMomentPinned(loadDown, ref context, ref deflectionTerms);
                    var deflectionUpFirstSpan = CalculateLateralBucklingMomentPinned(loadUp, ref context, ref deflectionTerms);
                    var deflectionSecondaryFirstSpan = CalculateLateralBucklingMomentPinned(loadSecondary, ref context, ref deflectionTerms);
                    var deflectionDownAllSpans = CalculateLateralBucklingMomentFixed(loadDown, ref context, ref deflectionTerms);
                    var deflectionUpAllSpans = CalculateLateralBucklingMomentFixed(loadUp, ref context, ref deflectionTerms);
                    var deflectionSecondaryAllSpans = CalculateLateralBucklingMomentFixed(loadSecondary, ref context, ref deflectionTerms);

                    resultForFirstSpan.DeflectionD = deflectionDownFirstSpan;
                    resultForFirstSpan.DeflectionU = deflectionUpFirstSpan;
                    resultForFirstSpan.Deflection2 = deflectionSecondaryFirstSpan;
                    resultForAllSpans.DeflectionD = deflectionDownAllSpans;
                    resultForAllSpans.DeflectionU = deflectionUpAllSpans;
                    resultForAllSpans.Deflection2 = deflectionSecondaryAllSpans;
                }
                else if (femResultsForcesAndDeformations.IsEndBay)
                {
                    // A FEM end-bay result fills only the first-span deflections, chosen by the
                    // characteristic load situation. UDP stores the absolute deflection and WUPL
                    // the negated one, so −12.5 gives 12.5 in both cases. Deflection2 is set only
                    // for the Sk and Cz country codes with their listed situations.
                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.UDP)
                    {
                        resultForFirstSpan.DeflectionD = Math.Abs(femResultsForcesAndDeformations.Deflection);
                    }

                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.WUPL)
                    {
                        resultForFirstSpan.DeflectionU = -femResultsForcesAndDeformations.Deflection;
                    }

                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.PsiMinusWithPlusFromDx)
                    {
                        if (SpanData.CountryCode == CountryCode.Sk)
                        {
                            resultForFirstSpan.Deflection2 = femResultsForcesAndDeformations.Deflection;
                        }
                    }

                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.PsiPlusWithPlus)
                    {
                        if (SpanData.CountryCode == CountryCode.Cz)
                        {
                            resultForFirstSpan.Deflection2 = femResultsForcesAndDeformations.Deflection;
                        }
                    }
                }
                else
                {
                    // A FEM result for any other bay fills the all-spans deflections by the same
                    // rules.
                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.UDP)
                    {
                        resultForAllSpans.DeflectionD = Math.Abs(femResultsForcesAndDeformations.Deflection);
                    }

                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.WUPL)
                    {
                        resultForAllSpans.DeflectionU = -femResultsForcesAndDeformations.Deflection;
                    }

                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.PsiMinusWithPlusFromDx)
                    {
                        if (SpanData.CountryCode == CountryCode.Sk)
                        {
                            resultForAllSpans.Deflection2 = femResultsForcesAndDeformations.Deflection;
                        }
                    }

                    if (femResultsForcesAndDeformations.LoadSituationTypeChar == LoadSituationType.PsiPlusWithPlus && SpanData.CountryCode == CountryCode.Cz)
                    {
                        resultForAllSpans.Deflection2 = femResultsForcesAndDeformations.Deflection;
                    }
                }
            }

            // Fields not set above keep whatever BuildProfileResult and ApplySandwichPanel gave
            // them.
            return new[] { resultForFirstSpan, resultForAllSpans };
        }
    }
}
