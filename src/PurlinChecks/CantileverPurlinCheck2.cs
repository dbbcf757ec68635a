/*
 * Checks a purlin profile for a cantilever layout, once for downward load (setting DownloadForces)
 * and once for uplift (setting UpliftForces). Each check first rejects profiles whose
 * span-to-radius-of-gyration ratio is outside the configured limits. It then lets
 * ApplySandwichPanel adjust the stability case and the plastic-modulus values, and computes the
 * per-row section checks. It then computes a governing ratio, either through composite resistance
 * for restrained interior spans or through buckling coefficient rows otherwise. That ratio picks
 * which force row is reported. The static factor and coefficient tables are keyed by profileVal.
 */
namespace PurlinChecks
{
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Profiles;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.CalcController.Checks;
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using CI;

    internal sealed class CantileverPurlinCheck2 : CantileverCalculatorBase
    {
        /// <summary>
        /// Passes the data model and spans straight to the base class, which supplies Cantilever,
        /// LimitRatio, HasCommandLineFlag and the shared helpers used below.
        /// </summary>
        internal CantileverPurlinCheck2(CantileverData dataModel, IList<VariableSpan> variableSpans)
            : base(dataModel, variableSpans)
        {
        }

        /// <summary>
        /// Selects the "Butt" system, which matches the SlendernessLim...Butt limits both checks
        /// read.
        /// </summary>
        protected override TalvedexSystem Section
        {
            get
            {
                return TalvedexSystem.Butt;
            }
        }

        /// <summary>
        /// Sets DownloadForces. A profile that fails the slenderness test returns with
        /// SetResultsTo10 and skips all further work.
        /// </summary>
        protected override ProfileResult CheckWithNegativeDeflection(ProfileCheckCalculator3 hypothesisResults, IList<SectionForces> spanForces, double LTorsBuckling, ProfileChars profileChars, VariableSpan span, int profileVal, NegativeDeflectionInfo negativeDeflectionInfo)
        {
            var maxMasks = spanForces;
            double length = span.Length;

            ProfileResult res = CreateProfileResult(profileChars, profileVal);

            // slenderness check L/rz
            double rz = profileChars.Values[(int)ProfileChar.Rgz];
            // The ratio is taken over Cantilever.Lspan, not span.Length, so every span of the
            // layout gets the same slenderness verdict.
            if (ProfileCheckBase.IsOutOfRange(this.Cantilever.Lspan, rz, Cantilever.CalculationSettings.SlendernessLimLowerButt, Cantilever.CalculationSettings.SlendernessLimUpperButt))
            {
                res.SetResultsTo10();
                return res;
            }

            // maxN is the largest signed axial force, while maxAbsM is the largest bending moment
            // by magnitude.
            double maxN = maxMasks.Max(x => x.N);
            double maxAbsM = maxMasks.Max(x => Math.Abs(x.M));
            if (this.Cantilever.IsNormalForce)
            {
                // When the shear capacity check fails, zero-moment positions are dropped. A null
                // input is replaced by a new (0, 0) instance held only in this parameter, which is
                // read again below through IsNegativeDeflection.
                if (!ProfileCheckBase.IsWithinShearCapacity(maxN, maxAbsM, profileChars, LimitRatio))
                {
                    if (negativeDeflectionInfo != null)
                    {
                        negativeDeflectionInfo.ZeroMomentPositions = null;
                    }
                    else
                    {
                        negativeDeflectionInfo = new NegativeDeflectionInfo(0, 0);
                    }
                }
            }

            // Buckling length
            double bucklingLength = DivideBySpanCount(span.Length, profileVal);
            StabilityRestriction stabilityCase = this.Cantilever.PurlinStability;

            double? ZplTR = null;
            double? ztather = null;
            // stabilityCase, ZplTR and ztather are passed by ref, so a sandwich panel can change
            // the branch taken below and supply the modulus used in the composite path.
            ApplySandwichPanel(hypothesisResults, profileChars, res, this.Cantilever.SandwichPanelDataPUR, this.Cantilever.SandwichPanelDataMW, span.Length,
                Cantilever.CalculationSettings.Condition_ForSP, false, ref stabilityCase, ref ZplTR, ref ztather);

            IList<Calibration> usageChecks = hypothesisResults.CalculateSectionChecks(maxMasks, profileChars, CreateSteelModel());
            // Picks the force row with the largest |M|. Its M keeps its sign when passed on, and
            // the row is the fallback for the reported forces.
            SectionForces extremeMasks = maxMasks.MaxByCustom(x => Math.Abs(x.M));
            double maxMx;
            // Restrained interior spans (the default, also after a sandwich panel) use the composite
            // resistance path; the cantilever span (index 0) and non-restrained spans use the
            // interaction ratio from buckling coefficient rows instead.
            if (stabilityCase == StabilityRestriction.Restrained && span.Index != 0)
            {
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                    ProfileVal = profileVal,
                    Length = length,
                    Eta = CheckKeys.GetStiffnessCoefficients,
                    KappaR = CheckKeys.ComputeReductionFactor,
                    M0fz = CheckKeys.ComputeLoadCoefficient,
                    Distortion = Cantilever.CalculationSettings.Distorsion,
                    BetaFireResistance = GetFactors,
                };
                // When negativeDeflectionInfo is null, false is passed for negative deflection.
                maxMx = hypothesisResults.CalculateCompositeResistanceDetailed(
                    profileChars,
                    bucklingParameters,
                    LTorsBuckling,
                    maxN,
                    extremeMasks.M,
                    false,
                    true,
                    ZplTR,
                    ProfileCheckCalculator3.EndCondition.Reduced,
                    negativeDeflectionInfo?.IsNegativeDeflection ?? false,
                    false);
            }
            else
            {
                // The fourth argument is false here and true in the uplift check.
                // GetBucklingCoefficients throws for profileVal outside 0 to 4 unless custom Mcr
                // coefficients are set.
                ProfileCheckCalculator3.CheckParameters[] bendingDatas = PurlinReportBase.ConvertRows(
                    GetBucklingCoefficients(profileVal, Cantilever.CalculationSettings),
                    profileChars,
                    this.Cantilever.CalculationSettings,
                    false,
                    GetFactors,
                    profileVal).ToArray();

                // Cantilever Data
                if (span.Index == 0)
                {
                    // Every row gets the same cantilever overrides, so the C values from
                    // ConvertRows are replaced on span 0.
                    foreach (var bendingData in bendingDatas)
                    {
                        ApplyCantileverParameters(bendingData);
                    }
                }

                // span.Length is passed twice around the buckling length that DivideBySpanCount
                // derived from profileVal.
                maxMx = hypothesisResults.CalculateMaxInteractionRatio(profileChars, span.Length, bucklingLength, span.Length, maxN, extremeMasks.M, bendingDatas);
            }

