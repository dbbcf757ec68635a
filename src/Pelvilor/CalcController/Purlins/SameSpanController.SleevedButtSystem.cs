/*
 * Computes purlin check results for a same-span purlin system and builds its support reactions.
 * ComputeProfileResults takes three spans from the extended data, each with its own profile and
 * strut count. It settles on one set of input parameters, runs the elongation calculation once per
 * span, can add a fire resistance result, and then stamps the chosen critical combinations on all
 * three results. CalculateSleevedButtResults runs every critical combination for each strut count
 * and profile and keeps the combined extremes. It wraps them with loading results and reaction
 * load cases, which BuildReactionLoadCases assembles from BuildReactions.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        internal static IList<ProfileResult> ComputeProfileResults(ProfileCheckCalculator3 calculator, SameSpanData data, IProfiles profiles, IList<InputParams> inputParams, ElongationCalculator elongation, IList<CombinationCritical> listCritical)
        {
            var rounded = new RoundedProfileCalculator();
            // The three spans read ExtendedData entries 0, 1 and 2, so the data needs at least
            // three entries.
            rounded.Profile = profiles[data.ExtendedData[0].Profile];
            ProfileChars secondProfile = profiles[data.ExtendedData[1].Profile];
            ProfileChars thirdProfile = profiles[data.ExtendedData[2].Profile];

            List<double> firstValues = inputParams.Select(i => rounded.RoundedFirstValue(i)).ToList();
            List<double> secondValues = inputParams.Select(i => rounded.RoundedSecondValue(i)).ToList();
            // IndexOf returns the first position of the extreme, so ties go to the earliest input.
            // An empty inputParams list makes Max throw.
            int maxIndex = firstValues.IndexOf(firstValues.Max());
            int minIndex = secondValues.IndexOf(secondValues.Min());

            InputParams input;
            // If one input has both the largest rounded first value and the smallest rounded
            // second value, it is used directly. Otherwise a new input is built from the worst
            // wind pressure and the worst wind uplift.
            if (maxIndex == minIndex)
            {
                input = inputParams[maxIndex];
            }
            else
            {
                SameSpanData dataLoad = data.GetShallowCopy();
                // The inputParams indices are reused on ExtendedData, so both lists are expected
                // to be in the same order.
                dataLoad.WindPressure = data.ExtendedData[maxIndex].WindPressure;
                dataLoad.WindUplift = data.ExtendedData[minIndex].WindUplift;
                input = GetInputParams(dataLoad, listCritical);
            }

            ProfileChars[] charsPerSpan = { rounded.Profile, secondProfile, thirdProfile };
            // The first span takes element 0 of its calculated combinations, and the second and
            // third spans take element 1.
            int[] resultIndexPerSpan = { 0, 1, 1 };
            ProfileResult[] results = new ProfileResult[3];

            for (int span = 0; span < charsPerSpan.Length; span++)
            {
                int strutsCount = data.ExtendedData[span].StrutsCount;
                ProfileResult[] calculated = elongation.CalculateCombinations(calculator, input, null, null, null, charsPerSpan[span], strutsCount);
                ProfileResult spanResult = calculated[resultIndexPerSpan[span]];
                results[span] = spanResult;

                if (data.FireResistanceData != null)
                {
                    if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                        ProfilesZ profilesZ = ProfilesZ.GetInstance(data.CountryCode);
                        // ApplyFireResistance works on the calculated array, and the following
                        // lines then read spanResult.FireResistance. The critical combinations on
                        // the fire result come from a separate fire input.
                        ApplyFireResistance(data, null, profilesZ, calculator, elongation, strutsCount, charsPerSpan[span], calculated, listCritical, null, null, null);
                        InputParams fireInput = GetInputParamsFR(data, listCritical);
                        ProfileResult fireResult = spanResult.FireResistance.ProfileResult;
                        fireResult.CombinationCriticalDownLoad = fireInput.CombinationCriticalDownLoad;
                        fireResult.CombinationCriticalUplift = fireInput.CombinationCriticalUplift;
                        fireResult.CombinationCriticalSLS = fireInput.CombinationCriticalSLS;
                    }
                }
            }

            // Every span result gets the critical combinations of the one chosen input,
            // overwriting whatever the calculation set. Name is copied from Profile.
            foreach (ProfileResult result in results)
            {
                result.Name = result.Profile;
                result.CombinationCriticalDownLoad = input.CombinationCriticalDownLoad;
                result.CombinationCriticalUplift = input.CombinationCriticalUplift;
                result.CombinationCriticalSLS = input.CombinationCriticalSLS;
            }

            return results;
        }

        /// <summary>
        /// Returns 0 when there is no critical uplift combination. Otherwise it returns
        /// MomentUplift plus ten times profile value 15, times the coefficient of the first
        /// matching load case. For example, with value 15 = 0.05, a coefficient of 1.35 and
        /// MomentUplift 2, the result is 0.5 * 1.35 + 2 = 2.675.
        /// </summary>
        internal static double GetUpliftCoefficient(InputParams input, ProfileChars profile)
        {
            if (input.CombinationCriticalUplift == null) return 0.0;

            var profTmp = profile.Values[15] * 10;
            var tmpSum = input.MomentUplift + profTmp * input.CombinationCriticalUplift.LoadCase.FirstOrDefault(DelegateCache.Instance.IsZeroCalcLoadCaseAlt).Coeff;

            return tmpSum;
        }

        /// <summary>
        /// Mirrors GetUpliftCoefficient for the down-load combination, but matches load cases with
        /// IsZeroCalcLoadCase instead of IsZeroCalcLoadCaseAlt.
        /// </summary>
        internal static double GetDownLoadCoefficient(InputParams input, ProfileChars profile)
        {
            if (input.CombinationCriticalDownLoad == null) return 0.0;

            var profTmp = profile.Values[15] * 10;
            var tmpSum = input.MomentDownLoad + profTmp * input.CombinationCriticalDownLoad.LoadCase.FirstOrDefault(DelegateCache.Instance.IsZeroCalcLoadCase).Coeff;

            return tmpSum;
        }

        /// <summary>
        /// The dead case comes first, then one case per loading in the order GetLoadings yields
        /// them. profileChars must be supplied, because it is iterated without a null check.
        /// </summary>
        static IList<LoadCasesReaction3D> BuildReactionLoadCases(SameSpanData result, int? nodeId = default(int?), IList<ProfileChars> profileChars = null)
        {
            IList<LoadCasesReaction3D> reactions = new List<LoadCasesReaction3D>();

            var winPresLoad = GetLoadings(result, nodeId);

            var reaction3DTmp = new LoadCasesReaction3D();

            // The dead case's own node reactions use a load of 0, so they come out as zero. The
            // self-weight of each profile is carried only in NodeSWReaction3D, one cross-section
            // entry per profile.
            reaction3DTmp.NodeReaction3D = BuildReactions(result, 0, 1);
            reaction3DTmp.TypeOfLoadCase = TypeOfLoadCase.Dead;
            foreach (var profile in profileChars)
            {
                var sectionTmp = new Reaction3DCrossSection();
                sectionTmp.CrossSectionName = profile.Name;
                sectionTmp.ModelId = 1;
                var resultTmp = PurlinChecks.InputParamsFactory.GetSatelliteSelfWeight(profile);
                sectionTmp.NodeReaction3D = BuildReactions(result, resultTmp, 1);
                reaction3DTmp.NodeSWReaction3D.Add(sectionTmp);
            }
            reactions.Add(reaction3DTmp);
            foreach (var load in winPresLoad)
            {
                var reactionTmp = new LoadCasesReaction3D();
                // Each loading value is multiplied by LoadWidth before the reactions are computed.
                reactionTmp.NodeReaction3D = BuildReactions(result, load.Value * result.LoadWidth, 1);
                reactionTmp.TypeOfLoadCase = load.Key;
                reactions.Add(reactionTmp);
            }
            return reactions;
        }

        /// <summary>
        /// Returns three nodes numbered id, id + 1 and id + 2. The two outer nodes get reaction A
        /// and the middle node gets R, so the reactions add up to 2 * loadVal * length.
        /// </summary>
        static List<Reaction3D> BuildReactions(SameSpanData result, double loadVal, int id)
        {
            List<Reaction3D> reactions = new List<Reaction3D>();

            Reaction3D reactionTmp = new Reaction3D();
            var length = result.BayLength;
            // B is subtracted as B / length from the simple half-load loadVal * length / 2 to give
            // A. For example, with loadVal 1 and length 1: B ≈ 0.0858, A ≈ 0.4142 and R = 2 −
            // 0.8284 ≈ 1.1716. The sum 0.4142 + 1.1716 + 0.4142 = 2.
            var B = 0.08578536501672815 * loadVal * length * length;
            var A = loadVal * length / 2 - (B / length);
            var R = 2 * loadVal * length - (2 * A);

            reactionTmp.NodeId = id;
            reactionTmp.NodeName = id.ToString();
            reactionTmp.Rz = A;
            reactions.Add(reactionTmp);

            reactionTmp = new Reaction3D();
            reactionTmp.NodeId = id + 1;
            reactionTmp.NodeName = (id + 1).ToString();
            reactionTmp.Rz = R;
            reactions.Add(reactionTmp);

            reactionTmp = new Reaction3D();
            reactionTmp.NodeId = id + 2;
            reactionTmp.NodeName = (id + 2).ToString();
            reactionTmp.Rz = A;
            reactions.Add(reactionTmp);

            return reactions;
        }

        static SameSpanResultsSleevedButt CalculateSleevedButtResults(SameSpanData data, InputParams input, IList<ProfileChars> profileChars, IList<CombinationCritical> listCriticalSleevedButt)
        {
            var profiles = ProfilesZ.GetInstance(data.CountryCode);
            var calculator = new ProfileCheckCalculator3(profiles.Fy, profiles.E);

            double? time0 = null;
            double? time15 = null;
            NegativeDeflectionInfo negativeDeflectionInfo = null;

            // The calculation object is disposed when the block ends, including on the return
            // path.
            using (ExtendedSystemCalculation calc = new ExtendedSystemCalculation(data, data.CountryCode))
            {
                var numberofStruts = DataTools.GetStrutsCount(data.Struts);

                // Results are added with the strut count as the outer loop and the profile as the
                // inner loop, which sets their order.
                List <ProfileResult> results = new List<ProfileResult>(profileChars.Count * numberofStruts.Count);
                var groupItems = new List<PurlinReportBase.ProfileGroupItem>();

                foreach (var strut in numberofStruts)
                {
                    foreach (ProfileChars chars in profileChars)
                    {
                        // Profiles whose value 6 is above 0.403 get no result at all. They are
                        // still passed to the reaction load cases at the end.
                        if (chars.Values[6] > 0.403)
                            continue;

                        var criticalForFireResistanceTmp = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        var resultTuples = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();

                        foreach (CombinationCritical critical in listCriticalSleevedButt)
                        {
                            // Combinations in a fire load situation are skipped unless fire
                            // resistance is present and active.
                            if (critical.LoadSituation.IsFire())
                            {
                                if (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance())
                                {
                                    continue;
                                }
                            }

                            InputParams inputSls = null;
                            InputParams inputUlsSep = null;
                            ProfileResult[] profileResult = null;

                            // Extended input and regular slopes use one input set with
                            // CalculateCombinations. Other cases split the input into separate Z
                            // and Y parameter sets and use CalculateSimple.
                            if (data.IsExtendedInput || data.RoofType == RoofType.RegularSlope)
                            {
                                // Each combination gets its own input, built from a single-item
                                // list, so every run sees only that combination as critical.
                                inputSls = GetInputParams(data, new List<CombinationCritical>() { critical });
                                profileResult = calc.CalculateCombinations(calculator, inputSls, inputUlsSep, critical, null, chars, strut);
                            }
                            else
                            {
                                inputSls = GetInputParamsZ(data, new List<CombinationCritical>() { critical });
                                inputUlsSep = GetInputParamsY(data, new List<CombinationCritical>() { critical });
                                profileResult = calc.CalculateSimple(calculator, inputSls, inputUlsSep, critical, chars, strut);
                            }

                            if (data.FireResistanceData != null)
                            {
                                if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                                {
                                    if (critical.LoadSituation.IsFire())
                                    {
                                        // Fire resistance is applied only for fire combinations.
                                        // Their first results are also kept apart, so the fire
                                        // extremes are combined separately from the general ones.
                                        ApplyFireResistance(data, null, profiles, calculator, calc, strut, chars, profileResult, new List<CombinationCritical> { critical }, critical, null, null);
                                        criticalForFireResistanceTmp.Add((profileResult[0], negativeDeflectionInfo, time0, time15, critical));
                                    }
                                }
                            }
                            resultTuples.Add((profileResult[0], negativeDeflectionInfo, time0, time15, critical));
                        }
                        
                        // The extreme across all combinations becomes the result for this profile
                        // and strut count, and only its profile result is used.
                        ProfileResult resOnProfil = CheckResultsHelper.CombineExtremeNew(resultTuples).Item1;
                        (FireResistance, NegativeDeflectionInfo, double?, double?) fireResistanceCalc = CheckResultsHelper.CombineExtremeFireNew(criticalForFireResistanceTmp);

                        // The fire result replaces FireResistance only when both it and its
                        // profile result are non-null, so an empty fire run leaves the general
                        // result untouched.
                        if (fireResistanceCalc.Item1 != null)
                        {
                            if (fireResistanceCalc.Item1.ProfileResult != null)
                            {
                                resOnProfil.FireResistance = fireResistanceCalc.Item1;
                            }
                        }
                        
                        results.Add(resOnProfil);
                    }
                }
                // The load note and grouped results are written only when the command line
                // contains the argument taken from text resource 5157.
                if (CommandLineArgs.Contains(TextResources.GetText(5157)))
                {
                    calc.WriteLoadNote(data, true);
                    calc.WriteGroupedResults(groupItems);
                }
                InputParams inputForFireResistanceLimitationCondition = null;
                // The fire input is built over the whole sleeved-butt combination list only when a
                // fire resistance type is set. Otherwise null is passed to CreateLoadingResults.
                if (data.FireResistanceData != null)
                {
                    if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                        inputForFireResistanceLimitationCondition = GetInputParamsFR(data, listCriticalSleevedButt);
                    }
                }
                SameSpanResultsSleevedButt sameSpanResSlvButt = new SameSpanResultsSleevedButt(results, PurlinChecks.InputParamsFactory.CreateLoadingResults(input, inputForFireResistanceLimitationCondition), data.PurlinStability);
                sameSpanResSlvButt.System = data.System;
                sameSpanResSlvButt.CountryCode = data.CountryCode;
                // Reactions use every profile in profileChars with no node id, including profiles
                // filtered out of the results above.
                sameSpanResSlvButt.Reactions.ReactionsLoadCase = BuildReactionLoadCases(data, default, profileChars);
                return sameSpanResSlvButt;
            }
        }
    }
}
