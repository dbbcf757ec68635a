/*
 * Produces a pair of profile results for one profile and strut count. The first result is checked
 * with end-span coefficient rows and section-check entries 0 and 4, and the second with
 * interior-span rows and entries 1, 2, 3, 5 and 6. After a range check, each result gets a
 * downward-load pass, an upward-load pass and three deflection values. Every pass resets the
 * stability restriction and sandwich factors and reruns ApplySandwichPanel, which writes them by
 * reference. The resulting restriction selects either the detailed composite resistance or the
 * maximum interaction ratio. A CheckState struct carries the section, span and deflection inputs
 * between steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Both exits return an array of exactly two results, positive first and negative second.
        /// Only inputParams1 supplies loads and the normal force. index is used as the strut count,
        /// in DivideByCount and in the coefficient-row lookups.
        /// </summary>
        internal override ProfileResult[] CalculateCombinations(ProfileCheckCalculator3 calculator, InputParams inputParams1, InputParams inputParams2, CombinationCritical calculationCombination, FemResultsForcesAndDeformations femForcesProgram, ProfileChars profileChars, int index)
        {
            CheckState state = default(CheckState);
            state.Section = calculator;
            state.Span = SpanData.BayLength;
            // Entries 6 and 15 of the profile's value table become wz and wy. Both go into each
            // result, and wz alone drives the range check below.
            double wz = profileChars.Values[6];
            double wy = profileChars.Values[15];
            // Three overlaps come from the same span and different settings. The first and
            // internal overlaps feed distanceForLatMax, and the long one feeds distanceForLat. The
            // first and long overlaps are also reused at the end for the deflection coefficients.
            double selsalixOverlap = SameSpanDataExtensions.GetSelsalixOverlap(state.Span, SpanData.CalculationSettings.SelsalixElongation.FirstInternalSupport);
            double selsalixOverlapLong = SameSpanDataExtensions.GetSelsalixOverlapLong(state.Span, SpanData.CalculationSettings.SelsalixElongation.FirstInternalSupportLong);
            double selsalixOverlapInternal = SameSpanDataExtensions.GetSelsalixOverlap(state.Span, SpanData.CalculationSettings.SelsalixElongation.InternalSupport);
            double distanceForLat = CalculateWeightedLoad(state.Span, selsalixOverlapLong, wy);
            double distanceForLatMax = CalculateCombinedLoad(state.Span, selsalixOverlap, selsalixOverlapInternal, wy, SpanData.BaysCount);
            // The two results are built with identical arguments except the distance value: the
            // positive result gets distanceForLat and the negative result gets distanceForLatMax.
            ProfileResult positiveResult = PurlinReportBase.BuildProfileResult(SpanData, profileChars, index, wz, wy, distanceForLat);
            ProfileResult negativeResult = PurlinReportBase.BuildProfileResult(SpanData, profileChars, index, wz, wy, distanceForLatMax);
            // When this check is true, both results are filled by SetResultsTo10 and returned at
            // once. No section, buckling or deflection calculation runs for them.
            if (ProfileCheckBase.IsOutOfRange(state.Span, wz, SpanData.CalculationSettings.SlendernessLimLowerSelsalix, SpanData.CalculationSettings.SlendernessLimUpperButt))
            {
                positiveResult.SetResultsTo10();
                negativeResult.SetResultsTo10();
                return new ProfileResult[]
                {
                    positiveResult,
                    negativeResult
                };
            }
            // Computed once and passed unchanged to every non-restrained interaction-ratio call in
            // both load directions.
            double dividedLength = ProfileCheckCalculator3.DivideByCount(SpanData.BayLength, index, null);
            StabilityRestriction stability = SpanData.PurlinStability;
            double? sandwichFactorDown = null;
            double? sandwichFactorUp = null;
            // ApplySandwichPanel may overwrite stability and both factors through ref. It is
            // passed true for the positive result and false for the negative result. The stability
            // value it leaves behind decides which branch follows.
            ApplySandwichPanel(state.Section, profileChars, positiveResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref stability, ref sandwichFactorDown, ref sandwichFactorUp);
            double loadDown = InputParamsFactory.GetLoadDown(inputParams1, profileChars);
            // The downward forces are built from loadDown and then given the same normal force.
            // This one list serves both results' downward passes.
            IList<SectionForces> sectionForcesDown = SectionForcesHelper.SetNormalForce(BuildSectionForces(loadDown, SpanData.BayLength, SpanData.CalculationSettings.SelsalixElongation), inputParams1.NormalForce);
            // Both flags are set back to false before every use below, so an earlier check never
            // carries its value into a later one.
            bool isCompressionFlangeRestrained = false;
            bool isTensionFlangeRestrained = false;
            // The downward section checks are computed once and shared by both results through
            // FindDownIndex.
            IList<Calibration> sectionChecksDown = state.Section.CalculateSectionChecks(sectionForcesDown, profileChars, CreateDistortionModel());

            // The two downward parameter sets differ only in their load-factor callback,
            // GetLoadFactorsStandard or GetLoadFactorsAlternate. The non-restrained branch for
            // each result passes the same callback to ConvertRows.
            ProfileCheckCalculator3.BucklingParameters bucklingPositive = new ProfileCheckCalculator3.BucklingParameters();
            bucklingPositive.Struts = index;
            bucklingPositive.BayLength = state.Span;
            bucklingPositive.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetSectionCoefficients);
            bucklingPositive.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
            bucklingPositive.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
            bucklingPositive.Distorsion = SpanData.CalculationSettings.Distorsion;
            bucklingPositive.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsStandard);

            ProfileCheckCalculator3.BucklingParameters bucklingNegative = new ProfileCheckCalculator3.BucklingParameters();
            bucklingNegative.Struts = index;
            bucklingNegative.BayLength = state.Span;
            bucklingNegative.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetSectionCoefficients);
            bucklingNegative.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
            bucklingNegative.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
            bucklingNegative.Distorsion = SpanData.CalculationSettings.Distorsion;
            bucklingNegative.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsAlternate);

            // Max with a selector throws InvalidOperationException when the filter matches
            // nothing. The downward list therefore needs at least one entry accepted by each of
            // these filters.
            double sectionForcesMax1 = sectionForcesDown.Where(DelegateFilters.Instance.IsEndBayForce).Max(DelegateFilters.Instance.AbsMomentOfForce);
            double sectionForcesMaxEndBay = sectionForcesDown.Where(DelegateFilters.Instance.IsEndBayNotLapForce).Max(DelegateFilters.Instance.AbsMomentOfEndBayForce);
            double ratioPositive;
            if (stability == StabilityRestriction.Restrained)
            {
                isCompressionFlangeRestrained = false;
                // The flag turns true only when the normal force is nonzero and
                // IsWithinShearCapacity returns false for the governing moment. With a zero force,
                // && skips the capacity call. The comparison is exact, so any tiny nonzero force
                // still goes through the check.
                if (!inputParams1.NormalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(inputParams1.NormalForce, sectionForcesMaxEndBay, profileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                {
                    isCompressionFlangeRestrained = true;
                }
                // The two boolean arguments after the moment follow a fixed pattern: false, true
                // here; false, false for the negative downward check; true, true and true, false
                // for the upward checks. This call also passes sandwichFactorDown.
                ratioPositive = state.Section.CalculateCompositeResistanceDetailed(profileChars, bucklingPositive, loadDown, inputParams1.NormalForce, sectionForcesMax1, false, true, sandwichFactorDown, ProfileCheckCalculator3.EndCondition.Reduced, false, isCompressionFlangeRestrained);
            }
            else
            {
                // Without restraint, end-span coefficient rows are converted with the downward
                // flag false and the standard load factors. The maximum ratio over those rows then
                // becomes the result.
                IEnumerable<ProfileCheckCalculator3.CheckParameters> forceSources = PurlinReportBase.ConvertRows(GetEndSpanCoefficients(index, SpanData.CalculationSettings), profileChars, SpanData.CalculationSettings, false, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsStandard), index);
                ratioPositive = state.Section.CalculateMaxInteractionRatio(profileChars, SpanData.BayLength, dividedLength, SpanData.BayLength, inputParams1.NormalForce, sectionForcesMax1, forceSources);
            }
            // The positive result is matched against downward section-check entries 0 and 4
            // together with its stability ratio.
            ProfileCheckBase.FindDownIndex(positiveResult, sectionChecksDown, ratioPositive, new int[] { 0, 4 });

            // The reset is needed because ApplySandwichPanel reads and writes these values.
            // Without it, the negative pass would start from whatever the positive pass left
            // behind.
            stability = SpanData.PurlinStability;
            sandwichFactorDown = null;
            sandwichFactorUp = null;
            ApplySandwichPanel(state.Section, profileChars, negativeResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref stability, ref sandwichFactorDown, ref sandwichFactorUp);
            // The same empty-filter rule applies here: each of these filters must accept at least
            // one downward entry, or Max throws.
            double sectionForcesMax2 = sectionForcesDown.Where(DelegateFilters.Instance.IsNotEndBayForce).Max(DelegateFilters.Instance.AbsMomentOfNonEndBayForce);
            double sectionForcesMaxLap = sectionForcesDown.Where(DelegateFilters.Instance.IsNotEndBayAndLapForce).Max(DelegateFilters.Instance.AbsMomentOfLapForce);
            double ratioNegative;
            if (stability == StabilityRestriction.Restrained)
            {
                isTensionFlangeRestrained = false;
                if (!inputParams1.NormalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(inputParams1.NormalForce, sectionForcesMaxLap, profileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                {
                    isTensionFlangeRestrained = true;
                }
                ratioNegative = state.Section.CalculateCompositeResistanceDetailed(profileChars, bucklingNegative, loadDown, inputParams1.NormalForce, sectionForcesMax2, false, false, sandwichFactorDown, ProfileCheckCalculator3.EndCondition.Reduced, false, isTensionFlangeRestrained);
            }
            else
            {
                // This mirrors the positive branch, but uses interior-span rows and the alternate
                // load factors.
                IEnumerable<ProfileCheckCalculator3.CheckParameters> forceSources = PurlinReportBase.ConvertRows(GetInteriorSpanCoefficients(index, SpanData.CalculationSettings), profileChars, SpanData.CalculationSettings, false, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsAlternate), index);
                ratioNegative = state.Section.CalculateMaxInteractionRatio(profileChars, SpanData.BayLength, dividedLength, SpanData.BayLength, inputParams1.NormalForce, sectionForcesMax2, forceSources);
            }
            // The negative result uses the remaining downward entries, 1, 2, 3, 5 and 6.
            ProfileCheckBase.FindDownIndex(negativeResult, sectionChecksDown, ratioNegative, new int[] { 1, 2, 3, 5, 6 });

            double loadUp = InputParamsFactory.GetLoadUp(inputParams1, profileChars);
            // The upward forces are built the same way from loadUp. The restrained branches below
            // index this list directly (entries 0, 4, 5, 6 and 1 to 3), so it must hold at least
            // seven entries.
            IList<SectionForces> sectionForcesUp = SectionForcesHelper.SetNormalForce(BuildSectionForces(loadUp, SpanData.BayLength, SpanData.CalculationSettings.SelsalixElongation), inputParams1.NormalForce);
            IList<Calibration> sectionChecksUp = state.Section.CalculateSectionChecks(sectionForcesUp, profileChars, CreateDistortionModel());

            // The upward parameter sets differ from the downward ones in two ways: they use GetEta
            // instead of GetSectionCoefficients, and they add an L0 callback, ApplyBracingFactor.
            // BayLength comes from SpanData.BayLength, the same value stored in state.Span.
            ProfileCheckCalculator3.BucklingParameters bucklingPositiveUp = new ProfileCheckCalculator3.BucklingParameters();
            bucklingPositiveUp.BayLength = SpanData.BayLength;
            bucklingPositiveUp.Struts = index;
            bucklingPositiveUp.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEta);
            bucklingPositiveUp.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
            bucklingPositiveUp.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ApplyBracingFactor);
            bucklingPositiveUp.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
            bucklingPositiveUp.Distorsion = SpanData.CalculationSettings.Distorsion;
            bucklingPositiveUp.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsStandard);

            ProfileCheckCalculator3.BucklingParameters bucklingNegativeUp = new ProfileCheckCalculator3.BucklingParameters();
            bucklingNegativeUp.BayLength = SpanData.BayLength;
            bucklingNegativeUp.Struts = index;
            bucklingNegativeUp.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEta);
            bucklingNegativeUp.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
            bucklingNegativeUp.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ApplyBracingFactor);
            bucklingNegativeUp.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
            bucklingNegativeUp.Distorsion = SpanData.CalculationSettings.Distorsion;
            bucklingNegativeUp.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsAlternate);

            stability = SpanData.PurlinStability;
            sandwichFactorDown = null;
            sandwichFactorUp = null;
            // The sandwich-panel step runs again on the positive result so upward loading starts
            // from fresh stability and factor values. Downward checks use sandwichFactorDown, and
            // upward checks use sandwichFactorUp.
            ApplySandwichPanel(state.Section, profileChars, positiveResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref stability, ref sandwichFactorDown, ref sandwichFactorUp);
            double ratioPositiveUp;
            if (stability == StabilityRestriction.Restrained)
            {
                // Restrained upward checking runs twice, once on entry 4 with the Reduced end
                // condition and once on entry 0 with Standard, and the larger ratio governs. For
                // example, ratios 0.82 and 0.91 give 0.91.
                double momentA = Math.Abs(sectionForcesUp[4].M);
                isCompressionFlangeRestrained = false;
                if (!inputParams1.NormalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(inputParams1.NormalForce, momentA, profileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                {
                    isCompressionFlangeRestrained = true;
                }
                double ratioA = state.Section.CalculateCompositeResistanceDetailed(profileChars, bucklingPositiveUp, loadUp, inputParams1.NormalForce, momentA, true, true, sandwichFactorUp, ProfileCheckCalculator3.EndCondition.Reduced, false, isCompressionFlangeRestrained);
                double momentB = Math.Abs(sectionForcesUp[0].M);
                // The flag is cleared before the second moment is tested, so a true value from the
                // entry-4 check cannot leak into the entry-0 check.
                isCompressionFlangeRestrained = false;
                if (!inputParams1.NormalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(inputParams1.NormalForce, momentB, profileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                {
                    isCompressionFlangeRestrained = true;
                }
                double ratioB = state.Section.CalculateCompositeResistanceDetailed(profileChars, bucklingPositiveUp, loadUp, inputParams1.NormalForce, momentB, true, true, sandwichFactorUp, ProfileCheckCalculator3.EndCondition.Standard, false, isCompressionFlangeRestrained);
                ratioPositiveUp = Math.Max(ratioA, ratioB);
            }
            else
            {
                // The non-restrained upward path picks its moment by filter rather than by fixed
                // entry, and passes true as the upward flag to ConvertRows.
                double momentMax = sectionForcesUp.Where(DelegateFilters.Instance.IsEndBayForceCheck).Max(DelegateFilters.Instance.AbsMomentOfEndBayCheck);
                IEnumerable<ProfileCheckCalculator3.CheckParameters> forceSources = PurlinReportBase.ConvertRows(GetEndSpanCoefficients(index, SpanData.CalculationSettings), profileChars, SpanData.CalculationSettings, true, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsStandard), index);
                ratioPositiveUp = state.Section.CalculateMaxInteractionRatio(profileChars, SpanData.BayLength, dividedLength, SpanData.BayLength, inputParams1.NormalForce, momentMax, forceSources);
            }
            // The upward ratio and section checks are matched against the same entries, 0 and 4,
            // that the positive result used for downward loading.
            ProfileCheckBase.FindUpIndex(positiveResult, sectionChecksUp, ratioPositiveUp, new int[] { 0, 4 });

            stability = SpanData.PurlinStability;
            sandwichFactorDown = null;
            sandwichFactorUp = null;
            // This is the fourth sandwich-panel run. Like the others, it starts from freshly reset
            // stability and factor values.
            ApplySandwichPanel(state.Section, profileChars, negativeResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref stability, ref sandwichFactorDown, ref sandwichFactorUp);
            double ratioNegativeUp;
            if (stability == StabilityRestriction.Restrained)
            {
                // The larger absolute moment of entries 5 and 6 is used. For example, M values of
                // -12.4 and 9.8 give 12.4.
                double momentA = Math.Max(Math.Abs(sectionForcesUp[5].M), Math.Abs(sectionForcesUp[6].M));
                isTensionFlangeRestrained = false;
                if (!inputParams1.NormalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(inputParams1.NormalForce, momentA, profileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                {
                    isTensionFlangeRestrained = true;
                }
                double ratioA = state.Section.CalculateCompositeResistanceDetailed(profileChars, bucklingNegativeUp, loadUp, inputParams1.NormalForce, momentA, true, false, sandwichFactorUp, ProfileCheckCalculator3.EndCondition.Reduced, false, isTensionFlangeRestrained);
                // Skip(1).Take(3) selects entries 1, 2 and 3, and the largest absolute moment
                // among them feeds the Standard end-condition check.
                double momentB = sectionForcesUp.Skip(1).Take(3).Max(DelegateFilters.Instance.AbsMomentOfLapCheck);
                isTensionFlangeRestrained = false;
                if (!inputParams1.NormalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(inputParams1.NormalForce, momentB, profileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                {
                    isTensionFlangeRestrained = true;
                }
                double ratioB = state.Section.CalculateCompositeResistanceDetailed(profileChars, bucklingNegativeUp, loadUp, inputParams1.NormalForce, momentB, true, false, sandwichFactorUp, ProfileCheckCalculator3.EndCondition.Standard, false, isTensionFlangeRestrained);
                // The larger of the Reduced and Standard ratios becomes the negative result's
                // upward ratio.
                ratioNegativeUp = Math.Max(ratioA, ratioB);
            }
            else
            {
                double momentMax = sectionForcesUp.Where(DelegateFilters.Instance.IsNotEndBayForceCheck).Max(DelegateFilters.Instance.AbsMomentOfNotEndBayCheck);
                IEnumerable<ProfileCheckCalculator3.CheckParameters> forceSources = PurlinReportBase.ConvertRows(GetInteriorSpanCoefficients(index, SpanData.CalculationSettings), profileChars, SpanData.CalculationSettings, true, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsAlternate), index);
                // This mirrors the positive non-restrained upward path, using interior-span rows
                // and the alternate load factors.
                ratioNegativeUp = state.Section.CalculateMaxInteractionRatio(profileChars, SpanData.BayLength, dividedLength, SpanData.BayLength, inputParams1.NormalForce, momentMax, forceSources);
            }
            // The negative upward match uses entries 1, 2, 3, 5 and 6, the same set as its
            // downward match.
            ProfileCheckBase.FindUpIndex(negativeResult, sectionChecksUp, ratioNegativeUp, new int[] { 1, 2, 3, 5, 6 });

            // Three deflection loads are used: downward and upward come from the factory, and the
            // additional load is taken directly from inputParams1.
            double deflectionLoadDown = InputParamsFactory.GetDeflectionLoadDown(inputParams1, profileChars);
            double deflectionLoadUp = InputParamsFactory.GetDeflectionLoadUp(inputParams1, profileChars);
            double deflectionLoad2 = inputParams1.AdditionalDeflectionLoad;
            // Both overlaps are expressed as fractions of the span before entering the linear
            // coefficient formulas below.
            double overlapRatio = selsalixOverlap / state.Span;
            double overlapRatioLong = selsalixOverlapLong / state.Span;
            // Worked example: with a span of 6.0 and overlaps of 0.6 for both, each ratio is 0.1.
            // That gives Inertia = 151 + 9.3 = 160.3 and Stiffness = 350 + 87 - 8 = 429.
            state.Inertia = 151.0 + 93.0 * overlapRatioLong;
            state.Stiffness = 350.0 + 870.0 * overlapRatio - 80.0 * overlapRatioLong;
            // Length is chosen from the profile by the StiffForDefl setting.
            state.Length = ProfileCheckBase.SelectStiffness(profileChars, SpanData.CalculationSettings.StiffForDefl);
            // All six deflection calls read the Inertia, Stiffness and Length set just above, so
            // those assignments must come first. TermA values go to the positive result and TermB
            // values to the negative result.
            double positiveDeflectionD = CalcStiffnessTermA(deflectionLoadDown, ref state);
            double positiveDeflectionU = CalcStiffnessTermA(deflectionLoadUp, ref state);
            double positiveDeflection2 = CalcStiffnessTermA(deflectionLoad2, ref state);
            double negativeDeflectionD = CalcStiffnessTermB(deflectionLoadDown, ref state);
            double negativeDeflectionU = CalcStiffnessTermB(deflectionLoadUp, ref state);
            double negativeDeflection2 = CalcStiffnessTermB(deflectionLoad2, ref state);
            // The deflections are written last, after both results already carry their downward
            // and upward findings.
            positiveResult.DeflectionD = positiveDeflectionD;
            positiveResult.DeflectionU = positiveDeflectionU;
            positiveResult.Deflection2 = positiveDeflection2;
            negativeResult.DeflectionD = negativeDeflectionD;
            negativeResult.DeflectionU = negativeDeflectionU;
            negativeResult.Deflection2 = negativeDeflection2;
            return new ProfileResult[]
            {
                positiveResult,
                negativeResult
            };
        }
    }
}
