/*
 * Checks one purlin profile over a multi-bay span and returns two results, the end bay first and
 * an inner bay second. Both results are built from the span data, then the whole check stops early
 * when the slenderness test fails. For ULS, or when no critical combination is given, a downward
 * pass and then an upward pass each build 3D section forces and take the governing moments per bay
 * group. Each bay's resistance is recorded against a pair of section-check indices.
 * ApplySandwichPanel rewrites purlinStability, QLTBarg and gfl through ref, so it is rerun with
 * fresh values before each bay's resistance. For SLS, six deflections are computed from shared
 * coefficients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    internal sealed partial class PurlinCheck : PurlinReportBase
    {
        /// <summary>
        /// Returns an array of exactly two results, end bay then inner bay, on every path. A null
        /// combinationCritical runs both the ULS and the SLS blocks; otherwise only the block
        /// matching its CombinationType runs, and the other block's fields keep what
        /// BuildProfileResult gave them.
        /// </summary>
        internal override ProfileResult[] CalculateSimple(
            ProfileCheckCalculator3 calculator,
            InputParams loadCase1,
            InputParams loadCase2,
            CombinationCritical combinationCritical,
            ProfileChars profileB,
            int equivalentBracingSpacing)
        {
            // The state wraps the calculator and is only read by the deflection calls in the SLS
            // block.
            var state = new CheckState { Payload = calculator };
            var bayLength = this.SpanData.BayLength;
            var beta_Liniove = profileB.Values[6];
            var hFlg_d = profileB.Values[15];
            var heb_Overlap = profileB.GetHebOverlap();
            var sleeved_Overlap = profileB.GetSleevedOverlap();
            // End-bay characteristic value: one bay plus the overlap, doubled, times hFlg_d. For
            // example, bayLength 6, heb_Overlap 0.5 and hFlg_d 0.1 give 2 * 6.5 * 0.1 = 1.3.
            var B_char = 2 * (bayLength + heb_Overlap) * hFlg_d;
            double A_char;
            // Inner-bay value: (BaysCount - 2) bays plus a number of sleeved overlaps. For six
            // bays that is 4 bays plus 3 overlaps, but with the double-span arrangement only
            // Floor(3 / 2.0) = 1 overlap.
            if (this.SpanData.DoubleSpanArrangement)
                A_char = (this.SpanData.BaysCount - 2) * bayLength * hFlg_d + Math.Floor((this.SpanData.BaysCount - 3) / 2.0) * sleeved_Overlap * hFlg_d;
            else
                A_char = (this.SpanData.BaysCount - 2) * bayLength * hFlg_d + (this.SpanData.BaysCount - 3) * sleeved_Overlap * hFlg_d;

            var endBayResult = PurlinReportBase.BuildProfileResult(this.SpanData, profileB, equivalentBracingSpacing, beta_Liniove, hFlg_d, B_char);
            var innerBayResult = PurlinReportBase.BuildProfileResult(this.SpanData, profileB, equivalentBracingSpacing, beta_Liniove, hFlg_d, A_char);
            // When the bay length and beta fall outside the slenderness limits from the settings,
            // both results are set by SetResultsTo10 and returned without running any load case.
            if (ProfileCheckBase.IsOutOfRange(bayLength, beta_Liniove, this.SpanData.CalculationSettings.SlendernessLimLowerHeb, this.SpanData.CalculationSettings.SlendernessLimUpperButt))
            {
                endBayResult.SetResultsTo10();
                innerBayResult.SetResultsTo10();
                return new List<ProfileResult>
                {
                    endBayResult, innerBayResult
                }.ToArray();
            }

            StabilityRestriction purlinStability = this.SpanData.PurlinStability;
            // Both start empty and are only filled by ApplySandwichPanel through ref.
            double? QLTBarg = new double?();
            double? gfl = new double?();
            // This first call sets the stability, QLTBarg and gfl that the end bay's downward
            // resistance uses.
            ApplySandwichPanel(calculator, profileB, endBayResult, this.SpanData.SandwichPanelDataPUR, this.SpanData.SandwichPanelDataMW, this.SpanData.BayLength, this.SpanData.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref QLTBarg, ref gfl);

            var filters = ForceChecks.Instance;

            // Downward pass: vertical load comes from loadCase1 and lateral load from loadCase2.
            if (combinationCritical == null || combinationCritical.CombinationType == CombinationType.ULS)
            {
                double downLoad = InputParamsFactory.GetDownwardLoad(loadCase1, profileB, this.SpanData.RoofAngle);
                double downLateralLoad = InputParamsFactory.GetDownwardLateralLoad(loadCase2, profileB, this.SpanData.RoofAngle);
                double normalForce = loadCase1.NormalForce;
                // The lateral forces are built twice and concatenated. They are then paired with
                // the purlin forces one element at a time, because Zip matches by position.
                IEnumerable<SectionForces> lateralForces = ProfileCheckCalculator3.CreateSectionForces(this.SpanData.System, downLateralLoad, bayLength, equivalentBracingSpacing, 0.0)
                    .Concat(ProfileCheckCalculator3.CreateSectionForces(this.SpanData.System, downLateralLoad, bayLength, equivalentBracingSpacing, 0.0));
                // Zip stops at the shorter of the two sequences, so any unmatched forces are
                // dropped. The result is passed to SetNormalForce together with loadCase1's normal
                // force.
                IList<SectionForces3D> sectionForces3D = SectionForces3DHelper.SetNormalForce(
                    GetPurlinSectionForces(downLoad, bayLength, heb_Overlap, sleeved_Overlap).Zip(lateralForces, SectionForces3DHelper.Combine).ToArray(),
                    loadCase1.NormalForce);

                // These flags feed CalculateCompositeResistance and stay false when there are no
                // section forces or the normal force is zero.
                bool endBayOverCapacity = false, innerBayOverCapacity = false;
                if (sectionForces3D != null)
                {
                    bool hasSectionForces = sectionForces3D.Any();
                    if (hasSectionForces)
                    {
                        // The moments stay 0.0 when no force matches a bay group's filter.
                        double myA = 0.0, mzA = 0.0, myB = 0.0, mzB = 0.0;
                        if (sectionForces3D.FirstOrDefault(filters.EndBayFlag3D) != null)
                        {
                            // DefaultIfEmpty(0.0) keeps Max from throwing when the filter matches
                            // nothing. Max then returns the largest value that the selector
                            // produces.
                            myA = sectionForces3D.Where(filters.EndBayCheck3D).Select(filters.MyOfForce).DefaultIfEmpty(0.0).Max(filters.AbsOfForce);
                            mzA = sectionForces3D.Where(filters.EndBayProbe3D).Select(filters.MzOfForce).DefaultIfEmpty(0.0).Max(filters.AbsOfMoment);
                        }
                        if (sectionForces3D.FirstOrDefault(filters.NotEndBay3DGate) != null)
                        {
                            myB = sectionForces3D.Where(filters.NotEndBay3DCheck).Select(filters.MyOfMoment).DefaultIfEmpty(0.0).Max(filters.AbsOfShear);
                            mzB = sectionForces3D.Where(filters.NotEndBay3DFlag).Select(filters.MzOfMoment).DefaultIfEmpty(0.0).Max(filters.AbsOfAxial);
                        }
                        // An exact zero normal force skips the capacity test entirely.
                        if (!normalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, myA, profileB, this.SpanData.CalculationSettings.CompressedFlangeCoeff))
                            endBayOverCapacity = true;

                        // One set of section checks serves both bays; the index arrays passed to
                        // FindDownIndex pick each bay's entries from it.
                        var checks = calculator.CalculateSectionChecks3D(sectionForces3D, profileB, this.SpanData.CalculationSettings.Distorsion, false, true);

                        // The end and inner parameter sets differ only in GetBetaFireResistance:
                        // GetBucklingFactors here and GetWebFactors for the inner bay.
                        var endBucklingParams = new ProfileCheckCalculator3.BucklingParameters();
                        endBucklingParams.Struts = equivalentBracingSpacing;
                        endBucklingParams.BayLength = bayLength;
                        endBucklingParams.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBaseCoefficients);
                        endBucklingParams.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                        endBucklingParams.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                        endBucklingParams.Distorsion = this.SpanData.CalculationSettings.Distorsion;
                        endBucklingParams.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetBucklingFactors);

                        var innerBucklingParams = new ProfileCheckCalculator3.BucklingParameters();
                        innerBucklingParams.Struts = equivalentBracingSpacing;
                        innerBucklingParams.BayLength = bayLength;
                        innerBucklingParams.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBaseCoefficients);
                        innerBucklingParams.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                        innerBucklingParams.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                        innerBucklingParams.Distorsion = this.SpanData.CalculationSettings.Distorsion;
                        innerBucklingParams.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetWebFactors);

                        double endBayResistance = 0.0;
                        // A restrained purlin, and one on a sandwich panel (QLTBarg is then the
                        // panel's stiffness), takes the composite resistance. Otherwise the stability
                        // resistance is used, which takes the downward load with the uplift slot set to 0.
                        if (purlinStability == StabilityRestriction.Restrained)
                            endBayResistance = calculator.CalculateCompositeResistance(profileB, endBucklingParams, downLoad, normalForce, myA, mzA, false, QLTBarg, true, endBayOverCapacity, ProfileCheckCalculator3.EndCondition.Reduced);
                        else
                            endBayResistance = ComputeSecondaryCheck(calculator, this.SpanData, profileB, downLoad, 0.0, downLateralLoad, false, equivalentBracingSpacing, loadCase1.NormalForce, new double?());
                        // The end bay is recorded against check indices 0 and 1.
                        ProfileCheckBase.FindDownIndex(endBayResult, checks, endBayResistance, new int[] { 0, 1 });

                        // The reset is needed because the earlier ApplySandwichPanel call changed
                        // these values through ref. Without it, the inner bay would inherit the
                        // end bay's stability and panel stiffness.
                        purlinStability = this.SpanData.PurlinStability;
                        QLTBarg = new double?();
                        gfl = new double?();
                        ApplySandwichPanel(calculator, profileB, innerBayResult, this.SpanData.SandwichPanelDataPUR, this.SpanData.SandwichPanelDataMW, this.SpanData.BayLength, this.SpanData.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref QLTBarg, ref gfl);
                        // The inner bay is tested against myB, the maximum over the non-end-bay
                        // forces.
                        if (!normalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, myB, profileB, this.SpanData.CalculationSettings.CompressedFlangeCoeff))
                            innerBayOverCapacity = true;

                        double innerBayResistance = 0.0;
                        // The ninth argument is false here and true for the end bay. Otherwise the
                        // call matches the end bay's, with myB and mzB in place of myA and mzA.
                        if (purlinStability == StabilityRestriction.Restrained)
                            innerBayResistance = calculator.CalculateCompositeResistance(profileB, innerBucklingParams, downLoad, normalForce, myB, mzB, false, QLTBarg, false, innerBayOverCapacity, ProfileCheckCalculator3.EndCondition.Reduced);
                        else
                            innerBayResistance = ComputeGoverningCheck(calculator, this.SpanData, profileB, downLoad, 0.0, downLateralLoad, false, equivalentBracingSpacing, loadCase1.NormalForce, new double?());
                        // The inner bay is recorded against check indices 2 and 3.
                        ProfileCheckBase.FindDownIndex(innerBayResult, checks, innerBayResistance, new int[] { 2, 3 });
                    }
                }

                // The upward pass runs even when the downward pass found no section forces.
                double upLoad = InputParamsFactory.GetUpwardLoad(loadCase1, profileB, this.SpanData.RoofAngle);
                double upLateralLoad = InputParamsFactory.GetUpwardLateralLoad(loadCase2, profileB, this.SpanData.RoofAngle);
                normalForce = loadCase1.NormalForce;
                lateralForces = ProfileCheckCalculator3.CreateSectionForces(this.SpanData.System, upLateralLoad, bayLength, equivalentBracingSpacing, 0.0)
                    .Concat(ProfileCheckCalculator3.CreateSectionForces(this.SpanData.System, upLateralLoad, bayLength, equivalentBracingSpacing, 0.0));
                IList<SectionForces3D> sectionForcesUp = SectionForces3DHelper.SetNormalForce(
                    GetPurlinSectionForces(upLoad, bayLength, heb_Overlap, sleeved_Overlap).Zip(lateralForces, SectionForces3DHelper.Combine).ToArray(),
                    normalForce);

                // A null or empty force list skips the whole upward pass, leaving the upward
                // fields of both results as built.
                if (sectionForcesUp != null && sectionForcesUp.Any())
                {
                    // The upward section checks are kept apart from the downward ones, and
                    // FindUpIndex reads them with the same index pairs.
                    var checksUp = calculator.CalculateSectionChecks3D(sectionForcesUp, profileB, this.SpanData.CalculationSettings.Distorsion, false, true);
                    purlinStability = this.SpanData.PurlinStability;
                    QLTBarg = new double?();
                    gfl = new double?();
                    ApplySandwichPanel(calculator, profileB, endBayResult, this.SpanData.SandwichPanelDataPUR, this.SpanData.SandwichPanelDataMW, this.SpanData.BayLength, this.SpanData.CalculationSettings.Condition_ForSP, true, ref purlinStability, ref QLTBarg, ref gfl);

                    double mzUpA = 0.0, myUpA = 0.0;
                    if (sectionForcesUp.FirstOrDefault(filters.EndBayMatch3D) != null)
                    {
                        myUpA = sectionForcesUp.Where(filters.EndBayTest3D).Select(filters.MyOfShear).DefaultIfEmpty(0.0).Max(filters.AbsOfTorsion);
                        mzUpA = sectionForcesUp.Where(filters.EndBayGate3D).Select(filters.MzOfShear).DefaultIfEmpty(0.0).Max(filters.AbsOfDeflection);
                    }
                    double mzUpB = 0.0, myUpB = 0.0;
                    if (sectionForcesUp.FirstOrDefault(filters.NotEndBay3DProbe) != null)
                    {
                        myUpB = sectionForcesUp.Where(filters.NotEndBay3DMatch).Select(filters.MyOfAxial).DefaultIfEmpty(0.0).Max(filters.AbsOfReaction);
                        mzUpB = sectionForcesUp.Where(filters.NotEndBay3DTest).Select(filters.MzOfAxial).DefaultIfEmpty(0.0).Max(filters.AbsOfStress);
                    }
                    // Reset so that flags set in the downward pass do not carry over into the
                    // upward resistances.
                    endBayOverCapacity = false;
                    innerBayOverCapacity = false;
                    // The end bay is tested against myUpA, the end-bay maximum, just as the inner
                    // bay is tested against myUpB.
                    if (!normalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, myUpA, profileB, this.SpanData.CalculationSettings.CompressedFlangeCoeff))
                        endBayOverCapacity = true;
                    if (!normalForce.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, myUpB, profileB, this.SpanData.CalculationSettings.CompressedFlangeCoeff))
                        innerBayOverCapacity = true;

                    // The upward parameter sets also supply GetL0 and use
                    // GetEtaAdjustedCoefficients instead of GetBaseCoefficients.
                    var endUpBucklingParams = new ProfileCheckCalculator3.BucklingParameters();
                    endUpBucklingParams.BayLength = this.SpanData.BayLength;
                    endUpBucklingParams.Struts = equivalentBracingSpacing;
                    endUpBucklingParams.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaAdjustedCoefficients);
                    endUpBucklingParams.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                    endUpBucklingParams.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetSectionFactor);
                    endUpBucklingParams.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                    endUpBucklingParams.Distorsion = this.SpanData.CalculationSettings.Distorsion;
                    endUpBucklingParams.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetBucklingFactors);

                    var innerUpBucklingParams = new ProfileCheckCalculator3.BucklingParameters();
                    innerUpBucklingParams.BayLength = this.SpanData.BayLength;
                    innerUpBucklingParams.Struts = equivalentBracingSpacing;
                    innerUpBucklingParams.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaAdjustedCoefficients);
                    innerUpBucklingParams.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ApplyCoefficient);
                    innerUpBucklingParams.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetSectionFactor);
                    innerUpBucklingParams.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CalculateMomentCoefficient);
                    innerUpBucklingParams.Distorsion = this.SpanData.CalculationSettings.Distorsion;
                    innerUpBucklingParams.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetWebFactors);

                    double endBayUpResistance = 0.0;
                    // For uplift the composite call takes gfl, not QLTBarg, with the uplift flag
                    // set to true.
                    if (purlinStability == StabilityRestriction.Restrained)
                        endBayUpResistance = calculator.CalculateCompositeResistance(profileB, endUpBucklingParams, upLoad, normalForce, myUpA, mzUpA, true, gfl, true, endBayOverCapacity, ProfileCheckCalculator3.EndCondition.Reduced);
                    else
                        endBayUpResistance = ComputeSecondaryCheck(calculator, this.SpanData, profileB, 0.0, upLoad, upLateralLoad, true, equivalentBracingSpacing, loadCase1.NormalForce, new double?());
                    ProfileCheckBase.FindUpIndex(endBayResult, checksUp, endBayUpResistance, new int[] { 0, 1 });

                    // Reset again so the inner bay's sandwich-panel values are not taken from the
                    // end-bay call above.
                    purlinStability = this.SpanData.PurlinStability;
                    QLTBarg = new double?();
                    gfl = new double?();
                    ApplySandwichPanel(calculator, profileB, innerBayResult, this.SpanData.SandwichPanelDataPUR, this.SpanData.SandwichPanelDataMW, this.SpanData.BayLength, this.SpanData.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref QLTBarg, ref gfl);

                    double innerBayUpResistance = 0.0;
                    if (purlinStability == StabilityRestriction.Restrained)
                        innerBayUpResistance = calculator.CalculateCompositeResistance(profileB, innerUpBucklingParams, upLoad, normalForce, myUpB, mzUpB, true, gfl, false, innerBayOverCapacity, ProfileCheckCalculator3.EndCondition.Reduced);
                    else
                        innerBayUpResistance = ComputeGoverningCheck(calculator, this.SpanData, profileB, 0.0, upLoad, upLateralLoad, true, equivalentBracingSpacing, loadCase1.NormalForce, new double?());
                    ProfileCheckBase.FindUpIndex(innerBayResult, checksUp, innerBayUpResistance, new int[] { 2, 3 });
                }
            }

            // SLS pass: input parameters come from the span and the critical combination, not from
            // loadCase1 or loadCase2.
            if (combinationCritical == null || combinationCritical.CombinationType == CombinationType.SLS)
            {
                InputParams serviceParams = SameSpanController.GetInputParams(this.SpanData, new List<CombinationCritical> { combinationCritical }, new int?());
                double serviceLoad = InputParamsFactory.GetServiceLoad(serviceParams, profileB);
                double serviceLateralLoad = InputParamsFactory.GetServiceLateralLoad(serviceParams, profileB);
                // The third deflection uses loadCase1's additional deflection load rather than a
                // service load.
                double serviceAxialLoad = loadCase1.AdditionalDeflectionLoad;

                DeflectionData deflectionData = default;
                deflectionData.FirstValue = bayLength * bayLength;
                // Both coefficients fall as beta grows relative to L². With bayLength 6 and beta
                // 3.6, beta / L² = 0.1, so SecondValue = 153.8 * 3.655 / 6.175 ≈ 91.04 and
                // FourthValue = 384 * 3.66 / 14.33 ≈ 98.08. With beta 0 they stay at 153.8 and
                // 384.
                deflectionData.SecondValue = 153.8 * (1.0 + 26.55 * beta_Liniove / deflectionData.FirstValue) / (1.0 + 51.75 * beta_Liniove / deflectionData.FirstValue);
                deflectionData.FourthValue = 384.0 * (1.0 + 26.6 * beta_Liniove / deflectionData.FirstValue) / (1.0 + 133.3 * beta_Liniove / deflectionData.FirstValue);
                // The stiffness used for deflection is chosen by the StiffForDefl setting.
                deflectionData.ThirdValue = ProfileCheckBase.SelectStiffness(profileB, this.SpanData.CalculationSettings.StiffForDefl);

                // End-bay deflections use the Continuous variant and inner-bay ones the
                // ContinuousFixed variant. State and deflectionData go by ref, so a call can
                // change what later calls see, and the call order matters.
                double endDeflectionD = CalculateLateralBucklingMomentContinuous(serviceLoad, ref state, ref deflectionData);
                double endDeflectionU = CalculateLateralBucklingMomentContinuous(serviceLateralLoad, ref state, ref deflectionData);
                double endDeflection2 = CalculateLateralBucklingMomentContinuous(serviceAxialLoad, ref state, ref deflectionData);
                double innerDeflectionD = CalculateLateralBucklingMomentContinuousFixed(serviceLoad, ref state, ref deflectionData);
                double innerDeflectionU = CalculateLateralBucklingMomentContinuousFixed(serviceLateralLoad, ref state, ref deflectionData);
                double innerDeflection2 = CalculateLateralBucklingMomentContinuousFixed(serviceAxialLoad, ref state, ref deflectionData);

                endBayResult.DeflectionD = endDeflectionD;
                endBayResult.DeflectionU = endDeflectionU;
                endBayResult.Deflection2 = endDeflection2;
                innerBayResult.DeflectionD = innerDeflectionD;
                innerBayResult.DeflectionU = innerDeflectionU;
                innerBayResult.Deflection2 = innerDeflection2;
            }

            // The order is fixed, end bay first, and callers read the results by position.
            return new List<ProfileResult>
            {
                endBayResult, innerBayResult
            }.ToArray();
        }
    }
}
