/*
 * Picks cover calibration steps and fills the result fields used by purlin profile checks.
 * CreateProfileResult builds a ProfileResult from profile data and limit deflections.
 * FindDownIndex and FindUpIndex then record step loads on that result and map its governing
 * downward or uplift check back to a step index. The other helpers test a ratio against a range
 * and a top flange value against a strain-based bound, and ApplySandwichPanel swaps a
 * sandwich-panel stability restriction for a panel result from the supplied calculator.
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
    internal abstract class ProfileCheckBase
    {
        public const double LimitRatio = 0.7;

        protected ProfileCheckBase(IProfiles profilesCollection)
        {
        }

        /// <summary>
        /// LimitDeflectionD and LimitDeflectionU both divide limitDeflection by PositionDimension,
        /// while LimitDeflection2 divides by PositionDimension2. For example, 6000 over 200 gives
        /// 30. Name and Profile both take profile.Name.
        /// </summary>
        protected static ProfileResult CreateProfileResult(ProfileChars profile, int strutsCount, double profileHeight,
            double unitWeight, double totalWeight, double limitDeflection, double loadWidth, InputParams inputParams, string strutsType)
        {
            var resultObject = new ProfileResult()
            {
                LimitDeflectionD = limitDeflection / inputParams.PositionDimension,
                LimitDeflectionU = limitDeflection / inputParams.PositionDimension,
                LimitDeflection2 = limitDeflection / inputParams.PositionDimension2,
                LoadWidth = loadWidth,
                Name = profile.Name,
                Profile = profile.Name,
                ProfileType = profile.Type,
                ProfileHeight = profileHeight,
                StrutsCount = strutsCount,
                StrutsType = strutsType,
                TotalWeight = totalWeight,
                UnitWeight = unitWeight
            };

            return resultObject;
        }

        /// <summary>
        /// Positive stiffness reads Jxef; any other StiffnessesType value reads Jxeu.
        /// </summary>
        internal static double SelectStiffness(ProfileChars profile, StiffnessesType stiffnesses)
            => stiffnesses == StiffnessesType.Positive ? profile.Values[IprValues.Jxef] : profile.Values[IprValues.Jxeu];

        /// <summary>
        /// Writes C1D through C5D onto result before choosing the index, so those fields are set
        /// even when -1 is returned. The returned index refers to the full coverSteps list, not to
        /// the allowedIndices subset.
        /// </summary>
        internal static int FindDownIndex(ProfileResult result, IList<Calibration> coverSteps, double maxLoad, int[] allowedIndices = null)
        {
            // An empty list returns 0 without touching result.
            if (!coverSteps.Any())
            {
                return 0;
            }

            IList<Calibration> filterCoverSteps = coverSteps;
            if (allowedIndices != null)
            {
                // allowedIndices are positions in coverSteps; an index outside its range simply
                // selects nothing.
                filterCoverSteps = coverSteps.Where((x, ind) => allowedIndices.Contains(ind)).ToArray();
            }

            // MaxByCustom picks each position by a different property, so one step can fill
            // several positions.
            var stepD1 = filterCoverSteps.MaxByCustom(x => x.Weight);
            var stepD2 = filterCoverSteps.MaxByCustom(x => x.Offset);
            var stepD3 = filterCoverSteps.MaxByCustom(x => x.Scale);
            var stepD4 = filterCoverSteps.MaxByCustom(x => x.Bias);

            var allSteps = new[] { stepD1, stepD2, stepD3, stepD4 };

            var allLoads = new[] { stepD1.Weight, stepD2.Offset, stepD3.Scale, stepD4.Bias };

            result.C1D = allLoads[0];
            result.C2D = allLoads[1];
            result.C3D = allLoads[2];
            result.C4D = maxLoad;
            result.C5D = allLoads[3];

            // A governing check equal to maxLoad means the C4 value governs, and C4 has no
            // calibration step behind it.
            if (result.DownloadCheck == maxLoad)
            {
                return -1;
            }

            // Positions 0 to 3 hold C1, C2, C3 and C5; the first position whose load equals
            // DownloadCheck picks its step, so on a tie the earlier column wins.
            var maxLoadIndex = allLoads.FirstIndexOf(x => x == result.DownloadCheck);
            if (maxLoadIndex >= 0)
            {
                Calibration maxLoadStep = allSteps[maxLoadIndex];
                // Maps the chosen step back to its position in the full list through Equals, so
                // when calibrations are equal the first match wins.
                return coverSteps.FirstIndexOf(x => x.Equals(maxLoadStep));
            }

            return -1;
        }

        /// <summary>
        /// Mirrors FindDownIndex for uplift, writing C1U through C5U and matching UpliftCheck, but
        /// it has no early return for an empty list.
        /// </summary>
        internal static int FindUpIndex(ProfileResult result, IList<Calibration> coverSteps, double maxLoad,
            int[] allowedIndices = null)
        {
            IList<Calibration> filterCoverSteps = coverSteps;
            if (allowedIndices != null)
            {
                filterCoverSteps = coverSteps.Where((x, ind) => allowedIndices.Contains(ind)).ToArray();
            }

            var stepU1 = filterCoverSteps.MaxByCustom(x => x.Weight);
            var stepU2 = filterCoverSteps.MaxByCustom(x => x.Offset);
            var stepU3 = filterCoverSteps.MaxByCustom(x => x.Scale);
            var stepU4 = filterCoverSteps.MaxByCustom(x => x.Bias);

            var allSteps = new[] { stepU1, stepU2, stepU3, stepU4 };

            var allLoads = new[] { stepU1.Weight, stepU2.Offset, stepU3.Scale, stepU4.Bias };

            result.C1U = allLoads[0];
            result.C2U = allLoads[1];
            result.C3U = allLoads[2];
            result.C4U = maxLoad;
            result.C5U = allLoads[3];
            if (result.UpliftCheck == maxLoad)
            {
                return -1;
            }

            var maxLoadIndex = allLoads.FirstIndexOf(x => x == result.UpliftCheck);
            if (maxLoadIndex >= 0)
            {
                Calibration maxLoadStep = allSteps[maxLoadIndex];
                return coverSteps.FirstIndexOf(x => x.Equals(maxLoadStep));
            }

            return -1;
        }

        /// <summary>
        /// True when value divided by divisor lies strictly outside the limits. Value 12 with
        /// divisor 4 gives 3, which is above an upper limit of 2, so the result is true. Values
        /// equal to either limit count as in range.
        /// </summary>
        protected static bool IsOutOfRange(double value, double divisor, double lowerLimit, double upperLimit)
        {
            return lowerLimit > value / divisor || value / divisor > upperLimit;
        }

        internal static bool IsWithinShearCapacity(double e1TopFlange,  double e2TopFlange, ProfileChars profile,
            double maxStrainLimit)
        {
            double maxTopFlange = Math.Max(profile.Values[IprValues.y1], profile.Values[IprValues.y2]);
            // With y1 100, y2 120, d1 60, maxStrainLimit 0.5 and e2 -4, the bound is 0.5 * 60 * 4
            // / 120 = 1, so an e1 of 0.8 passes. The sign of e2 is ignored.
            var maxTopFlangeBowEffect = maxStrainLimit * profile.Values[IprValues.d1] * Math.Abs(e2TopFlange) / maxTopFlange;
            return e1TopFlange <= maxTopFlangeBowEffect;
        }

        protected void ApplySandwichPanel(ProfileCheckCalculator3 calculator, ProfileChars profile, ProfileResult result, SandwichPanelData resultSandwichPanelData, SandwichPanelData comparativeSandwichPanelData,
            double totalLoadD, bool isU, bool withSandwich, ref StabilityRestriction StabilityRestriction, ref double? byKSandwichPanel, ref double? byError)
        {
            if (StabilityRestriction.IsSandwichPanel())
            {
                // NoRestrictionPositiveSandwich uses the result panel data; every other sandwich
                // restriction uses the comparative data.
                var sandwichPanelData = StabilityRestriction == StabilityRestriction.NoRestrictionPositiveSandwich ?
                                        resultSandwichPanelData : comparativeSandwichPanelData;

                var exsistingLoadSandwichPanel = calculator.CalculateSandwichPanel(StabilityRestriction, profile, totalLoadD, isU, sandwichPanelData, withSandwich, 1);
                // Resets the restriction to Restrained through the ref parameter even when the
                // calculation returns null, so the caller continues as restrained.
                StabilityRestriction = StabilityRestriction.Restrained;

                if (exsistingLoadSandwichPanel != null)
                {
                    result.SandwichPanel = exsistingLoadSandwichPanel;
                    // byKSandwichPanel and byError change only when the panel result is marked for
                    // calculation; otherwise the caller's values stay as they were.
                    if (exsistingLoadSandwichPanel.Use_ForCalculation)
                    {
                        byKSandwichPanel = exsistingLoadSandwichPanel.K;
                        byError = 0;
                    }
                }
            }
        }
    }
}
