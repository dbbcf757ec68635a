/*
 * Runs the design check for a side rail of one profile and returns two results, the end bay first
 * and the inner bay second. CalculateResults works out the rail mass for each bay type. If
 * IsOutOfRange flags span and depth against the slenderness limits, both results are set by
 * SetResultsTo10 and it stops there. Otherwise it checks the downward load and then the uplift
 * load, and fills in three deflections per bay. For each load direction the rail section forces
 * are combined item by item with cladding forces. The capacity comes from the calculator's
 * composite resistance, or from the private resistance routines when OuterFlangeStability is
 * non-zero; those routines build moment sets with the static helpers below and keep the largest
 * biaxial interaction. End-bay paths always use GetStiffnessFactorsA and inner-bay paths
 * GetStiffnessFactorsB.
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
    /// Overrides three factor properties of SideRailCheckBase and supplies the per-profile
    /// calculation; every per-rail input below is read from railsData.
    /// </summary>
    internal sealed class SideRailCheck : SideRailCheckBase
    {
        /// <summary>
        /// Only forwards the rail data and profiles to the base constructor.
        /// </summary>
        public SideRailCheck(SideRailsData2 railsData, IProfiles profiles)
            : base(railsData, profiles)
        {
        }

        /// <summary>
        /// Reads the third entry of AlphaBetaA, the same slot index this class uses for AlphaMfz
        /// and SlendernessLimLower.
        /// </summary>
        protected override double BaseFactor
        {
            get { return railsData.CalculationSettings.AlphaBetaA[2]; }
        }

        /// <summary>
        /// Fed into AlphaMfz of both uplift buckling parameter sets.
        /// </summary>
        protected override double SecondaryFactor
        {
            get { return railsData.CalculationSettings.AlphaMfz[2]; }
        }

        /// <summary>
        /// Passed to every CreateSectionForces call, so changing it alters the cladding forces in
        /// CalculateResults and in all four Compute methods alike.
        /// </summary>
        protected override TalvedexSystem CladdingSystem
        {
            get { return (TalvedexSystem)2; }
        }

        /// <summary>
        /// Returns exactly two results, end bay then inner bay. loadParams supplies the loads and
        /// the normal force, profileParams feeds the result objects and the cladding factor, and
        /// spanCount goes to force generation, buckling parameters and the resistance routines.
        /// </summary>
        internal override ProfileResult[] CalculateResults(ProfileCheckCalculator3 calculator, InputParams loadParams, InputParams profileParams, ProfileChars profileChars, int spanCount)
        {
            double span = railsData.BayLength;
            double depth = profileChars.Values[6];
            double massPerLength = profileChars.Values[15];
            // Both overlaps come from the profile and feed the mass sums as well as
            // GetPurlinSectionForces.
            double hebOverlap = SameSpanDataExtensions.GetHebOverlap(profileChars);
            double sleevedOverlap = SameSpanDataExtensions.GetSleevedOverlap(profileChars);
            // Counts two end bays, each a full span plus the heb overlap; span 6, overlap 0.3 and
            // mass 10 per length give 2 × 6.3 × 10 = 126.
            double endBayMass = 2d * (span + hebOverlap) * massPerLength;
            double innerBayMass;
            // With a double-span arrangement only Floor((BayCount − 3)/2) sleeved overlaps are
            // counted instead of BayCount − 3. For 6 bays, span 6, mass 10 and sleeved overlap 0.5
            // that is 4×6×10 + 1×0.5×10 = 245 here, against 240 + 3×5 = 255 in the else branch.
            if (railsData.DoubleSpanArrangement)
            {
                innerBayMass = (railsData.BayCount - 2) * span * massPerLength + Math.Floor((railsData.BayCount - 3d) / 2d) * sleevedOverlap * massPerLength;
            }
            else
            {
                innerBayMass = (railsData.BayCount - 2) * span * massPerLength + (railsData.BayCount - 3) * sleevedOverlap * massPerLength;
            }

            // Both results are built from identical inputs except the mass; the limit text comes
            // from SelectLimitText on depth and rail centres.
            ProfileResult endBayResult = ProfileCheckBase.CreateProfileResult(profileChars, spanCount, depth, massPerLength, endBayMass, span, railsData.Centres, profileParams, SelectLimitText(depth, railsData.Centres));
            ProfileResult innerBayResult = ProfileCheckBase.CreateProfileResult(profileChars, spanCount, depth, massPerLength, innerBayMass, span, railsData.Centres, profileParams, SelectLimitText(depth, railsData.Centres));

            // Early exit: both results are set by SetResultsTo10 and returned before any strength
            // check or deflection is computed, keeping the same end-then-inner order as the normal
            // return.
            if (ProfileCheckBase.IsOutOfRange(span, depth, railsData.CalculationSettings.SlendernessLimLower[2], railsData.CalculationSettings.SlendernessLimUpper))
            {
                endBayResult.SetResultsTo10();
                innerBayResult.SetResultsTo10();
                return new ProfileResult[] { endBayResult, innerBayResult };
            }

            // Computed once and reused for the cladding forces of both load directions and for the
            // resistance routines on the non-zero OuterFlangeStability path.
            double claddingFactor = CalculateCladdingFactor(railsData.CladdingType, profileParams, profileChars);
            // Concatenating two identical CreateSectionForces results gives the cladding sequence
            // twice in a row, so it lines up with a rail force list up to twice as long. Zip stops
            // at the shorter sequence, so surplus items on either side are dropped.
            IEnumerable<SectionForces> claddingForces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingFactor, span, spanCount, 0d)
                .Concat(ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingFactor, span, spanCount, 0d));

            // Downward load
            double downLoad = InputParamsFactory.GetDownLoad(loadParams, ProfileChars.Empty);
            // Pairs each rail section force from GetPurlinSectionForces with the cladding force at
            // the same position, combines each pair, then passes the array and
            // loadParams.NormalForce through SetNormalForce.
            IList<SectionForces3D> downForces = SectionForces3DHelper.SetNormalForce(
                PurlinCheck.GetPurlinSectionForces(downLoad, span, hebOverlap, sleevedOverlap)
                    .Zip(claddingForces, (first, second) => SectionForces3DHelper.Combine(first, second))
                    .ToArray(),
                loadParams.NormalForce);
            // One check list serves both results; which entries each result reads is set by the
            // index arrays given to FindDownIndex below.
            IList<Calibration> downChecks = calculator.CalculateSectionChecks3D(downForces, profileChars, railsData.CalculationSettings.Distorsion, false, true);

            // Downward buckling set for the end bay; the inner-bay set below differs only in
            // taking GetStiffnessFactorsB instead of GetStiffnessFactorsA.
            var endBayDownBuckling = new ProfileCheckCalculator3.BucklingParameters();
            endBayDownBuckling.Struts = spanCount;
            endBayDownBuckling.BayLength = span;
            endBayDownBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(PurlinCheck.GetBaseCoefficients);
            endBayDownBuckling.Distorsion = railsData.CalculationSettings.Distorsion;
            endBayDownBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetStiffnessFactorsA);

            var innerBayDownBuckling = new ProfileCheckCalculator3.BucklingParameters();
            innerBayDownBuckling.Struts = spanCount;
            innerBayDownBuckling.BayLength = span;
            innerBayDownBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(PurlinCheck.GetBaseCoefficients);
            innerBayDownBuckling.Distorsion = railsData.CalculationSettings.Distorsion;
            innerBayDownBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetStiffnessFactorsB);

            // Largest absolute moments over the entries flagged IsEndBay. Max throws
            // InvalidOperationException when no entry carries the flag, so downForces must hold
            // end-bay entries.
            double endBayDownMy = downForces.Where(sf => sf.IsEndBay).Max(sf => Math.Abs(sf.My));
            double endBayDownMz = downForces.Where(sf => sf.IsEndBay).Max(sf => Math.Abs(sf.Mz));
            double endBayDownCapacity;
            // With OuterFlangeStability equal to 0 the calculator's composite resistance is used.
            // Any other value goes through CalculateEndBayResistance, which builds its own moment
            // sets and does not use the maxima just found.
            if (railsData.OuterFlangeStability == 0)
            {
                // The ninth argument is true for end bays and false for inner bays; the seventh is
                // false for downward load and true in the uplift calls.
                endBayDownCapacity = calculator.CalculateCompositeResistance(profileChars, endBayDownBuckling, downLoad, loadParams.NormalForce, endBayDownMy, endBayDownMz, false, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
            }
            else
            {
                // Passes the downward load with upLoad 0 and isUplift false; the uplift call below
                // mirrors this with the two loads swapped.
                endBayDownCapacity = CalculateEndBayResistance(calculator, railsData, profileChars, downLoad, 0d, claddingFactor, false, spanCount, loadParams.NormalForce, null);
            }
            // Uses index set {0, 1} for the end bay; the inner-bay call uses {2, 3} on the same
            // downChecks list.
            ProfileCheckBase.FindDownIndex(endBayResult, downChecks, endBayDownCapacity, new int[] { 0, 1 });

            // Same maxima over the entries not flagged IsEndBay; Max throws if there are none.
            double innerBayDownMy = downForces.Where(sf => !sf.IsEndBay).Max(sf => Math.Abs(sf.My));
            double innerBayDownMz = downForces.Where(sf => !sf.IsEndBay).Max(sf => Math.Abs(sf.Mz));
            double innerBayDownCapacity;
            if (railsData.OuterFlangeStability == 0)
            {
                innerBayDownCapacity = calculator.CalculateCompositeResistance(profileChars, innerBayDownBuckling, downLoad, loadParams.NormalForce, innerBayDownMy, innerBayDownMz, false, null, false, false, ProfileCheckCalculator3.EndCondition.Reduced);
            }
            else
            {
                // Inner-bay route for a non-zero OuterFlangeStability, again with upLoad 0.
                innerBayDownCapacity = CalculateInnerBayResistance(calculator, railsData, profileChars, downLoad, 0d, claddingFactor, false, spanCount, loadParams.NormalForce, null);
            }
            ProfileCheckBase.FindDownIndex(innerBayResult, downChecks, innerBayDownCapacity, new int[] { 2, 3 });

            // Uplift
            double upLoad = InputParamsFactory.GetUpLoad(loadParams, ProfileChars.Empty);
            // Uplift counterpart of downForces; Zip enumerates the same concatenated cladding
            // sequence a second time.
            IList<SectionForces3D> upForces = SectionForces3DHelper.SetNormalForce(
                PurlinCheck.GetPurlinSectionForces(upLoad, span, hebOverlap, sleevedOverlap)
                    .Zip(claddingForces, (first, second) => SectionForces3DHelper.Combine(first, second))
                    .ToArray(),
                loadParams.NormalForce);
            IList<Calibration> upChecks = calculator.CalculateSectionChecks3D(upForces, profileChars, railsData.CalculationSettings.Distorsion, false, true);

            // The uplift sets add GetKappaR, GetL0 and GetM0fz delegates and set BetaA, AlphaMfz
            // and Khu. Eta comes from this class's GetLtbCoefficients, so user eta values can
            // replace the first coefficient. End and inner sets differ only in the fire-resistance
            // factor delegate.
            var endBayUpBuckling = new ProfileCheckCalculator3.BucklingParameters();
            endBayUpBuckling.BayLength = span;
            endBayUpBuckling.Struts = spanCount;
            endBayUpBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetLtbCoefficients);
            endBayUpBuckling.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(PurlinCheck.ApplyCoefficient);
            endBayUpBuckling.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(PurlinCheck.GetSectionFactor);
            endBayUpBuckling.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(PurlinCheck.CalculateMomentCoefficient);
            // CalculateLoadFactor is called again for the inner-bay set below with the same
            // arguments.
            endBayUpBuckling.BetaA = CalculateLoadFactor(calculator, profileChars);
            endBayUpBuckling.AlphaMfz = SecondaryFactor;
            // Khu is the profile characteristic with code 41, used as it stands.
            endBayUpBuckling.Khu = profileChars[(ProfileChar)41];
            endBayUpBuckling.Distorsion = railsData.CalculationSettings.Distorsion;
            endBayUpBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetStiffnessFactorsA);

            var innerBayUpBuckling = new ProfileCheckCalculator3.BucklingParameters();
            innerBayUpBuckling.BayLength = span;
            innerBayUpBuckling.Struts = spanCount;
            innerBayUpBuckling.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetLtbCoefficients);
            innerBayUpBuckling.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(PurlinCheck.ApplyCoefficient);
            innerBayUpBuckling.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(PurlinCheck.GetSectionFactor);
            innerBayUpBuckling.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(PurlinCheck.CalculateMomentCoefficient);
            innerBayUpBuckling.BetaA = CalculateLoadFactor(calculator, profileChars);
            innerBayUpBuckling.AlphaMfz = SecondaryFactor;
            innerBayUpBuckling.Khu = profileChars[(ProfileChar)41];
            innerBayUpBuckling.Distorsion = railsData.CalculationSettings.Distorsion;
            innerBayUpBuckling.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetStiffnessFactorsB);

            // End-bay moment maxima under uplift; an uplift force list without IsEndBay entries
            // makes Max throw.
            double endBayUpMy = upForces.Where(sf => sf.IsEndBay).Max(sf => Math.Abs(sf.My));
            double endBayUpMz = upForces.Where(sf => sf.IsEndBay).Max(sf => Math.Abs(sf.Mz));
            double endBayUpCapacity;
            if (railsData.OuterFlangeStability == 0)
            {
                // The seventh argument is true here, marking uplift, while the end-bay flag in
                // ninth position stays true.
                endBayUpCapacity = calculator.CalculateCompositeResistance(profileChars, endBayUpBuckling, upLoad, loadParams.NormalForce, endBayUpMy, endBayUpMz, true, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
            }
            else
            {
                // Uplift route with downLoad 0 and isUplift true.
                endBayUpCapacity = CalculateEndBayResistance(calculator, railsData, profileChars, 0d, upLoad, claddingFactor, true, spanCount, loadParams.NormalForce, null);
            }
            // Fills the uplift side of the end-bay result from upChecks, entries {0, 1}.
            ProfileCheckBase.FindUpIndex(endBayResult, upChecks, endBayUpCapacity, new int[] { 0, 1 });

            double innerBayUpMy = upForces.Where(sf => !sf.IsEndBay).Max(sf => Math.Abs(sf.My));
            double innerBayUpMz = upForces.Where(sf => !sf.IsEndBay).Max(sf => Math.Abs(sf.Mz));
            double innerBayUpCapacity;
            if (railsData.OuterFlangeStability == 0)
            {
                // Inner-bay uplift composite resistance: the uplift flag is true and the end-bay
                // flag is false.
                innerBayUpCapacity = calculator.CalculateCompositeResistance(profileChars, innerBayUpBuckling, upLoad, loadParams.NormalForce, innerBayUpMy, innerBayUpMz, true, null, false, false, ProfileCheckCalculator3.EndCondition.Reduced);
            }
            else
            {
                innerBayUpCapacity = CalculateInnerBayResistance(calculator, railsData, profileChars, 0d, upLoad, claddingFactor, true, spanCount, loadParams.NormalForce, null);
            }
            // Inner-bay uplift uses entries {2, 3} of the same upChecks list.
            ProfileCheckBase.FindUpIndex(innerBayResult, upChecks, innerBayUpCapacity, new int[] { 2, 3 });

            // Deflections
            double downDeflectionLoad = InputParamsFactory.GetDownDeflectionLoad(loadParams, ProfileChars.Empty);
            // Deflection loads come from their own InputParamsFactory getters, separate from the
            // strength loads above.
            double upDeflectionLoad = InputParamsFactory.GetUpDeflectionLoad(loadParams, ProfileChars.Empty);
            // The additional deflection load is read straight from loadParams rather than through
            // InputParamsFactory.
            double secondDeflectionLoad = loadParams.AdditionalDeflectionLoad;
            // Reused by both deflection factors and as span⁴ in the local functions.
            double spanSquared = span * span;
            // Tends to 153.8 when depth is small against span squared. For span 6 and depth 0.2,
            // depth/span² ≈ 0.00556, giving 153.8 × 1.1475 / 1.2875 ≈ 137.1.
            double endBayDeflectionFactor = 153.8 * (1d + 26.55 * depth / spanSquared) / (1d + 51.75 * depth / spanSquared);
            // Same form with other constants. For span 6 and depth 0.2 it gives 384 × 1.1478 /
            // 1.7406 ≈ 253.2, so an inner bay deflects a little over half as much as an end bay
            // under equal load.
            double innerBayDeflectionFactor = 384d * (1d + 26.6 * depth / spanSquared) / (1d + 133.3 * depth / spanSquared);
            // Chosen by StiffForDefl. This stiffness and calculator.SectionDepth sit in every
            // deflection denominator, so a zero in either yields an infinite or NaN deflection.
            double stiffness = ProfileCheckBase.SelectStiffness(profileChars, railsData.CalculationSettings.StiffForDefl);

            // Each bay gets three deflections: downward, uplift and additional load.
            double endBayDeflectionD = EndBayDeflection(downDeflectionLoad);
            double endBayDeflectionU = EndBayDeflection(upDeflectionLoad);
            double endBayDeflection2 = EndBayDeflection(secondDeflectionLoad);
            double innerBayDeflectionD = InnerBayDeflection(downDeflectionLoad);
            double innerBayDeflectionU = InnerBayDeflection(upDeflectionLoad);
            double innerBayDeflection2 = InnerBayDeflection(secondDeflectionLoad);

            endBayResult.DeflectionD = endBayDeflectionD;
            endBayResult.DeflectionU = endBayDeflectionU;
            endBayResult.Deflection2 = endBayDeflection2;
            innerBayResult.DeflectionD = innerBayDeflectionD;
            innerBayResult.DeflectionU = innerBayDeflectionU;
            innerBayResult.Deflection2 = innerBayDeflection2;
            // Result order is fixed as end bay then inner bay, matching the early return.
            return new ProfileResult[] { endBayResult, innerBayResult };

            // Local function declared after the return. It captures spanSquared,
            // endBayDeflectionFactor, stiffness and calculator, all assigned before its first
            // call. Deflection is load × span⁴ / (factor × SectionDepth × stiffness), so doubling
            // the span multiplies it by 16 apart from the factor's own change.
            double EndBayDeflection(double load)
            {
                return load * spanSquared * spanSquared / (endBayDeflectionFactor * calculator.SectionDepth * stiffness);
            }

            // Same formula as EndBayDeflection with the inner-bay factor.
            double InnerBayDeflection(double load)
            {
                return load * spanSquared * spanSquared / (innerBayDeflectionFactor * calculator.SectionDepth * stiffness);
            }
        }

        /// <summary>
        /// End-bay resistance used when OuterFlangeStability is non-zero. It builds one-off
        /// settings, converts the end-bay sets from GetSameSpanEndSets into calculator parameters,
        /// and returns the larger of the span interaction and the support-moment interaction.
        /// Callers zero one of downLoad and upLoad and set isUplift to match.
        /// </summary>
        private double CalculateEndBayResistance(ProfileCheckCalculator3 calculator, SideRailsData2 data, ProfileChars profileChars, double downLoad, double upLoad, double claddingFactor, bool isUplift, int spanCount, double normalForce, double? overrideMoment = null)
        {
            // Defaults of 1, 0 and 1 apply unless CustomMcrCoef is set, in which case the end-bay
            // values C1e, C2e and C3e replace them.
            double c1 = 1d;
            double c2 = 0d;
            double c3 = 1d;
            if (data.CalculationSettings.CustomMcrCoef)
            {
                c1 = data.CalculationSettings.C1e;
                c2 = data.CalculationSettings.C2e;
                c3 = data.CalculationSettings.C3e;
            }
            // The interior and end slots both receive the same coefficients, so whichever slot is
            // read sees the end-bay values; Kw is fixed at 1.
            var settings = new SameSpanDataCalculationSettings
            {
                CustomMcrCoef = data.CalculationSettings.CustomMcrCoef,
                AlphaZg = data.CalculationSettings.AlphaZg,
                CheckedConditions = data.CalculationSettings.CheckedConditions,
                Kw = 1d,
                C1i = c1,
                C1e = c1,
                C2i = c2,
                C2e = c2,
                C3i = c3,
                C3e = c3,
                Distorsion = data.CalculationSettings.Distorsion
            };
            // ToArray materialises the converted sets, so the flag change below persists on the
            // same objects passed to both Compute methods.
            ProfileCheckCalculator3.CheckParameters[] checkParameters = PurlinReportBase.ConvertRows(
                PurlinCheck.GetSameSpanEndSets(spanCount, settings),
                profileChars,
                settings,
                isUplift,
                new ProfileCheckCalculator3.BetaFireResistanceFunc(GetStiffnessFactorsA),
                spanCount).ToArray();
            // ExLengthForLtb is set on every parameter set before the interaction checks read
            // them.
            foreach (ProfileCheckCalculator3.CheckParameters parameters in checkParameters)
            {
                parameters.ExLengthForLtb = true;
            }
            // The span check uses BuildSectionForcesD and BuildSectionForcesE; the moment check
            // uses BuildEndForces and BuildSectionForcesA at half the heb overlap.
            double spanCheck = ComputeEndSpanCheck(calculator, data, profileChars, downLoad, upLoad, claddingFactor, spanCount, checkParameters, normalForce);
            double momentCheck = ComputeMaxMoment(calculator, data, profileChars, downLoad, upLoad, claddingFactor, spanCount, checkParameters, normalForce);
            // The governing value is the larger of the two interactions.
            return MathHelper.Max(new double[] { spanCheck, momentCheck });
        }

        /// <summary>
        /// Inner-bay counterpart of CalculateEndBayResistance: it uses C1i to C3i,
        /// GetSameSpanInteriorSets, GetStiffnessFactorsB, and the interior span and sleeved-moment
        /// checks.
        /// </summary>
        private double CalculateInnerBayResistance(ProfileCheckCalculator3 calculator, SideRailsData2 data, ProfileChars profileChars, double downLoad, double upLoad, double claddingFactor, bool isUplift, int spanCount, double normalForce, double? overrideMoment = null)
        {
            double c1 = 1d;
            double c2 = 0d;
            double c3 = 1d;
            // Custom coefficients are taken from the interior fields here, and again written to
            // both slot pairs of the settings.
            if (data.CalculationSettings.CustomMcrCoef)
            {
                c1 = data.CalculationSettings.C1i;
                c2 = data.CalculationSettings.C2i;
                c3 = data.CalculationSettings.C3i;
            }
            var settings = new SameSpanDataCalculationSettings
            {
                CustomMcrCoef = data.CalculationSettings.CustomMcrCoef,
                AlphaZg = data.CalculationSettings.AlphaZg,
                CheckedConditions = data.CalculationSettings.CheckedConditions,
                Kw = 1d,
                C1i = c1,
                C1e = c1,
                C2i = c2,
                C2e = c2,
                C3i = c3,
                C3e = c3,
                Distorsion = data.CalculationSettings.Distorsion
            };
            ProfileCheckCalculator3.CheckParameters[] checkParameters = PurlinReportBase.ConvertRows(
                PurlinCheck.GetSameSpanInteriorSets(spanCount, settings),
                profileChars,
                settings,
                isUplift,
                new ProfileCheckCalculator3.BetaFireResistanceFunc(GetStiffnessFactorsB),
                spanCount).ToArray();
            // Same flag as in the end-bay routine, set on the materialised array.
            foreach (ProfileCheckCalculator3.CheckParameters parameters in checkParameters)
            {
                parameters.ExLengthForLtb = true;
            }
            double spanCheck = ComputeInteriorSpanCheck(calculator, data, profileChars, downLoad, upLoad, claddingFactor, spanCount, checkParameters, normalForce);
            // The sleeved-moment check takes the place of the end-bay support-moment check.
            double momentCheck = ComputeSleevedMoment(calculator, data, profileChars, downLoad, upLoad, claddingFactor, spanCount, checkParameters, normalForce);
            return MathHelper.Max(new double[] { spanCheck, momentCheck });
        }

        /// <summary>
        /// Builds cladding moments with BuildSectionForcesB, full-span moments with
        /// BuildSectionForcesD and segment moments with BuildSectionForcesE for both loads, then
        /// returns the largest of the four values from the two interaction calls. Because the
        /// caller zeroes one load, one call sees only cladding moments; taking the maximum lets the
        /// same code serve both directions.
        /// </summary>
        private double ComputeEndSpanCheck(ProfileCheckCalculator3 calculator, SideRailsData2 data, ProfileChars profileChars, double downLoad, double upLoad, double claddingFactor, int spanCount, ProfileCheckCalculator3.CheckParameters[] checkParameters, double normalForce)
        {
            ProfileCheckCalculator3.StabilityLoadData claddingLoads = BuildSectionForcesB(data.BayLength, claddingFactor, spanCount);
            ProfileCheckCalculator3.StabilityLoadData downEndLoads = BuildSectionForcesD(data.BayLength, downLoad);
            IList<SectionForces> claddingForces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingFactor, data.BayLength, spanCount, 0d);
            // MedMkp comes from the first cladding section force only, so CreateSectionForces must
            // return at least one item. It has to be set after BuildSectionForcesB, which leaves
            // MedMkp at its default.
            claddingLoads.MedMkp = claddingForces[0].M;
            ProfileCheckCalculator3.StabilityLoadData upEndLoads = BuildSectionForcesD(data.BayLength, upLoad);
            ProfileCheckCalculator3.StabilityLoadData downSectionLoads = BuildSectionForcesE(data.BayLength, downLoad, spanCount);
            ProfileCheckCalculator3.StabilityLoadData upSectionLoads = BuildSectionForcesE(data.BayLength, upLoad, spanCount);
            // The down and up calls share the cladding set and the check parameters; only the
            // load-dependent sets differ.
            var downInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, downEndLoads, claddingLoads, downSectionLoads, normalForce, checkParameters);
            var upInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, upEndLoads, claddingLoads, upSectionLoads, normalForce, checkParameters);
            return MathHelper.Max(new double[] { downInteraction.Item1, upInteraction.Item1, downInteraction.Item2, upInteraction.Item2 });
        }

        /// <summary>
        /// Interior version of ComputeEndSpanCheck. BuildSymmetricForces replaces
        /// BuildSectionForcesD and BuildSleevedSectionForcesE replaces BuildSectionForcesE, so the
        /// moment coefficient becomes 0.0625.
        /// </summary>
        private double ComputeInteriorSpanCheck(ProfileCheckCalculator3 calculator, SideRailsData2 data, ProfileChars profileChars, double downLoad, double upLoad, double claddingFactor, int spanCount, ProfileCheckCalculator3.CheckParameters[] checkParameters, double normalForce)
        {
            ProfileCheckCalculator3.StabilityLoadData claddingLoads = BuildSectionForcesB(data.BayLength, claddingFactor, spanCount);
            ProfileCheckCalculator3.StabilityLoadData downEndLoads = BuildSymmetricForces(data.BayLength, downLoad);
            IList<SectionForces> claddingForces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingFactor, data.BayLength, spanCount, 0d);
            claddingLoads.MedMkp = claddingForces[0].M;
            ProfileCheckCalculator3.StabilityLoadData upEndLoads = BuildSymmetricForces(data.BayLength, upLoad);
            ProfileCheckCalculator3.StabilityLoadData downSectionLoads = BuildSleevedSectionForcesE(data.BayLength, downLoad, spanCount);
            ProfileCheckCalculator3.StabilityLoadData upSectionLoads = BuildSleevedSectionForcesE(data.BayLength, upLoad, spanCount);
            var downInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, downEndLoads, claddingLoads, downSectionLoads, normalForce, checkParameters);
            var upInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, upEndLoads, claddingLoads, upSectionLoads, normalForce, checkParameters);
            return MathHelper.Max(new double[] { downInteraction.Item1, upInteraction.Item1, downInteraction.Item2, upInteraction.Item2 });
        }

        /// <summary>
        /// Moment check near the heb overlap. Cladding moments come from BuildSectionForcesC, whose
        /// Mh1 is always zero; BuildEndForces is evaluated half an overlap from the far support,
        /// and segment moments come from BuildSectionForcesA.
        /// </summary>
        private double ComputeMaxMoment(ProfileCheckCalculator3 calculator, SideRailsData2 data, ProfileChars profileChars, double downLoad, double upLoad, double claddingFactor, int spanCount, ProfileCheckCalculator3.CheckParameters[] checkParameters, double normalForce)
        {
            ProfileCheckCalculator3.StabilityLoadData claddingLoads = BuildSectionForcesC(data.BayLength, claddingFactor, spanCount);
            double hebOverlap = SameSpanDataExtensions.GetHebOverlap(profileChars);
            // The offset is half the heb overlap, so the moment is taken at span − hebOverlap/2
            // from the start of the span.
            ProfileCheckCalculator3.StabilityLoadData downEndLoads = BuildEndForces(data.BayLength, downLoad, hebOverlap / 2d);
            IList<SectionForces> claddingForces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingFactor, data.BayLength, spanCount, 0d);
            claddingLoads.MedMkp = claddingForces[0].M;
            ProfileCheckCalculator3.StabilityLoadData upEndLoads = BuildEndForces(data.BayLength, upLoad, hebOverlap / 2d);
            ProfileCheckCalculator3.StabilityLoadData downSectionLoads = BuildSectionForcesA(data.BayLength, downLoad, spanCount);
            ProfileCheckCalculator3.StabilityLoadData upSectionLoads = BuildSectionForcesA(data.BayLength, upLoad, spanCount);
            var downInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, downEndLoads, claddingLoads, downSectionLoads, normalForce, checkParameters);
            var upInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, upEndLoads, claddingLoads, upSectionLoads, normalForce, checkParameters);
            return MathHelper.Max(new double[] { downInteraction.Item1, upInteraction.Item1, downInteraction.Item2, upInteraction.Item2 });
        }

        /// <summary>
        /// Sleeved counterpart of ComputeMaxMoment: BuildMidspanForces is evaluated half a sleeved
        /// overlap into the span, with BuildSleevedSectionForcesA segment moments.
        /// </summary>
        private double ComputeSleevedMoment(ProfileCheckCalculator3 calculator, SideRailsData2 data, ProfileChars profileChars, double downLoad, double upLoad, double claddingFactor, int spanCount, ProfileCheckCalculator3.CheckParameters[] checkParameters, double normalForce)
        {
            ProfileCheckCalculator3.StabilityLoadData claddingLoads = BuildSectionForcesC(data.BayLength, claddingFactor, spanCount);
            double sleevedOverlap = SameSpanDataExtensions.GetSleevedOverlap(profileChars);
            ProfileCheckCalculator3.StabilityLoadData downMidLoads = BuildMidspanForces(data.BayLength, downLoad, sleevedOverlap / 2d);
            IList<SectionForces> claddingForces = ProfileCheckCalculator3.CreateSectionForces(CladdingSystem, claddingFactor, data.BayLength, spanCount, 0d);
            claddingLoads.MedMkp = claddingForces[0].M;
            ProfileCheckCalculator3.StabilityLoadData upMidLoads = BuildMidspanForces(data.BayLength, upLoad, sleevedOverlap / 2d);
            ProfileCheckCalculator3.StabilityLoadData downSectionLoads = BuildSleevedSectionForcesA(data.BayLength, downLoad, spanCount);
            ProfileCheckCalculator3.StabilityLoadData upSectionLoads = BuildSleevedSectionForcesA(data.BayLength, upLoad, spanCount);
            var downInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, downMidLoads, claddingLoads, downSectionLoads, normalForce, checkParameters);
            var upInteraction = calculator.CalculateMaxBiaxialInteraction(profileChars, upMidLoads, claddingLoads, upSectionLoads, normalForce, checkParameters);
            return MathHelper.Max(new double[] { downInteraction.Item1, upInteraction.Item1, downInteraction.Item2, upInteraction.Item2 });
        }

        /// <summary>
        /// Segment moments for a span carrying a support moment of coefficient × load × span². The
        /// reaction is load × span / 2 − endMoment / span, and each moment is reaction × x − load ×
        /// x² / 2 at a fraction x of the span chosen by spanCount. Ms holds the support moment,
        /// MsRelPos is 0.5 in every case, and Lcr comes from DivideByCount.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSectionForcesE(double span, double load, int spanCount)
        {
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, spanCount, null);
            double firstMoment, secondMoment, supportMoment, ratio, position;
            // With load 1 and span 6: endMoment ≈ 0.08579 × 36 ≈ 3.088, and the reaction is 3 −
            // 3.088/6 ≈ 2.485.
            double endMoment = 0.08578536501672815 * load * span * span;
            double reaction = load * span / 2d - endMoment / span;
            supportMoment = 0.08578536501672815 * load * span * span;
            switch (spanCount)
            {
                // No segment moments; only Ms and Lcr carry values.
                case 0:
                    firstMoment = secondMoment = 0d;
                    ratio = 0.5;
                    break;
                // A single midspan value, stored in Mh0, while Mh1 stays zero.
                case 1:
                    secondMoment = 0d;
                    position = 0.5 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                // Two points at the thirds. With the numbers above, 2.485 × 2 − 2 ≈ 2.971 at x = 2
                // and 2.485 × 4 − 8 ≈ 1.941 at x = 4.
                case 2:
                    position = 0.3333333333333333 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    position = 0.6666666666666666 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                // Here Mh1 is the quarter-span moment and Mh0 the midspan one, the reverse of the
                // case 2 order.
                case 3:
                    position = 0.25 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    position = 0.5 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                // Mh1 is taken at 0.6 of the span and Mh0 at 0.4.
                case 4:
                    position = 0.6 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    position = 0.4 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                // Any spanCount outside 0 to 4 throws, whereas GetStiffnessFactorsA and
                // GetStiffnessFactorsB accept any value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCount));
            }
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = segmentLength;
            loads.Mh0 = firstMoment;
            loads.Mh1 = secondMoment;
            loads.Ms = supportMoment;
            loads.MsRelPos = ratio;
            return loads;
        }

        /// <summary>
        /// Same scheme as BuildSectionForcesE with 0.0625 in place of the end-bay coefficient. The
        /// exception is case 1, which sets fixed ±0.0625 × load × span² moments and zeroes Ms.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSleevedSectionForcesE(double span, double load, int spanCount)
        {
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, spanCount, null);
            double firstMoment, secondMoment, supportMoment, ratio, position;
            double endMoment = 0.0625 * load * span * span;
            double reaction = load * span / 2d - endMoment / span;
            supportMoment = 0.0625 * load * span * span;
            switch (spanCount)
            {
                case 0:
                    firstMoment = secondMoment = 0d;
                    ratio = 0.5;
                    break;
                // For load 1 and span 6 this gives Mh0 = 2.25, Mh1 = −2.25 and Ms = 0.
                case 1:
                    secondMoment = -0.0625 * load * span * span;
                    firstMoment = 0.0625 * load * span * span;
                    supportMoment = 0d;
                    ratio = 0.5;
                    break;
                case 2:
                    position = 0.3333333333333333 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    position = 0.6666666666666666 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                case 3:
                    position = 0.25 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    position = 0.5 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                case 4:
                    position = 0.6 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    position = 0.4 * span;
                    firstMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCount));
            }
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = segmentLength;
            loads.Mh0 = firstMoment;
            loads.Mh1 = secondMoment;
            loads.Ms = supportMoment;
            loads.MsRelPos = ratio;
            return loads;
        }

        /// <summary>
        /// Like BuildSectionForcesE, but for spanCount 1 to 4 Mh0 is the negative support moment
        /// and Mh1 a span moment at 0.5, 2/3, 0.75 or 0.8 of the span.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSectionForcesA(double span, double load, int spanCount)
        {
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, spanCount, null);
            double firstMoment, secondMoment, supportMoment, ratio, position;
            double endMoment = 0.08578536501672815 * load * span * span;
            double reaction = load * span / 2d - endMoment / span;
            supportMoment = 0.08578536501672815 * load * span * span;
            switch (spanCount)
            {
                case 0:
                    firstMoment = secondMoment = 0d;
                    ratio = 0.5;
                    break;
                // Only this case zeroes Ms.
                case 1:
                    supportMoment = 0d;
                    position = 0.5 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    firstMoment = -0.08578536501672815 * load * span * span;
                    ratio = 0.5;
                    break;
                case 2:
                    firstMoment = -0.08578536501672815 * load * span * span;
                    position = 0.6666666666666666 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                // With load 1 and span 6: Mh1 = 2.485 × 4.5 − 10.125 ≈ 1.059, and Mh0 ≈ −3.088.
                case 3:
                    position = 0.75 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    firstMoment = -0.08578536501672815 * load * span * span;
                    ratio = 0.5;
                    break;
                case 4:
                    firstMoment = -0.08578536501672815 * load * span * span;
                    position = 0.8 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCount));
            }
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = segmentLength;
            loads.Mh0 = firstMoment;
            loads.Mh1 = secondMoment;
            loads.Ms = supportMoment;
            loads.MsRelPos = ratio;
            return loads;
        }

        /// <summary>
        /// The 0.0625 version of BuildSectionForcesA. Case 1 differs: it puts the positive support
        /// moment in Mh1 and keeps Ms at that same value instead of zeroing it.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSleevedSectionForcesA(double span, double load, int spanCount)
        {
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, spanCount, null);
            double firstMoment, secondMoment, supportMoment, ratio, position;
            double endMoment = 0.0625 * load * span * span;
            double reaction = load * span / 2d - endMoment / span;
            supportMoment = 0.0625 * load * span * span;
            switch (spanCount)
            {
                case 0:
                    firstMoment = secondMoment = 0d;
                    ratio = 0.5;
                    break;
                case 1:
                    secondMoment = supportMoment;
                    firstMoment = -0.0625 * load * span * span;
                    ratio = 0.5;
                    break;
                case 2:
                    firstMoment = -0.0625 * load * span * span;
                    position = 0.6666666666666666 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                case 3:
                    position = 0.75 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    firstMoment = -0.0625 * load * span * span;
                    ratio = 0.5;
                    break;
                case 4:
                    firstMoment = -0.0625 * load * span * span;
                    position = 0.8 * span;
                    secondMoment = reaction * position - load * position * position / 2d;
                    ratio = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCount));
            }
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = segmentLength;
            loads.Mh0 = firstMoment;
            loads.Mh1 = secondMoment;
            loads.Ms = supportMoment;
            loads.MsRelPos = ratio;
            return loads;
        }

        /// <summary>
        /// Whole-span moment set with Lcr equal to the span, Mh0 = −0.0625 × load × span², Ms of
        /// the same size but positive, and Mh1 zero. Load 1 and span 6 give −2.25 and 2.25.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSymmetricForces(double span, double load)
        {
            double hoggingMoment = -0.0625 * load * span * span;
            double saggingMoment = 0.0625 * load * span * span;
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = span;
            loads.Mh0 = hoggingMoment;
            loads.Mh1 = 0d;
            loads.Ms = saggingMoment;
            loads.MsRelPos = 0.5;
            return loads;
        }

        /// <summary>
        /// Same layout as BuildSymmetricForces with the end-bay coefficient; load 1 and span 6 give
        /// about −3.088 and 3.088.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSectionForcesD(double span, double load)
        {
            double hoggingMoment = -0.08578536501672815 * load * span * span;
            double saggingMoment = 0.08578536501672815 * load * span * span;
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = span;
            loads.Mh0 = hoggingMoment;
            loads.Mh1 = 0d;
            loads.Ms = saggingMoment;
            loads.MsRelPos = 0.5;
            return loads;
        }

        /// <summary>
        /// Full-span set whose signs are the reverse of BuildSectionForcesD: Mh0 is +supportMoment
        /// and Ms is −supportMoment. MedMkp holds the moment at span − offset, using the same
        /// reaction formula as the segment builders.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildEndForces(double span, double load, double offset)
        {
            double supportMoment = 0.08578536501672815 * load * span * span;
            // With load 1, span 6 and offset 0.3: the reaction is ≈ 2.485 and x = 5.7, so 2.485 ×
            // 5.7 − 32.49/2 ≈ −2.079.
            double offsetMoment = (load * span / 2d - supportMoment / span) * (span - offset) - load * (span - offset) * (span - offset) / 2d;
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = span;
            loads.Mh0 = supportMoment;
            loads.Mh1 = 0d;
            loads.Ms = -supportMoment;
            loads.MedMkp = offsetMoment;
            loads.MsRelPos = 0.5;
            return loads;
        }

        /// <summary>
        /// Sleeved-check set: the reaction comes from a 0.0625 support moment, Mh1 is the moment at
        /// distance offset from the start of the span, Mh0 is zero and Ms is the positive support
        /// moment.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildMidspanForces(double span, double load, double offset)
        {
            double supportMoment = 0.0625 * load * span * span;
            double reaction = load * span / 2d - supportMoment / span;
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = span;
            // With load 1, span 6 and offset 0.25: the reaction is 3 − 0.375 = 2.625, so Mh1 =
            // 0.656 − 0.031 ≈ 0.625.
            loads.Mh1 = reaction * offset - load * offset * offset / 2d;
            loads.Mh0 = 0d;
            loads.Ms = supportMoment;
            loads.MsRelPos = 0.5;
            return loads;
        }

        /// <summary>
        /// Cladding moment set. Each moment is a tabulated coefficient × load × span², and every
        /// caller passes the cladding factor as load. For spanCount 1, factor 1 and span 6 this
        /// gives Mh0 = −1.125 and Ms ≈ 0.633.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSectionForcesB(double span, double load, int spanCount)
        {
            double firstCoefficient, secondCoefficient, midCoefficient;
            switch (spanCount)
            {
                // Only Ms is non-zero, at 0.125 × load × span².
                case 0:
                    firstCoefficient = secondCoefficient = 0d;
                    midCoefficient = 0.125;
                    break;
                case 1:
                    firstCoefficient = -0.03125;
                    secondCoefficient = 0d;
                    midCoefficient = 0.017575;
                    break;
                case 2:
                    firstCoefficient = secondCoefficient = -0.011111111111111112;
                    midCoefficient = 0.002777777777777778;
                    break;
                case 3:
                    firstCoefficient = -0.006622516556291391;
                    secondCoefficient = -0.0044625;
                    midCoefficient = 0.002275;
                    break;
                case 4:
                    firstCoefficient = secondCoefficient = -0.003164;
                    midCoefficient = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCount));
            }
            // Lcr is computed after the switch, so an invalid spanCount throws before
            // DivideByCount runs.
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, spanCount, null);
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = segmentLength;
            loads.Mh0 = firstCoefficient * load * span * span;
            loads.Mh1 = secondCoefficient * load * span * span;
            loads.Ms = midCoefficient * load * span * span;
            loads.MsRelPos = 0.5;
            return loads;
        }

        /// <summary>
        /// Same Mh0 and Ms table as BuildSectionForcesB, but Mh1 is zero for every spanCount; for
        /// spanCount 0 and 1 the two tables match fully.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildSectionForcesC(double span, double load, int spanCount)
        {
            double firstCoefficient, secondCoefficient, midCoefficient;
            switch (spanCount)
            {
                case 0:
                    firstCoefficient = secondCoefficient = 0d;
                    midCoefficient = 0.125;
                    break;
                case 1:
                    firstCoefficient = -0.03125;
                    secondCoefficient = 0d;
                    midCoefficient = 0.017575;
                    break;
                case 2:
                    firstCoefficient = -0.011111111111111112;
                    secondCoefficient = 0d;
                    midCoefficient = 0.002777777777777778;
                    break;
                case 3:
                    firstCoefficient = -0.006622516556291391;
                    secondCoefficient = 0d;
                    midCoefficient = 0.002275;
                    break;
                case 4:
                    firstCoefficient = -0.003164;
                    secondCoefficient = 0d;
                    midCoefficient = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCount));
            }
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, spanCount, null);
            var loads = new ProfileCheckCalculator3.StabilityLoadData();
            loads.Lcr = segmentLength;
            loads.Mh0 = firstCoefficient * load * span * span;
            loads.Mh1 = secondCoefficient * load * span * span;
            loads.Ms = midCoefficient * load * span * span;
            loads.MsRelPos = 0.5;
            return loads;
        }

        /// <summary>
        /// Factor triple chosen by spanCount alone; isUplift, isEndBay and factor have no effect.
        /// Counts 2, 3 and 4 and any other value, negative ones included, all give (1.11, 1.42,
        /// 1.5).
        /// </summary>
        internal static (double, double, double) GetStiffnessFactorsA(int spanCount, bool isUplift, bool isEndBay, double factor)
        {
            switch (spanCount)
            {
                // spanCount 0 is the only case whose first value is not 1.11.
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
        /// Same scheme as GetStiffnessFactorsA with 1.3 in the second slot, and 1.3 in all three
        /// slots for spanCount 0.
        /// </summary>
        internal static (double, double, double) GetStiffnessFactorsB(int spanCount, bool isUplift, bool isEndBay, double factor)
        {
            switch (spanCount)
            {
                case 0:
                    return (1.3, 1.3, 1.3);
                case 1:
                    return (1.11, 1.3, 1.42);
                case 2:
                    return (1.11, 1.3, 1.5);
                case 3:
                    return (1.11, 1.3, 1.5);
                case 4:
                    return (1.11, 1.3, 1.5);
                default:
                    return (1.11, 1.3, 1.5);
            }
        }

        /// <summary>
        /// Eta delegate for both uplift buckling sets. It starts from
        /// PurlinCheck.GetLtbCoefficients and, when IsEta is set, overwrites element 0 of that
        /// returned array with a configured value.
        /// </summary>
        private double[] GetLtbCoefficients(int spanCount, bool isUplift)
        {
            double[] coefficients = PurlinCheck.GetLtbCoefficients(spanCount, isUplift);
            if (railsData.CalculationSettings.IsEta)
            {
                // Eta holds downward values from index 0 and uplift values from index 5, so
                // spanCount 2 under uplift reads Eta[7].
                int offset = isUplift ? 5 : 0;
                coefficients[0] = railsData.CalculationSettings.Eta[spanCount + offset];
            }
            return coefficients;
        }
    }
}