            // A negative index means no section check was selected, and the row with the largest
            // |M| is reported instead.
            int selectedCheckPoint = ProfileCheckBase.FindDownIndex(res, usageChecks, maxMx, null);
            res.DownloadForces = selectedCheckPoint < 0 ? extremeMasks : maxMasks[selectedCheckPoint];
            return res;
        }

        /// <summary>
        /// Uplift counterpart of the check above, setting UpliftForces. Unlike the download check
        /// it has no shear capacity test and no negative-deflection input.
        /// </summary>
        protected override ProfileResult CheckProfile(ProfileCheckCalculator3 hypothesisResults, IList<SectionForces> spanForces, double LTorsBuckling, ProfileChars profileChars, VariableSpan span, int profileVal)
        {
            var maxMasks = spanForces;
            double length = span.Length;

            ProfileResult res = CreateProfileResult(profileChars, profileVal);

            // slenderness check L/rz
            double rz = profileChars.Values[(int)ProfileChar.Rgz];
            if (ProfileCheckBase.IsOutOfRange(this.Cantilever.Lspan, rz, Cantilever.CalculationSettings.SlendernessLimLowerButt, Cantilever.CalculationSettings.SlendernessLimUpperButt))
            {
                res.SetResultsTo10();
                return res;
            }

            // Buckling length
            double bucklingLength = DivideBySpanCount(span.Length, profileVal);
            StabilityRestriction stabilityCase = this.Cantilever.PurlinStability;

            double? ZplTR = null;
            double? ztather = null;
            ApplySandwichPanel(hypothesisResults, profileChars, res, this.Cantilever.SandwichPanelDataPUR, this.Cantilever.SandwichPanelDataMW, span.Length,
                Cantilever.CalculationSettings.Condition_ForSP, false, ref stabilityCase, ref ZplTR, ref ztather);

            // maxN is computed after the sandwich panel step here. It does not depend on that
            // step, since it reads only the force rows.
            IList<Calibration> usageChecks = hypothesisResults.CalculateSectionChecks(maxMasks, profileChars, CreateSteelModel());
            double maxN = maxMasks.Max(x => x.N);
            SectionForces extremeMasksM = maxMasks.MaxByCustom(x => Math.Abs(x.M));
            double maxMx;

            if (stabilityCase == StabilityRestriction.Restrained && span.Index != 0)
            {
                // For uplift on a restrained interior span, the first two force rows are
                // checked separately: row 0 with the standard end condition, row 1 with the
                // reduced one. At least two rows are required, or indexing throws.
                extremeMasksM = maxMasks[0];
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                    ProfileVal = profileVal,
                    Length = length,
                    Eta = CheckKeys.GetDefaultStiffnessCoefficients,
                    KappaR = CheckKeys.ComputeReductionFactor,
                    L0 = CheckKeys.GetPlainLength,
                    M0fz = CheckKeys.ComputeLoadCoefficient,
                    Distortion = Cantilever.CalculationSettings.Distorsion,
                    BetaFireResistance = GetFactors,
                };
                // The uplift composite path uses ztather from ApplySandwichPanel, and adds L0 and
                // the default stiffness coefficients to the buckling parameters.
                double standardMx = hypothesisResults.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, LTorsBuckling, maxN, extremeMasksM.M, true, true, ztather, ProfileCheckCalculator3.EndCondition.Standard, false, false);

