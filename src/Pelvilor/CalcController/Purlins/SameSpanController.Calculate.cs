/*
 * Calculate takes a SameSpanData model, loads the Z-profile table for its country code, gets the
 * critical load combinations and then follows one of three paths: the system path when input is
 * not extended, CalculateProfileResults when extended optimization is set, and the wind-zone path
 * otherwise. The system path builds input parameters once and dispatches on data.System to a
 * calculator for that system. The sleeved calculator loops over support counts, profiles and
 * combinations. For each pair of profile and support count it keeps the extreme result, with fire
 * results from ApplyFireResistance attached. The wind-zone path may run the calculation twice on a
 * cloned model and merge both results.
 */
namespace Pelvilor.CalcController.Purlins
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Checks;
    using Common;
    using DataModel;
    using DataModel.Profiles;
    using DataModel.Purlins;
    using PurlinChecks;

    public partial class SameSpanController : CalculationController
    {
        public override ICheckResults Calculate(object model)
        {
            // Because of the "as" cast, a model of any other type becomes null too and fails with
            // the same exception as a null model.
            SameSpanData data = model as SameSpanData;
            if (data == null)
            {
                throw new ArgumentNullException("data cannot be null");
            }

            // The profile table gives both the profile characteristics and the material values Fy
            // and E that are used later.
            ProfilesZ profs = ProfilesZ.GetInstance(data.CountryCode);
            ISameSpanResults results;
            var combinations = SameSpanController.GetCriticalCombinations(data);
            if (!data.IsExtendedInput)
            {
                var profiles = profs.Select(p => p.Value).ToArray();
                // For bays longer than 6, profiles less than 125 mm deep are left out. If no profile
                // qualifies, the calculation gets an empty list.
                if (data.BayLength > 6)
                {
                    // The St value times 1000 is compared with 125, so a profile whose St is 0.12
                    // gives 120 and is dropped.
                    profiles = profiles.Where(p => 125 <= p[ProfileChar.St] * 1000).ToArray();
                }

                results = CalculateByTalvedexSystem(data, profiles, combinations);
            }
            else if (data.IsExtenededOptimization)
            {
                results = CalculateProfileResults(data, profs, combinations);
            }
            else
            {
                results = this.CalculateWithWindZones(data, profs, combinations);
            }

            return results;
        }

        private static ISameSpanResults CalculateByTalvedexSystem(
            SameSpanData data,
            IList<ProfileChars> profiles,
            IList<CombinationCritical> combinations)
        {
            // These parameters come from all critical combinations and go to every system
            // calculator, which uses them for the overall loading results.
            InputParams analysisParams = SameSpanController.GetInputParams(data, combinations, null);

            ISameSpanResults results;

            // check the system
            switch (data.System)
            {
                // The switch maps Butt to CalculateSleevedResults and Sleeved to
                // CalculateSleevedButtResults.
                case TalvedexSystem.Butt:
                    results = CalculateSleevedResults(data, analysisParams, profiles, combinations);
                    break;
                case TalvedexSystem.Sleeved:
                    results = CalculateSleevedButtResults(data, analysisParams, profiles, combinations);
                    break;
                case TalvedexSystem.Heb:
                    results = CalculateResults(data, analysisParams, profiles, combinations);
                    break;
                case TalvedexSystem.Selsalix:
                    results = CalculateSameSpanResults(data, analysisParams, profiles, combinations);
                    break;
                default:
                    // Any TalvedexSystem value without a case here fails instead of returning empty
                    // results.
                    throw new NotSupportedException();
            }

            return results;
        }

        /// <summary>
        /// Runs an ambient check and a fire check for one profile and one combination, computes
        /// fire resistances from the ambient results, and writes them into
        /// profileResultsInCodeChecks in place. When simpleAnalysis is given, the input parameters
        /// are built from basicCombo alone. Otherwise they are built from comboList. Extended input
        /// or a regular-slope roof uses one ULS parameter set with SLS left null. Other roofs use
        /// separate Z and Y sets.
        /// </summary>
        private static void ApplyFireResistance(
            SameSpanData data,
            FemResultsForcesAndDeformations rf,
            ProfilesZ charProvider,
            ProfileCheckCalculator3 acm,
            PurlinReportBase fireCalc,
            int currentComboIndex,
            ProfileChars profileChars,
            ProfileResult[] profileResultsInCodeChecks,
            IList<CombinationCritical> comboList,
            CombinationCritical basicCombo,
            int? debugLevel = null,
            IDangerousCombinationUlsSls simpleAnalysis = null)
        {
            InputParams inputParamsUls = null;
            InputParams inputParamsSls = null;
            if (data.IsExtendedInput || data.RoofType == RoofType.RegularSlope)
            {
                if (simpleAnalysis != null)
                {
                    inputParamsUls = BuildFireInputParams(data, debugLevel, basicCombo);
                }
                else
                {
                    inputParamsUls = SameSpanController.GetInputParamsFR(data, comboList, debugLevel);
                }
            }
            else
            {
                if (simpleAnalysis != null)
                {
                    inputParamsUls = BuildFireInputParamsZ(data, debugLevel, basicCombo);
                    inputParamsSls = BuildFireInputParamsY(data, debugLevel, basicCombo);
                }
                else
                {
                    inputParamsUls = SameSpanController.GetInputParamsFRZ(data, comboList, debugLevel);
                    inputParamsSls = SameSpanController.GetInputParamsFRY(data, comboList, debugLevel);
                }
            }

            // The fire calculator uses the same Fy and E as the ambient calculator, so the two
            // runs differ only in the checker passed below.
            var fem = new ProfileFireCalculation(new SteelTemperatureCalculator(), charProvider.Fy, charProvider.E);
            ProfileResult[] profileResultsAmbient;
            if (data.IsExtendedInput || data.RoofType == RoofType.RegularSlope)
            {
                profileResultsAmbient = fireCalc.CalculateCombinations(
                    acm,
                    inputParamsUls,
                    inputParamsSls,
                    basicCombo,
                    rf,
                    profileChars,
                    currentComboIndex);
            }
            else
            {
                profileResultsAmbient = fireCalc.CalculateSimple(acm, inputParamsUls, inputParamsSls, basicCombo, profileChars, currentComboIndex);
            }

            // Resistances are derived from the ambient results, not from the fire run.
            var frs = fem.CalculateAllResistances(
                profileChars,
                profileResultsAmbient,
                data.FireResistanceData,
                false,
                false);

            ProfileResult[] profileResultsFire;
            if (data.IsExtendedInput || data.RoofType == RoofType.RegularSlope)
            {
                profileResultsFire = fireCalc.CalculateCombinations(
                    fem,
                    inputParamsUls,
                    inputParamsSls,
                    basicCombo,
                    rf,
                    profileChars,
                    currentComboIndex);
            }
            else
            {
                profileResultsFire = fireCalc.CalculateSimple(fem, inputParamsUls, inputParamsSls, basicCombo, profileChars, currentComboIndex);
            }

            // The loop stops at the shorter of the two arrays, so extra entries in either one are
            // left unchanged.
            for (int i = 0; i < frs.Count() && i < profileResultsInCodeChecks.Count(); i++)
            {
                if (basicCombo != null)
                {
                    // When a basic combination is given, SetResultsTo(value: 0) runs on the entry
                    // before fire data is attached. CalculateSleevedResults always passes one.
                    profileResultsInCodeChecks[i].SetResultsTo(value: 0);
                }

                profileResultsInCodeChecks[i].FireResistance = frs[i];
                // With the critical-temperature method, the fire entry reuses the ambient result
                // object and takes only C4D and C4U from the fire run. This changes that element
                // of profileResultsAmbient as well. When the purlin stability is not a sandwich
                // panel, C4D is set to 0.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    profileResultsInCodeChecks[i].FireResistance.ProfileResult = profileResultsAmbient[i];
                    if (data.PurlinStability.IsSandwichPanel())
                    {
                        profileResultsInCodeChecks[i].FireResistance.ProfileResult.C4D = profileResultsFire[i].C4D;
                        profileResultsInCodeChecks[i].FireResistance.ProfileResult.C4U = profileResultsFire[i].C4U;
                    }
                    else
                    {
                        profileResultsInCodeChecks[i].FireResistance.ProfileResult.C4D = 0;
                        profileResultsInCodeChecks[i].FireResistance.ProfileResult.C4U = profileResultsFire[i].C4U;
                    }
                }
                else
                {
                    // With any other method, the whole result from the fire run is used.
                    profileResultsInCodeChecks[i].FireResistance.ProfileResult = profileResultsFire[i];
                }
            }
        }

        /// <summary>
        /// For every support count and every profile, runs the code checks for each combination,
        /// one at a time. It then reduces the per-combination results to one extreme ProfileResult
        /// and attaches the extreme fire result when one exists.
        /// </summary>
        private static SameSpanResultsSleevedButt CalculateSleevedResults(
            SameSpanData data,
            InputParams analysisParams,
            IList<ProfileChars> profiles,
            IList<CombinationCritical> combinations)
        {
            ProfilesZ charProvider = ProfilesZ.GetInstance(data.CountryCode);
            var acm = new ProfileCheckCalculator3(charProvider.Fy, charProvider.E);
            double? dcBarCode = null;
            double? dcBarFire = null;
            NegativeDeflectionInfo negDefl = null;

            // The using block disposes the CheckKeys instance on every exit, including the return
            // inside it.
            using (CheckKeys fireCalc = new CheckKeys(data, data.CountryCode))
            {
                var supportCount = DataTools.GetStrutsCount(data.Struts);
                // Capacity is set for one result per pair of profile and support count. For
                // example, 8 profiles and 3 support counts give 24 results.
                var profileResults = new List<ProfileResult>(profiles.Count * supportCount.Count);
                var auxiliaryProfiles = new List<PurlinReportBase.ProfileGroupItem>();
                InputParams fireParams;

                foreach (var supportNumber in supportCount)
                {
                    foreach (var profile in profiles)
                    {
                        // The first list collects the results of all combinations. The second
                        // collects only fire combinations, so the fire extreme is found
                        // separately.
                        var resultsFromCombinations = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        var cdBarFireHelperList = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();

                        foreach (CombinationCritical combo in combinations)
                        {
                            // Fire combinations are skipped when there is no fire data or fire
                            // resistance is not enabled, so they reach neither list.
                            if (combo.LoadSituation.IsFire() &&
                                (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance()))
                            {
                                continue;
                            }

                            // make sure we don't switch the original. It would break stuff
                            var pp = profile;
                            // The doubled profile keeps the single profile's name, so results are
                            // reported under that name.
                            if (data.DoubleProfile)
                            {
                                pp = DataTools.GetDoubleProfile(profile);
                                pp.Name = profile.Name; // this is the profile we want to use
                            }

                            InputParams analysisParamsUls = null;
                            InputParams analysisParamsSls = null;
                            ProfileResult[] profileResultsInCodeChecks = null;
                            // Extended input and regular-slope roofs use one combined ULS
                            // parameter set with SLS null. Other roofs get separate Z and Y sets
                            // for the simple check.
                            if (data.IsExtendedInput || data.RoofType == RoofType.RegularSlope)
                            {
                                var loadCombinationList = new List<CombinationCritical> { combo };
                                analysisParamsUls = SameSpanController.GetInputParams(data, loadCombinationList, null);
                                profileResultsInCodeChecks = fireCalc.CalculateCombinations(acm, analysisParamsUls, analysisParamsSls, combo, null, pp, supportNumber);
                            }
                            else
                            {
                                analysisParamsUls = SameSpanController.GetInputParamsZ(data, new List<CombinationCritical> { combo }, null);
                                analysisParamsSls = SameSpanController.GetInputParamsY(data, new List<CombinationCritical> { combo }, null);
                                profileResultsInCodeChecks = fireCalc.CalculateSimple(acm, analysisParamsUls, analysisParamsSls, combo, pp, supportNumber);
                            }

                            if (data.FireResistanceData != null)
                            {
                                if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                                {
                                    // Only fire combinations get fire resistance applied. This
                                    // happens to the same result object that is also added to the
                                    // list of all combinations below.
                                    if (combo.LoadSituation.IsFire())
                                    {
                                        ApplyFireResistance(data: data, rf: null, charProvider: charProvider, acm: acm, fireCalc: fireCalc, currentComboIndex: supportNumber, profileChars: pp, profileResultsInCodeChecks: profileResultsInCodeChecks, comboList: new List<CombinationCritical> { combo }, basicCombo: combo);
                                        cdBarFireHelperList.Add((profileResultsInCodeChecks[0], negDefl, dcBarCode, dcBarFire, combo));
                                    }
                                }
                            }

                            // Only the first entry of the returned array is used for this pair of
                            // profile and support count.
                            resultsFromCombinations.Add((profileResultsInCodeChecks[0], negDefl, dcBarCode, dcBarFire, combo));
                        }

                        // The fire extreme replaces the combined result's FireResistance only when
                        // it has a ProfileResult. Otherwise the combined extreme's own fire data
                        // stays.
                        var res = CheckResultsHelper.CombineExtremeNew(resultsFromCombinations);
                        var fireRes = CheckResultsHelper.CombineExtremeFireNew(cdBarFireHelperList);
                        if (fireRes.Item1 != null && fireRes.Item1.ProfileResult != null)
                        {
                            res.Item1.FireResistance = fireRes.Item1;
                        }

                        profileResults.Add(res.Item1);
                    }
                }

                // The load note and grouped results are written only when the command-line
                // arguments contain the text of resource 5157.
                if (Pelvilor.Common.CommandLineArgs.Contains(TextResources.GetText(5157)))
                {
                    fireCalc.WriteLoadNote(data, true);
                    fireCalc.WriteGroupedResults(auxiliaryProfiles);
                }

                // Fire parameters are built from all combinations only when a fire type is set.
                // Otherwise null goes to CreateLoadingResults.
                fireParams = null;
                if (data.FireResistanceData != null)
                {
                    if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                        fireParams = SameSpanController.GetInputParamsFR(data, combinations, null);
                    }
                }

                SameSpanResultsSleevedButt sWAnalysisResults = new SameSpanResultsSleevedButt(profileResults, PurlinChecks.InputParamsFactory.CreateLoadingResults(analysisParams, fireParams), data.PurlinStability);
                sWAnalysisResults.System = data.System;
                sWAnalysisResults.CountryCode = data.CountryCode;
                // Load-case reactions are built from the same profile list the checks ran on.
                sWAnalysisResults.Reactions.ReactionsLoadCase =
                    BuildLoadCaseReactions(data, profiles, null);
                return sWAnalysisResults;
            }
        }

        /// <summary>
        /// When a second set of wind zones exists for pressure or uplift, runs the calculation on a
        /// clone for each enabled set and merges the results. Otherwise it runs once on the
        /// original data.
        /// </summary>
        private ISameSpanResults CalculateWithWindZones(SameSpanData data, IProfiles profs, IList<CombinationCritical> combinations)
        {
            if (data.WindZonesPressure2 != null || data.WindZonesUplift2 != null)
            {
                // The clone keeps the caller's data unchanged, since its first wind zones are
                // overwritten below.
                SameSpanData data1 = Pelvilor.Common.DataSerializer<SameSpanData>.Clone(data);
                SameSpanResultsExtended results1 = null;
                if (data.CalculateWindLoad)
                {
                    results1 = CalculateSameSpan(data1, profs, combinations);
                }

                // When the first wind load is disabled, results1 is still null here. Returning it
                // then gives a null result.
                if (!data.CalculateWindLoad2)
                {
                    return results1;
                }

                // The second zone sets and counts are copied into the first-set fields, so
                // CalculateSameSpan reads them without a separate code path.
                data1.WindZonesPressure = CopyWindZones(data1.WindZonesPressure2);
                data1.NumberOfWindZonesPressure = data1.NumberOfWindZonesPressure2;
                data1.WindZonesUplift = CopyWindZones(data1.WindZonesUplift2);
                data1.NumberOfWindZonesUplift = data1.NumberOfWindZonesUplift2;
                SameSpanResultsExtended results2 = CalculateSameSpan(data1, profs, combinations);
                // results1 can be null here when CalculateWindLoad is false.
                return MergeSameSpanResults(results1, results2);
            }

            // Without a second zone set, the original data is used directly with no clone.
            return CalculateSameSpan(data, profs, combinations);
        }
    }
}
