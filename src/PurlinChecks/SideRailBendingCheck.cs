/*
 * Checks a side rail profile in bending and returns one result per call. It first guards the
 * slenderness range. Then, for the down-load and uplift combinations that are present, it adds the
 * span forces to the cladding forces and runs the section checks. A stability ratio comes from
 * either the composite-resistance path or the flange-interaction path. Deflections are computed
 * last. Every settings array is indexed by `CladdingSystem`, and position 0–4 selects the moment
 * and coefficient tables in the private helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Pelvilor.CalcController.Checks;

using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.SideRails;
using Pelvilor.DataModel.Purlins;

using Pelvilor.Common.Helpers;

namespace PurlinChecks
{
    /// <summary>
    /// Side rail variant of the base check. It supplies its own factors, cladding system and result
    /// calculation on top of the shared `railsData`.
    /// </summary>
    internal class SideRailBendingCheck : SideRailCheckBase
    {
        public SideRailBendingCheck(SideRailsData2 data, IProfiles profiles) : base(data, profiles) { }

        /// <summary>
        /// The settings arrays are read at the entry of the cladding system.
        /// </summary>
        protected override double BaseFactor => railsData.CalculationSettings.AlphaBetaA[(int)CladdingSystem];

        /// <summary>
        /// Read at the same cladding-system index as `BaseFactor`. It feeds only the uplift
        /// buckling parameters, as `AlphaMfz`.
        /// </summary>
        protected override double SecondaryFactor => railsData.CalculationSettings.AlphaMfz[(int)CladdingSystem];

        /// <summary>
        /// The default enum value casts to 0, so every `[(int)CladdingSystem]` lookup in this class
        /// reads the first entry of its array.
        /// </summary>
        protected override TalvedexSystem CladdingSystem => default(TalvedexSystem);

        /// <summary>
        /// Produces a single-element array holding one `ProfileResult`. A slenderness failure
        /// returns early with results set to 10. Otherwise the down and uplift ratios are written
        /// into the result when their combinations exist, and the three deflections are always
        /// written.
        /// </summary>
        internal override ProfileResult[] CalculateResults(ProfileCheckCalculator3 calculator, InputParams inputParams, InputParams inputParamsOtherProfile, ProfileChars profilechar, int position)
        {
            double span = railsData.BayLength;
            double stiffnessForDeflection;

            // Computes 5·q·L⁴ / (384·depth·stiffness), which captures `span` and
            // `stiffnessForDeflection`. For q = 1 and L = 6 the numerator is 5·1296 = 6480. The
            // function may only be called after the stiffness is assigned further down.
            double Deflection(double load)
            {
                return 5d * load * span * span * span * span / (384d * calculator.SectionDepth * stiffnessForDeflection);
            }

            // Fixed indices into the profile characteristics array. `A` also drives the limit text
            // and the slenderness test, and `Wel` drives `Lcr`.
            double A = profilechar.Values[6];
            double Wel = profilechar.Values[15];
            double Lcr = CheckKeys.ComputeSpanFactor(Wel, span, railsData.BayCount);

            ProfileResult RES = ProfileCheckBase.CreateProfileResult(profilechar, position, A, Wel, Lcr, span, railsData.Centres, inputParamsOtherProfile, SelectLimitText(A, railsData.Centres));

            // Out-of-range profiles skip every load check and the deflection step. The lower limit
            // is per cladding system, while the upper limit is a single value.
            if (ProfileCheckBase.IsOutOfRange(span, A, railsData.CalculationSettings.SlendernessLimLower[(int)CladdingSystem], railsData.CalculationSettings.SlendernessLimUpper))
            {
                RES.SetResultsTo10();
                return new ProfileResult[] { RES };
            }

            // The cladding factor becomes a load for the section forces. It is shared by both load
            // directions and is also passed to the flange interaction.
            double myBeamW = CalculateCladdingFactor(railsData.CladdingType, inputParamsOtherProfile, profilechar);
            IList<SectionForces> beamSF = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, myBeamW, span, position, 0d);

            // The down check runs only when a critical down combination exists. If it is null,
            // `RES` keeps whatever `CreateProfileResult` put there for the down side.
            if (inputParams.CombinationCriticalDownLoad != null)
            {
                double downLoad = InputParamsFactory.GetDownLoad(inputParams, ProfileChars.Empty);
                IList<SectionForces> beamW = CreateSpanForces(downLoad, span);
                // `Zip` pairs span and cladding forces section by section and stops at the shorter
                // list. The normal force is then applied to every combined section.
                IList<SectionForces3D> systemW = SectionForces3DHelper.SetNormalForce(beamW.Zip(beamSF, (x, y) => SectionForces3DHelper.Combine(x, y)).ToArray(), inputParams.NormalForce);
                IList<Calibration> criticalW = calculator.CalculateSectionChecks3D(systemW, profilechar, railsData.CalculationSettings.Distorsion, false, true);
                // Peak absolute moments about both axes over all sections, passed into the
                // composite resistance.
                double maxMyDown = systemW.Max(I => Math.Abs(I.My));
                double maxMzDown = systemW.Max(I => Math.Abs(I.Mz));

                // Down buckling sets only struts, bay length, the default stiffness coefficients,
                // distortion and the fire factors. Uplift sets more parameters below.
                var bucklingDown = new ProfileCheckCalculator3.BucklingParameters();
                bucklingDown.Struts = position;
                bucklingDown.BayLength = span;
                bucklingDown.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(CheckKeys.GetStiffnessCoefficients);
                bucklingDown.Distorsion = railsData.CalculationSettings.Distorsion;
                bucklingDown.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetSafetyFactors);

                double ratioDown;
                // A default `OuterFlangeStability` selects the composite resistance. Any other
                // value uses the flange interaction, with the down load in the down slot, zero
                // uplift and `upward` false.
                if (railsData.OuterFlangeStability == default)
                    ratioDown = calculator.CalculateCompositeResistance(profilechar, bucklingDown, downLoad, inputParams.NormalForce, maxMyDown, maxMzDown, false, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
                else
                    ratioDown = CalculateFlangeInteraction(calculator, railsData, profilechar, downLoad, 0d, myBeamW, false, position, inputParams.NormalForce);

                // Records the down ratio and the critical section checks into `RES`.
                ProfileCheckBase.FindDownIndex(RES, criticalW, ratioDown, null);
            }

            if (inputParams.CombinationCriticalUplift != null)
            {
                double upLoad = InputParamsFactory.GetUpLoad(inputParams, ProfileChars.Empty);
                // Same combination as the down case, built from the uplift load.
                IList<SectionForces3D> systemU = SectionForces3DHelper.SetNormalForce(CreateSpanForces(upLoad, span).Zip(beamSF, (x, y) => SectionForces3DHelper.Combine(x, y)).ToArray(), inputParams.NormalForce);
                IList<Calibration> criticalU = calculator.CalculateSectionChecks3D(systemU, profilechar, railsData.CalculationSettings.Distorsion, false, true);
                double maxMyUp = systemU.Max(I => Math.Abs(I.My));
                double maxMzUp = systemU.Max(I => Math.Abs(I.Mz));

                var bucklingUp = new ProfileCheckCalculator3.BucklingParameters();
                bucklingUp.BayLength = span;
                bucklingUp.Struts = position;
                // Uplift uses `GetEtaCoefficients`, so custom eta values from the settings reach
                // only this check.
                bucklingUp.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaCoefficients);
                bucklingUp.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(CheckKeys.ComputeReductionFactor);
                bucklingUp.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(CheckKeys.GetPlainLength);
                bucklingUp.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(CheckKeys.ComputeLoadCoefficient);
                // The β factor is calculated from the profile, while α comes from
                // `SecondaryFactor`. `Khu` is profile value 41.
                bucklingUp.BetaA = CalculateLoadFactor(calculator, profilechar);
                bucklingUp.AlphaMfz = SecondaryFactor;
                bucklingUp.Khu = profilechar.Values[41];
                bucklingUp.Distorsion = railsData.CalculationSettings.Distorsion;
                bucklingUp.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetSafetyFactors);

                double ratioUp;
                // Mirrors the down branch with the loads swapped: zero down load, the uplift
                // value, and `upward` true.
                if (railsData.OuterFlangeStability == default)
                    ratioUp = calculator.CalculateCompositeResistance(profilechar, bucklingUp, upLoad, inputParams.NormalForce, maxMyUp, maxMzUp, true, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
                else
                    ratioUp = CalculateFlangeInteraction(calculator, railsData, profilechar, 0d, upLoad, myBeamW, true, position, inputParams.NormalForce);

                ProfileCheckBase.FindUpIndex(RES, criticalU, ratioUp, null);
            }

            double deflectionLoadDown = InputParamsFactory.GetDownDeflectionLoad(inputParams, ProfileChars.Empty);
            double deflectionLoadUp = InputParamsFactory.GetUpDeflectionLoad(inputParams, ProfileChars.Empty);
            double deflectionLoad2 = inputParams.AdditionalDeflectionLoad;
            // The stiffness must be set before the three `Deflection` calls. It is chosen from the
            // profile by the `StiffForDefl` setting.
            stiffnessForDeflection = ProfileCheckBase.SelectStiffness(profilechar, railsData.CalculationSettings.StiffForDefl);

            double deflD = Deflection(deflectionLoadDown);
            double deflU = Deflection(deflectionLoadUp);
            double defl2 = Deflection(deflectionLoad2);

            RES.DeflectionD = deflD;
            RES.DeflectionU = deflU;
            RES.Deflection2 = defl2;

            return new ProfileResult[] { RES };
        }

        /// <summary>
        /// Sets up check parameters and a cladding load case. It runs the biaxial interaction once
        /// with the down-load cases and once with the uplift cases, then returns the largest of the
        /// four values. The zero-loaded pair still gets evaluated.
        /// </summary>
        private double CalculateFlangeInteraction(
                            ProfileCheckCalculator3 calculator,
                            SideRailsData2 data,
                            ProfileChars profile,
                            double downLoad, double upLoad,
                            double claddingLoad, bool upward,
                            int position, double eccentricity,
                            double? limit = null)
        {
            // Without custom Mcr coefficients, C1 = 1, C2 = 0 and C3 = 1. With them, the "e"
            // values from the settings are copied into both the i and e slots.
            double c1 = 1d, c2 = 0, c3 = 1d;
            if (data.CalculationSettings.CustomMcrCoef)
            {
                c1 = data.CalculationSettings.C1e;
                c2 = data.CalculationSettings.C2e;
                c3 = data.CalculationSettings.C3e;
            }

            var customBeamSettings = new SameSpanDataCalculationSettings()
            {
                CustomMcrCoef = data.CalculationSettings.CustomMcrCoef,
                AlphaZg = data.CalculationSettings.AlphaZg,
                CheckedConditions = data.CalculationSettings.CheckedConditions,
                Kw = 1,
                C1i = c1,
                C1e = c1,
                C2i = c2,
                C2e = c2,
                C3i = c3,
                C3e = c3,
                Distorsion = data.CalculationSettings.Distorsion,
            };

            // Each converted row gets `ExLengthForLtb` set before use, so every check parameter is
            // forced onto that option.
            ProfileCheckCalculator3.CheckParameters[] factory = PurlinReportBase.ConvertRows(CheckKeys.GetMomentCoefficients(position, customBeamSettings), profile, customBeamSettings, upward, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetSafetyFactors), position).ToArray();
            foreach (ProfileCheckCalculator3.CheckParameters t in factory)
            {
                t.ExLengthForLtb = true;
            }

            // The cladding load case comes from the fixed coefficient table. Its `MedMkp` is the
            // moment of the second section force, so `sf_o` needs at least two entries.
            ProfileCheckCalculator3.StabilityLoadData loadcase_Sl = Rsm_loadcase_m1(data.BayLength, claddingLoad, position);
            IList<SectionForces> sf_o = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingLoad, data.BayLength, position, 0d);
            loadcase_Sl.MedMkp = sf_o[1].M;

            // Span cases follow the `SimpleButtBeam` setting, and position cases follow the fixed
            // formulas per position.
            ProfileCheckCalculator3.StabilityLoadData loadcase = CreateSpanLoadCase(data.BayLength, downLoad, data.CalculationSettings.SimpleButtBeam);
            ProfileCheckCalculator3.StabilityLoadData vy_load = CreateSpanLoadCase(data.BayLength, upLoad, data.CalculationSettings.SimpleButtBeam);
            ProfileCheckCalculator3.StabilityLoadData rsm = CreatePositionLoadCase(data.BayLength, downLoad, position);
            ProfileCheckCalculator3.StabilityLoadData pom = CreatePositionLoadCase(data.BayLength, upLoad, position);

            (double, double) def = calculator.CalculateMaxBiaxialInteraction(profile, loadcase, loadcase_Sl, rsm, eccentricity, factory);
            (double, double) def2 = calculator.CalculateMaxBiaxialInteraction(profile, vy_load, loadcase_Sl, pom, eccentricity, factory);
            return MathHelper.Max(new double[] { def.Item1, def2.Item1, def.Item2, def2.Item2 });
        }

        /// <summary>
        /// Builds end and mid moments for positions 0–4 and throws for any other. Positions 1 and 2
        /// reuse the formula reaction·x − q·x²/2 minus the end-moment term. For q = 1 and L = 6,
        /// position 2 gives 3·2 − 2 − 0.409 = 3.591 at x = 2 and 12 − 8 − 0.409 = 3.591 at x = 4.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreatePositionLoadCase(double length, double load, int position)
        {
            double Mep_ = ProfileCheckCalculator3.DivideByCount(length, position, null);
            double momentStart, momentEnd, momentMid, ratio;
            // For q = 1 and L = 6, `support` is 4.091 and `reaction` is 3.
            double support = 0.11363636363636363 * load * length * length;
            double reaction = load * length / 2d;
            double at;

            switch (position)
            {
                case 0:
                    // Position 0 uses the same end and mid values as the continuous branch of
                    // `CreateSpanLoadCase`.
                    momentStart = momentEnd = -0.011363636363636364 * load * length * length;
                    momentMid = 0.11363636363636363 * load * length * length;
                    ratio = 0.5;
                    break;
                case 1:
                    at = 0.5 * length;
                    // At mid span (x = 3, q = 1, L = 6): 9 − 4.5 − 0.409 = 4.091, which equals
                    // `support`.
                    momentStart = reaction * at - load * at * at / 2d - 0.011363636363636364 * load * length * length;
                    momentEnd = -0.011363636363636364 * load * length * length;
                    momentMid = 0d;
                    ratio = 0d;
                    break;
                case 2:
                    at = 0.3333333333333333 * length;
                    momentStart = reaction * at - load * at * at / 2d - 0.011363636363636364 * load * length * length;
                    at = 0.6666666666666666 * length;
                    momentEnd = reaction * at - load * at * at / 2d - 0.011363636363636364 * load * length * length;
                    momentMid = support;
                    ratio = 0.3333;
                    break;
                case 3:
                    momentStart = 0.11363636363636363 * load * length * length;
                    // Evaluates the same moment formula at x = `Mep_`, the length returned by
                    // `DivideByCount`. Position 4 below evaluates it at 2·`Mep_`.
                    momentEnd = load * length / 2d * Mep_ - load * Mep_ * Mep_ / 2d - 0.011363636363636364 * load * length * length;
                    momentMid = 0d;
                    ratio = 0d;
                    break;
                case 4:
                    at = 2d * Mep_;
                    momentStart = momentEnd = load * length / 2d * at - load * at * at / 2d - 0.011363636363636364 * load * length * length;
                    momentMid = 0.11363636363636363 * load * length * length;
                    ratio = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(position));
            }

            ProfileCheckCalculator3.StabilityLoadData result = new ProfileCheckCalculator3.StabilityLoadData();
            // `Lcr` is the divided length, unlike `CreateSpanLoadCase`, which uses the full
            // length.
            result.Lcr = Mep_;
            result.Mh0 = momentStart;
            result.Mh1 = momentEnd;
            result.Ms = momentMid;
            result.MsRelPos = ratio;
            return result;
        }

        private static ProfileCheckCalculator3.StabilityLoadData CreateSpanLoadCase(double length, double load, bool simpleButtBeam)
        {
            double endMoment, midMoment;
            // Simple ends give zero end moments and 0.125·q·L² at mid, which is 4.5 for q = 1
            // and L = 6. The other branch gives −0.102 at the ends and +1.023 at mid for the same
            // input.
            if (simpleButtBeam)
            {
                endMoment = 0d;
                midMoment = 0.125 * load * length * length;
            }
            else
            {
                endMoment = -0.011363636363636364 * load * length * length;
                midMoment = 0.11363636363636363 * load * length * length;
            }

            // The buckling length is always the full span here, and the mid moment is placed at
            // half span.
            ProfileCheckCalculator3.StabilityLoadData result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = length;
            result.Mh0 = endMoment;
            result.Mh1 = endMoment;
            result.Ms = midMoment;
            result.MsRelPos = 0.5;
            return result;
        }

        /// <summary>
        /// Looks up three coefficients for `dex` 0–4, throws otherwise, and scales each by q·L².
        /// For q = 1 and L = 6, case 1 gives `Mh0` = −0.03125·36 = −1.125 and `Ms` = 0.6327.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData Rsm_loadcase_m1(double length, double load, int dex)
        {
            double Rsa, Rsb, Rsm;

            switch (dex)
            {
                case 0:
                    {
                        Rsa = Rsb = 0d;
                        Rsm = 0.125;
                        break;
                    }
                case 1:
                    {
                        Rsa = -0.03125;
                        Rsb = 0d;
                        Rsm = 0.017575;
                        break;
                    }
                case 2:
                    {
                        Rsa = Rsb = -0.011111111111111112;
                        Rsm = 0.002777777777777778;
                        break;
                    }
                case 3:
                    {
                        Rsa = -0.006622516556291391;
                        Rsb = -0.0044625;
                        Rsm = 0.002275;
                        break;
                    }
                case 4:
                    {
                        Rsa = Rsb = -0.003164;
                        Rsm = 0.001836;
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(dex));
            }
            // Only `Lcr` depends on `DivideByCount`, and `MsRelPos` is fixed at 0.5 for every
            // case.
            double Mep_ = ProfileCheckCalculator3.DivideByCount(length, dex, null);
            ProfileCheckCalculator3.StabilityLoadData result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = Mep_;
            result.Mh0 = Rsa * load * length * length;
            result.Mh1 = Rsb * load * length * length;
            result.Ms = Rsm * load * length * length;
            result.MsRelPos = 0.5;
            return result;
        }

        /// <summary>
        /// Matches the `BetaFireResistanceFunc` signature passed in three places. The returned
        /// triple depends only on `position`, and the middle value is 1.3 in every branch.
        /// </summary>
        internal static (double, double, double) GetSafetyFactors(int position, bool edge, bool crossTop, double EtaT)
        {
            switch (position)
            {
                case 0:
                    {
                        return (1.3, 1.3, 1.3);
                    }
                case 1:
                    {
                        return (1.6, 1.3, 1.42);
                    }
                case 2:
                    {
                        return (1.11, 1.3, 1.5);
                    }
                case 3:
                    {
                        return (1.28, 1.3, 1.5);
                    }
                case 4:
                    {
                        return (1.11, 1.3, 1.5);
                    }
                default:
                    // Positions outside 0–4 fall back to a first value of 1 instead of throwing,
                    // unlike the load-case builders.
                    return (1d, 1.3, 1.5);
            }
        }

        /// <summary>
        /// When `SimpleButtBeam` is false, this returns `CreateSimpleSupportForces`. When it is
        /// true, it returns `CreateSimpleButtForces`. Both get a zero third argument.
        /// </summary>
        private IList<SectionForces> CreateSpanForces(double load, double length)
        {
            var tmpData = this.railsData;
            if (!tmpData.CalculationSettings.SimpleButtBeam)
                return CheckKeys.CreateSimpleSupportForces(load, length, 0d);
            else
                return CheckKeys.CreateSimpleButtForces(load, length, 0d);
        }

        /// <summary>
        /// Starts from the default coefficients for the point. When `IsEta` is set, only element 0
        /// is replaced, by `Eta[point]`, so `Eta` must have an entry at that index.
        /// </summary>
        private double[] GetEtaCoefficients(int point, bool customEta)
        {
            var res = CheckKeys.GetDefaultStiffnessCoefficients(point, customEta);
            var tmpData = this.railsData;
            if (tmpData.CalculationSettings.IsEta)
                res[0] = tmpData.CalculationSettings.Eta[point];
            return res;
        }
    }
}
