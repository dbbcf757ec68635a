/*
 * Computes per-position, per-profile results for a same-span purlin system.
 * CalculateSameSpanResults runs every critical load combination through an ElongationCalculator,
 * with fire combinations handled separately. It then reduces each group of results to one extreme
 * entry for the end list and one for the inner list. The static helpers derive influence factors
 * from load ratios. They also split or pick moment values from FEM support and bay force arrays,
 * reading element 4 of each array and, in one case, element 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
	public partial class SameSpanController : CalculationController
	{
        /// <summary>
        /// All eleven outputs are built from three ratios: randLoad, cornerLoad and midLoad each
        /// divided by loadRatio; beta equals ratio, and epsilon is 1 - ratioSum. A zero loadRatio
        /// does not throw, since this is double division; the outputs become infinities or NaN. For
        /// example, loadRatio 2, randLoad 1 and cornerLoad 0.5 give ratioSum 0.5 and ratio 0.25, so
        /// boundMMid = 0.397 - 0.011 - 0.016 = 0.370.
        /// </summary>
        private static void ComputeInfluenceFactors(double loadRatio, double randLoad, double cornerLoad, double midLoad, double randTorsion,
	    	out double ratioSum, out double ratio, out double ratioTorsion, out double beta, out double epsilon,
	    	out double boundVMid, out double boundMMid, out double boundVEnd, out double boundMInt, out double boundM, out double boundVInt)
	    {
	    	ratioSum = randLoad / loadRatio;
	    	ratio = cornerLoad / loadRatio;
	    	ratioTorsion = midLoad / loadRatio;
	    	beta = ratio;
	    	epsilon = 1 - ratioSum;
	    	boundVMid = 0.0248 - 0.03 * ratioSum + 0.08 * ratio;
	    	boundMMid = 0.397 - 0.022 * ratioSum - 0.064 * ratio;
	    	boundVEnd = 0.0248 - 0.03 * ratioTorsion + 0.08 * ratio;
	    	boundMInt = 0.103 + 0.022 * ratioSum + 0.064 * ratio;
	    	boundM = 0.0782 + 0.052 * ratioSum - 0.016 * ratio;
	    	boundVInt = 0.0844 + 0.05 * ratioTorsion;
	    }

	    private static SameSpanResultsHebSelsalix CalculateSameSpanResults(SameSpanData purlin, InputParams inputParams, IList<ProfileChars> purlins,
	        IList<CombinationCritical> allCombinationsCritical)
	    {
	        var profile = ProfilesZ.GetInstance(purlin.CountryCode);
		    var prms = new ProfileCheckCalculator3(profile.Fy, profile.E);

		    double? eulerStrengthMinCritical = null;
		    double? eulerStrengthMaxCritical = null;
		    NegativeDeflectionInfo negativeDeflectionInfoMinCritical = null;

		    // The calculator is disposed when this block ends, so every CalculateCombinations or
		    // CalculateSimple call must happen inside it.
		    using (var purlinLoads = new ElongationCalculator(purlin, purlin.CountryCode))
		    {
		        var posIndexes = DataTools.GetStrutsCount(purlin.Struts);

		        // The outer loop runs over positions and the inner loop over profiles, so each
		        // list holds posIndexes.Count * purlins.Count entries in position-major order. The
		        // capacity is set to that count up front.
		        var resultsMax = new List<ProfileResult>(purlins.Count*posIndexes.Count);
		        var resultsMin = new List<ProfileResult>(purlins.Count * posIndexes.Count);

		        // Stays null unless at least one fire combination reaches the fire branch;
		        // otherwise null is what gets passed to CreateLoadingResults.
		        InputParams inputParamsMax = null;

                foreach (var posIndex in posIndexes)
                {
                    foreach (var currPurlin in purlins)
                    {

                        // Reset for every position and profile pair. Element 0 of each calculation
                        // result goes into the max lists (later the end results) and element 1
                        // into the min lists (later the inner results).
                        var resultsMaxList = new List<(ProfileResult ProfileResult, NegativeDeflectionInfo Info, double? EulerL, double? EulerR, CombinationCritical Combination)>();
                        var resultsMinList = new List<(ProfileResult ProfileResult, NegativeDeflectionInfo Info, double? EulerL, double? EulerR, CombinationCritical Combination)>();
                        var resultsMaxFireList = new List<(ProfileResult ProfileResult, NegativeDeflectionInfo Info, double? EulerL, double? EulerR, CombinationCritical Combination)>();
                        var resultsMinFireList = new List<(ProfileResult ProfileResult, NegativeDeflectionInfo Info, double? EulerL, double? EulerR, CombinationCritical Combination)>();

                        foreach (var combinationCritical in allCombinationsCritical)
                        {
                            // Fire combinations are dropped entirely, from both the regular and
                            // fire lists, when the purlin has no fire data or that data reports no
                            // fire resistance.
                            if (combinationCritical.LoadSituation.IsFire())
                            {
                                var fireResistanceData = purlin.FireResistanceData;
                                if (fireResistanceData == null || !fireResistanceData.IsFireResistance())
                                    continue;
                            }
                            InputParams inputParamsMin = null;
                            InputParams inputParamsAdoubled = null;
                            ProfileResult[] profileResult = null;

                            // Extended input or a regular slope uses a single parameter set and
                            // CalculateCombinations; other cases build separate Z and Y parameter
                            // sets and use CalculateSimple.
                            if (purlin.IsExtendedInput || purlin.RoofType == RoofType.RegularSlope)
                            {
                                inputParamsMin = GetInputParams(purlin, new List<CombinationCritical> { combinationCritical });
                                profileResult = purlinLoads.CalculateCombinations(prms, inputParamsMin, inputParamsAdoubled, combinationCritical, null, currPurlin, posIndex);
                            }
                            else
                            {
                                inputParamsMin = GetInputParamsZ(purlin, new List<CombinationCritical> { combinationCritical });
                                inputParamsAdoubled = GetInputParamsY(purlin, new List<CombinationCritical> { combinationCritical });
                                profileResult = purlinLoads.CalculateSimple(prms, inputParamsMin, inputParamsAdoubled, combinationCritical, currPurlin, posIndex);
                            }

                            if (purlin.FireResistanceData != null)
                            {
                                if (purlin.FireResistanceData.FireResistanceType != FireResistanceType.None && combinationCritical.LoadSituation.IsFire())
                                {
                                    ApplyFireResistance(purlin, null, profile, prms,
                                    purlinLoads, posIndex, currPurlin, profileResult,
                                    new List<CombinationCritical> { combinationCritical },
                                    combinationCritical, null, null);


                                    // Built from all critical combinations, not just the current
                                    // one, and reassigned on every fire combination. Both results'
                                    // fire profile results receive its critical down-load and
                                    // uplift combinations.
                                    inputParamsMax = GetInputParamsFR(purlin, allCombinationsCritical);
                                    profileResult[0].FireResistance.ProfileResult.CombinationCriticalDownLoad = inputParamsMax.CombinationCriticalDownLoad;
                                    profileResult[0].FireResistance.ProfileResult.CombinationCriticalUplift = inputParamsMax.CombinationCriticalUplift;
                                    profileResult[1].FireResistance.ProfileResult.CombinationCriticalDownLoad = inputParamsMax.CombinationCriticalDownLoad;
                                    profileResult[1].FireResistance.ProfileResult.CombinationCriticalUplift = inputParamsMax.CombinationCriticalUplift;

                                    resultsMaxFireList.Add((profileResult[0], negativeDeflectionInfoMinCritical, eulerStrengthMinCritical, eulerStrengthMaxCritical, combinationCritical));
                                    resultsMinFireList.Add((profileResult[1], negativeDeflectionInfoMinCritical, eulerStrengthMinCritical, eulerStrengthMaxCritical, combinationCritical));
                                }
                            }

                            // Fire combinations that pass the filter are also added here, so the
                            // regular extreme is chosen over fire and non-fire combinations
                            // together.
                            resultsMaxList.Add((profileResult[0], negativeDeflectionInfoMinCritical, eulerStrengthMinCritical, eulerStrengthMaxCritical, combinationCritical));
                            resultsMinList.Add((profileResult[1], negativeDeflectionInfoMinCritical, eulerStrengthMinCritical, eulerStrengthMaxCritical, combinationCritical));
                        }

                        var criticalMaxResult = CheckResultsHelper.CombineExtremeNew(resultsMaxList.ToList());
                        var criticalMinResult = CheckResultsHelper.CombineExtremeNew(resultsMinList.ToList());

                        // For a profile with no fire combinations, the list is empty; the check
                        // below then leaves the FireResistance set by the calculation untouched.
                        var criticalMaxFireResult = CheckResultsHelper.CombineExtremeFireNew(resultsMaxFireList);
                        if (criticalMaxFireResult.Item1 != null && criticalMaxFireResult.Item1.ProfileResult != null)
                        {
                            criticalMaxResult.Item1.FireResistance = criticalMaxFireResult.Item1;
                        }

                        var criticalMinFireResult = CheckResultsHelper.CombineExtremeFireNew(resultsMinFireList);
                        if (criticalMinFireResult.Item1 != null && criticalMinFireResult.Item1.ProfileResult != null)
                        {
                            criticalMinResult.Item1.FireResistance = criticalMinFireResult.Item1;
                        }

                        resultsMax.Add(criticalMaxResult.Item1);
                        resultsMin.Add(criticalMinResult.Item1);
                    }
                }

	            // ProfileResultsEnd receives the element-0 extremes and ProfileResultsInner the
	            // element-1 extremes, both in the position-major order built above.
	            var results = new SameSpanResultsHebSelsalix();
                results.ProfileResultsEnd = resultsMax;
                results.ProfileResultsInner = resultsMin;
                results.LoadingResults = PurlinChecks.InputParamsFactory.CreateLoadingResults(inputParams, inputParamsMax);
                results.PurlinStability = purlin.PurlinStability;
                results.System = purlin.System;
                results.Reactions.ReactionsLoadCase = BuildSelsalixReactionsLoadCases(purlin, null, purlins);
                return results;
            }
	    }

	    /// <summary>
	    /// Returns the n-weighted share of a, divided by d. For example, a=10, l=3, n=1 and d=2
	    /// give 1*10/4/2 = 1.25. A zero l+n or zero d yields infinity or NaN rather than an
	    /// exception.
	    /// </summary>
	    private static double ComputeLoadShare(double a, double l, double n, double d)
	    {
	        return n*a/(l + n) / d;
	    }

        /// <summary>
        /// Returns 0 if any of the four force arrays is null. Otherwise it takes the
        /// larger-magnitude overlap value at element 4 and weights it by the left magnitude over
        /// the sum of the left and right magnitudes. For example, overlap 8, left 3, right 1 and ta
        /// 2 give 3*8/4/2 = 3.
        /// </summary>
        internal static double ComputeMomentDemand(VariableSpanFemResultsService.SupportResult item, double ta)
        {
            if (item.OverlapLeftForces == null || item.OverlapRighForces == null)
            {
                return 0;
            }

            if (item.LeftForces == null || item.RightForces == null)
            {
                return 0;
            }
            return ComputeLoadShare(MathHelper.MaxAbs(item.OverlapRighForces[4], item.OverlapLeftForces[4]), Math.Abs(item.RightForces[4]), Math.Abs(item.LeftForces[4]), ta);
        }

        /// <summary>
        /// Same as ComputeMomentDemand with the left and right roles swapped, so the two results
        /// add up to the overlap value divided by ta. In the example above this gives 1*8/4/2 = 1,
        /// and 3 + 1 = 8/2.
        /// </summary>
        internal static double ComputeSecondaryMomentDemand(VariableSpanFemResultsService.SupportResult item, double ta)
        {
            if (item.OverlapLeftForces == null || item.OverlapRighForces == null)
            {
                return 0;
            }

            if (item.LeftForces == null || item.RightForces == null)
            {
                return 0;
            }
            return ComputeLoadShare(MathHelper.MaxAbs(item.OverlapRighForces[4], item.OverlapLeftForces[4]), Math.Abs(item.LeftForces[4]), Math.Abs(item.RightForces[4]), ta);
        }

        /// <summary>
        /// With isSkate, picks whichever of the two dangerous-section arrays has the larger
        /// magnitude at element 4; otherwise only the first array is read.
        /// </summary>
        internal static double ResolveMomentValue(VariableSpanFemResultsService.BayResult item, bool isSkate)
	    {
	        return isSkate ? MathHelper.MaxAbs(item.DangerousSectionForces[4], item.DangerousSectionForces2[4]) : item.DangerousSectionForces[4];
	    }

	    /// <summary>
	    /// Returns element 2 from the array whose element 4 matched the max-abs value within 1e-10.
	    /// The first array wins a tie. Without isSkate the result is always 0.
	    /// </summary>
	    internal static double ResolveDominantValue(VariableSpanFemResultsService.BayResult item, bool isSkate)
	    {
	        if (isSkate)
	        {
	            float maxAbs = MathHelper.MaxAbs(item.DangerousSectionForces[4], item.DangerousSectionForces2[4]);
	            return item.DangerousSectionForces[4].IsEqual(maxAbs, 1e-10f) ? item.DangerousSectionForces[2] : item.DangerousSectionForces2[2];
	        }
	        return 0;
	    }
    }
}
