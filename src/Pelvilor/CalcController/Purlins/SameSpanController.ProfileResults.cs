/*
 * Computes same-span purlin results. CalculateSameSpanResults builds three load inputs, plus fire
 * variants when fire resistance is set, then takes either a standard elongation-based path or a
 * full structural calculation. CalculateProfileResults runs every pairing of profiles that share a
 * three-character name prefix by rewriting data.ExtendedData in place. CalculateNegativeDeflection
 * lowers the summed ULS load by a wind load averaged over one bay. That average comes from a
 * position-sorted load curve with entries per bay start and per wind zone, where gaps are filled
 * by linear interpolation.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;
using System.Linq;
using CI.Geometry3D;
using CI.StructModel.Loading;
using Pelvilor.Common.Helpers;
using System.Collections;
using PurlinChecks;
using MemberLoadMerge = Pelvilor.CalcController.Purlins.StructuralModelBuilder.MemberLoadMerge;


namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        /// <summary>
        /// Writes into results rather than returning anything; LoadingResults is set on both paths,
        /// while ProfileResults and Reactions are set by whichever branch runs.
        /// </summary>
        private void CalculateSameSpanResults(SameSpanData data, IProfiles profiles, IList<CombinationCritical> combinationCriticals, ProfilesZ profilesZ,
                                 ProfileCheckCalculator3 checkCalculator, SameSpanResultsExtended results)
        {
            var inputFactory = new InputParamsFactory { SameSpan = data, CriticalCombinations = combinationCriticals };
            // Indices 0, 1 and 2 give three input sets; CreateInputParamsAlt builds the matching
            // fire inputs with the same indices.
            var loads = new[] { 0, 1, 2 }.Select(inputFactory.CreateInputParams).ToArray();
            InputParams[] loadsfi = null;
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                loadsfi = new[] { 0, 1, 2 }.Select(inputFactory.CreateInputParamsAlt).ToArray();
            }

            List<LoadingResult> loadingResult = new List<LoadingResult>();
            if (loadsfi != null)
            {
                // Pairs loads[i] with loadsfi[i]; both arrays hold three entries.
                for (int i = 0; i < loads.Count(); i++)
                    loadingResult.Add(LoadingResult.LoadingResults(loads[i], loadsfi[i]));
            }
            else
            {
                loadingResult = loads.Select(x => new LoadingResult(x)).ToList();
            }
            results.LoadingResults = loadingResult;

            // Standard path: profile results come from the elongation calculator,
            // NegativeDeflections is not set, and the method returns before the full model is
            // built.
            if (CanCalculateAsStandard(data, WindValidationType.Both))
            {
                ElongationCalculator diagram = new ElongationCalculator(data, data.CountryCode);
                results.ProfileResults = ComputeProfileResults(checkCalculator, data, profiles, loads, diagram, combinationCriticals);
                var profilesList = profiles.Select(x => x.Value).ToArray();
                results.Reactions.ReactionsLoadCase = BuildSelsalixReactionsLoadCases(data, null, profilesList);
                diagram.Dispose();
                return;
            }

            // The full calculation below runs for the FonG load situation only.
            SameSpanXlsExporter.ClearExportRanges(data.System, data.CalculationSettings.ExportIntoXLS);

            (IList<(ProfileResult, NegativeDeflectionInfo)>, LoadCasesModelReaction3D) calc =
                CalculateSameSpanPurlins(checkCalculator, null, data, profiles, loads, new List<LoadSituationType> { LoadSituationType.FonG }, combinationCriticals);
            (IList<(ProfileResult, NegativeDeflectionInfo)> profileResults, LoadCasesModelReaction3D _) = calc;
            // Both lists come from the same tuples in the same order, so NegativeDeflections[k]
            // belongs to ProfileResults[k].
            results.ProfileResults = profileResults.Select(x => x.Item1).ToList();
            results.NegativeDeflections = profileResults.Select(x => x.Item2).ToList();
            results.Reactions = calc.Item2;
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                // Runs on the profile results just stored, so it must follow the main calculation.
                CalculateFireResistance(data, profilesZ, checkCalculator, results.ProfileResults, combinationCriticals);
            }
        }

        /// <summary>
        /// Requires at least three ExtendedData entries and profile names of at least three
        /// characters; Substring throws on shorter names.
        /// </summary>
        private ISameSpanResults CalculateProfileResults(SameSpanData data, IProfiles profiles, IList<CombinationCritical> combinationCriticals)
        {
            var profileChars = profiles[data.ExtendedData[2].Profile];
            var profileType = profileChars.Name.Substring(0, 3);

            var profilChars = profiles.Values.Where(x => x.Name.Substring(0, 3) == profileType).ToArray();
            var results = new SameSpanResultsExtendedToBeOptimized();
            ReportProgress(-1, Pelvilor.Resources.Properties.Resources.BuildingStructModel);
            // n matching profiles give n*n runs, e.g. 4 profiles lead to 16 FEM calculations.
            int progressMaximum = profilChars.Length * profilChars.Length;
            MaxProgress = progressMaximum;
            int progress = 0;
            var values = data.ExtendedData;

            for (int i = 0; i < profilChars.Length; i++)
            {
                var prof1 = profilChars[i];
                for (int j = 0; j < profilChars.Length; j++)
                {
                    var prof2 = profilChars[j];
                    ReportProgress(progress++, string.Format(TextResources.GetText(5499), Pelvilor.Resources.Properties.Resources.CalculatingFEM, prof2, prof1, profileChars));

                    // These assignments change data.ExtendedData itself, so after the loop data
                    // holds the last pair tried. Position 2 keeps the starting profile while
                    // positions 0 and 1 vary.
                    values[0].Profile = prof2.Name;
                    values[1].Profile = prof1.Name;
                    values[2].Profile = profileChars.Name;

                    // Checked before each run, so cancellation stops between runs with an
                    // OperationCanceledException.
                    if (CancellationToken.IsCancellationRequested)
                    {
                        CancellationToken.ThrowIfCancellationRequested();
                    }

                    var result = CalculateWithWindZones(data, profiles, combinationCriticals);
                    results.BeamResults.Add(result);
                }
            }

            // Sorting and norm use the first result's country code; with no results an empty,
            // unsorted object is returned.
            if (results.BeamResults.Count > 0)
            {
                results.SortResults(results.BeamResults[0].CountryCode);
                results.SetNorm(results.BeamResults[0].CountryCode);
                results.System = data.System;
                results.CountryCode = data.CountryCode;
            }
            return results;
        }

        private double CalculateNegativeDeflection(SameSpanData data, IDangerousCombinationUlsSls ser, CombinationCritical comb, int LastUlsB, ProfileChars prof2)
        {
            // Without a ULS combination there is no negative load, so 0 is returned.
            if (ser?.Uls == null) return 0.0;

            double uliB = SumUlsLoadCases(data, prof2, ser, comb);

            double g = CalculateWindLoadArea(data.BaysCount, data.BayLength, data.WindZonesUplift, data.NumberOfWindZonesUplift, LastUlsB);

            // The first combination rule with a coefficient above 0.1 supplies the wind factor; if
            // none qualifies, no wind is subtracted.
            int i = ser.Uls.CombiDescr.CombiRule.FindIndex(x => x.LcCoeff > 0.1);
            if (i >= 0)
                uliB -= (g * data.LoadWidth * ser.Uls.CombiDescr.CombiRule[i].LcCoeff);

            // Only negative totals are kept. Example: uliB 1.2, g 1.0, LoadWidth 1.5 and
            // coefficient 1.5 give 1.2 - 2.25 = -1.05; a positive total would return 0.
            return Math.Min(uliB, 0.0);
        }
        /// <summary>
        /// Returns the average load of the curve over bay LastUlsB, meaning its integral over
        /// [LastUlsB*l, (LastUlsB+1)*l] divided by l.
        /// </summary>
        private static double CalculateWindLoadArea(int n, double l, IList<WindZone> wzones, int onsp, int LastUlsB)
        {
            if (wzones.Count == 0 || onsp == 0)
                return 0.0;

            double l2 = LastUlsB * l;
            double l1 = l2 + l;

            SortedList<double, MemberLoadMerge> wind = new SortedList<double, MemberLoadMerge>();
            // A factor of 1 and a load factor of 1 keep the raw zone values.
            foreach (var kvp in BuildMemberLoadMerges(n, l, wzones, onsp, 1, 1))
            {
                // Both window ends are inclusive, so points at the bay's start and end are both
                // used.
                if (kvp.Key >= l2 && kvp.Key <= l1)
                {
                    wind.Add(kvp.Key, kvp.Value);
                }
            }
            double ret = 0.0;

            var lst = wind.ToList();

            // With no points in the window, the value of the last zone counted by onsp is used.
            if (lst.Count == 0)
                return wzones[Math.Min(wzones.Count - 1, onsp - 1)].Value;

            if (lst.Count == 1)
            {
                ret = lst[0].Value.Load.Value;
                return ret;
            }

            // Trapezoid rule. Example: l=5 and a window of 5..10 with loads 1.0 at 5 and 2.0 at 10
            // give 5*3/2/5 = 1.5.
            for (var i = 0; i < lst.Count - 1; i++)
            {
                var x1 = lst[i].Key;
                var x2 = lst[i + 1].Key;
                var v1 = lst[i].Value.Load.Value;
                var v2 = lst[i + 1].Value.Load.Value;

                ret += (x2 - x1) * (v1 + v2) / 2 / l;
            }

            return ret;
        }
        /// <summary>
        /// Builds a stepwise load curve. Each zone puts its value at its start and 0.0001 before
        /// its end, so interpolation yields near-vertical jumps. onsp limits how many zones are
        /// used, and the last zone used runs on to the wall end. Returns null for no zones or onsp
        /// 0.
        /// </summary>
        private static SortedList<double, MemberLoadMerge> BuildMemberLoadMerges(int nb, double lb, IList<WindZone> wzones, int onsp, double factq, int load_factor)
        {
            if (wzones != null && wzones.Any() == false || onsp == 0) return null;

            var zones = CreateMemberLoadSegments(nb, lb);
            var wall_width = zones.Item1;
            SortedList<double, MemberLoadMerge> dxl = zones.Item2;

            WindZone w = wzones[0];
            AddLoadAndPosWind(0, w.Value * factq * load_factor, dxl);

            // With one zone, or onsp 1, only position 0 and the wall end get a value, giving a
            // constant load.
            if (Math.Min(wzones.Count - 1, onsp - 1) > 0)
            {
                AddLoadAndPosWind(w.Length - 0.0001, w.Value * factq * load_factor, dxl);
                double wlen = w.Length;
                for (int i = 1; i < wzones.Count; i++)
                {
                    // Stops before index onsp-1 so that zone is handled after the loop as the
                    // final one.
                    if (i == onsp - 1)
                        break;
                    w = wzones[i];

                    AddLoadAndPosWind(wlen, w.Value * factq * load_factor, dxl);
                    wlen = wlen + w.Length;
                    AddLoadAndPosWind(wlen - 0.0001, w.Value * factq * load_factor, dxl);
                }
                // Example: zones (length 3, value -1) and (length 4, value -2), onsp 2, two bays
                // of 5. Entries are 0:-1, 2.9999:-1, 3:-2 and 10:-2, and the bay start at 5 is
                // interpolated to -2.
                w = wzones[Math.Min(wzones.Count - 1, onsp - 1)];
                AddLoadAndPosWind(wlen, w.Value * factq * load_factor, dxl);
            }
            // Closes the curve at the total width n*l.
            AddLoadAndPosWind(wall_width, w.Value * factq * load_factor, dxl);
            // Bay-start entries from CreateMemberLoadSegments that no zone point overwrote are
            // still null and get filled here.
            UpdateDataLoad(dxl);
            return dxl;
        }

        /// <summary>
        /// Fills each entry whose Load is null by linear interpolation. It uses the entry before
        /// it and the next later entry that has a value. Entries with no later value stay null.
        /// </summary>
        public static void UpdateDataLoad(SortedList<double, MemberLoadMerge> dxList)
        {
            // Works left to right, so an entry filled in one step becomes element1 in the next.
            // element1.Load is read without a check, which relies on position 0 always having a
            // load; BuildMemberLoadMerges sets that load.
            for (int i = 0; i < dxList.Keys.Count - 1; i++)
            {
                var pos1 = dxList.Keys[i];
                var element1 = dxList.Values[i];
                var pos2 = dxList.Keys[i + 1];
                var element2 = dxList.Values[i + 1];

                if (element2.Load == null)
                {

                    for (int xn = i + 2; xn < dxList.Keys.Count; xn++)
                    {

                        var elementn = dxList.Values[xn];
                        if (elementn.Load != null)
                        {
                            // Interpolates at pos2 on the straight line between pos1 and the later
                            // position xn.
                            double interpolatedLoad = MathHelper.Interpolate(pos1, element1.Load.Value, dxList.Keys[xn], elementn.Load.Value, pos2);
                            element2.Load = interpolatedLoad;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For an existing key only Load is replaced, so a bay entry keeps its Length and Start.
        /// </summary>
        public static void AddLoadAndPosWind(double pos, double value, SortedList<double, MemberLoadMerge> dxList)
        {
            if (dxList.ContainsKey(pos))
            {
                dxList[pos].Load = value;
                return;
            }

            MemberLoadMerge merge = new MemberLoadMerge();
            merge.Load = value;
            dxList.Add(pos, merge);
        }

        /// <summary>
        /// Keys are bay starts 0, l, 2l and so on, with Load left null. The total width n*l is
        /// returned alongside; n = 0 gives 0 and an empty list.
        /// </summary>
        private static (double, SortedList<double, MemberLoadMerge>) CreateMemberLoadSegments(int n, double l)
        {
            var dxl = new SortedList<double, MemberLoadMerge>(Comparer<double>.Default);
            double wall_widht = 0.0;
            for (int i = 0; i < n; i++)
            {
                var element = new MemberLoadMerge();
                element.Length = l;
                element.Start = true;
                dxl.Add(wall_widht, element);
                wall_widht += l;
            }
            return (wall_widht, dxl);
        }
    }
}
