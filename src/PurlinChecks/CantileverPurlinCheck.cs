/*
 * Checks a purlin with a cantilever end bay against its downward and uplift force sets, filling
 * one ProfileResult per direction. Both check methods follow the same path. They reject the span
 * by the slenderness limits, let ApplySandwichPanel adjust restraint and panel values, and run the
 * section checks. They then derive Mcr, either from two buckling end conditions or from
 * moment-factor rows, and record the governing force. GetMomentFactors and GetFactorTriple supply
 * the per-cross-section coefficient tables behind those rows and buckling parameters, and
 * CalculateWeight sizes the steel over all bays.
 */
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PurlinChecks
{
    /// <summary>
    /// Overrides the base class's downward and uplift checks for the sleeved system; Cantilever,
    /// LimitRatio, HasCommandLineFlag and the helper methods used below come from the base.
    /// </summary>
    internal sealed class CantileverPurlinCheck : CantileverCalculatorBase
    {
        /// <summary>
        /// Passes both arguments straight to the base and keeps no state of its own.
        /// </summary>
        internal CantileverPurlinCheck(CantileverData cantileverData, IList<VariableSpan> variableSpans) : base(cantileverData, variableSpans)
        {
        }

        protected override TalvedexSystem Section => TalvedexSystem.Sleeved;

        /// <summary>
        /// Checks the downward force set. negativeDeflectionInfo may be null on entry; its
        /// IsNegativeDeflection flag feeds both buckling calls, and a null value counts as false.
        /// </summary>
        protected override ProfileResult CheckWithNegativeDeflection(ProfileCheckCalculator3 calculator, IList<SectionForces> forcesDn, double MminAbs, ProfileChars profileChars, VariableSpan vSpan, int CrossSectionType, NegativeDeflectionInfo negativeDeflectionInfo)
        {
            var Forces = forcesDn;
            double Length = vSpan.Length;
            var _result = CreateProfileResult(profileChars, CrossSectionType);
            var tBr = profileChars.Values[(int)ProfileChar.St];

            // The range test uses the cantilever's Lspan, not vSpan.Length, so every span of one
            // cantilever passes or fails together; on failure SetResultsTo10 fills the result and
            // no further check runs.
            if (ProfileCheckBase.IsOutOfRange(Cantilever.Lspan, tBr, Cantilever.CalculationSettings.SlendernessLimLowerSleeved,
                                Cantilever.CalculationSettings.SlendernessLimUpperButt))
            {
                _result.SetResultsTo10();
                return _result;
            };

            // Enumerable.Max throws on an empty sequence, so Forces needs at least one entry; the
            // buckling path below also reads Forces[1], which needs two.
            double Nmax = Forces.Max(f => f.N);
            double Mmax = Forces.Max(x => Math.Abs((x.M)));

            // Exact comparison with zero: with no axial force at all the shear test is skipped.
            if (!Nmax.Equals(0))
            {
                if (!ProfileCheckBase.IsWithinShearCapacity(Nmax, Mmax, profileChars, LimitRatio))
                {
                    // When the shear test fails, existing zero-moment positions are dropped; a
                    // null info is replaced by one built with zeros, but only inside this method,
                    // because reassigning the parameter does not change the caller's reference.
                    if (negativeDeflectionInfo != null)
                        negativeDeflectionInfo.ZeroMomentPositions = null;
                    else
                        negativeDeflectionInfo = new NegativeDeflectionInfo(0, 0);
                }
            }


            double tq = DivideBySpanCount(Length, CrossSectionType);
            var Restraint = Cantilever.PurlinStability;
            double? FiB_Ed = null;
            double? strainEnergy = null;
            // Restraint, FiB_Ed and strainEnergy go by ref and may be changed here, so this call
            // must come before Restraint is tested below; the downward check later uses FiB_Ed,
            // the uplift check strainEnergy.
            ApplySandwichPanel(calculator, profileChars, _result, Cantilever.SandwichPanelDataPUR, Cantilever.SandwichPanelDataMW,
                vSpan.Length, Cantilever.CalculationSettings.Condition_ForSP, false,
                ref Restraint, ref FiB_Ed, ref strainEnergy);

            var sectionChecks = calculator.CalculateSectionChecks(Forces, profileChars, CreateSteelModel());

            // The entry with the largest absolute moment, kept as the fallback governing force at
            // the end.
            var maxMomentSecondMoment = Forces.MaxByCustom(x => Math.Abs(x.M));
            double Mcr = 0;
            // The buckling path is taken only for an unrestrained span that is not the first; span
            // Index 0 always goes through the moment-factor rows, even when unrestrained.
            if (Restraint == StabilityRestriction.None && vSpan.Index != 0)
            {
                // Chooses by absolute value between the first and third moments and keeps the
                // sign; with Forces[0].M = -12 and Forces[2].M = 8, M0 is -12, and with only two
                // entries the second candidate is 0.
                double M0 = new List<double> { Forces[0].M, Forces.Count > 2 ? Forces[2].M : 0 }.MaxByCustom(x => Math.Abs(x));
                // The downward check uses restraint coefficients for Eta and sets no L0; the
                // uplift check differs in both.
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                    CrossSectionType = CrossSectionType,
                    Length = Length,
                    Eta = ExtendedSystemCalculation.GetRestraintCoefficients,
                    KappaR = ExtendedSystemCalculation.GetDistortionFactor,
                    M0fz = ExtendedSystemCalculation.GetWarpingFactor,
                    Distorsion = Cantilever.CalculationSettings.Distorsion,
                    Beta = GetFactorTriple
                };
                // One evaluation per end condition: Standard with M0, then Reduced with the moment
                // at Forces[1]; the larger is kept, so 4.2 and 5.1 give Mcr 5.1.
                double McrStandard = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, MminAbs, Nmax, M0, false, true, FiB_Ed, ProfileCheckCalculator3.EndCondition.Standard, negativeDeflectionInfo?.IsNegativeDeflection ?? false, false);
                double Mmid = Forces[1].M;
                double McrReduced = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, MminAbs, Nmax, Mmid, false, true, FiB_Ed, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflectionInfo?.IsNegativeDeflection ?? false, false);
                Mcr = Math.Max(McrStandard, McrReduced);
            }
            else
            {
                // ToArray fixes the rows once, so the edits in the loop below land on the same
                // objects passed to CalculateMaxInteractionRatio; re-enumerating a lazy sequence
                // could produce fresh rows. The false argument is true in the uplift check.
                var Coefficient = PurlinReportBase.ConvertRows(GetMomentFactors(CrossSectionType, Cantilever.CalculationSettings), profileChars, Cantilever.CalculationSettings, false, GetFactorTriple, CrossSectionType).ToArray();

                if (vSpan.Index == 0)
                {
                    // For the first span every row is overwritten with cantilever values; the
                    // settings-driven overrides apply only when HasCommandLineFlag is set.
                    foreach (var TorsionData in Coefficient)
                    {
                        TorsionData.TorsionFactor = 1;
                        if (HasCommandLineFlag && !Cantilever.CalculationSettings.CantileverTorsion)
                            TorsionData.TorsionFactor = 0;
                        TorsionData.Zj = 0;

                        if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
                        {
                            TorsionData.C1c = Cantilever.CalculationSettings.C1c;
                            TorsionData.C2c = Cantilever.CalculationSettings.C2c;
                            TorsionData.C3c = Cantilever.CalculationSettings.C3c;
                        }
                        else
                        {
                            // Default cantilever C coefficients, used whenever custom ones are not
                            // enabled through the flag.
                            TorsionData.C1c = 2.544;
                            TorsionData.C2c = 0.206;
                            TorsionData.C3c = 1d;
                        }

                        // NotRestrained zeroes Zg and sets Kz and Kw to 2; any other restraint
                        // keeps Zg and uses Kz 1 with Kw from LimitRatio.
                        if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
                            TorsionData.Zg = 0;

                        if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
                        {
                            TorsionData.Kz = 2;
                            TorsionData.Kw = 2;
                        }
                        else
                        {
                            TorsionData.Kz = 1;
                            TorsionData.Kw = LimitRatio;
                        }

                        // Manual Kz and Kw replace whatever the restraint branch set, so this step
                        // must follow it.
                        if (HasCommandLineFlag && Cantilever.CalculationSettings.ManualInputKzKw)
                        {
                            TorsionData.Kz = Cantilever.CalculationSettings.Kz;
                            TorsionData.Kw = Cantilever.CalculationSettings.Kw;
                        }

                        // Nu is written only for Flexible; otherwise each row keeps the value
                        // ConvertRows gave it.
                        if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.Flexible)
                            TorsionData.Nu = 0.8;
                    }
                }

                // Length is passed twice with tq from DivideBySpanCount between them; the result
                // is stored in Mcr and used in the index search just like the buckling value.
                Mcr = calculator.CalculateMaxInteractionRatio(profileChars, Length, tq, Length, Nmax, maxMomentSecondMoment.M, Coefficient);
            }

            // A negative index makes the largest-|M| entry the recorded downward force instead of
            // an entry picked by index.
            int ind = ProfileCheckBase.FindDownIndex(_result, sectionChecks, Mcr, null);
            _result.DownloadForces = (ind < 0) ? maxMomentSecondMoment : Forces[ind];
            return _result;
        }

        /// <summary>
        /// Same sequence as the downward check, applied to the uplift force set, with no
        /// negative-deflection handling; the differences are marked below.
        /// </summary>
        protected override ProfileResult CheckProfile(ProfileCheckCalculator3 calculator, IList<SectionForces> forcesUp, double MminAbs, ProfileChars profileChars, VariableSpan vSpan, int CrossSectionType)
        {
            var Forces = forcesUp;
            double Length = vSpan.Length;
            var _result = CreateProfileResult(profileChars, CrossSectionType);
            var tBr = profileChars.Values[(int)ProfileChar.St];

            if (ProfileCheckBase.IsOutOfRange(Cantilever.Lspan, tBr, Cantilever.CalculationSettings.SlendernessLimLowerSleeved,
    Cantilever.CalculationSettings.SlendernessLimUpperButt))
            {
                _result.SetResultsTo10();
                return _result;
            };

            double tq = DivideBySpanCount(Length, CrossSectionType);
            var Restraint = Cantilever.PurlinStability;
            double? FiB_Ed = null;
            double? strainEnergy = null;
            ApplySandwichPanel(calculator, profileChars, _result, Cantilever.SandwichPanelDataPUR, Cantilever.SandwichPanelDataMW,
                vSpan.Length, Cantilever.CalculationSettings.Condition_ForSP, false,
                ref Restraint, ref FiB_Ed, ref strainEnergy);

            var sectionChecks = calculator.CalculateSectionChecks(Forces, profileChars, CreateSteelModel());

            // Unlike the downward check, Nmax gets no shear test here.
            double Nmax = Forces.Max(f => f.N);
            var maximumabsoluteportionalValue = Forces.MaxByCustom(x => Math.Abs(x.M));
            double Mcr = 0;
            if (Restraint == StabilityRestriction.None && vSpan.Index != 0)
            {
                double M0 = new List<double> { Forces[0].M, Forces.Count > 2 ? Forces[2].M : 0 }.MaxByCustom(x => Math.Abs(x));
                // Uplift adds L0 and uses the sleeved coefficients for Eta.
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                    CrossSectionType = CrossSectionType,
                    Length = Length,
                    Eta = ExtendedSystemCalculation.GetSleevedCoefficients,
                    KappaR = ExtendedSystemCalculation.GetDistortionFactor,
                    L0 = ExtendedSystemCalculation.GetLateralFactor,
                    M0fz = ExtendedSystemCalculation.GetWarpingFactor,
                    Distorsion = Cantilever.CalculationSettings.Distorsion,
                    Beta = GetFactorTriple
                };
                // The first boolean is true here and strainEnergy replaces FiB_Ed; the
                // negative-deflection argument is always false.
                double McrStandard = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, MminAbs, Nmax, M0, true, true, strainEnergy, ProfileCheckCalculator3.EndCondition.Standard, false, false);
                double Mmid = Forces[1].M;
                double McrReduced = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, MminAbs, Nmax, Mmid, true, true, strainEnergy, ProfileCheckCalculator3.EndCondition.Reduced, false, false);
                Mcr = Math.Max(McrStandard, McrReduced);
            }
            else
            {
                // ConvertRows receives true here, where the downward check passes false.
                var Coefficient = PurlinReportBase.ConvertRows(GetMomentFactors(CrossSectionType, Cantilever.CalculationSettings), profileChars, Cantilever.CalculationSettings, true, GetFactorTriple, CrossSectionType).ToArray();

                if (vSpan.Index == 0)
                {
                    // Same first-span overrides as the downward check; a change to one loop has to
                    // be repeated in the other for both directions to stay alike.
                    foreach (var TorsionData in Coefficient)
                    {
                        TorsionData.TorsionFactor = 1;
                        if (HasCommandLineFlag && !Cantilever.CalculationSettings.CantileverTorsion)
                            TorsionData.TorsionFactor = 0;
                        TorsionData.Zj = 0;

                        if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
                        {
                            TorsionData.C1c = Cantilever.CalculationSettings.C1c;
                            TorsionData.C2c = Cantilever.CalculationSettings.C2c;
                            TorsionData.C3c = Cantilever.CalculationSettings.C3c;
                        }
                        else
                        {
                            TorsionData.C1c = 2.544;
                            TorsionData.C2c = 0.206;
                            TorsionData.C3c = 1d;
                        }

                        if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
                            TorsionData.Zg = 0;

                        if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
                        {
                            TorsionData.Kz = 2;
                            TorsionData.Kw = 2;
                        }
                        else
                        {
                            TorsionData.Kz = 1;
                            TorsionData.Kw = LimitRatio;
                        }

                        if (HasCommandLineFlag && Cantilever.CalculationSettings.ManualInputKzKw)
                        {
                            TorsionData.Kz = Cantilever.CalculationSettings.Kz;
                            TorsionData.Kw = Cantilever.CalculationSettings.Kw;
                        }

                        if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.Flexible)
                            TorsionData.Nu = 0.8;
                    }
                }

                Mcr = calculator.CalculateMaxInteractionRatio(profileChars, Length, tq, Length, Nmax, maximumabsoluteportionalValue.M, Coefficient);
            }

            // FindUpIndex and UpliftForces take the place of their downward counterparts; the
            // fallback is again the largest-|M| entry.
            int ind = ProfileCheckBase.FindUpIndex(_result, sectionChecks, Mcr, null);
            _result.UpliftForces = (ind < 0) ? maximumabsoluteportionalValue : Forces[ind];
            return _result;
        }

        /// <summary>
        /// Reads only crossSectionType; the two flags and value are ignored, and the signature is
        /// the one Beta and ConvertRows take. Type 0 gives (1.42, 1.3, 0), and every other type,
        /// negatives included, gives (1.11, 1.42, 0).
        /// </summary>
        internal static (double, double, double) GetFactorTriple(int crossSectionType, bool firstOption, bool secondOption, double value)
        {
            switch (crossSectionType)
            {
                case 0:
                    return (1.42, 1.3, 0d);
                default:
                    return (1.11, 1.42, 0d);
            }
        }

        /// <summary>
        /// Supplies the moment-factor rows fed to ConvertRows. CustomMcrCoef alone, without
        /// HasCommandLineFlag, switches any type to a single row built from C1e, C2e, C3e and Psie.
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetMomentFactors(int crossSectionType, SameSpanDataCalculationSettings specificSettings)
        {
            if (specificSettings.CustomMcrCoef)
            {
                return new[]
                {
                    new PurlinReportBase.LoadSet(specificSettings.C1e, specificSettings.C2e, specificSettings.C3e, specificSettings.Psie)
                };
            }
            // Types 0 to 4 give two rows each; any other type falls back to one row of 1, 1, 1, 1.
            switch (crossSectionType)
            {
                case 0:
                    return new[]
                    {
                        new PurlinReportBase.LoadSet(1.229,   0.695, 1, 0),
                        new PurlinReportBase.LoadSet(1.193,   0.641, 1, 0),
                    };
                case 1:
                    return new[]
                    {
                        new PurlinReportBase.LoadSet(1.110, 0.326, 1, 0),
                        new PurlinReportBase.LoadSet(1.187, 0.425, 1, -0.960),
                    };
                case 2:
                    return new[]
                    {
                        new PurlinReportBase.LoadSet(1.085, 0.282, 1, 0.65),
                        new PurlinReportBase.LoadSet(1.185, 0.469, 1, -0.630),
                    };
                case 3:
                    return new[]
                    {
                        new PurlinReportBase.LoadSet(1.095, 0.303, 1, 0.36),
                        new PurlinReportBase.LoadSet(1.187, 0.552, 1, -0.34)
                    };
                case 4:
                    return new[]
                    {
                        new PurlinReportBase.LoadSet(1.082, 0.275, 1, 0.80),
                        new PurlinReportBase.LoadSet(1.193, 0.641, 1, -0.130)
                    };
                default:
                    return new[]
                    {
                        new PurlinReportBase.LoadSet(1, 1, 1, 1),
                    };
            }
        }

        protected override double CalculateWeight(ProfileChars profileChars)
        {
            // Total weight is bays times (cantilever length plus span length) times the mass per
            // length (m, the Weight key); e.g. 4 bays with Lcant 1.5 and Lspan 6.0 give 4 × 7.5 =
            // 30 times that value.
            return Cantilever.BaysCount * (Cantilever.Lcant + Cantilever.Lspan) * profileChars[ProfileChar.m];
        }

    }
}
