/*
 * Computes sleeved side-rail results for one bay: a pressure check, a suction check and three
 * deflections, all packed into a single ProfileResult. CalculateResults is the entry point. It
 * builds the result first and returns early through SetResultsTo10 when the range check fails.
 * Otherwise, for each load direction present, it combines extended-system forces with cladding
 * forces, runs 3D section checks, obtains a buckling resistance and stores both through
 * FindDownIndex or FindUpIndex. For an unrestrained outer flange, the resistance comes from
 * symmetric and asymmetric stability cases built by the static Create helpers, while railsData
 * from the base class is only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;

namespace PurlinChecks
{
    /// <summary>
    /// Feeds SideRailCheckBase fixed choices through three property overrides; GetBucklingFactors
    /// is also internal static so it can be handed out as a delegate.
    /// </summary>
    internal sealed class ProfileBucklingCheck : SideRailCheckBase
    {
        public ProfileBucklingCheck(SideRailsData2 curData, IProfiles profiles)
            : base(curData, profiles)
        {
        }

        /// <summary>
        /// Reads index 1 of AlphaBetaA, so that collection must hold at least two entries or the
        /// getter throws.
        /// </summary>
        protected override double BaseFactor
        {
            get { return railsData.CalculationSettings.AlphaBetaA[1]; }
        }

        /// <summary>
        /// Also passed as AlphaMfz in the suction buckling parameters, so changing the index here
        /// changes that check as well.
        /// </summary>
        protected override double SecondaryFactor
        {
            get { return railsData.CalculationSettings.AlphaMfz[1]; }
        }

        /// <summary>
        /// Every CreateSectionForces call in this class passes this value, in CalculateResults and
        /// in both interaction methods, so all cladding forces here come from the sleeved system.
        /// </summary>
        protected override TalvedexSystem CladdingSystem
        {
            get { return TalvedexSystem.Sleeved; }
        }

        /// <summary>
        /// Returns a one-element array on every path. The pressure and suction blocks are
        /// independent: a null load skips its block and leaves the matching fields of res as
        /// CreateProfileResult set them. Deflections are computed in all cases that pass the range
        /// check.
        /// </summary>
        internal override ProfileResult[] CalculateResults(
            ProfileCheckCalculator3 calculator,
            InputParams fzpInput,
            InputParams sleevedInput,
            ProfileChars curProfile,
            int parentBayId)
        {
            // The sleeved span is one bay length; C35 and E20 come from fixed positions 6 and 15
            // of the profile values array.
            double sleevedLength = railsData.BayLength;
            double C35 = curProfile.Values[6];
            double E20 = curProfile.Values[15];
            double OAM2 = curProfile.GetSleevedOverlap();

            // P14 is E20 times BayCount bays of sleevedLength plus 2 + floor((BayCount - 3) / 2)
            // overlaps of OAM2. For 5 bays floor(1) = 1 gives 3 overlaps; 6 bays gives floor(1.5)
            // = 1, also 3; 3 bays gives 2. With 2 bays the floor is floor(-0.5) = -1, leaving 1
            // overlap.
            double P14 = railsData.BayCount * sleevedLength * E20 + (2.0 + Math.Floor((railsData.BayCount - 3.0) / 2.0)) * OAM2 * E20;
            var res = ProfileCheckBase.CreateProfileResult(
                curProfile,
                parentBayId,
                C35,
                E20,
                P14,
                sleevedLength,
                railsData.Centres,
                sleevedInput,
                SelectLimitText(C35, railsData.Centres));

            // When IsOutOfRange reports true for this span, C35 and the two slenderness limits, no
            // forces, checks or deflections are computed; res gets SetResultsTo10 and is returned
            // as is.
            if (ProfileCheckBase.IsOutOfRange(sleevedLength, C35, railsData.CalculationSettings.SlendernessLimLower[1], railsData.CalculationSettings.SlendernessLimUpper))
            {
                res.SetResultsTo10();
                return new[] { res };
            }

            // Computed once before both load blocks because it feeds the cladding section forces
            // and the unrestrained resistance path of each.
            double q = CalculateCladdingFactor(railsData.CladdingType, sleevedInput, curProfile);
            IList<SectionForces> forces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, q, sleevedLength, parentBayId, 0.0);

            // Pressure case. Extended-system forces for the pressure over span and overlap are
            // paired by position with the cladding forces; Zip stops at the shorter list. The
            // axial force is then applied as the normal force.
            if (fzpInput.PressureLoad != null)
            {
                double pressure = InputParamsFactory.GetPressure(fzpInput, ProfileChars.Empty);
                IList<SectionForces3D> forcesPressure = SectionForces3DHelper.SetNormalForce(
                    ExtendedSystemCalculation.BuildSectionForces(pressure, sleevedLength, OAM2)
                        .Zip(forces, SectionForces3DHelper.Combine)
                        .ToArray(),
                    fzpInput.AxialForce);

                // These checks and the resistance below together decide the down index written
                // into res.
                IList<Calibration> checks = calculator.CalculateSectionChecks3D(
                    forcesPressure,
                    curProfile,
                    railsData.CalculationSettings.Distorsion,
                    false,
                    true);

                // Peak absolute moments about both axes over all sections; Max throws
                // InvalidOperationException if the force array is empty.
                double MyMaxFl = forcesPressure.Max(x => Math.Abs(x.My));
                double MzMaxFl = forcesPressure.Max(x => Math.Abs(x.Mz));

                // The pressure set is slimmer than the suction one below: it has restraint
                // coefficients from ExtendedSystemCalculation but no KappaR, L0, M0fz, BetaA,
                // AlphaMfz or Khu.
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                    Struts = parentBayId,
                    Length = sleevedLength,
                    Eta = ExtendedSystemCalculation.GetRestraintCoefficients,
                    Distorsion = railsData.CalculationSettings.Distorsion,
                    GetBetaFireResistance = GetBucklingFactors
                };

                double resistance;
                // Only Restrained uses the composite resistance; every other stability value takes
                // the unrestrained route. The seventh argument is false here and true in the
                // suction block.
                if (railsData.OuterFlangeStability == StabilityRestriction.Restrained)
                {
                    resistance = calculator.CalculateCompositeResistance(
                        curProfile,
                        bucklingParameters,
                        pressure,
                        fzpInput.AxialForce,
                        MyMaxFl,
                        MzMaxFl,
                        false,
                        null,
                        true,
                        false,
                        ProfileCheckCalculator3.EndCondition.Reduced);
                }
                else
                {
                    // Pressure goes in the pressure slot, with 0.0 for suction and isSuction
                    // false. The suction-side stability data built inside that path therefore
                    // carries zero moments.
                    resistance = CalculateUnrestrainedResistance(calculator, railsData, curProfile, pressure, 0.0, q, false, parentBayId, fzpInput.AxialForce);
                }

                ProfileCheckBase.FindDownIndex(res, checks, resistance, null);
            }

            // Mirrors the pressure block using the suction load; it differs only in the richer
            // buckling parameters, the true flag and FindUpIndex.
            if (fzpInput.SuctionLoad != null)
            {
                double suction = InputParamsFactory.GetSuction(fzpInput, ProfileChars.Empty);
                IList<SectionForces3D> forcesSuction = SectionForces3DHelper.SetNormalForce(
                    ExtendedSystemCalculation.BuildSectionForces(suction, sleevedLength, OAM2)
                        .Zip(forces, SectionForces3DHelper.Combine)
                        .ToArray(),
                    fzpInput.AxialForce);

                IList<Calibration> checks = calculator.CalculateSectionChecks3D(
                    forcesSuction,
                    curProfile,
                    railsData.CalculationSettings.Distorsion,
                    false,
                    true);

                double MyMaxFl = forcesSuction.Max(x => Math.Abs(x.My));
                double MzMaxFl = forcesSuction.Max(x => Math.Abs(x.Mz));

                // Eta comes from this class's GetSleevedCoefficients, which can replace the first
                // coefficient from settings. BetaA is computed per profile by CalculateLoadFactor.
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                    Length = sleevedLength,
                    Struts = parentBayId,
                    Eta = GetSleevedCoefficients,
                    KappaR = ExtendedSystemCalculation.GetDistortionFactor,
                    L0 = ExtendedSystemCalculation.GetLateralFactor,
                    M0fz = ExtendedSystemCalculation.GetWarpingFactor,
                    BetaA = CalculateLoadFactor(calculator, curProfile),
                    AlphaMfz = SecondaryFactor,
                    Khu = curProfile[ProfileChar.khu2],
                    Distorsion = railsData.CalculationSettings.Distorsion,
                    GetBetaFireResistance = GetBucklingFactors
                };

                double resistance;
                if (railsData.OuterFlangeStability == StabilityRestriction.Restrained)
                {
                    resistance = calculator.CalculateCompositeResistance(
                        curProfile,
                        bucklingParameters,
                        suction,
                        fzpInput.AxialForce,
                        MyMaxFl,
                        MzMaxFl,
                        true,
                        null,
                        true,
                        false,
                        ProfileCheckCalculator3.EndCondition.Reduced);
                }
                else
                {
                    // Mirror of the pressure call: pressure 0.0, suction in its own slot, and
                    // isSuction true.
                    resistance = CalculateUnrestrainedResistance(calculator, railsData, curProfile, 0.0, suction, q, true, parentBayId, fzpInput.AxialForce);
                }

                ProfileCheckBase.FindUpIndex(res, checks, resistance, null);
            }

            // Deflections do not depend on which strength blocks ran; each load is whatever the
            // InputParamsFactory getter returns for it.
            double deflectionLoadD = InputParamsFactory.GetDeflectionPressure(fzpInput, ProfileChars.Empty);
            double deflectionLoadU = InputParamsFactory.GetDeflectionSuction(fzpInput, ProfileChars.Empty);
            double deflectionLoad2 = fzpInput.AdditionalDeflectionLoad;
            double spanSquared = sleevedLength * sleevedLength;
            // stiffness and spanSquared are captured by the local function below, so they must be
            // set before its first call.
            double stiffness = ProfileCheckBase.SelectStiffness(curProfile, railsData.CalculationSettings.StiffForDefl);

            double deflectionD = CalculateDeflection(deflectionLoadD);
            double deflectionU = CalculateDeflection(deflectionLoadU);
            double deflection2 = CalculateDeflection(deflectionLoad2);
            res.DeflectionD = deflectionD;
            res.DeflectionU = deflectionU;
            res.Deflection2 = deflection2;
            // The return comes before the local function, which C# allows; CalculateDeflection
            // still reaches spanSquared, stiffness and C35 by capture.
            return new[] { res };

            // Computes w·L^4 / (384·SectionDepth·stiffness) times (2 + 200·C35/L²) / (1 +
            // 40·C35/L²). With C35 = 0 the factor is 2, so the result is w·L^4 /
            // (192·SectionDepth·stiffness). As C35/L² grows, the factor tends to 200/40 = 5.
            // Example: L = 6 gives L² = 36; with C35 = 0.18 the factor is (2 + 1) / (1 + 0.2) =
            // 2.5.
            double CalculateDeflection(double w) =>
                w * spanSquared * spanSquared /
                (384.0 * calculator.SectionDepth * stiffness) *
                (2.0 + 200.0 * C35 / spanSquared) / (1.0 + 40.0 * C35 / spanSquared);
        }

        /// <summary>
        /// Runs the symmetric and asymmetric interactions against the same parameter array and
        /// combines them through MathHelper.Max.
        /// </summary>
        private double CalculateUnrestrainedResistance(
            ProfileCheckCalculator3 calculator,
            SideRailsData2 data,
            ProfileChars profile,
            double pressure,
            double suction,
            double load,
            bool isSuction,
            int spanIndex,
            double axialForce)
        {
            // The defaults are C1 = 1, C2 = 0 and C3 = 1; the e-values from settings replace them
            // only when CustomMcrCoef is set.
            double c1 = 1.0;
            double c2 = 0.0;
            double c3 = 1.0;
            if (data.CalculationSettings.CustomMcrCoef)
            {
                c1 = data.CalculationSettings.C1e;
                c2 = data.CalculationSettings.C2e;
                c3 = data.CalculationSettings.C3e;
            }

            // A fresh settings object puts the same coefficient in each i and e slot and fixes Kw
            // at 1.0, whatever the caller's settings hold. Only the listed properties are carried
            // over.
            var settings = new SameSpanDataCalculationSettings
            {
                CustomMcrCoef = data.CalculationSettings.CustomMcrCoef,
                AlphaZg = data.CalculationSettings.AlphaZg,
                CheckedConditions = data.CalculationSettings.CheckedConditions,
                Kw = 1.0,
                C1i = c1,
                C1e = c1,
                C2i = c2,
                C2e = c2,
                C3i = c3,
                C3e = c3,
                Distorsion = data.CalculationSettings.Distorsion
            };

            // Coefficient sets for this span index become check parameters, with
            // GetBucklingFactors supplying factors. ToArray fixes the instances so the flag set
            // below reaches the same objects both interactions receive; a deferred sequence could
            // yield new ones on each pass.
            ProfileCheckCalculator3.CheckParameters[] parameters = PurlinReportBase.ConvertRows(
                    ExtendedSystemCalculation.GetLtbCoefficientSets(spanIndex, settings),
                    profile,
                    settings,
                    isSuction,
                    GetBucklingFactors,
                    spanIndex)
                .ToArray();

            // Every parameter gets ExLengthForLtb before either interaction runs.
            foreach (ProfileCheckCalculator3.CheckParameters parameter in parameters)
            {
                parameter.ExLengthForLtb = true;
            }

            double symmetric = CalculateSymmetricInteraction(calculator, data, profile, pressure, suction, load, spanIndex, parameters, axialForce);
            double asymmetric = CalculateAsymmetricInteraction(calculator, data, profile, pressure, suction, load, spanIndex, parameters, axialForce);
            return MathHelper.Max(new[] { symmetric, asymmetric });
        }

        /// <summary>
        /// Calls CalculateMaxBiaxialInteraction twice, with pressure data and with suction data,
        /// each against the same cladding load data. All four tuple items go through
        /// MathHelper.Max.
        /// </summary>
        private double CalculateSymmetricInteraction(
            ProfileCheckCalculator3 calculator,
            SideRailsData2 data,
            ProfileChars profile,
            double pressure,
            double suction,
            double load,
            int spanIndex,
            ProfileCheckCalculator3.CheckParameters[] parameters,
            double axialForce)
        {
            ProfileCheckCalculator3.StabilityLoadData loadData = CreateSymmetricLoadData(data.BayLength, load, spanIndex);
            ProfileCheckCalculator3.StabilityLoadData pressureData = CreateSingleSpanData(data.BayLength, pressure);
            IList<SectionForces> forces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, load, data.BayLength, spanIndex, 0.0);
            // Takes the moment of the first cladding section force, so CreateSectionForces must
            // return at least one entry.
            loadData.MedMkp = forces[0].M;
            ProfileCheckCalculator3.StabilityLoadData suctionData = CreateSingleSpanData(data.BayLength, suction);
            ProfileCheckCalculator3.StabilityLoadData pressureSpanData = CreateSymmetricSpanData(data.BayLength, pressure, spanIndex);
            ProfileCheckCalculator3.StabilityLoadData suctionSpanData = CreateSymmetricSpanData(data.BayLength, suction, spanIndex);

            (double, double) pressureResult = calculator.CalculateMaxBiaxialInteraction(profile, pressureData, loadData, pressureSpanData, axialForce, parameters);
            (double, double) suctionResult = calculator.CalculateMaxBiaxialInteraction(profile, suctionData, loadData, suctionSpanData, axialForce, parameters);
            return MathHelper.Max(new[] { pressureResult.Item1, suctionResult.Item1, pressureResult.Item2, suctionResult.Item2 });
        }

        /// <summary>
        /// Same flow as the symmetric method; only the load and span data come from the asymmetric
        /// builders.
        /// </summary>
        private double CalculateAsymmetricInteraction(
            ProfileCheckCalculator3 calculator,
            SideRailsData2 data,
            ProfileChars profile,
            double pressure,
            double suction,
            double load,
            int spanIndex,
            ProfileCheckCalculator3.CheckParameters[] parameters,
            double axialForce)
        {
            ProfileCheckCalculator3.StabilityLoadData loadData = CreateAsymmetricLoadData(data.BayLength, load, spanIndex);
            ProfileCheckCalculator3.StabilityLoadData pressureData = CreateSingleSpanData(data.BayLength, pressure);
            IList<SectionForces> forces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, load, data.BayLength, spanIndex, 0.0);
            loadData.MedMkp = forces[0].M;
            ProfileCheckCalculator3.StabilityLoadData suctionData = CreateSingleSpanData(data.BayLength, suction);
            ProfileCheckCalculator3.StabilityLoadData pressureSpanData = CreateAsymmetricSpanData(data.BayLength, pressure, spanIndex);
            ProfileCheckCalculator3.StabilityLoadData suctionSpanData = CreateAsymmetricSpanData(data.BayLength, suction, spanIndex);

            (double, double) pressureResult = calculator.CalculateMaxBiaxialInteraction(profile, pressureData, loadData, pressureSpanData, axialForce, parameters);
            (double, double) suctionResult = calculator.CalculateMaxBiaxialInteraction(profile, suctionData, loadData, suctionSpanData, axialForce, parameters);
            return MathHelper.Max(new[] { pressureResult.Item1, suctionResult.Item1, pressureResult.Item2, suctionResult.Item2 });
        }

        /// <summary>
        /// spanIndex 0 to 4 picks where the start and end moments are sampled, using reaction·x −
        /// load·x²/2; any other index throws ArgumentOutOfRangeException.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateSymmetricSpanData(double span, double load, int spanIndex)
        {
            // Lcr is the span divided by DivideByCount for this span index.
            double length = ProfileCheckCalculator3.DivideByCount(span, spanIndex, null);
            double startMoment, endMoment, position, x;
            // supportMoment and midMoment use the same coefficient k times load·span². reaction
            // therefore equals load·span·(0.5 − k).
            double supportMoment = 0.08578536501672815 * load * span * span;
            double reaction = load * span / 2.0 - supportMoment / span;
            double midMoment = 0.08578536501672815 * load * span * span;
            switch (spanIndex)
            {
                case 0:
                    startMoment = endMoment = 0.0;
                    position = 0.5;
                    break;
                case 1:
                    endMoment = 0.0;
                    x = 0.5 * span;
                    // At x = span/2 this evaluates to load·span²·(0.125 − k/2), while the end
                    // moment stays zero.
                    startMoment = reaction * x - load * x * x / 2.0;
                    position = 0.5;
                    break;
                case 2:
                    // Case 2 samples the start at one third and the end at two thirds of the span,
                    // with a relative position of 0.3333.
                    x = 1.0 / 3.0 * span;
                    startMoment = reaction * x - load * x * x / 2.0;
                    x = 2.0 / 3.0 * span;
                    endMoment = reaction * x - load * x * x / 2.0;
                    position = 0.3333;
                    break;
                case 3:
                    x = 0.25 * span;
                    endMoment = reaction * x - load * x * x / 2.0;
                    x = 0.5 * span;
                    startMoment = reaction * x - load * x * x / 2.0;
                    position = 0.25;
                    break;
                case 4:
                    x = 0.6 * span;
                    endMoment = reaction * x - load * x * x / 2.0;
                    x = 0.4 * span;
                    startMoment = reaction * x - load * x * x / 2.0;
                    position = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanIndex));
            }

            return new ProfileCheckCalculator3.StabilityLoadData
            {
                Lcr = length,
                Mh0 = startMoment,
                Mh1 = endMoment,
                Ms = midMoment,
                MsRelPos = position
            };
        }

        /// <summary>
        /// Cases 1 to 4 start at −k·load·span², the negative of midMoment. Case 1 ends at midMoment
        /// with MsRelPos 0, and cases 2 to 4 take the end moment from reaction·x − load·x²/2 at a
        /// case-specific point.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateAsymmetricSpanData(double span, double load, int spanIndex)
        {
            double length = ProfileCheckCalculator3.DivideByCount(span, spanIndex, null);
            double startMoment, endMoment, position, x;
            double supportMoment = 0.08578536501672815 * load * span * span;
            double reaction = load * span / 2.0 - supportMoment / span;
            double midMoment = 0.08578536501672815 * load * span * span;
            switch (spanIndex)
            {
                case 0:
                    startMoment = endMoment = 0.0;
                    position = 0.5;
                    break;
                case 1:
                    endMoment = midMoment;
                    startMoment = -0.08578536501672815 * load * span * span;
                    position = 0.0;
                    break;
                case 2:
                    startMoment = -0.08578536501672815 * load * span * span;
                    x = 2.0 / 3.0 * span;
                    endMoment = reaction * x - load * x * x / 2.0;
                    position = 0.5;
                    break;
                case 3:
                    x = 0.75 * span;
                    endMoment = reaction * x - load * x * x / 2.0;
                    startMoment = -0.08578536501672815 * load * span * span;
                    position = 0.0;
                    break;
                case 4:
                    startMoment = -0.08578536501672815 * load * span * span;
                    x = 0.8 * span;
                    endMoment = reaction * x - load * x * x / 2.0;
                    position = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanIndex));
            }

            return new ProfileCheckCalculator3.StabilityLoadData
            {
                Lcr = length,
                Mh0 = startMoment,
                Mh1 = endMoment,
                Ms = midMoment,
                MsRelPos = position
            };
        }

        /// <summary>
        /// Independent of span index: Lcr is the full span, the start moment is −k·load·span², the
        /// end moment is zero, and the mid moment is +k·load·span² at 0.5. With load 0, as in the
        /// suction slot of the pressure path, every moment is zero.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateSingleSpanData(double span, double load)
        {
            double supportMoment = -0.08578536501672815 * load * span * span;
            double midMoment = 0.08578536501672815 * load * span * span;
            return new ProfileCheckCalculator3.StabilityLoadData
            {
                Lcr = span,
                Mh0 = supportMoment,
                Mh1 = 0.0,
                Ms = midMoment,
                MsRelPos = 0.5
            };
        }

        /// <summary>
        /// Each moment is its factor times load·span², with the factors chosen by spanIndex. In
        /// case 0, load 2 and span 4 give Ms = 0.125·2·16 = 4 with zero end moments.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateSymmetricLoadData(double span, double load, int spanIndex)
        {
            double startFactor, endFactor, midFactor;
            switch (spanIndex)
            {
                case 0:
                    startFactor = endFactor = 0.0;
                    midFactor = 0.125;
                    break;
                case 1:
                    startFactor = -0.03125;
                    endFactor = 0.0;
                    midFactor = 0.017575;
                    break;
                case 2:
                    startFactor = endFactor = -0.011111111111111112;
                    midFactor = 0.002777777777777778;
                    break;
                case 3:
                    startFactor = -0.006622516556291391;
                    endFactor = -0.0044625;
                    midFactor = 0.002275;
                    break;
                case 4:
                    startFactor = endFactor = -0.003164;
                    midFactor = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanIndex));
            }

            double length = ProfileCheckCalculator3.DivideByCount(span, spanIndex, null);
            return new ProfileCheckCalculator3.StabilityLoadData
            {
                Lcr = length,
                Mh0 = startFactor * load * span * span,
                Mh1 = endFactor * load * span * span,
                Ms = midFactor * load * span * span,
                MsRelPos = 0.5
            };
        }

        /// <summary>
        /// Matches CreateSymmetricLoadData for cases 0 and 1. For cases 2 to 4 the start and mid
        /// factors match too, but endFactor is 0.0, so Mh1 is zero for every accepted index.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateAsymmetricLoadData(double span, double load, int spanIndex)
        {
            double startFactor, endFactor, midFactor;
            switch (spanIndex)
            {
                case 0:
                    startFactor = endFactor = 0.0;
                    midFactor = 0.125;
                    break;
                case 1:
                    startFactor = -0.03125;
                    endFactor = 0.0;
                    midFactor = 0.017575;
                    break;
                case 2:
                    startFactor = -0.011111111111111112;
                    endFactor = 0.0;
                    midFactor = 0.002777777777777778;
                    break;
                case 3:
                    startFactor = -0.006622516556291391;
                    endFactor = 0.0;
                    midFactor = 0.002275;
                    break;
                case 4:
                    startFactor = -0.003164;
                    endFactor = 0.0;
                    midFactor = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanIndex));
            }

            double length = ProfileCheckCalculator3.DivideByCount(span, spanIndex, null);
            return new ProfileCheckCalculator3.StabilityLoadData
            {
                Lcr = length,
                Mh0 = startFactor * load * span * span,
                Mh1 = endFactor * load * span * span,
                Ms = midFactor * load * span * span,
                MsRelPos = 0.5
            };
        }

        /// <summary>
        /// Passed as the buckling-factor delegate to both BucklingParameters and ConvertRows. Index
        /// 0 returns (1.42, 1.42, 1.3) and index 1 returns (1.11, 1.42, 1.42); 2, 3, 4 and any
        /// other int, negatives included, return (1.11, 1.42, 1.5).
        /// </summary>
        internal static (double, double, double) GetBucklingFactors(int spanIndex, bool first, bool second, double value)
        {
            switch (spanIndex)
            {
                case 0:
                    return (1.42, 1.42, 1.3);
                case 1:
                    return (1.11, 1.42, 1.42);
                case 2:
                    return (1.11, 1.42, 1.5);
                case 3:
                    return (1.11, 1.42, 1.5);
                case 4:
                    return (1.11, 1.42, 1.5);
                default:
                    return (1.11, 1.42, 1.5);
            }
        }

        /// <summary>
        /// When IsEta is set, element 0 of the array from
        /// ExtendedSystemCalculation.GetSleevedCoefficients is overwritten with Eta[spanIndex] and
        /// that same array is returned, so Eta must have an entry at spanIndex.
        /// </summary>
        private double[] GetSleevedCoefficients(int spanIndex, bool steepRoof)
        {
            double[] coefficients = ExtendedSystemCalculation.GetSleevedCoefficients(spanIndex, steepRoof);
            if (railsData.CalculationSettings.IsEta)
            {
                coefficients[0] = railsData.CalculationSettings.Eta[spanIndex];
            }

            return coefficients;
        }
    }
}
