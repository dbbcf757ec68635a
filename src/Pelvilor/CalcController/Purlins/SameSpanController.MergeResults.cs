/*
 * Merges two same-span purlin result sets into their worst case, position by position: for each
 * profile it compares the download, uplift and deflection checks, and the fire-resistance checks,
 * separately. Where the new set has the higher check value, that group of fields and its matching
 * loading coefficient are copied into the first set. The first set is changed in place and
 * returned, so it may end up mixing values from both inputs. A small helper also copies a wind
 * zone list.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;
using System.Collections.Generic;
using System.Windows;

namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        ///<summary>
        /// Kompare 2 different vector of results
        /// </summary>
        ///<returns> Returns worse result </returns>
        static SameSpanResultsExtended MergeSameSpanResults(SameSpanResultsExtended results, SameSpanResultsExtended newResults)
        {
            // A null on either side returns the other argument unchanged, so the first merge can
            // start from null.
            if (results == null)
            {
                return newResults;
            }
            if (newResults == null)
            {
                return results;
            }
            // Only the first set's profile count drives the loop, so the new set's profile list
            // and both loading lists must have at least that many entries at each index.
            for (int i = 0; i < results.ProfileResults.Count; i++)
            {
                var resProf = results.ProfileResults[i];
                var newResProf = newResults.ProfileResults[i];
                var resLoad = results.LoadingResults[i];
                var newResLoad = newResults.LoadingResults[i];
                // Strictly greater wins, so ties keep the existing values; e.g. an existing check
                // of 0.8 and a new one of 0.9 copies the new download fields and coefficient.
                if (newResProf.DownloadCheck > resProf.DownloadCheck)
                {
                    CopyDownloadResults(newResProf, resProf);
                    resLoad.DownloadCoefficient = newResLoad.Coefficient;
                    // Negative deflections follow the download outcome and are copied only when
                    // both lists exist and hold index i; a null list makes the condition false.
                    if (results.NegativeDeflections?.Count > i && newResults.NegativeDeflections?.Count > i)
                    {
                        results.NegativeDeflections[i] = newResults.NegativeDeflections[i];
                    }
                }
                // Uplift and deflection are judged independently of download, so each group may
                // come from a different input.
                if (newResProf.UpliftCheck > resProf.UpliftCheck)
                {
                    CopyUpliftResults(newResProf, resProf);
                    resLoad.UpliftCoefficient = newResLoad.U_Coefficient;
                }
                if (newResProf.DeflectionCheck > resProf.DeflectionCheck)
                {
                    CopyDeflectionResults(newResProf, resProf);
                    resLoad.DeflectionCoefficient = newResLoad.Def_Coefficient;
                }
                // Fire results merge only when both profiles have them; otherwise the existing
                // fire result, even a null one, stays as it is.
                if (resProf.FireResistance != null && newResProf.FireResistance != null)
                {
                    var fireRes = resProf.FireResistance;
                    var newFireRes = newResProf.FireResistance;
                    var prof = fireRes.ProfileResult;
                    var newProf = newFireRes.ProfileResult;
                    if (newProf.DownloadCheck > prof.DownloadCheck)
                    {
                        CopyDownloadResults(newProf, prof);
                        fireRes.θ_critDownLoad = newFireRes.θ_critDownLoad;
                        fireRes.FR_timeDownLoad = newFireRes.FR_timeDownLoad;
                        fireRes.CheckCriticalTemperatureDownLoad = newFireRes.CheckCriticalTemperatureDownLoad;
                        // Reads the new loading result's fire data, so it must be non-null
                        // whenever the new fire download check wins.
                        resLoad.FireDownloadCoefficient = newResLoad.FireResistance.Coefficient;
                    }
                    if (newProf.UpliftCheck > prof.UpliftCheck)
                    {
                        CopyUpliftResults(newProf, prof);
                        fireRes.θ_critUplift = newFireRes.θ_critUplift;
                        fireRes.FR_timeUplift = newFireRes.FR_timeUplift;
                        fireRes.CheckCriticalTemperatureUplift = newFireRes.CheckCriticalTemperatureUplift;
                        resLoad.FireUpliftCoefficient = newResLoad.FireResistance.U_Coefficient;
                    }
                    if (newProf.DeflectionCheck > prof.DeflectionCheck)
                    {
                        // Fire deflection copies only the profile fields; no loading coefficient
                        // is updated here.
                        CopyDeflectionResults(newProf, prof);
                    }
                }
            }
            return results;
        }

        #region Insert Results Into Original

        /// <summary>
        /// Overwrites the deflection values and their limits on the old result with those of the
        /// new one.
        /// </summary>
        private static void CopyDeflectionResults(ProfileResult newProfileResult, ProfileResult oldProfileResult)
        {
            oldProfileResult.DeflectionD = newProfileResult.DeflectionD;
            oldProfileResult.DeflectionU = newProfileResult.DeflectionU;
            oldProfileResult.Deflection2 = newProfileResult.Deflection2;
            oldProfileResult.LimitDeflectionD = newProfileResult.LimitDeflectionD;
            oldProfileResult.LimitDeflectionU = newProfileResult.LimitDeflectionU;
            oldProfileResult.LimitDeflection2 = newProfileResult.LimitDeflection2;
        }

        /// <summary>
        /// Overwrites the seven uplift coefficients and the uplift forces on the old result.
        /// </summary>
        private static void CopyUpliftResults(ProfileResult newProfileResult, ProfileResult oldProfileResult)
        {
            oldProfileResult.C1U = newProfileResult.C1U;
            oldProfileResult.C2U = newProfileResult.C2U;
            oldProfileResult.C3U = newProfileResult.C3U;
            oldProfileResult.C4U = newProfileResult.C4U;
            oldProfileResult.C5U = newProfileResult.C5U;
            oldProfileResult.C6U = newProfileResult.C6U;
            oldProfileResult.C7U = newProfileResult.C7U;
            oldProfileResult.UpliftForces = newProfileResult.UpliftForces;
        }

        /// <summary>
        /// Overwrites the seven download coefficients and the download forces on the old result.
        /// </summary>
        private static void CopyDownloadResults(ProfileResult newProfileResult, ProfileResult oldProfileResult)
        {
            oldProfileResult.C1D = newProfileResult.C1D;
            oldProfileResult.C2D = newProfileResult.C2D;
            oldProfileResult.C3D = newProfileResult.C3D;
            oldProfileResult.C4D = newProfileResult.C4D;
            oldProfileResult.C5D = newProfileResult.C5D;
            oldProfileResult.C6D = newProfileResult.C6D;
            oldProfileResult.C7D = newProfileResult.C7D;
            oldProfileResult.DownloadForces = newProfileResult.DownloadForces;
        }
        #endregion

        /// <summary>
        /// Builds a new list, so adding or removing items on it leaves the original list as it was;
        /// a null input gives an empty list.
        /// </summary>
        private static List<WindZone> CopyWindZones(List<WindZone> original)
        {
            var returnValue = new List<WindZone>();
            if(original != null)
            {
                returnValue.AddRange(original);
            }
            return returnValue;
        }
    }
}
