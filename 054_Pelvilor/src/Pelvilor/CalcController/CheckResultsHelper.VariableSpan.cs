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
    /// Merges of the variable-span results by load situation (moved from CheckResultsHelper.cs).
    /// </summary>
    public static partial class CheckResultsHelper
    {
        /// <summary>
        /// Returns a combination results for given load situation
        /// </summary>
        public static IEnumerable<ICheckResultsCombi> GetResultsBy(this ICheckResults results, LoadSituationType loadSituation)
        {
            // A combination matches when either its ULS part or its characteristic part belongs to
            // the situation. A missing part counts as no match.
            return (results as ICheckResultsVariableSpan).Combination.Where(cmb => cmb.Uls?.LoadSituation == loadSituation || cmb.Char?.LoadSituation == loadSituation);
        }

        /// <summary>
        /// Returns maximal results from multiple load situations
        /// </summary>
        public static IList<ICheckResultsBay> GetMaxResultsBy(this ICheckResults results, IList<LoadSituationType> loadSituations)
        {
            // An empty list gives an empty array. A single situation uses the per-situation merge
            // directly and skips the zeroing below.
            if (loadSituations.Count < 1)
            {
                return new ICheckResultsBay[] { };
            }
            if (loadSituations.Count == 1)
            {
                return results.GetMaxResultsBy(loadSituations[0]);
            }

            // fill all extreme data by zero
            foreach (var combination in (results as CheckResults).Combination)
            {
                if (combination.IsDownload)
                {
                    continue;
                }
                foreach (var bayNew in combination.Bays)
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
            // massively holds one bay list per situation, in the order the situations are given.
            int maxLenBay = massively.Max(list => list.Count);

            for (int i = 0; i < maxLenBay; i++)
            {
                CheckResultsBay newBay = null;
                for (int j = 0; j < massively.Length; j++)
                {
                    // Only situations whose bay list has the full length take part. Shorter lists,
                    // including the empty list of a situation without data, are left out for every
                    // bay.
                    if (massively[j].Count == maxLenBay)
                    {
                        var newBayInCurrentSituation = massively[j][i];

                        // Passing true treats every situation as download. The download-only
                        // fields then come from whichever situation has the highest
                        // DownloadProfileCheckRatio.
                        newBay = SetMaxExtremeResultsBy(true, newBayInCurrentSituation, newBay);
                    }
                }
                // When a situation has a single extreme result, massively[0] is that combination's
                // own Bays list. This assignment then replaces bays inside the results object, not
                // in a copy.
                massively[0][i] = newBay;
            }
            return massively[0];
        }

        /// <summary>
        /// Merges one situation's extreme combination results bay by bay. No results gives an empty
        /// array. A single result returns its own Bays list, not a copy.
        /// </summary>
        private static IList<ICheckResultsBay> GetMaxResultsBy(this ICheckResults results, LoadSituationType loadSituation)
        {
            var resultsComb = (results as ICheckResultsVariableSpan).GetExtremeResultsBy(loadSituation).ToArray();
            int numOfResults = resultsComb.Length;
            if (numOfResults == 0) // data not available for the load situation
            {
                return new ICheckResultsBay[] { };
            }
            if (numOfResults == 1)
            {
                return resultsComb[0].Bays;
            }
            // The bay count comes from the first result, and every other result must have at least
            // that many bays.
            int numOfBays = resultsComb[0].Bays.Count;
            var newBays = new ICheckResultsBay[numOfBays];
            for (int i = numOfBays - 1; i >= 0; i--)
            {
                CheckResultsBay newBay = null;
                for (int j = 0; j < numOfResults; j++)
                {
                    var newBayInCurrentSituation = resultsComb[j].Bays[i];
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
                // For the first bay, the download-only fields are copied only from a download
                // combination, and are zero or false otherwise.
                newBay = new CheckResultsBay();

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
                // The five download fields move as one group from the bay with the highest profile
                // ratio, so they always come from the same combination. Non-download bays never
                // replace them.
                newBay.DownloadProfileCheckRatio = newBayInCurrentSituation.DownloadProfileCheckRatio;
                newBay.Download_ContributionRafter = newBayInCurrentSituation.Download_ContributionRafter;
                newBay.DownloadShearAndBendingCheckRatio = newBayInCurrentSituation.DownloadShearAndBendingCheckRatio;
                newBay.Download_ContributionRestraint = newBayInCurrentSituation.Download_ContributionRestraint;
                newBay.IsInstability = newBayInCurrentSituation.IsInstability;
            }
            // Compared by magnitude with the sign kept, e.g. -0.9 replaces 0.7.
            if (Math.Abs(newBayInCurrentSituation.Download_ContributionRoofUnderlayment) > Math.Abs(newBay.Download_ContributionRoofUnderlayment))
            {
                newBay.Download_ContributionRoofUnderlayment = newBayInCurrentSituation.Download_ContributionRoofUnderlayment;
            }
            if (Math.Abs(newBayInCurrentSituation.DownloadBendingCheckRatio) > Math.Abs(newBay.DownloadBendingCheckRatio))
            {
                newBay.DownloadBendingCheckRatio = newBayInCurrentSituation.DownloadBendingCheckRatio;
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

    }
}