                extremeMasksM = maxMasks[1];
                double reducedMx = hypothesisResults.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, LTorsBuckling, maxN, extremeMasksM.M, true, true, ztather, ProfileCheckCalculator3.EndCondition.Reduced, false, false);
                // The larger of the two ratios governs. For example, 0.82 standard and 0.91
                // reduced gives 0.91. extremeMasksM is left at row 1 and becomes the fallback
                // below.
                maxMx = Math.Max(standardMx, reducedMx);
            }
            else
            {
                ProfileCheckCalculator3.CheckParameters[] bendingDatas = PurlinReportBase.ConvertRows(
                    GetBucklingCoefficients(profileVal, Cantilever.CalculationSettings),
                    profileChars,
                    this.Cantilever.CalculationSettings,
                    true,
                    GetFactors,
                    profileVal).ToArray();

                // Cantilever Data
                if (span.Index == 0)
                {
                    foreach (var bendingData in bendingDatas)
                    {
                        ApplyCantileverParameters(bendingData);
                    }
                }

                maxMx = hypothesisResults.CalculateMaxInteractionRatio(profileChars, span.Length, bucklingLength, span.Length, maxN, extremeMasksM.M, bendingDatas);
            }

            // FindUpIndex is the uplift counterpart of FindDownIndex. A negative result again
            // falls back to the held row.
            int selectedCheckPointN = ProfileCheckBase.FindUpIndex(res, usageChecks, maxMx, null);
            res.UpliftForces = selectedCheckPointN < 0 ? extremeMasksM : maxMasks[selectedCheckPointN];
            return res;
        }

        /// <summary>
        /// Overwrites a buckling row for the cantilever span. The order matters because later steps
        /// override earlier ones: the restriction defaults for Kz and Kw are set first, then the
        /// manual values replace them.
        /// </summary>
        private void ApplyCantileverParameters(ProfileCheckCalculator3.CheckParameters bendingData)
        {
            bendingData.np = 1;
            // Torsion is switched off only when the command-line flag is present and
            // CantileverTorsion is false. Without the flag, np stays 1.
            if (HasCommandLineFlag && !this.Cantilever.CalculationSettings.CantileverTorsion)
            {
                bendingData.np = 0;
            }
            bendingData.CM_y = 0;

            // Custom C1c to C3c values need both the flag and CustomMcrCoef.
            // GetBucklingCoefficients checks CustomMcrCoef alone, so without the flag the fixed
            // values below still apply on span 0.
            if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
            {
                bendingData.C1 = this.Cantilever.CalculationSettings.C1c;
                bendingData.C2 = this.Cantilever.CalculationSettings.C2c;
                bendingData.C3 = this.Cantilever.CalculationSettings.C3c;
            }
            else
            {
                bendingData.C1 = 2.544;
                bendingData.C2 = 0.206;
                bendingData.C3 = 1.0;
            }

            if (this.Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
            {
                bendingData.m = 0;
            }

            // NotRestrained gives Kz = Kw = 2. Any other restriction gives Kz = 1 with Kw taken
            // from the base class LimitRatio.
            if (this.Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
            {
                bendingData.Kz = 2;
                bendingData.Kw = 2;
            }
            else
            {
                bendingData.Kz = 1;
                bendingData.Kw = LimitRatio;
            }

            // Manual Kz and Kw come after the restriction defaults, so they win when the flag and
            // ManualInputKzKw are both set.
            if (HasCommandLineFlag && this.Cantilever.CalculationSettings.ManualInputKzKw)
            {
                bendingData.Kz = this.Cantilever.CalculationSettings.Kz;
                bendingData.Kw = Cantilever.CalculationSettings.Kw;
            }

            // Only the Flexible restriction sets Mult. Other restrictions keep the value
            // ConvertRows produced.
            if (this.Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.Flexible)
            {
                bendingData.Mult = 0.8;
            }
        }

        /// <summary>
        /// Only isNS selects the result. Mui is 1.3 and ni is 0 in every case, so only CxL varies,
        /// from 1.0 up to 1.6. Any value outside 0 to 4 gets 1.0 rather than an error.
        /// </summary>
        internal static (double CxL, double Mui, double ni) GetFactors(int isNS, bool isUplift, bool isCantileverIPE, double Z)
        {
            switch (isNS)
            {
                case 0: // NS_No
                    return new(1.3, 1.3, 0);
                case 1: // NS_YES

                    return new(1.6, 1.3, 0);
                case 2: // NS NO 0,4
                    return new(1.1, 1.3, 0);

                case 3: // NS YES 0,4
                    return new(1.28, 1.3, 0);

                case 4: // Cable
                    return new(1.11, 1.3, 0);
                default:
                    return new(1.0, 1.3, 0); // No factor 
            }
        }

        /// <summary>
        /// Custom Mcr coefficients yield a single row from the settings whatever isNS is. Otherwise
        /// each known isNS yields two rows, for example isNS 2 gives (1.069, 0.229, 1.0, 1.00) and
        /// (1.112, 0.296, 1.00, 0.00).
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetBucklingCoefficients(int isNS, SameSpanDataCalculationSettings calculationSettings)
        {
            if (calculationSettings.CustomMcrCoef)
                return new[] { new PurlinReportBase.LoadSet(calculationSettings.C1e, calculationSettings.C2e, calculationSettings.C3e, calculationSettings.Psie) };
            switch (isNS)
            {
                case 0: // NS_No
                    return new PurlinReportBase.LoadSet[] { new(1.127, 0.454, 1.000, 1.00), new(1.11, 0.329, 1.00, 1.00) };

                case 1: // NS_YES
                    return new PurlinReportBase.LoadSet[] { new(1.114, 0.283, 1.0, 0.00), new(1.114, 0.283, 1.0, 0.00) };

                case 2: // NS NO 0,4

                    return new PurlinReportBase.LoadSet[] { new(1.069, 0.229, 1.0, 1.00), new(1.112, 0.296, 1.00, 0.00) };

                case 3: // NS YES 0,4
                    return new PurlinReportBase.LoadSet[] { new(1.071, 0.230, 1.0, 0.75), new(1.11, 0.313, 1.00, 0.00) };

                case 4: // Cable
                    return new PurlinReportBase.LoadSet[] { new(1.066, 0.220, 1.0, 1.00), new(1.11, 0.329, 1.00, 0.00) };
                default:
                    // Unlike GetFactors, unknown keys throw here, so a profileVal outside 0 to 4
                    // stops both checks at their ConvertRows call unless custom coefficients are
                    // set.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Weight is bays times the combined cantilever and span length times mass per length. For
        /// example, 3 bays with Lcant 1.5 and Lspan 6 give 3 × 7.5 = 22.5 times m.
        /// </summary>
        protected override double CalculateWeight(ProfileChars profileChars) =>
            Cantilever.BaysCount * (Cantilever.Lcant + Cantilever.Lspan) * profileChars.Values[(int)ProfileChar.m];
    }
}
