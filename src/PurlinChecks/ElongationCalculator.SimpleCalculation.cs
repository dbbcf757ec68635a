/*
 * Computes the check results for an end bay and an internal bay of a purlin run, returning them as
 * a two-element array with the end bay first. It reads the span and two profile values, derives
 * three overlap lengths from the elongation settings, builds one result per bay, and returns early
 * when the span and profile depth fall outside the slenderness limits. For ULS (or when no
 * combination is given) it builds seven section forces for downward load and then for uplift, runs
 * the section checks once per load direction, and computes a capacity for each bay. The sandwich
 * panel adjustment is re-applied before each capacity because it rewrites the stability and
 * restraint values through ref. For SLS it derives elongation coefficients from the overlap ratios
 * and writes three deflections per bay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <param name="criticalCombinations">null if all combinations shall be checked</param>
        internal override ProfileResult[] CalculateSimple(ProfileCheckCalculator3 calculator,
                                                          InputParams inputParams,
                                                          InputParams inputParams2, // continuous load
                                                          CombinationCritical criticalCombinations,
                                                          ProfileChars prChars,
                                                          int iClass)
        {
            // CheckState2 is a struct local filled field by field; Section and Span are set here
            // before the struct is passed by ref to the deflection helpers further down.
            CheckState2 state;
            state.Section = calculator;
            state.Span = SpanData.BayLength;
            double profileDepth = prChars.Values[6];
            double bracingDistance = prChars.Values[15];
            double bayLength = state.Span;
            OverlapElongation selsalixElongation = SpanData.CalculationSettings.SelsalixElongation;
            // Three overlaps come from the span and the elongation settings: the first internal
            // support, its long variant, and the other internal supports. They feed the two bay
            // lengths below and the SLS ratios at the end.
            double selsalixOverlap = SameSpanDataExtensions.GetSelsalixOverlap(bayLength, selsalixElongation.FirstInternalSupport);
            double length1 = state.Span;
            OverlapElongation selsalixElongation1 = SpanData.CalculationSettings.SelsalixElongation;
            double selsalixOverlapLong = SameSpanDataExtensions.GetSelsalixOverlapLong(length1, selsalixElongation1.FirstInternalSupportLong);
            double length2 = state.Span;
            OverlapElongation overlapElongation = SpanData.CalculationSettings.SelsalixElongation;
            double internalSupportOverlap = SameSpanDataExtensions.GetSelsalixOverlap(length2, overlapElongation.InternalSupport);
            // The end bay uses the long first-support overlap. The internal bay combines the short
            // first-support overlap, the internal-support overlap and the bay count.
            double endBayLength = CalculateWeightedLoad(state.Span, selsalixOverlapLong, bracingDistance);
            double internalBayLength = CalculateCombinedLoad(state.Span, selsalixOverlap, internalSupportOverlap, bracingDistance, SpanData.BaysCount);
            ProfileResult endBayResult = PurlinReportBase.BuildProfileResult(SpanData, prChars, iClass, profileDepth, bracingDistance, endBayLength);
            ProfileResult internalBayResult = PurlinReportBase.BuildProfileResult(SpanData, prChars, iClass, profileDepth, bracingDistance, internalBayLength);
            // When the span and depth fall outside the limits, both results are set by
            // SetResultsTo10 and returned at once. None of the ULS or SLS work below runs for
            // them.
            if (ProfileCheckBase.IsOutOfRange(state.Span, profileDepth, SpanData.CalculationSettings.SlendernessLimLowerSelsalix, SpanData.CalculationSettings.SlendernessLimUpperButt))
            {
                endBayResult.SetResultsTo10();
                internalBayResult.SetResultsTo10();
                return new ProfileResult[] { endBayResult, internalBayResult };
            }
            StabilityRestriction purlinStability = SpanData.PurlinStability;
            // The restraints start as null and the stability starts from SpanData.
            // ApplySandwichPanel may overwrite all three; its true argument selects the end bay.
            double? downRestraint = null;
            double? upRestraint = null;
            ApplySandwichPanel(state.Section, prChars, endBayResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref purlinStability, ref downRestraint, ref upRestraint);
            IList<SectionForces> sectionForces = new List<SectionForces>();
            // A null criticalCombinations runs both this ULS block and the SLS block below.
            // Otherwise only the block matching its CombinationType runs.
            if (criticalCombinations == null || criticalCombinations.CombinationType == CombinationType.ULS)
            {
                // The concentrated down load comes from inputParams and the continuous load from
                // inputParams2, both resolved against the roof angle.
                double downLoad = InputParamsFactory.GetNsR(inputParams, prChars, SpanData.RoofAngle);
                double downContinuousLoad = InputParamsFactory.GetNsL(inputParams2, prChars, SpanData.RoofAngle);
                // The continuous-load section forces are computed once. The same value is paired
                // with each of the seven positions built below.
                SectionForces sectionForce = ComputeSectionForces(SpanData.System, downContinuousLoad, state.Span, iClass, 0.0);
                for (int i = 0; i < 7; i++)
                    sectionForces.Add(sectionForce);
                // Zip stops at the shorter sequence, so downForces3D has at most seven entries.
                // Indexing up to [6] below requires BuildSectionForces to yield at least seven.
                // SetNormalForce then applies the axial force to every combined entry.
                IList<SectionForces3D> downForces3D = SectionForces3DHelper.SetNormalForce(BuildSectionForces(downLoad, SpanData.BayLength, SpanData.CalculationSettings.SelsalixElongation).Zip<SectionForces, SectionForces, SectionForces3D>(sectionForces, SectionForces3DHelper.Combine).ToArray<SectionForces3D>(), inputParams.NormalForce);
                bool endBayCapacityExceeded = false;
                bool internalBayCapacityExceeded = false;
                double normalForce = inputParams.NormalForce;
                // The capacity check is skipped when the normal force is exactly zero, so the flag
                // stays false.
                if (!normalForce.Equals(0))
                {
                    if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, downForces3D[4].My, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        endBayCapacityExceeded = true;
                }
                normalForce = inputParams.NormalForce;
                if (!normalForce.Equals(0))
                {
                    if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, downForces3D[6].My, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        internalBayCapacityExceeded = true;
                }
                // The section checks are computed once for all seven positions. Each bay later
                // reads only its own positions from this list.
                IList<Calibration> downChecks = state.Section.CalculateSectionChecks3D(downForces3D, prChars, SpanData.CalculationSettings.Distorsion, false, true);

                // Both down-load parameter sets use GetSectionCoefficients for eta and leave GetL0
                // unset. They differ only in the fire-resistance delegate: Extended for the end
                // bay, Combined for the internal bay.
                ProfileCheckCalculator3.BucklingParameters endBayBuckling = new ProfileCheckCalculator3.BucklingParameters();
                endBayBuckling.Struts = iClass;
                endBayBuckling.BayLength = state.Span;
                endBayBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetSectionCoefficients);
                endBayBuckling.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
                endBayBuckling.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
                endBayBuckling.Distorsion = SpanData.CalculationSettings.Distorsion;
                endBayBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsExtended);

                ProfileCheckCalculator3.BucklingParameters internalBayBuckling = new ProfileCheckCalculator3.BucklingParameters();
                internalBayBuckling.Struts = iClass;
                internalBayBuckling.BayLength = state.Span;
                internalBayBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetSectionCoefficients);
                internalBayBuckling.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
                internalBayBuckling.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
                internalBayBuckling.Distorsion = SpanData.CalculationSettings.Distorsion;
                internalBayBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsCombined);

                // Each value is the largest absolute moment over the positions a filter selects.
                // Max throws on an empty sequence, so each filter must match at least one entry.
                double endBayMy = downForces3D.Where(DelegateFilters.Instance.IsEndBayForce3D).Max(DelegateFilters.Instance.AbsMyOfEndBayForce3D);
                double endBayMz = downForces3D.Where(DelegateFilters.Instance.IsEndBayForce3DCheck).Max(DelegateFilters.Instance.AbsMzOfEndBayForce3D);
                double endBayLapMy = downForces3D.Where(DelegateFilters.Instance.IsEndBayNotLapForce3D).Max(DelegateFilters.Instance.AbsMyOfForce3D);
                double endBayCapacity;
                // A restrained purlin gets a composite resistance. Its exceeded flag is recomputed
                // from the end-bay lap moment, replacing the value set above. An unrestrained
                // purlin uses the alternate same-span maximum capacity instead, with zero uplift
                // and the down-load flag false.
                if (purlinStability == StabilityRestriction.Restrained)
                {
                    endBayCapacityExceeded = false;
                    normalForce = inputParams.NormalForce;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, endBayLapMy, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            endBayCapacityExceeded = true;
                    }
                    endBayCapacity = state.Section.CalculateCompositeResistance(prChars, endBayBuckling, downLoad, inputParams.NormalForce, endBayMy, endBayMz, false, downRestraint, true, endBayCapacityExceeded, ProfileCheckCalculator3.EndCondition.Reduced);
                }
                else
                    endBayCapacity = ComputeAlternateSameSpanMaxCapacity(state.Section, SpanData, prChars, downLoad, 0.0, downContinuousLoad, false, iClass, inputParams.NormalForce, SpanData.CalculationSettings.SelsalixElongation, null);
                // The end bay is scored from check positions 0 and 4 only. The internal bay uses
                // 1, 2, 3, 5 and 6, so the seven positions are split between the two bays.
                ProfileCheckBase.FindDownIndex(endBayResult, downChecks, endBayCapacity, new int[] { 0, 4 });

                // Stability and restraints are reset before re-applying the panel for the internal
                // bay (false argument). Otherwise values written by the end-bay call would carry
                // over.
                purlinStability = SpanData.PurlinStability;
                downRestraint = null;
                upRestraint = null;
                ApplySandwichPanel(state.Section, prChars, internalBayResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref downRestraint, ref upRestraint);
                double internalBayMy = downForces3D.Where(DelegateFilters.Instance.IsNotEndBayForce3D).Max(DelegateFilters.Instance.AbsMyOfNotEndBayForce3D);
                double internalBayMz = downForces3D.Where(DelegateFilters.Instance.IsNotEndBayForce3DCheck).Max(DelegateFilters.Instance.AbsMzOfNotEndBayForce3D);
                double internalBayLapMy = downForces3D.Where(DelegateFilters.Instance.IsNotEndBayAndLapForce3D).Max(DelegateFilters.Instance.AbsMyOfLapForce3D);
                double internalBayCapacity;
                // This follows the end-bay rule, but the unrestrained case calls
                // ComputeSameSpanMaxCapacity instead of the alternate variant.
                if (purlinStability == StabilityRestriction.Restrained)
                {
                    internalBayCapacityExceeded = false;
                    normalForce = inputParams.NormalForce;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, internalBayLapMy, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            internalBayCapacityExceeded = true;
                    }
                    internalBayCapacity = state.Section.CalculateCompositeResistance(prChars, internalBayBuckling, downLoad, inputParams.NormalForce, internalBayMy, internalBayMz, false, downRestraint, false, internalBayCapacityExceeded, ProfileCheckCalculator3.EndCondition.Reduced);
                }
                else
                    internalBayCapacity = ComputeSameSpanMaxCapacity(state.Section, SpanData, prChars, downLoad, 0.0, downContinuousLoad, false, iClass, inputParams.NormalForce, SpanData.CalculationSettings.SelsalixElongation, null);
                ProfileCheckBase.FindDownIndex(internalBayResult, downChecks, internalBayCapacity, new int[] { 1, 2, 3, 5, 6 });

                // For uplift, the forces are rebuilt from the upward loads. The list is cleared
                // first so it holds seven entries again, keeping Zip aligned with the seven
                // positions.
                double upliftLoad = InputParamsFactory.GetNsRUp(inputParams, prChars, SpanData.RoofAngle);
                double upliftContinuousLoad = InputParamsFactory.GetNsLUp(inputParams2, prChars, SpanData.RoofAngle);
                sectionForce = ComputeSectionForces(SpanData.System, upliftContinuousLoad, state.Span, iClass, 0.0);
                sectionForces.Clear();
                for (int i = 0; i < 7; i++)
                    sectionForces.Add(sectionForce);
                IList<SectionForces3D> upliftForces3D = SectionForces3DHelper.SetNormalForce(BuildSectionForces(upliftLoad, SpanData.BayLength, SpanData.CalculationSettings.SelsalixElongation).Zip<SectionForces, SectionForces, SectionForces3D>(sectionForces, SectionForces3DHelper.Combine).ToArray<SectionForces3D>(), inputParams.NormalForce);
                IList<Calibration> upliftChecks = state.Section.CalculateSectionChecks3D(upliftForces3D, prChars, SpanData.CalculationSettings.Distorsion, false, true);

                // The uplift parameter sets use GetEta and add an L0 function via
                // ApplyBracingFactor, unlike the down-load sets. Their BayLength comes from
                // SpanData.BayLength, which is the same value as state.Span.
                ProfileCheckCalculator3.BucklingParameters endBayUpliftBuckling = new ProfileCheckCalculator3.BucklingParameters();
                endBayUpliftBuckling.BayLength = SpanData.BayLength;
                endBayUpliftBuckling.Struts = iClass;
                endBayUpliftBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEta);
                endBayUpliftBuckling.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
                endBayUpliftBuckling.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ApplyBracingFactor);
                endBayUpliftBuckling.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
                endBayUpliftBuckling.Distorsion = SpanData.CalculationSettings.Distorsion;
                endBayUpliftBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsExtended);

                ProfileCheckCalculator3.BucklingParameters internalBayUpliftBuckling = new ProfileCheckCalculator3.BucklingParameters();
                internalBayUpliftBuckling.BayLength = SpanData.BayLength;
                internalBayUpliftBuckling.Struts = iClass;
                internalBayUpliftBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEta);
                internalBayUpliftBuckling.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CalculateCapacity);
                internalBayUpliftBuckling.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ApplyBracingFactor);
                internalBayUpliftBuckling.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateUniformMoment);
                internalBayUpliftBuckling.Distorsion = SpanData.CalculationSettings.Distorsion;
                internalBayUpliftBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsCombined);

                // This resets and re-applies the end-bay panel adjustment, because the
                // internal-bay call above left its values in these variables.
                purlinStability = SpanData.PurlinStability;
                downRestraint = null;
                upRestraint = null;
                ApplySandwichPanel(state.Section, prChars, endBayResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref purlinStability, ref downRestraint, ref upRestraint);
                double endBayUpliftCapacity;
                // For a restrained purlin, the end bay is checked twice: at the support (position
                // 4, reduced end condition) and in the field (position 0, standard). The larger
                // capacity is kept; for example, a support capacity of 3.2 against a field
                // capacity of 2.5 gives 3.2. The true argument marks uplift and upRestraint
                // replaces downRestraint.
                if (purlinStability == StabilityRestriction.Restrained)
                {
                    double supportMy = Math.Abs(upliftForces3D[4].My);
                    double supportMz = Math.Abs(upliftForces3D[4].Mz);
                    endBayCapacityExceeded = false;
                    normalForce = inputParams.NormalForce;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, supportMy, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            endBayCapacityExceeded = true;
                    }
                    double supportCapacity = state.Section.CalculateCompositeResistance(prChars, endBayUpliftBuckling, upliftLoad, inputParams.NormalForce, supportMy, supportMz, true, upRestraint, true, endBayCapacityExceeded, ProfileCheckCalculator3.EndCondition.Reduced);
                    double fieldMy = Math.Abs(upliftForces3D[0].My);
                    double fieldMz = Math.Abs(upliftForces3D[0].Mz);
                    endBayCapacityExceeded = false;
                    normalForce = inputParams.NormalForce;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, fieldMy, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            endBayCapacityExceeded = true;
                    }
                    double fieldCapacity = state.Section.CalculateCompositeResistance(prChars, endBayUpliftBuckling, upliftLoad, inputParams.NormalForce, fieldMy, fieldMz, true, upRestraint, true, endBayCapacityExceeded, ProfileCheckCalculator3.EndCondition.Standard);
                    endBayUpliftCapacity = Math.Max(supportCapacity, fieldCapacity);
                }
                else
                    endBayUpliftCapacity = ComputeAlternateSameSpanMaxCapacity(state.Section, SpanData, prChars, 0.0, upliftLoad, upliftContinuousLoad, true, iClass, inputParams.NormalForce, SpanData.CalculationSettings.SelsalixElongation, null);
                // Uplift results for the end bay are recorded from the same positions 0 and 4 used
                // for the down load.
                ProfileCheckBase.FindUpIndex(endBayResult, upliftChecks, endBayUpliftCapacity, new int[] { 0, 4 });

                // The internal-bay panel adjustment is applied again so this uplift check sees the
                // internal-bay stability and restraints.
                purlinStability = SpanData.PurlinStability;
                downRestraint = null;
                upRestraint = null;
                ApplySandwichPanel(state.Section, prChars, internalBayResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref downRestraint, ref upRestraint);
                double internalBayUpliftCapacity;
                if (purlinStability == StabilityRestriction.Restrained)
                {
                    // The internal support moment is the larger absolute value at positions 5 and
                    // 6. The field moments below are taken over positions 1 to 3 through
                    // Skip(1).Take(3).
                    double supportMy = Math.Max(Math.Abs(upliftForces3D[5].My), Math.Abs(upliftForces3D[6].My));
                    double supportMz = Math.Max(Math.Abs(upliftForces3D[5].Mz), Math.Abs(upliftForces3D[6].Mz));
                    internalBayCapacityExceeded = false;
                    normalForce = inputParams.NormalForce;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, supportMy, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            internalBayCapacityExceeded = true;
                    }
                    double supportCapacity = state.Section.CalculateCompositeResistance(prChars, internalBayUpliftBuckling, upliftLoad, inputParams.NormalForce, supportMy, supportMz, true, upRestraint, false, internalBayCapacityExceeded, ProfileCheckCalculator3.EndCondition.Reduced);
                    double fieldMy = upliftForces3D.Skip<SectionForces3D>(1).Take<SectionForces3D>(3).Max(DelegateFilters.Instance.AbsMyOfLapForce3DCheck);
                    double fieldMz = upliftForces3D.Skip<SectionForces3D>(1).Take<SectionForces3D>(3).Max(DelegateFilters.Instance.AbsMzOfLapForce3D);
                    internalBayCapacityExceeded = false;
                    normalForce = inputParams.NormalForce;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(inputParams.NormalForce, fieldMy, prChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            internalBayCapacityExceeded = true;
                    }
                    // The field capacity uses the standard end condition, and the larger of the
                    // support and field capacities is kept, as for the end bay.
                    double fieldCapacity = state.Section.CalculateCompositeResistance(prChars, internalBayUpliftBuckling, upliftLoad, inputParams.NormalForce, fieldMy, fieldMz, true, upRestraint, false, internalBayCapacityExceeded, ProfileCheckCalculator3.EndCondition.Standard);
                    internalBayUpliftCapacity = Math.Max(supportCapacity, fieldCapacity);
                }
                else
                    internalBayUpliftCapacity = ComputeSameSpanMaxCapacity(state.Section, SpanData, prChars, 0.0, upliftLoad, upliftContinuousLoad, true, iClass, inputParams.NormalForce, SpanData.CalculationSettings.SelsalixElongation, null);
                // Internal-bay uplift results are recorded from positions 1, 2, 3, 5 and 6,
                // matching the down-load split.
                ProfileCheckBase.FindUpIndex(internalBayResult, upliftChecks, internalBayUpliftCapacity, new int[] { 1, 2, 3, 5, 6 });
            }
            if (criticalCombinations == null || criticalCombinations.CombinationType == CombinationType.SLS)
            {
                // The deflection inputs are rebuilt from SpanData for the given combination rather
                // than reusing the ULS inputParams. The downward, upward and additional deflection
                // loads are each evaluated for both bays.
                InputParams deflectionInputParams = SameSpanController.GetInputParams(SpanData, new List<CombinationCritical>() { criticalCombinations }, new int?());
                ElongationParameters elongation;
                double deflectionLoadDown = InputParamsFactory.GetNk(deflectionInputParams, prChars);
                double deflectionLoadUp = InputParamsFactory.GetNo(deflectionInputParams, prChars);
                // The third deflection load is read from inputParams rather than from
                // deflectionInputParams.
                double deflectionLoad2 = inputParams.AdditionalDeflectionLoad;
                // The overlaps are turned into ratios of the span. For span 6000, overlap 600 and
                // long overlap 900, the ratios are 0.1 and 0.15. That gives Inertia = 151 +
                // 93·0.15 = 164.95 and Stiffness = 350 + 87 − 12 = 425.
                double firstOverlapRatio = selsalixOverlap / state.Span;
                double firstOverlapLongRatio = selsalixOverlapLong / state.Span;
                elongation.Inertia = 151.0 + 93.0 * firstOverlapLongRatio;
                elongation.Stiffness = 350.0 + 870.0 * firstOverlapRatio - 80.0 * firstOverlapLongRatio;
                // All three fields of the elongation struct are assigned before it is passed by
                // ref, which the language requires for a local struct.
                elongation.Length = ProfileCheckBase.SelectStiffness(prChars, SpanData.CalculationSettings.StiffForDefl);
                // The A variant gives end-bay deflections and the B variant gives internal-bay
                // deflections. All six calls share the same state and elongation by ref and run in
                // this order.
                double endBayDeflectionDown = CalcStiffnessTermWithRefA(deflectionLoadDown, ref state, ref elongation);
                double endBayDeflectionUp = CalcStiffnessTermWithRefA(deflectionLoadUp, ref state, ref elongation);
                double endBayDeflection2 = CalcStiffnessTermWithRefA(deflectionLoad2, ref state, ref elongation);
                double internalDeflectionDown = CalcStiffnessTermWithRefB(deflectionLoadDown, ref state, ref elongation);
                double internalDeflectionUp = CalcStiffnessTermWithRefB(deflectionLoadUp, ref state, ref elongation);
                double internalDeflection2 = CalcStiffnessTermWithRefB(deflectionLoad2, ref state, ref elongation);
                endBayResult.DeflectionD = endBayDeflectionDown;
                endBayResult.DeflectionU = endBayDeflectionUp;
                endBayResult.Deflection2 = endBayDeflection2;
                internalBayResult.DeflectionD = internalDeflectionDown;
                internalBayResult.DeflectionU = internalDeflectionUp;
                internalBayResult.Deflection2 = internalDeflection2;
            }
            // The order of the returned array is fixed: index 0 is the end bay and index 1 is the
            // internal bay, matching the early-return path.
            return new ProfileResult[2] { endBayResult, internalBayResult };
        }
    }
}
