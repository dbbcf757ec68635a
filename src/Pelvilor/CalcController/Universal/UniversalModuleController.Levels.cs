/*
 * Chooses cross-sections for the rafter groups of a universal frame from a list of candidate
 * profile sets sorted by weight, and stores the chosen level result. CalculateLevels first bisects
 * that list using each candidate's maximum check ratio. It then walks down from the bisection
 * point, trying candidates whose weight stays above a percentage of the reference weight. If the
 * kept result is still not fully verified, it scans upward for the first candidate that is.
 * calculationData.IndexLevelResults carries the current position between these phases, and the two
 * static helpers append ULS or SLS combinations for a given load situation.
 */
using Combination = Pelvilor.Common.Results.Combination;
using CI;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Pelvilor.Resources.Properties;
using PrideZa.Diagnostics;
using System.Collections;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        internal void CalculateLevels(UniversalData data, List<IGrouping<int, MemberData>> MasterRafterList, UniversalModuleResults resultContainer, CalculationUniversalModuleData calculationData, CalcContext context, ProfileCheckCalculator3 checkCalculator)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Progress is reported in steps 1, 2 and 3 against this maximum.
            MaxProgress = 4;

            Logger.LogDebug("Zjistuju tvar ram");
            // The bisection starts in the middle of the candidate list, for example at index 5
            // when it holds 10 entries.
            calculationData.IndexLevelResults = calculationData.SortedProfilesMembersWeight.Count / 2;
            int IndexOfLowestCrossSection = calculationData.IndexLevelResults;
            // Upper bound of the bisection. It starts one past the last index and moves down each
            // time a candidate's MaxCheck is at most 1.
            int LastSuccessIndex = calculationData.SortedProfilesMembersWeight.Count;

            // Lower bound of the bisection. It moves up each time a candidate's MaxCheck exceeds
            // 1.
            int IndexOfLowestCrossSectionSuccess = 0;

            // Holds the level result that is finally added to resultContainer. Each later phase
            // replaces it only under its own conditions.
            LevelResults lastSuccess = null;

            ReportProgress(1, Pelvilor.Resources.Properties.Resources.CalculatingFEM + "Z-1249");

            bool verified = true;

            Dictionary<int, ProfileChars> mattingProfilesDictionary = new Dictionary<int, ProfileChars>();
            if (calculationData.SortedProfilesMembersWeight == null)
                return;
            while (verified)
            {
                ProfileMemberWeight WeightOfProfField;
                
                WeightOfProfField = calculationData.SortedProfilesMembersWeight[calculationData.IndexLevelResults];

                LevelResults levResult;

                CancellationToken.ThrowIfCancellationRequested();

                // The map must be cleared before it is refilled, because Dictionary.Add throws on
                // a member Id that is already present.
                mattingProfilesDictionary.Clear();
                // Groups are read in reverse while profileIndex counts up, so the last group gets
                // ProfileChars[0]. A member Id found in two groups makes Add throw.
                for (int i = MasterRafterList.Count - 1, profileIndex = 0; i >= 0; --i, ++profileIndex)
                {
                    foreach (MemberData member in MasterRafterList[i].AsEnumerable().OrderBy(x => x.Id))
                    {
                        mattingProfilesDictionary.Add(member.Id, WeightOfProfField.ProfileChars[profileIndex]);
                    }
                }
                levResult = BuildLevelResults(data, context, checkCalculator, MasterRafterList, calculationData.Combinations, calculationData.PointsOnMember, calculationData.ResultsSWOnMember, calculationData.MembersResultsCombination, calculationData.checkMapHelper, mattingProfilesDictionary);

                // A ratio above 1 means the candidate fails, so the search moves to higher
                // indices. Otherwise it moves lower. Example with 10 entries: index 5 fails, so
                // the next index is (10+5)/2=7; index 7 passes, so the next is (7+5)/2=6; index 6
                // fails, so the next is (7+6)/2=6.
                if (levResult.MaxCheck > 1d)
                {
                    IndexOfLowestCrossSectionSuccess = calculationData.IndexLevelResults;
                    calculationData.IndexLevelResults = (LastSuccessIndex + IndexOfLowestCrossSectionSuccess) / 2;
                }
                else
                {
                    LastSuccessIndex = calculationData.IndexLevelResults;
                    calculationData.IndexLevelResults = (LastSuccessIndex + IndexOfLowestCrossSectionSuccess) / 2;
                }

                // The loop ends when the next index equals the one just tried, as in the 6-to-6
                // step above. At that point lastSuccess keeps the previous iteration's result and
                // takes this one only if it is still null.
                if (IndexOfLowestCrossSection == calculationData.IndexLevelResults)
                {
                    if (lastSuccess == null)
                        lastSuccess = levResult;
                    break;
                }
                IndexOfLowestCrossSection = calculationData.IndexLevelResults;
                // This is set after every iteration that does not break, whether the candidate
                // passed or failed.
                lastSuccess = levResult;
            }

            sw.Stop();
            ReportProgress(2, Pelvilor.Resources.Properties.Resources.CalculatingFEM);
            sw.Start();

            double ClearSectionPurlin = 0;
            // The starting weight is that of the first entry, or the entry two below the bisection
            // result when that index is above 1.
            ClearSectionPurlin = calculationData.SortedProfilesMembersWeight.FirstOrDefault().SumWeight;
            if (IndexOfLowestCrossSection > 1)
            {
                ClearSectionPurlin = calculationData.SortedProfilesMembersWeight[IndexOfLowestCrossSection - 2].SumWeight;
            }
            double referenceWeight = calculationData.SortedProfilesMembersWeight[IndexOfLowestCrossSection].SumWeight;
            // The default limit of 70 is replaced by the settings value only when settings exist
            // and the command-line arguments contain "-s".
            double percentToVer = 70;
            if (calculationData.Data.CalculationSettings != null)
            {
                
                if (CommandLineArgs.Contains("-s"))
                    percentToVer = calculationData.Data.CalculationSettings.PercentageIterationLimit;
            }
            // The bisection end index is kept here so the upward scan after this loop can start
            // from it.
            int i_b = calculationData.IndexLevelResults;
            // Candidates are tried downward while their weight exceeds the percentage of
            // referenceWeight. For example, with a reference of 1000 and 70 percent, the loop
            // continues while the weight is above 700. Each verified candidate lowers
            // referenceWeight, which tightens this bound.
            while (ClearSectionPurlin > referenceWeight * percentToVer / 100)
            {
                ClearSectionPurlin = calculationData.SortedProfilesMembersWeight[calculationData.IndexLevelResults].SumWeight;
                // Only candidates lighter than the kept result's wByUls are evaluated. When
                // lastSuccess is null, the lifted comparison is false and the candidate is
                // skipped.
                if (ClearSectionPurlin < lastSuccess?.wByUls)
                {
                    CancellationToken.ThrowIfCancellationRequested();

                    ProfileMemberWeight wProfF = calculationData.SortedProfilesMembersWeight[calculationData.IndexLevelResults];
                    mattingProfilesDictionary.Clear();
                    for (int ik = MasterRafterList.Count - 1, profileIndex = 0; ik >= 0; --ik, ++profileIndex)
                    {
                        foreach (MemberData member in MasterRafterList[ik].AsEnumerable().OrderBy(x => x.Id))
                        {
                            mattingProfilesDictionary.Add(member.Id, wProfF.ProfileChars[profileIndex]);
                        }
                    }

                    // BuildLevelResults runs only for candidates that pass this validation.
                    if (ValidateLoadCaseNames(calculationData, wProfF))
                    {
                        LevelResults levelResult = BuildLevelResults(data, context, checkCalculator, MasterRafterList, calculationData.Combinations, calculationData.PointsOnMember, calculationData.ResultsSWOnMember, calculationData.MembersResultsCombination, calculationData.checkMapHelper, mattingProfilesDictionary);
                        
                        if (levelResult.AllVerified)
                        {
                            lastSuccess = levelResult;
                            referenceWeight = wProfF.SumWeight;
                        }
                        else
                        {
                            // Failing beams are flagged per level with a key made of the level
                            // index, a space and the profile name, which records the combination
                            // in checkMapHelper. Only levels 0 to 2 are handled, so levels beyond
                            // 2 are not flagged even if MaxLevel is higher.
                            for (int ind = 0; ind < calculationData.MaxLevel; ind++)
                            {
                                switch (ind)
                                {
                                    case 0:
                                        if (levelResult.BeamChecks.Where(v => v.BeamId == ind).Where(v => v.Status != true).Any())
                                        {
                                            calculationData.checkMapHelper.AddFlag(ind.ToString() + " " + wProfF.ProfileChars[0].Name, true);
                                        }
                                        break;
                                    case 1:
                                        if (levelResult.BeamChecks.Where(v => v.BeamId == ind).Where(v => v.Status != true).Any())
                                        {
                                            calculationData.checkMapHelper.AddFlag(ind.ToString() + " " + wProfF.ProfileChars[1].Name, true);
                                        }
                                        break;
                                    case 2:
                                        if (levelResult.BeamChecks.Where(v => v.BeamId == ind).Where(v => v.Status != true).Any())
                                        {
                                            calculationData.checkMapHelper.AddFlag(ind.ToString() + " " + wProfF.ProfileChars[2].Name, true);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                // The index moves down on every pass, whether the candidate was evaluated or not,
                // and the loop stops once it goes below zero.
                calculationData.IndexLevelResults = calculationData.IndexLevelResults - 1;
                if (calculationData.IndexLevelResults < 0)
                    break;
            }

            if (lastSuccess!=null)
            {
                // If the kept result is not fully verified, the list is scanned upward from the
                // bisection end index. The first fully verified candidate becomes the result, and
                // IndexLevelResults is set to its index.
                if (!lastSuccess.AllVerified)
                {
                    for (int i = i_b; i < calculationData.SortedProfilesMembersWeight.Count; i++)
                    {
                        ProfileMemberWeight wProfF = calculationData.SortedProfilesMembersWeight[i];
                        mattingProfilesDictionary.Clear();
                        for (int ik = MasterRafterList.Count - 1, profileIndex = 0; ik >= 0; --ik, ++profileIndex)
                        {
                            foreach (MemberData member in MasterRafterList[ik].AsEnumerable().OrderBy(x => x.Id))
                            {
                                mattingProfilesDictionary.Add(member.Id, wProfF.ProfileChars[profileIndex]);
                            }
                        }
                        LevelResults levelResult = BuildLevelResults(data, context, checkCalculator, MasterRafterList, calculationData.Combinations, calculationData.PointsOnMember, calculationData.ResultsSWOnMember, calculationData.MembersResultsCombination, calculationData.checkMapHelper, mattingProfilesDictionary);
                        if (levelResult.AllVerified)
                        {
                            calculationData.IndexLevelResults = i;
                            lastSuccess = levelResult;
                            break;
                        }
                    }
                }
            }
            
            ReportProgress(3, Pelvilor.Resources.Properties.Resources.CalculatingFEM + "Z-1265");
            sw.Stop();
            // lastSuccess is added even when it is null, which happens if no phase assigned it.
            resultContainer.LevelResults.Add(lastSuccess);
            sw.Start();
        }

        /// <summary>
        /// Appends ULS combinations for the given load situation. LoadSituation is written into the
        /// shared combiSource object, so the caller sees that change afterwards.
        /// </summary>
        private static void AddCombinations(CombiProvider combiProvider, CombiProvider.CombiSettings combiSource, IList<Combination> target, Pelvilor.DataModel.Purlins.LoadSituationType sourceLoadSituationType)
        {
            combiSource.LoadSituation = sourceLoadSituationType;
            IList<Combination> combiAppend = combiProvider.GetUlsCombinations(combiSource);
            // When target is null, the combinations are still generated but then dropped.
            if (target != null)
                target.AddRange(combiAppend);
        }
        /// <summary>
        /// Same as AddCombinations, but it appends SLS combinations from GetSlsCombinations.
        /// </summary>
        private static void AddCombinationsSecondary(CombiProvider combiProvider, CombiProvider.CombiSettings combiSource, IList<Combination> target, Pelvilor.DataModel.Purlins.LoadSituationType sourceLoadSituationType)
        {
            combiSource.LoadSituation = sourceLoadSituationType;
            IList<Combination> combiAppend = combiProvider.GetSlsCombinations(combiSource);
            if (target != null)
                target.AddRange(combiAppend);
        }
    }
}
