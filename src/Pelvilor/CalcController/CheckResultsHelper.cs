/*
 * Merges check results from several combinations or load situations into single governing records.
 * For bay results, GetResultsBy picks the combinations of one load situation, the private
 * GetMaxResultsBy folds their bays index by index through SetMaxExtremeResultsBy, and the public
 * overload repeats this for each situation and folds the lists again. The CombineExtreme methods
 * fold a list of result tuples instead. The first usable entry seeds the result, and each later
 * entry with a non-null result raises maxima, copies forces on ties and moves deflections and
 * governing combinations. The fire variants do this on FireResistance and also use
 * CombineFireResistance_CriticalLaminationMax with the two score helpers.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common.Helpers;
using System;

namespace Pelvilor.CalcController
{
    /// <summary>
    /// Stateless extension helpers: each call works only on its arguments and the objects reachable
    /// from them, and several methods write results back into those objects.
    /// </summary>
    public static class CheckResultsHelper
    {
        /// <summary>
        /// Returns a combination results for given load situation
        /// </summary>
        public static IEnumerable<ICheckResultsCombi> GetResultsBy(this ICheckResults results, LoadSituationType loadSituation)
        {
            // results must implement ICheckResultsVariableSpan: with `as`, any other type gives
            // null and reading CombiResults then throws. A combination matches when either its Uls
            // or its Char part has the requested load situation, and a null part counts as no
            // match through `?.`. The query is lazy, so callers that index into it materialise it
            // first.
            return (results as ICheckResultsVariableSpan).CombiResults.Where(cmb => cmb.Combination.Uls?.LoadSituation == loadSituation || cmb.Combination.Char?.LoadSituation == loadSituation);
        }

        /// <summary>
        /// Returns maximal results from multiple load situations
        /// </summary>
        public static IList<ICheckResultsBay> GetMaxResultsBy(this ICheckResults results, IList<LoadSituationType> loadSituations)
        {
            // An empty situation list gives an empty array, not null, so callers can always read
            // Count.
            if (loadSituations.Count < 1)
            {
                return new ICheckResultsBay[] { };
            }
            // With one situation the private overload is returned as is. When that situation has
            // only one combination, this is the combination's own bay list.
            if (loadSituations.Count == 1)
            {
                return results.GetMaxResultsBy(loadSituations[0]);
            }

            // fill all extreme data by zero
            foreach (var combination in (results as CheckResults).CombiResults)
            {
                // Download combinations keep their values, because they are the only legitimate
                // source of the download-only fields.
                if (combination.IsDownload)
                {
                    continue;
                }
                foreach (var bayNew in combination.BaysResults)
                {
                    // fill extremes by zero - maximum from by load situations
                    (bayNew as CheckResultsBay).Download_ContributionRafter = 0;
                    (bayNew as CheckResultsBay).Download_ContributionRestraint = 0;
                    (bayNew as CheckResultsBay).DownloadProfileCheckRatio = 0;
                    (bayNew as CheckResultsBay).DownloadShearAndBendingCheckRatio = 0;
                    (bayNew as CheckResultsBay).IsInstability = false;
                }
            }

            foreach (var loadSituation in loadSituations)
            {
                var newBays = results.GetMaxResultsBy(loadSituation);
            }

            // create all bays 
            var massively = loadSituations.Select(ls => results.GetMaxResultsBy(ls)).ToArray();
            // Situations without data give empty lists and count as 0 here. For example, lists of
            // 3, 0 and 3 bays give 3. If every list is empty, the loop below does not run and an
            // empty list is returned.
            int maxLenBay = massively.Max(list => list.Count);
            // The first list of full length is reused as the output container, and every one of
            // its slots is overwritten below.
            var mergedBays = massively.First(list => list.Count == maxLenBay);

            // Each bay index is folded independently across all full-length situation lists.
            for (int i = 0; i < maxLenBay; i++)
            {
                CheckResultsBay newBay = null;
                for (int j = 0; j < massively.Length; j++)
                {
                    // Lists shorter than the longest one are skipped entirely, not padded, so a
                    // situation with no data never takes part.
                    if (massively[j].Count == maxLenBay)
                    {
                        var newBayInCurrentSituation = massively[j][i];

                        // The first contributing list seeds a fresh CheckResultsBay, and later
                        // lists only raise its values. Passing true lets every list compete on the
                        // download fields, which is safe only because non-download values were
                        // zeroed above.
                        newBay = SetMaxExtremeResultsBy(true, newBayInCurrentSituation, newBay);
                    }
                }
                // When a situation has a single extreme result, mergedBays can be that combination's
                // own Bays list. This assignment then replaces bays inside the results object, not
                // in a copy.
                mergedBays[i] = newBay;
            }
            // Depending on the path taken, this list may be a combination's own bay list whose
            // slots now hold merged bays.
            return mergedBays;
        }

        /// <summary>
        /// Folds all combinations of one load situation into one bay list, keeping the extreme
        /// value of each field per bay index.
        /// </summary>
        private static IList<ICheckResultsBay> GetMaxResultsBy(this ICheckResults results, LoadSituationType loadSituation)
        {
            // Materialised once so that Length and repeated indexing do not re-run the filter.
            var resultsComb = results.GetResultsBy(loadSituation).ToArray();
            int numOfResults = resultsComb.Length;
            // The list overload treats this empty array as a zero-length situation and skips it.
            if (numOfResults == 0) // data not available for the load situation
            {
                return new ICheckResultsBay[] { };
            }
            // Returned without copying or download filtering, so non-download download fields pass
            // through unchanged. This is why the list overload zeroes them first.
            if (numOfResults == 1)
            {
                return resultsComb[0].BaysResults;
            }
            // The bay count comes from the first combination. Every other combination must have at
            // least this many bays, or the indexing below throws, and any extra bays are ignored.
            int numOfBays = resultsComb[0].BaysResults.Count;
            var newBays = new ICheckResultsBay[numOfBays];
            // Each index is independent, so walking backwards gives the same result as walking
            // forwards.
            for (int i = numOfBays - 1; i >= 0; i--)
            {
                CheckResultsBay newBay = null;
                for (int j = 0; j < numOfResults; j++)
                {
                    var newBayInCurrentSituation = resultsComb[j].BaysResults[i];
                    // Each combination's own IsDownload flag decides whether it may seed or raise
                    // the download-only fields. Combinations are visited in their filtered order,
                    // which matters only for ties.
                    newBay = SetMaxExtremeResultsBy(resultsComb[j].IsDownload, newBayInCurrentSituation, newBay);
                }
                newBays[i] = newBay; // indexing from the back
            }
            return newBays;
        }


        /// <summary>
        /// Sets maximum results, if newBay is null, fills data only
        /// </summary>
        private static CheckResultsBay SetMaxExtremeResultsBy(bool isDownload, ICheckResultsBay newBayInCurrentSituation, CheckResultsBay newBay)
        {
            // no record for the profile, create default 
            if (newBay == null)
            {
                // A fresh object is created so the merged bay never aliases one of the input bays.
                newBay = new CheckResultsBay();

                // Download-only fields take the source value only for download input and are 0 or
                // false otherwise. Roof cladding, underlayment, download bending and every uplift
                // field are copied whatever the flag.
                newBay.Download_ContributionRafter = isDownload ? newBayInCurrentSituation.Download_ContributionRafter : 0f;
                newBay.Download_ContributionRoofCladding = newBayInCurrentSituation.Download_ContributionRoofCladding;
                newBay.Download_ContributionRoofUnderlayment = newBayInCurrentSituation.Download_ContributionRoofUnderlayment;
                newBay.Download_ContributionRestraint = isDownload ? newBayInCurrentSituation.Download_ContributionRestraint : 0;
                newBay.DownloadProfileCheckRatio = isDownload ? newBayInCurrentSituation.DownloadProfileCheckRatio : 0;
                newBay.DownloadBendingCheckRatio = newBayInCurrentSituation.DownloadBendingCheckRatio;
                newBay.DownloadShearAndBendingCheckRatio = isDownload ? newBayInCurrentSituation.DownloadShearAndBendingCheckRatio : 0;
                newBay.UpliftProfileCheckRatio = newBayInCurrentSituation.UpliftProfileCheckRatio;
                newBay.UpliftBendingCheckRatio = newBayInCurrentSituation.UpliftBendingCheckRatio;
                newBay.UpliftShearAndBendingCheckRatio = newBayInCurrentSituation.UpliftShearAndBendingCheckRatio;
                newBay.IsInstability = isDownload ? newBayInCurrentSituation.IsInstability : false;

                return newBay;
            }

            // setup maximal values
            if (isDownload && newBayInCurrentSituation.DownloadProfileCheckRatio > newBay.DownloadProfileCheckRatio)
            {
                newBay.DownloadProfileCheckRatio = newBayInCurrentSituation.DownloadProfileCheckRatio;
                newBay.Download_ContributionRafter = newBayInCurrentSituation.Download_ContributionRafter;
                newBay.DownloadShearAndBendingCheckRatio = newBayInCurrentSituation.DownloadShearAndBendingCheckRatio;
                newBay.Download_ContributionRestraint = newBayInCurrentSituation.Download_ContributionRestraint;
                newBay.IsInstability = newBayInCurrentSituation.IsInstability;
            }
            // The remaining fields are compared by magnitude, but the signed value is stored, so
            // -1.2 beats 0.9 and -1.2 is kept. Download_ContributionRoofCladding is not compared,
            // so it keeps the seeding bay's value.
            if (Math.Abs(newBayInCurrentSituation.Download_ContributionRoofUnderlayment) > Math.Abs(newBay.Download_ContributionRoofUnderlayment))
            {
                newBay.Download_ContributionRoofUnderlayment = newBayInCurrentSituation.Download_ContributionRoofUnderlayment;
            }
            if (Math.Abs(newBayInCurrentSituation.DownloadBendingCheckRatio) > Math.Abs(newBay.DownloadBendingCheckRatio))
            {
                newBay.DownloadBendingCheckRatio = newBayInCurrentSituation.DownloadBendingCheckRatio;
            }
            if (Math.Abs(newBayInCurrentSituation.UpliftProfileCheckRatio) > Math.Abs(newBay.UpliftProfileCheckRatio))
            {
                newBay.UpliftProfileCheckRatio = newBayInCurrentSituation.UpliftProfileCheckRatio;
            }
            if (Math.Abs(newBayInCurrentSituation.UpliftBendingCheckRatio) > Math.Abs(newBay.UpliftBendingCheckRatio))
            {
                newBay.UpliftBendingCheckRatio = newBayInCurrentSituation.UpliftBendingCheckRatio;
            }
            if (Math.Abs(newBayInCurrentSituation.UpliftShearAndBendingCheckRatio) > Math.Abs(newBay.UpliftShearAndBendingCheckRatio))
            {
                newBay.UpliftShearAndBendingCheckRatio = newBayInCurrentSituation.UpliftShearAndBendingCheckRatio;
            }

            return newBay;
        }

        /// <summary>
        /// Folds per-combination profile results into one governing record. An empty list returns a
        /// default ProfileResult with null deflection info and null deflections.
        /// </summary>
        public static (ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection) CombineExtreme(List<(ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection)> profileResults)
        {
            if (profileResults.Count > 0)
            {
                // The first entry seeds all four outputs. Its profileResult is read whenever a
                // later entry is non-null, so it must not be null in that case.
                var combinedProfileResult = profileResults[0].profileResult;
                var combinedDeflectionResult = profileResults[0].negativeDeflectionResults;
                var combinedMaxNUZDeflection = profileResults[0].Max_NuzDeflection;
                var combinedMinNUZDeflection = profileResults[0].Min_NuzDeflection;

                // Starts at the second entry because the first is the seed. Entries with a null
                // profileResult are skipped completely, including their deflection info and
                // deflections.
                for (int i = 1; i < profileResults.Count; i++)
                {
                    var results = profileResults[i].profileResult;
                    if (results is null)
                    {
                        continue;
                    }
                    //Download
                    combinedProfileResult.C1D = Math.Max(combinedProfileResult.C1D, results.C1D);
                    combinedProfileResult.C2D = Math.Max(combinedProfileResult.C2D, results.C2D);
                    combinedProfileResult.C3D = Math.Max(combinedProfileResult.C3D, results.C3D);
                    combinedProfileResult.C4D = Math.Max(combinedProfileResult.C4D, results.C4D);
                    // The test runs before C5D is raised, so it sees whether this entry beats the
                    // current maximum. If C5D were raised first, the test could never pass. For
                    // example, a held 0.6 against an incoming 0.7 with 3.2 takes 3.2, and an
                    // incoming null keeps the old deflection.
                    if (combinedProfileResult.C5D < results.C5D)
                    {
                        if (profileResults[i].Max_NuzDeflection.HasValue)
                        {
                            combinedMaxNUZDeflection = profileResults[i].Max_NuzDeflection;
                        }
                    }
                    combinedProfileResult.C5D = Math.Max(combinedProfileResult.C5D, results.C5D);
                    combinedProfileResult.C6D = Math.Max(combinedProfileResult.C6D, results.C6D);
                    combinedProfileResult.C7D = Math.Max(combinedProfileResult.C7D, results.C7D);
                    // Ties go to the later entry: whenever its DownloadCheck equals the combined
                    // one, both the download forces and the negative deflection info are taken
                    // from it. Otherwise the first entry's deflection info stays.
                    if (combinedProfileResult.DownloadCheck == results.DownloadCheck)
                    {
                        combinedProfileResult.DownloadForces = results.DownloadForces;
                        combinedDeflectionResult = profileResults[i].negativeDeflectionResults;
                    }
                    //Uplift
                    combinedProfileResult.C1U = Math.Max(combinedProfileResult.C1U, results.C1U);
                    combinedProfileResult.C2U = Math.Max(combinedProfileResult.C2U, results.C2U);
                    combinedProfileResult.C3U = Math.Max(combinedProfileResult.C3U, results.C3U);
                    combinedProfileResult.C4U = Math.Max(combinedProfileResult.C4U, results.C4U);
                    // Mirrors the download case: Min_NuzDeflection follows the entry with a
                    // strictly larger C5U and must be tested before C5U is raised.
                    if (combinedProfileResult.C5U < results.C5U)
                    {
                        if (profileResults[i].Min_NuzDeflection.HasValue)
                        {
                            combinedMinNUZDeflection = profileResults[i].Min_NuzDeflection;
                        }
                    }
                    combinedProfileResult.C5U = Math.Max(combinedProfileResult.C5U, results.C5U);
                    combinedProfileResult.C6U = Math.Max(combinedProfileResult.C6U, results.C6U);
                    combinedProfileResult.C7U = Math.Max(combinedProfileResult.C7U, results.C7U);
                    // Only the forces follow an uplift tie; no deflection info is tied to uplift.
                    if (combinedProfileResult.UpliftCheck == results.UpliftCheck)
                    {
                        combinedProfileResult.UpliftForces = results.UpliftForces;
                    }
                    //Deflection

                    if (combinedProfileResult.DeflectionD < results.DeflectionD)
                    {
                        combinedProfileResult.DeflectionD = results.DeflectionD;
                        combinedProfileResult.LimitDeflectionD = results.LimitDeflectionD;
                    }

                    // DeflectionU keeps the smallest signed value, for example -15 over -12, with
                    // its limit.
                    if (combinedProfileResult.DeflectionU > results.DeflectionU)
                    {
                        combinedProfileResult.DeflectionU = results.DeflectionU;
                        combinedProfileResult.LimitDeflectionU = results.LimitDeflectionU;
                    }

                    if (combinedProfileResult.Deflection2 < results.Deflection2)
                    {
                        combinedProfileResult.Deflection2 = results.Deflection2;
                        combinedProfileResult.LimitDeflection2 = results.LimitDeflection2;
                    }
                }

                return (combinedProfileResult, combinedDeflectionResult, combinedMaxNUZDeflection, combinedMinNUZDeflection);
            }

            return (new ProfileResult(), null, null, null);
        }

        /// <summary>
        /// Same fold as CombineExtreme, but each tuple also carries the combination that produced
        /// it. This is recorded on the combined result as the governing download, uplift and SLS
        /// combination.
        /// </summary>
        public static (ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection) CombineExtremeNew(List<(ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection, CombinationCritical combinationCritical)> profileResults)
        {
            if (profileResults.Count > 0)
            {
                var combinedProfileResult = profileResults[0].profileResult;
                var combinedDeflectionResult = profileResults[0].negativeDeflectionResults;
                var combinedMaxNUZDeflection = profileResults[0].Max_NuzDeflection;
                var combinedMinNUZDeflection = profileResults[0].Min_NuzDeflection;
                // Both candidates start from the first entry's combination. They are only written
                // while the loop runs, so a single-entry list leaves the result's critical fields
                // as they were.
                var CombinationCriticalDownLoad = profileResults[0].combinationCritical;
                var CombinationCriticalUplift = profileResults[0].combinationCritical;

                for (int i = 1; i < profileResults.Count; i++)
                {
                    var results = profileResults[i].profileResult;
                    if (results is null)
                    {
                        continue;
                    }

                    //Critical
                    if (combinedProfileResult.CombinationCriticalDownLoad == null)
                    {
                        combinedProfileResult.CombinationCriticalDownLoad = CombinationCriticalDownLoad;
                    }

                    if (combinedProfileResult.CombinationCriticalUplift == null)
                    {
                        combinedProfileResult.CombinationCriticalUplift = CombinationCriticalUplift;
                    }

                    // Only an SLS combination may fill the SLS slot, so a non-SLS first entry
                    // leaves it null for now.
                    if (combinedProfileResult.CombinationCriticalSLS == null && CombinationCriticalUplift?.CombinationType == CombinationType.SLS)
                    {
                        combinedProfileResult.CombinationCriticalSLS = CombinationCriticalUplift;
                    }

                    // The governing combination moves only on a strictly larger check, so ties
                    // keep the earlier combination.
                    if (combinedProfileResult.DownloadCheck < results.DownloadCheck)
                    {
                        combinedProfileResult.CombinationCriticalDownLoad = profileResults[i].combinationCritical;
                    }

                    if (combinedProfileResult.UpliftCheck < results.UpliftCheck)
                    {
                        combinedProfileResult.CombinationCriticalUplift = profileResults[i].combinationCritical;
                    }

                    // A larger deflection check moves the SLS slot only when the entry's
                    // combination is SLS, so non-SLS combinations can never govern deflection.
                    if (combinedProfileResult.DeflectionCheck < results.DeflectionCheck)
                    {
                        if (profileResults[i].combinationCritical?.CombinationType == CombinationType.SLS)
                        {
                            combinedProfileResult.CombinationCriticalSLS = profileResults[i].combinationCritical;
                        }
                    }

                    //Download
                    combinedProfileResult.C1D = Math.Max(combinedProfileResult.C1D, results.C1D);
                    combinedProfileResult.C2D = Math.Max(combinedProfileResult.C2D, results.C2D);
                    combinedProfileResult.C3D = Math.Max(combinedProfileResult.C3D, results.C3D);
                    combinedProfileResult.C4D = Math.Max(combinedProfileResult.C4D, results.C4D);
                    if (combinedProfileResult.C5D < results.C5D)
                    {
                        if (profileResults[i].Max_NuzDeflection.HasValue)
                        {
                            combinedMaxNUZDeflection = profileResults[i].Max_NuzDeflection;
                        }
                    }
                    combinedProfileResult.C5D = Math.Max(combinedProfileResult.C5D, results.C5D);
                    combinedProfileResult.C6D = Math.Max(combinedProfileResult.C6D, results.C6D);
                    combinedProfileResult.C7D = Math.Max(combinedProfileResult.C7D, results.C7D);
                    if (combinedProfileResult.DownloadCheck == results.DownloadCheck)
                    {
                        combinedProfileResult.DownloadForces = results.DownloadForces;
                        combinedDeflectionResult = profileResults[i].negativeDeflectionResults;
                    }
                    //Uplift
                    combinedProfileResult.C1U = Math.Max(combinedProfileResult.C1U, results.C1U);
                    combinedProfileResult.C2U = Math.Max(combinedProfileResult.C2U, results.C2U);
                    combinedProfileResult.C3U = Math.Max(combinedProfileResult.C3U, results.C3U);
                    combinedProfileResult.C4U = Math.Max(combinedProfileResult.C4U, results.C4U);
                    if (combinedProfileResult.C5U < results.C5U)
                    {
                        if (profileResults[i].Min_NuzDeflection.HasValue)
                        {
                            combinedMinNUZDeflection = profileResults[i].Min_NuzDeflection;
                        }
                    }
                    combinedProfileResult.C5U = Math.Max(combinedProfileResult.C5U, results.C5U);
                    combinedProfileResult.C6U = Math.Max(combinedProfileResult.C6U, results.C6U);
                    combinedProfileResult.C7U = Math.Max(combinedProfileResult.C7U, results.C7U);
                    if (combinedProfileResult.UpliftCheck == results.UpliftCheck)
                    {
                        combinedProfileResult.UpliftForces = results.UpliftForces;
                    }
                    //Deflection
                    if (profileResults[i].combinationCritical?.CombinationType == CombinationType.SLS && combinedProfileResult.CombinationCriticalSLS == null)
                    {
                        combinedProfileResult.CombinationCriticalSLS = profileResults[i].combinationCritical;
                    }
                    if (combinedProfileResult.DeflectionCheck < results.DeflectionCheck && profileResults[i].combinationCritical?.CombinationType == CombinationType.SLS)
                    {
                        combinedProfileResult.CombinationCriticalSLS = profileResults[i].combinationCritical;
                    }
                    if (combinedProfileResult.DeflectionD < results.DeflectionD)
                    {
                        combinedProfileResult.DeflectionD = results.DeflectionD;
                        combinedProfileResult.LimitDeflectionD = results.LimitDeflectionD;
                    }

                    if (combinedProfileResult.DeflectionU > results.DeflectionU)
                    {
                        combinedProfileResult.DeflectionU = results.DeflectionU;
                        combinedProfileResult.LimitDeflectionU = results.LimitDeflectionU;
                    }

                    // Unlike the other fold methods, Deflection2 is compared by magnitude but
                    // stored signed. For example, -8 beats 5 and -8 is kept with its limit.
                    if (Math.Abs(combinedProfileResult.Deflection2) < Math.Abs(results.Deflection2))
                    {
                        combinedProfileResult.Deflection2 = results.Deflection2;
                        combinedProfileResult.LimitDeflection2 = results.LimitDeflection2;
                    }
                }

                return (combinedProfileResult, combinedDeflectionResult, combinedMaxNUZDeflection, combinedMinNUZDeflection);
            }

            return (new ProfileResult(), null, null, null);
        }

        /// <summary>
        /// Fire version of CombineExtreme. It folds the FireResistance of each entry and returns
        /// one FireResistance holding the governing values. Every tuple's profileResult must be
        /// non-null, because its FireResistance is read without a null check.
        /// </summary>
        public static (FireResistance profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection) CombineExtremeFire(List<(ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection)> profileResults)
        {
            if (profileResults.Count > 0)
            {
                // FireResistance is a reference type, so the seed found below is the first entry's
                // own object, and every merge step writes into it.
                FireResistance combinedProfileResult = null;
                NegativeDeflectionInfo combinedDeflectionResult;
                double? combinedMaxNUZDeflection;
                double? combinedMinNUZDeflection;
                // search first not null profile result, it can be also null
                for (int j = 0; j < profileResults.Count; j++)
                {
                    if (profileResults[j].profileResult.FireResistance != null)
                    {
                        combinedProfileResult = profileResults[j].profileResult.FireResistance;
                        break;
                    }
                }
                // If no entry has fire data, all four outputs are null. An empty list instead gets
                // a new FireResistance.
                if (combinedProfileResult == null)
                {
                    return (null, null, null, null);
                }
                // The deflection values are seeded from entry 0 even when the fire seed came from
                // a later entry.
                combinedDeflectionResult = profileResults[0].negativeDeflectionResults;
                combinedMaxNUZDeflection = profileResults[0].Max_NuzDeflection;
                combinedMinNUZDeflection = profileResults[0].Min_NuzDeflection;

                // The loop starts at 1 whatever index seeded. A seed found later is therefore also
                // visited against itself: its maxima stay the same, but the equality branches take
                // its forces and deflection info.
                for (int i = 1; i < profileResults.Count; i++)
                {
                    var itemResults = profileResults[i].profileResult.FireResistance;

                    if (itemResults is null)
                    {
                        continue;
                    }

                    // critical lamination
                    CombineFireResistance_CriticalLaminationMax(ref combinedProfileResult, itemResults);

                    //Download
                    combinedProfileResult.ProfileResult.C1D = Math.Max(combinedProfileResult.ProfileResult.C1D, itemResults.ProfileResult.C1D);
                    combinedProfileResult.ProfileResult.C2D = Math.Max(combinedProfileResult.ProfileResult.C2D, itemResults.ProfileResult.C2D);
                    combinedProfileResult.ProfileResult.C3D = Math.Max(combinedProfileResult.ProfileResult.C3D, itemResults.ProfileResult.C3D);
                    combinedProfileResult.ProfileResult.C4D = Math.Max(combinedProfileResult.ProfileResult.C4D, itemResults.ProfileResult.C4D);
                    // As in CombineExtreme, this is tested before C5D is raised so the deflection
                    // follows the entry that beats the current maximum.
                    if (combinedProfileResult.ProfileResult.C5D < itemResults.ProfileResult.C5D)
                    {
                        if (profileResults[i].Max_NuzDeflection.HasValue)
                        {
                            combinedMaxNUZDeflection = profileResults[i].Max_NuzDeflection;
                        }
                    }
                    combinedProfileResult.ProfileResult.C5D = Math.Max(combinedProfileResult.ProfileResult.C5D, itemResults.ProfileResult.C5D);
                    combinedProfileResult.ProfileResult.C6D = Math.Max(combinedProfileResult.ProfileResult.C6D, itemResults.ProfileResult.C6D);
                    combinedProfileResult.ProfileResult.C7D = Math.Max(combinedProfileResult.ProfileResult.C7D, itemResults.ProfileResult.C7D);
                    if (combinedProfileResult.ProfileResult.DownloadCheck == itemResults.ProfileResult.DownloadCheck)
                    {
                        combinedProfileResult.ProfileResult.DownloadForces = itemResults.ProfileResult.DownloadForces;
                        combinedDeflectionResult = profileResults[i].negativeDeflectionResults;
                    }
                    //Uplift
                    combinedProfileResult.ProfileResult.C1U = Math.Max(combinedProfileResult.ProfileResult.C1U, itemResults.ProfileResult.C1U);
                    combinedProfileResult.ProfileResult.C2U = Math.Max(combinedProfileResult.ProfileResult.C2U, itemResults.ProfileResult.C2U);
                    combinedProfileResult.ProfileResult.C3U = Math.Max(combinedProfileResult.ProfileResult.C3U, itemResults.ProfileResult.C3U);
                    combinedProfileResult.ProfileResult.C4U = Math.Max(combinedProfileResult.ProfileResult.C4U, itemResults.ProfileResult.C4U);
                    if (combinedProfileResult.ProfileResult.C5U < itemResults.ProfileResult.C5U)
                    {
                        if (profileResults[i].Min_NuzDeflection.HasValue)
                        {
                            combinedMinNUZDeflection = profileResults[i].Min_NuzDeflection;
                        }
                    }
                    combinedProfileResult.ProfileResult.C5U = Math.Max(combinedProfileResult.ProfileResult.C5U, itemResults.ProfileResult.C5U);
                    combinedProfileResult.ProfileResult.C6U = Math.Max(combinedProfileResult.ProfileResult.C6U, itemResults.ProfileResult.C6U);
                    combinedProfileResult.ProfileResult.C7U = Math.Max(combinedProfileResult.ProfileResult.C7U, itemResults.ProfileResult.C7U);
                    if (combinedProfileResult.ProfileResult.UpliftCheck == itemResults.ProfileResult.UpliftCheck)
                    {
                        combinedProfileResult.ProfileResult.UpliftForces = itemResults.ProfileResult.UpliftForces;
                    }
                    //Deflection

                    if (combinedProfileResult.ProfileResult.DeflectionD < itemResults.ProfileResult.DeflectionD)
                    {
                        combinedProfileResult.ProfileResult.DeflectionD = itemResults.ProfileResult.DeflectionD;
                        combinedProfileResult.ProfileResult.LimitDeflectionD = itemResults.ProfileResult.LimitDeflectionD;
                    }

                    // DeflectionU keeps the smallest signed value with its limit; the other two
                    // keep the largest.
                    if (combinedProfileResult.ProfileResult.DeflectionU > itemResults.ProfileResult.DeflectionU)
                    {
                        combinedProfileResult.ProfileResult.DeflectionU = itemResults.ProfileResult.DeflectionU;
                        combinedProfileResult.ProfileResult.LimitDeflectionU = itemResults.ProfileResult.LimitDeflectionU;
                    }

                    if (combinedProfileResult.ProfileResult.Deflection2 < itemResults.ProfileResult.Deflection2)
                    {
                        combinedProfileResult.ProfileResult.Deflection2 = itemResults.ProfileResult.Deflection2;
                        combinedProfileResult.ProfileResult.LimitDeflection2 = itemResults.ProfileResult.LimitDeflection2;
                    }
                }

                return (combinedProfileResult, combinedDeflectionResult, combinedMaxNUZDeflection, combinedMinNUZDeflection);
            }

            return (new FireResistance(), null, null, null);
        }

        /// <summary>
        /// Fire version of CombineExtremeNew. It also records on the nested ProfileResult which
        /// tuple combination governs download and uplift.
        /// </summary>
        public static (FireResistance profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection) CombineExtremeFireNew(List<(ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionResults, double? Max_NuzDeflection, double? Min_NuzDeflection, CombinationCritical combinationCritical)> profileResults)
        {
            if (profileResults.Count > 0)
            {
                FireResistance combinedProfileResult = null;
                NegativeDeflectionInfo combinedDeflectionResult;
                double? combinedMaxNUZDeflection;
                double? combinedMinNUZDeflection;
                // search first not null profile result, it can be also null
                for (int j = 0; j < profileResults.Count; j++)
                {
                    if (profileResults[j].profileResult.FireResistance != null)
                    {
                        combinedProfileResult = profileResults[j].profileResult.FireResistance;

                        // The seed's combination becomes the starting governing combination for
                        // both download and uplift. Because of the reference seed, this writes
                        // into that entry's own ProfileResult.
                        combinedProfileResult.ProfileResult.CombinationCriticalDownLoad = profileResults[j].combinationCritical;
                        combinedProfileResult.ProfileResult.CombinationCriticalUplift = profileResults[j].combinationCritical;

                        break;
                    }
                }
                if (combinedProfileResult == null)
                {
                    return (null, null, null, null);
                }
                combinedDeflectionResult = profileResults[0].negativeDeflectionResults;
                combinedMaxNUZDeflection = profileResults[0].Max_NuzDeflection;
                combinedMinNUZDeflection = profileResults[0].Min_NuzDeflection;

                for (int i = 1; i < profileResults.Count; i++)
                {
                    var itemResults = profileResults[i].profileResult.FireResistance;

                    if (itemResults is null)
                    {
                        continue;
                    }

                    //Critical
                    if (combinedProfileResult.ProfileResult.DownloadCheck < itemResults.ProfileResult.DownloadCheck)
                    {
                        combinedProfileResult.ProfileResult.CombinationCriticalDownLoad = profileResults[i].combinationCritical;
                    }

                    if (combinedProfileResult.ProfileResult.UpliftCheck < itemResults.ProfileResult.UpliftCheck)
                    {
                        combinedProfileResult.ProfileResult.CombinationCriticalUplift = profileResults[i].combinationCritical;
                    }

                    // critical lamination
                    CombineFireResistance_CriticalLaminationMax(ref combinedProfileResult, itemResults);

                    //Download
                    combinedProfileResult.ProfileResult.C1D = Math.Max(combinedProfileResult.ProfileResult.C1D, itemResults.ProfileResult.C1D);
                    combinedProfileResult.ProfileResult.C2D = Math.Max(combinedProfileResult.ProfileResult.C2D, itemResults.ProfileResult.C2D);
                    combinedProfileResult.ProfileResult.C3D = Math.Max(combinedProfileResult.ProfileResult.C3D, itemResults.ProfileResult.C3D);
                    combinedProfileResult.ProfileResult.C4D = Math.Max(combinedProfileResult.ProfileResult.C4D, itemResults.ProfileResult.C4D);
                    // Tested before C5D is raised so the matching Max_NuzDeflection is picked from
                    // the entry that beats the current maximum.
                    if (combinedProfileResult.ProfileResult.C5D < itemResults.ProfileResult.C5D)
                    {
                        if (profileResults[i].Max_NuzDeflection.HasValue)
                        {
                            combinedMaxNUZDeflection = profileResults[i].Max_NuzDeflection;
                        }
                    }
                    combinedProfileResult.ProfileResult.C5D = Math.Max(combinedProfileResult.ProfileResult.C5D, itemResults.ProfileResult.C5D);
                    combinedProfileResult.ProfileResult.C6D = Math.Max(combinedProfileResult.ProfileResult.C6D, itemResults.ProfileResult.C6D);
                    combinedProfileResult.ProfileResult.C7D = Math.Max(combinedProfileResult.ProfileResult.C7D, itemResults.ProfileResult.C7D);
                    if (combinedProfileResult.ProfileResult.DownloadCheck == itemResults.ProfileResult.DownloadCheck)
                    {
                        combinedProfileResult.ProfileResult.DownloadForces = itemResults.ProfileResult.DownloadForces;
                        combinedDeflectionResult = profileResults[i].negativeDeflectionResults;
                    }
                    //Uplift
                    combinedProfileResult.ProfileResult.C1U = Math.Max(combinedProfileResult.ProfileResult.C1U, itemResults.ProfileResult.C1U);
                    combinedProfileResult.ProfileResult.C2U = Math.Max(combinedProfileResult.ProfileResult.C2U, itemResults.ProfileResult.C2U);
                    combinedProfileResult.ProfileResult.C3U = Math.Max(combinedProfileResult.ProfileResult.C3U, itemResults.ProfileResult.C3U);
                    combinedProfileResult.ProfileResult.C4U = Math.Max(combinedProfileResult.ProfileResult.C4U, itemResults.ProfileResult.C4U);
                    if (combinedProfileResult.ProfileResult.C5U < itemResults.ProfileResult.C5U)
                    {
                        if (profileResults[i].Min_NuzDeflection.HasValue)
                        {
                            combinedMinNUZDeflection = profileResults[i].Min_NuzDeflection;
                        }
                    }
                    combinedProfileResult.ProfileResult.C5U = Math.Max(combinedProfileResult.ProfileResult.C5U, itemResults.ProfileResult.C5U);
                    combinedProfileResult.ProfileResult.C6U = Math.Max(combinedProfileResult.ProfileResult.C6U, itemResults.ProfileResult.C6U);
                    combinedProfileResult.ProfileResult.C7U = Math.Max(combinedProfileResult.ProfileResult.C7U, itemResults.ProfileResult.C7U);
                    if (combinedProfileResult.ProfileResult.UpliftCheck == itemResults.ProfileResult.UpliftCheck)
                    {
                        combinedProfileResult.ProfileResult.UpliftForces = itemResults.ProfileResult.UpliftForces;
                    }
                    //Deflection

                    if (combinedProfileResult.ProfileResult.DeflectionD < itemResults.ProfileResult.DeflectionD)
                    {
                        combinedProfileResult.ProfileResult.DeflectionD = itemResults.ProfileResult.DeflectionD;
                        combinedProfileResult.ProfileResult.LimitDeflectionD = itemResults.ProfileResult.LimitDeflectionD;
                    }

                    if (combinedProfileResult.ProfileResult.DeflectionU > itemResults.ProfileResult.DeflectionU)
                    {
                        combinedProfileResult.ProfileResult.DeflectionU = itemResults.ProfileResult.DeflectionU;
                        combinedProfileResult.ProfileResult.LimitDeflectionU = itemResults.ProfileResult.LimitDeflectionU;
                    }

                    if (combinedProfileResult.ProfileResult.Deflection2 < itemResults.ProfileResult.Deflection2)
                    {
                        combinedProfileResult.ProfileResult.Deflection2 = itemResults.ProfileResult.Deflection2;
                        combinedProfileResult.ProfileResult.LimitDeflection2 = itemResults.ProfileResult.LimitDeflection2;
                    }

                    // The entry's DownloadCheck is compared again after the maxima are merged.
                    // When it is still strictly larger, the entry's own stored governing
                    // combination replaces the tuple combination set earlier in this pass.
                    if (combinedProfileResult.ProfileResult.DownloadCheck < itemResults.ProfileResult.DownloadCheck)
                    {
                        combinedProfileResult.ProfileResult.CombinationCriticalDownLoad = itemResults.ProfileResult.CombinationCriticalDownLoad;
                    }
                    // Same re-check for uplift, with the entry's own CombinationCriticalUplift
                    // taking precedence over the tuple value.
                    if (combinedProfileResult.ProfileResult.UpliftCheck < itemResults.ProfileResult.UpliftCheck)
                    {
                        combinedProfileResult.ProfileResult.CombinationCriticalUplift = itemResults.ProfileResult.CombinationCriticalUplift;
                    }
                }

                return (combinedProfileResult, combinedDeflectionResult, combinedMaxNUZDeflection, combinedMinNUZDeflection);
            }

            return (new FireResistance(), null, null, null);
        }

        /// <summary>
        /// Uplift and download are decided separately, and each winner copies its critical
        /// temperature, time and check flag as a group. For example, uplift scores of 1.1 held and
        /// 1.33 incoming copy all three uplift fields. Ties keep the existing values. The target
        /// object is changed in place.
        /// </summary>
        private static void CombineFireResistance_CriticalLaminationMax(ref FireResistance fireResistance, FireResistance newfireResistance)
        {
            double crt = CriticalTemperatureUplift(fireResistance);
            double crtMax = CriticalTemperatureUplift(newfireResistance);

            if (crt < crtMax)
            {
                fireResistance.θ_critUplift = newfireResistance.θ_critUplift;
                fireResistance.FR_timeUplift = newfireResistance.FR_timeUplift;
                fireResistance.CheckCriticalTemperatureUplift = newfireResistance.CheckCriticalTemperatureUplift;
            }

            // The download score is computed after any uplift copy. The download helper branches
            // on FR_timeUplift, so the uplift result can change which branch scores the target.
            double crtD = CriticalTemperatureDownload(fireResistance);
            crtMax = CriticalTemperatureDownload(newfireResistance);

            if (crtD < crtMax)
            {
                fireResistance.θ_critDownLoad = newfireResistance.θ_critDownLoad;
                fireResistance.FR_timeDownLoad = newfireResistance.FR_timeDownLoad;
                fireResistance.CheckCriticalTemperatureDownLoad = newfireResistance.CheckCriticalTemperatureDownLoad;
            }
        }

        /// <summary>
        /// This is the score used to pick the governing download fire result. For the critical
        /// temperature method it is the largest of 0, the resistance time divided by the achieved
        /// download time, and C4D. For example, 30 over 60 gives 0.5, which loses to a C4D of 0.7.
        /// For other methods it is DownloadCheck, floored at 0.
        /// </summary>
        private static double CriticalTemperatureDownload(FireResistance fireResistance)
        {
            // The score starts at 0, so a negative check never wins over a missing one.
            double crt = 0;
            if (fireResistance.FireResistanceMethod == Pelvilor.DataModel.FireResistanceMethod.CriticalTemperature)
            {
                // The required resistance time comes from GetResistanceTime on the fire resistance
                // type.
                double resTime = fireResistance.FireResistanceType.GetResistanceTime();
                double crtEn = 0;
                if (fireResistance.FR_timeUplift < 1)
                {
                    // The 1e-6 guard keeps the ratio at 0 for zero or near-zero download times, so
                    // there is no division by zero. For example, a required 30 against an achieved
                    // 60 gives 0.5.
                    if (fireResistance.FR_timeDownLoad > 1e-6)
                    {
                        crtEn = resTime / fireResistance.FR_timeDownLoad;

                    }
                }
                else
                {
                    double crtEnDown = 0;
                    double crtEnUp = 0;
                    if (fireResistance.FR_timeDownLoad > 1e-6)
                    {
                        crtEnDown = resTime / fireResistance.FR_timeDownLoad;
                    }
                    crtEn = Pelvilor.Common.Helpers.MathHelper.Max(crtEnDown, crtEnUp);
                }
                var crtBP = fireResistance.ProfileResult.C4D;
                // The score is the largest of 0, the time ratio and C4D, so a C4D above 1 governs
                // even when the time ratio is below 1.
                crt = Pelvilor.Common.Helpers.MathHelper.Max(crt, crtEn, crtBP);

            }
            else
            {
                // Methods other than critical temperature use DownloadCheck directly, raised to at
                // least 0.
                crt = System.Math.Max(crt, fireResistance.ProfileResult.DownloadCheck);
            }
            return crt;
        }

        /// <summary>
        /// This is the score used to pick the governing uplift fire result. For the critical
        /// temperature method it is the largest of 0, the resistance time divided by the achieved
        /// uplift time, and C4U. For example, 60 over 45 gives about 1.33. For other methods it is
        /// UpliftCheck, floored at 0.
        /// </summary>
        private static double CriticalTemperatureUplift(FireResistance fireResistance)
        {
            // The score starts at 0, so negative inputs never win.
            double crt = 0;
            if (fireResistance.FireResistanceMethod == Pelvilor.DataModel.FireResistanceMethod.CriticalTemperature)
            {
                double resTime = fireResistance.FireResistanceType.GetResistanceTime();
                double crtEn = 0;
                // With an achieved uplift time below 1, the time ratio is 0, and only C4U or 0 can
                // govern.
                if (fireResistance.FR_timeUplift < 1)
                {
                    crtEn = 0;
                }
                else
                {
                    double crtUp = 0;
                    crtEn = 0;
                    if (fireResistance.FR_timeUplift > 1e-6)
                    {
                        // A required 60 against an achieved 45 gives about 1.33, which beats any
                        // C4U of 1.33 or below.
                        crtUp = resTime / fireResistance.FR_timeUplift;
                    }
                    crtEn = Pelvilor.Common.Helpers.MathHelper.Max(crtEn, crtUp);
                }
                // The final score is the largest of 0, the uplift time ratio and C4U.
                var crtBP = fireResistance.ProfileResult.C4U;
                crt = Pelvilor.Common.Helpers.MathHelper.Max(crt, crtEn, crtBP);

            }
            else
            {
                // Methods other than critical temperature use UpliftCheck directly, raised to at
                // least 0.
                crt = System.Math.Max(crt, fireResistance.ProfileResult.UpliftCheck);
            }
            return crt;
        }

    }
}
