/*
 * Checks wall side rails against the critical load combinations and packages the governing results
 * by rail system. Calculate picks one of two routes: CalculateBase checks every candidate section
 * for every strut option, and CalculateExtended checks the three bays the user defined, each with
 * its own profile, wind and strut count. CalculateWall runs Calculate once per loading group on a
 * copy of the input. For each combination pair, wind inputs (Y axis) and cladding-weight inputs (Z
 * axis) go to the system's check class and may be rerun for fire. CheckResultsHelper then reduces
 * them to extreme results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Pelvilor.Resources.Properties;
using CI;
using CI.Geometry3D;
using PurlinChecks;

namespace Pelvilor.CalcController.SideRails
{
    /// <summary>
    /// Side-rail controller; both constructors pass the cancellation token, progress sink and
    /// working directory through to CalculationController.
    /// </summary>
    public class SideRailsCalculation : CalculationController
    {
        public SideRailsCalculation(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string projectWorkingDir) : base(ct, progress, projectWorkingDir)
        {
        }

        /// <summary>
        /// Convenience overload with no progress reporting and no working directory; both are
        /// passed as null.
        /// </summary>
        public SideRailsCalculation(CancellationToken ct) : this(ct, null, null)
        {
        }

        /// <summary>
        /// Accepts only SideRailsData2; any other object, including null, fails the pattern match
        /// and throws ArgumentNullException carrying the type name.
        /// </summary>
        public override ICheckResults Calculate(object model)
        {
            if (!(model is SideRailsData2 data))
            {
                throw new ArgumentNullException("SideRailsData2");
            }

            return Calculate(data);
        }

        /// <summary>
        /// IsExtendedInput selects the route. The extended route returns null when any bay has no
        /// profile name, so callers of this overload can receive null.
        /// </summary>
        public ISameSpanResults Calculate(SideRailsData2 data)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            ISameSpanResults result = data.IsExtendedInput ? CalculateExtended(data) : CalculateBase(data);
            sw.Stop();

            return result;
        }

        /// <summary>
        /// Each distinct group index in SideRailsLoadingGroups is processed once, in ascending
        /// order, and yields one SideRailResult. For example, groups [0, 0, 1] with data.BayCount 2
        /// give group 0 with two rails and BayCount 4, then group 1 with one rail and BayCount 2.
        /// </summary>
        public SideRailsResults CalculateWall(object model, SideRailsGeometry geometry)
        {
            if (!(model is SideRailsData2 data))
            {
                throw new ArgumentNullException("SideRailsData2");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Normal force survives only when it is enabled and the development-mode command-line
            // argument is present; otherwise it is zeroed on the caller's object, not on a copy.
            if (!data.IsNormalForceEnabled || !CommandLineArgs.Contains(Pelvilor.Resources.Properties.Resources.CommandLineArgs_DevelopmentMode))
            {
                data.NormalForce = 0; // enabled by cmd in UI 
            }
            var sideRailsResults = new SideRailsResults();
            // Country code and system are copied from the input so the result matches the current
            // settings.
            sideRailsResults.CountryCode = data.CountryCode; // set manually to correspond to settings
            sideRailsResults.System = data.TalvedexSystem; //set manually to correspond to settings

            // The per-group overrides below are written to d, the object returned by ShallowCopy,
            // while data is still read for the original BayCount on each pass.
            var d = data.ShallowCopy();
            // Wall rails run between columns without struts: strut count 0.
            d.Struts = Struts.S0;
            // Every rail group spans the full geometry width.
            d.BayLength = geometry.Width;
            foreach (var side in geometry.SideRailsLoadingGroups.Distinct().OrderBy(q => q))
            {
                var groupCount = geometry.SideRailsLoadingGroups.Count(q => q == side);
                // Centres come from the width map keyed by group index, so each group index must
                // be a key there or the indexer throws.
                d.Centres = geometry.SideRailsLoadingGroupsWidth[side];//of one sidewall
                // BayCount is recomputed from data on each pass rather than from d, so multipliers
                // do not build up across groups.
                d.BayCount = data.BayCount * groupCount;
                var result = Calculate(d);
                // Labels are 1-based: group index 0 becomes "... 1". Only sleeved/butt results
                // take the label; see SetName.
                SetName(result, $"{Pelvilor.Resources.Properties.Resources.SR_SideRailsGroupNameShort} {side + 1}");
                var areaResults = sideRailsResults.Data;
                var areaResult = new SideRailResult();
                areaResult.Results = result;
                areaResult.BeamsInGroup = groupCount;
                areaResults.Add(areaResult);
            }

            sw.Stop();

            return sideRailsResults;
        }

        /// <summary>
        /// Writes the name onto every profile result, but only for SameSpanResultsSleevedButt; any
        /// other result type passes through unchanged.
        /// </summary>
        private static void SetName(ISameSpanResults result, string name)
        {
            if (result is SameSpanResultsSleevedButt r)
            {
                r.ProfileResults.ForEach(q => q.Name = name);
            }
        }

        /// <summary>
        /// Maps the rail system to its check class. Selsalix has no check class here, so reaching
        /// this with Selsalix throws.
        /// </summary>
        private static SideRailCheckBase GetProfileSelector(SideRailsData2 data, IProfiles profiles)
        {
            switch (data.TalvedexSystem)
            {
                case TalvedexSystem.Butt:
                    return new SideRailBendingCheck(data, profiles);
                case TalvedexSystem.Sleeved:
                    return new ProfileBucklingCheck(data, profiles);
                case TalvedexSystem.Heb:
                    return new SideRailCheck(data, profiles);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Butt and Sleeved keep the full result list in one SameSpanResultsSleevedButt with no
        /// stability restriction. Heb and Selsalix split the list into end and inner arrays. Any
        /// other system throws NotSupportedException.
        /// </summary>
        private static ISameSpanResults GetTalvedexSameSpanResult(TalvedexSystem system, CountryCode countryCode, IList<ProfileResult> profileResults, IList<LoadingResult> loadingResults)
        {
            switch (system)
            {
                case TalvedexSystem.Butt:
                case TalvedexSystem.Sleeved:
                {
                    var sleevedButtResult = new SameSpanResultsSleevedButt(profileResults, loadingResults, StabilityRestriction.None);
                    sleevedButtResult.System = system;
                    sleevedButtResult.CountryCode = countryCode;
                    return sleevedButtResult;
                }
                case TalvedexSystem.Heb:
                case TalvedexSystem.Selsalix:
                {
                    var hebSelsalixResult = new SameSpanResultsHebSelsalix();
                    // For TT-stitched and Selsalix the profile results are assumed to alternate,
                    // with even positions for end bays and odd positions for internal bays; for
                    // example [e0, i0, e1, i1] splits into end [e0, e1] and internal [i0, i1].
                    hebSelsalixResult.ProfileResultsEnd = profileResults.Where((q, i) => i % 2 == 0).ToArray();
                    hebSelsalixResult.ProfileResultsInner = profileResults.Where((q, i) => i % 2 != 0).ToArray();
                    hebSelsalixResult.LoadingResults = loadingResults;
                    hebSelsalixResult.System = system;
                    hebSelsalixResult.CountryCode = countryCode;
                    return hebSelsalixResult;
                }
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns null as soon as any bay has a missing or empty profile name. The loop below
        /// reads ExtendedData[0..2], so ExtendedData must hold at least three entries.
        /// </summary>
        private ISameSpanResults CalculateExtended(SideRailsData2 data)
        {
            if (data.ExtendedData?.Any(q => string.IsNullOrEmpty(q.Profile)) == true)
            {
                return null;
            }

            if (!data.IsNormalForceEnabled || !CommandLineArgs.Contains(Pelvilor.Resources.Properties.Resources.CommandLineArgs_DevelopmentMode))
            {
                data.NormalForce = 0; // enabled by cmd in UI 
            }

            // Both lists are filled in bay order, one profile result and one loading result per
            // bay.
            var result = new SameSpanResultsExtended {LoadingResults = new List<LoadingResult>(3), ProfileResults = new List<ProfileResult>(3)};
            result.System = data.TalvedexSystem;
            result.CountryCode = data.CountryCode;
            var sameSpanResults = result;
            // Each pair holds a vertical combination (Item1, used on the Z axis and tested for
            // fire) and a wind combination (Item2, used on the Y axis).
            var combinations = GetCriticalCombinations(data);

            double? aursWind = null, arsdWind = null;
            NegativeDeflectionInfo negativeDeflectionInfo = null;

            for (var index = 0; index < 3; index++)
            {
                // Each bay works on its own copy carrying that bay's wind pressure and uplift,
                // which the check class receives.
                var sameSpan = data.ShallowCopy();
                sameSpan.WindPressure = data.ExtendedData[index].WindPressure;
                sameSpan.WindUplift = data.ExtendedData[index].WindUplift;

                var profileName = data.ExtendedData[index].Profile;
                // The profile family is resolved from the bay's profile name and the country, and
                // the check class is then chosen for the system.
                var profiles = ProfilesExtensions.GetProfiles(ProfilesExtensions.GetProfileType(profileName, sameSpan.CountryCode), sameSpan.CountryCode);
                var calc = GetProfileSelector(sameSpan, profiles);
                var resultCurrent = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                var resultCurrentFire = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                // Loading inputs over all wind combinations for this bay; they only feed this
                // bay's loading result after the loop.
                var results = GetInputParams(data, Axis.Y, combinations.Select(q => q.Item2).ToList(), index);
                foreach (var (combinationCritical, combinationCritical1) in combinations)
                {
                    // Fire combinations are skipped entirely unless fire resistance is configured.
                    if (combinationCritical.LoadSituation.IsFire() && (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance()))
                    {
                        continue;
                    }
                    // Inputs for this pair alone: wind on Y from Item2, cladding weight on Z from
                    // Item1, both taken at the current bay.
                    var resultsFR = GetInputParams(data, Axis.Y, new List<CombinationCritical> { combinationCritical1 }, index);
                    var resultsSLS = GetInputParams(data, Axis.Z, new List<CombinationCritical> { combinationCritical }, index);
                    var profileChars = profiles[profileName];

                    // The strut count comes from the bay entry, not from data.Struts, so bays can
                    // differ.
                    var strutCount = sameSpan.ExtendedData[index].StrutsCount;
                    
                    // The ambient calculator is built from the family's yield strength and elastic
                    // modulus.
                    var shearDist = new ProfileCheckCalculator3(profiles.Fy, profiles.E);
                    var profileResult = calc.CalculateResults(shearDist, resultsFR, resultsSLS, profileChars, strutCount);

                    // CalcFireClass changes the entries of profileResult in place, so the
                    // selection and the assignments after it see the fire data it attaches.
                    if (combinationCritical.LoadSituation.IsFire())
                    {
                        if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                        {
                            CalcFireClass(data, profiles, shearDist, calc, strutCount, profileChars, (combinationCritical, combinationCritical1), profileResult, index);
                            
                            resultCurrentFire.Add((GetSelectedProfileResult(profileResult, data.TalvedexSystem, index), negativeDeflectionInfo, aursWind, arsdWind, combinationCritical));
                            
                            // The fire-input critical combinations are written onto the fire
                            // result of element 0.
                            var resFRwind1 = GetInputParamsFR(data, Axis.Y, new List<CombinationCritical> { combinationCritical1 }, index);
                            profileResult[0].FireResistance.ProfileResult.CombinationCriticalDownLoad = resFRwind1.CombinationCriticalDownLoad;
                            profileResult[0].FireResistance.ProfileResult.CombinationCriticalUplift = resFRwind1.CombinationCriticalUplift;
                        }
                    }

                    // Picks the element that represents this bay (see GetSelectedProfileResult)
                    // and stamps it with the combinations that governed the Z-axis inputs.
                    var profileResult1 = GetSelectedProfileResult(profileResult, data.TalvedexSystem, index);
                    profileResult1.CombinationCriticalDownLoad = resultsSLS.CombinationCriticalDownLoad;
                    profileResult1.CombinationCriticalUplift = resultsSLS.CombinationCriticalUplift;
                    resultCurrent.Add((profileResult1, negativeDeflectionInfo, aursWind, arsdWind, combinationCritical));
                }
                // The per-combination results are reduced to extremes. The fire extreme is
                // attached only when it actually produced a profile result.
                var result1Max = CheckResultsHelper.CombineExtremeNew(resultCurrent.ToList());
                var result1MaxFire = CheckResultsHelper.CombineExtremeFireNew(resultCurrentFire);
                if (result1MaxFire.Item1?.ProfileResult != null)
                {
                    result1Max.Item1.FireResistance = result1MaxFire.Item1;
                }
                sameSpanResults.ProfileResults.Add(result1Max.Item1);
                InputParams result2;
                result2 = null;
                // Fire loading inputs exist only when a fire type other than None is set;
                // otherwise GetLoadingResult receives null.
                if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    result2 = GetInputParamsFR(data, Axis.Y, combinations.Select(q => q.Item2).ToList(), index);
                }
                sameSpanResults.LoadingResults.Add(results.GetLoadingResult(result2));
            }

            return sameSpanResults;
        }

        /// <summary>
        /// Runs the check class twice on the fire inputs: once with the ambient calculator, whose
        /// output feeds CalculateAllResistances, and once with the fire calculator. Entries are
        /// paired up to the shorter of the two arrays, and each profileResult entry is reset and
        /// given its fire resistance. data.FireResistanceData must be non-null because it is
        /// dereferenced here.
        /// </summary>
        private static void CalcFireClass(SideRailsData2 data, IProfiles profiles, ProfileCheckCalculator3 shearDist, SideRailCheckBase calc, int strutCount, ProfileChars profileChars, (CombinationCritical, CombinationCritical) combinations, ProfileResult[] profileResult, int? index = default)
        {
            var inputsWind = GetInputParamsFR(data, Axis.Y, new List<CombinationCritical> { combinations.Item2 }, index);
            var inputsVertical = GetInputParamsFR(data, Axis.Z, new List<CombinationCritical> { combinations.Item1 }, index);
            var fireShearDist = new ProfileFireCalculation(new SteelTemperatureCalculator(), profiles.Fy, profiles.E);
            var fireProfileResult = calc.CalculateResults(shearDist, inputsWind, inputsVertical, profileChars, strutCount);
            var fireCalc = fireShearDist.CalculateAllResistances(profileChars, fireProfileResult, data.FireResistanceData, false, false);

            var profileResult1 = calc.CalculateResults(fireShearDist, inputsWind, inputsVertical, profileChars, strutCount);
            
            // Stops at the shorter of the two arrays, so extra entries in either one are left
            // untouched.
            for (int i = 0; i < fireCalc.Count() && i < profileResult.Count(); i++)
            {
                profileResult[i].SetResultsTo(0);
                profileResult[i].FireResistance = fireCalc[i];
                // In the critical-temperature method the ambient-under-fire-loads result is kept, but
                // the C4D and C4U values are taken from the fire calculator run.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    profileResult[i].FireResistance.ProfileResult = fireProfileResult[i];
                    profileResult[i].FireResistance.ProfileResult.C4D = profileResult1[i].C4D;
                    profileResult[i].FireResistance.ProfileResult.C4U = profileResult1[i].C4U;
                }
                else
                {
                    // In every other fire method the fire result is the whole fire-calculator
                    // result for that element.
                    profileResult[i].FireResistance.ProfileResult = profileResult1[i];
                }
            }
        }

        /// <summary>
        /// The int parameter is the bay index. For Heb, bay 0 takes element 0 and bays 1 and 2 take
        /// element 1, so the check must return at least two results. Every other system always
        /// takes element 0.
        /// </summary>
        private ProfileResult GetSelectedProfileResult(ProfileResult[] profileResults, TalvedexSystem system, int data)
        {
            if (system == TalvedexSystem.Heb)
            {
                if (data > 0) return profileResults[1];
            }
            return profileResults[0];
        }

        /// <summary>
        /// ULS, SLS and accidental combinations are joined in that order, and the provider is
        /// called with CombinationStructure.Wall to reduce them to critical pairs.
        /// </summary>
        public static IList<(CombinationCritical, CombinationCritical)> GetCriticalCombinations(SideRailsData2 data)
        {
            var combList = new List<Combination>();
            combList.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combList.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combList.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);
            return GetCriticalProvider.GetEavesCriticalLoadCombination(data.CountryCode, CombinationStructure.Wall, combList, data.CombinationsAndLoadCases.LoadCases);
        }

        /// <summary>
        /// Builds the candidate families, checks each family, strut option and section against
        /// every combination pair, and keeps the extreme result for each.
        /// </summary>
        private ISameSpanResults CalculateBase(SideRailsData2 data)
        {
            if (!data.IsNormalForceEnabled || !CommandLineArgs.Contains(Pelvilor.Resources.Properties.Resources.CommandLineArgs_DevelopmentMode))
            {
                data.NormalForce = 0; // enabled by cmd in UI 
            }
            var profilesList = new List<IProfiles>(3);
            // Family order matters because Heb later reports the first family. Heb adds C only for
            // NZ and AU, and every other system adds C. Butt adds Cp, all systems add Z, and Butt
            // outside NZ adds F, plus FU in development mode. Example: Butt in NZ gives C, Cp, Z;
            // Heb in another country gives Z only.
            if (data.TalvedexSystem == TalvedexSystem.Heb)
            {
                if (data.CountryCode == CountryCode.NZ || data.CountryCode == CountryCode.AU)
                {
                    profilesList.Add(ProfilesC.GetInstance(data.CountryCode));
                }
            }
            else
            {
                profilesList.Add(ProfilesC.GetInstance(data.CountryCode));
            }

            if (data.TalvedexSystem == TalvedexSystem.Butt)
            {
                profilesList.Add(ProfilesCp.GetInstance(data.CountryCode));
            }

            profilesList.Add(ProfilesZ.GetInstance(data.CountryCode));
            if (data.TalvedexSystem == TalvedexSystem.Butt)
            {
                bool isEnableUpliftStitchedProfile = CommandLineArgs.Contains(Pelvilor.Resources.Properties.Resources.CommandLineArgs_DevelopmentMode);
                if (data.CountryCode != CountryCode.NZ)
                {
                    profilesList.Add(ProfilesF.GetInstance(data.CountryCode));
                    if (isEnableUpliftStitchedProfile)
                    {
                        profilesList.Add(ProfilesFU.GetInstance(data.CountryCode));
                    }
                }
            }

            var combinations = GetCriticalCombinations(data);
            // Aggregate inputs over all combinations; the wind-side inputs supply the loading
            // results for the packaged output.
            var inputWind = GetInputParams(data, Axis.Y, combinations.Select(q => q.Item2).ToList());
            var intputGravity = GetInputParams(data, Axis.Z, combinations.Select(q => q.Item1).ToList());

            // Each section is checked once per strut count derived from the Struts setting.
            var struts = DataTools.GetStrutsCount(data.Struts);

            double? aursWind = null, arsdWind = null;
            NegativeDeflectionInfo negativeDeflectionInfo = null;
            // The capacity assumes one result per section and strut; uplift entries can add more,
            // and the list grows as needed.
            List<ProfileResult> resultsList =
                new List<ProfileResult>(profilesList.Sum(q => q.Count) * struts.Count);

            foreach (var profiles in profilesList)
            {
                // Some families are trimmed by section height before checking, depending on the
                // system.
                var profileCharsList = GetProfileCharList(profiles, data.TalvedexSystem);

                var calc = GetProfileSelector(data, profiles);
                var shearDist = new ProfileCheckCalculator3(profiles.Fy, profiles.E);

                foreach (var strut in struts)
                {
                    foreach (var profileChars in profileCharsList)
                    {
                        List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> resultCurrent =
                            new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> resultCurrentFire =
                            new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> resultCurrentUplift =
                            new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> resultCurrentUpliftFire =
                            new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        foreach (var (combinationCritical, combinationCritical1) in combinations)
                        {
                            if (combinationCritical.LoadSituation.IsFire() && (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance()))
                            {
                                continue;
                            }
                            var resultsFR = GetInputParams(data, Axis.Y, new List<CombinationCritical> { combinationCritical1 });
                            var resultsSLS = GetInputParams(data, Axis.Z, new List<CombinationCritical> { combinationCritical });

                            // The check returns one result, or two when it also reports an uplift
                            // (second) result; both are handled below.
                            var profileResult = calc.CalculateResults(shearDist, resultsFR, resultsSLS, profileChars, strut);
                            
                            if (data.FireResistanceData.IsFireResistance() && combinationCritical.LoadSituation.IsFire())
                            {
                                CalcFireClass(data, profiles, shearDist, calc, strut, profileChars, (combinationCritical, combinationCritical1), profileResult, index: default);
                                // Fire extremes are collected separately for the downward and
                                // uplift results so each can be attached to its own ambient
                                // extreme.
                                resultCurrentFire.Add((profileResult[0], negativeDeflectionInfo, aursWind, arsdWind, combinationCritical));
                                if (profileResult.Count() == 2)
                                    resultCurrentUpliftFire.Add((profileResult[1], negativeDeflectionInfo, aursWind, arsdWind, combinationCritical));
                            }
                            // The downward and uplift results both carry the downward, uplift and
                            // SLS combination names from the Z-axis inputs.
                            profileResult[0].CombinationCriticalDownLoad = resultsSLS.CombinationCriticalDownLoad;
                            profileResult[0].CombinationCriticalUplift = resultsSLS.CombinationCriticalUplift;
                            profileResult[0].CombinationCriticalSLS = resultsSLS.CombinationCriticalSLS;
                            resultCurrent.Add((profileResult[0], negativeDeflectionInfo, aursWind, arsdWind, combinationCritical));
                            if (profileResult.Count() == 2)
                            {
                                profileResult[1].CombinationCriticalDownLoad = resultsSLS.CombinationCriticalDownLoad;
                                profileResult[1].CombinationCriticalUplift = resultsSLS.CombinationCriticalUplift;
                                profileResult[1].CombinationCriticalSLS = resultsSLS.CombinationCriticalSLS;
                                resultCurrentUplift.Add((profileResult[1], negativeDeflectionInfo, aursWind, arsdWind, combinationCritical));
                            }
                        }
                        // Each section and strut pair adds its downward extreme and then, when
                        // present, its uplift extreme. This keeps the order down, up, down, up...
                        // that the Heb split depends on.
                        var resultDownLift = CheckResultsHelper.CombineExtremeNew(resultCurrent.ToList());
                        var resultDownLiftFire = CheckResultsHelper.CombineExtremeFireNew(resultCurrentFire);
                        if (resultDownLiftFire.Item1?.ProfileResult != null)
                        {
                            resultDownLift.Item1.FireResistance = resultDownLiftFire.Item1;
                        }
                        resultsList.Add(resultDownLift.Item1);
                        if (resultCurrentUplift.Any())
                        {
                            var resultUplift = CheckResultsHelper.CombineExtremeNew(resultCurrentUplift.ToList());
                            var resultUpliftFire = CheckResultsHelper.CombineExtremeFireNew(resultCurrentUpliftFire);
                            if (resultUpliftFire.Item1?.ProfileResult != null)
                            {
                                resultUplift.Item1.FireResistance = resultUpliftFire.Item1;
                            }
                            resultsList.Add(resultUplift.Item1);
                        }
                    }
                }
            }

            // Fire loading inputs are built only with fire resistance, from the wind members of
            // the pairs on the Y axis; otherwise null is passed on.
            InputParams fireInputGravity = null;
            if (data.FireResistanceData.IsFireResistance())
            {
                fireInputGravity = GetInputParamsFR(data, Axis.Y, combinations.Select(q => q.Item2).ToList());
            }

            var result = GetTalvedexSameSpanResult(data.TalvedexSystem, data.CountryCode, resultsList, inputWind.GetSameSpanResult(fireInputGravity));
            // Heb reports the first family's type: C for NZ and AU, otherwise Z. Z is always
            // added, so the list is never empty here.
            if (data.TalvedexSystem == TalvedexSystem.Heb)
            {
                result.SelectedProfileType = profilesList.FirstOrDefault().Type;
            }

            return result;
        }

        /// <summary>
        /// Non-Butt Z sections are kept only when their height is below 0.431, and Heb or Sleeved C
        /// sections only below 0.4. The comparisons are strict, so a C section of height exactly
        /// 0.4 is dropped. Butt keeps every section.
        /// </summary>
        private static IEnumerable<ProfileChars> GetProfileCharList(IProfiles profiles, TalvedexSystem system)
        {
            if (system != TalvedexSystem.Butt && profiles.Type == ProfileType.Z)
            {
                return profiles.Values.Where(q => q[ProfileChar.Height] < 0.431);
            }

            if ((system == TalvedexSystem.Heb || system == TalvedexSystem.Sleeved) && profiles.Type == ProfileType.C)
            {
                return profiles.Values.Where(q => q[ProfileChar.Height] < 0.4);
            }

            return profiles.Values;
        }

        /// <summary>
        /// Y axis uses the wind loads at the full rail centres. Z axis uses cladding weight with
        /// the width scaled by CWRF, or by 0.5 when CWRF is 0. Example: centres 1.8 with CWRF 0
        /// gives 0.9. The deflection limit is passed for both slots, and the axial force comes from
        /// GetNed.
        /// </summary>
        public static InputParams GetInputParams(SideRailsData2 data, Axis axis, IList<CombinationCritical> combinations, int? bayIndex = default)
        {
            double loadingWidth = data.Centres;
            IDictionary<TypeOfLoadCase, double> loadings;
            if (axis == Axis.Y)
            {
                loadings = GetLoadingsY(data, bayIndex);
            }
            else
            {
                loadings = GetLoadingsZ(data);
                loadingWidth *= data.CalculationSettings.CWRF == 0 ? 0.5 : data.CalculationSettings.CWRF;
            }

            return loadings.CalculateInputParams(loadingWidth, combinations, data.DeflectionLimit, data.DeflectionLimit,
                GetNed(data), 0F, false);
        }

        /// <summary>
        /// Same loads and widths as GetInputParams, but it calls the fire variant, passes axial
        /// force from the fire data and 0.2F instead of 0F. FireResistanceData must be non-null.
        /// </summary>
        public static InputParams GetInputParamsFR(SideRailsData2 data, Axis axis, IList<CombinationCritical> combinations, int? bayIndex = default)
        {
            double loadingWidth = data.Centres;
            IDictionary<TypeOfLoadCase, double> loadings;
            if (axis == Axis.Y)
            {
                loadings = GetLoadingsY(data, bayIndex);
            }
            else
            {
                loadings = GetLoadingsZ(data);
                loadingWidth *= data.CalculationSettings.CWRF == 0 ? 0.5 : data.CalculationSettings.CWRF;
            }

            return loadings.CalculateInputParamsFR(loadingWidth, combinations, data.DeflectionLimit, data.DeflectionLimit,
                data.FireResistanceData.GetNedFR(), 0.2F, false);
        }

        /// <summary>
        /// Only the enabled flag is checked here. The development-mode gate is applied earlier by
        /// zeroing NormalForce on the input.
        /// </summary>
        public static double GetNed(SideRailsData2 data)
        {
            if (data.IsNormalForceEnabled)
            {
                return data.NormalForce;
            }

            return 0d;
        }

        /// <summary>
        /// The vertical loading is cladding self-weight alone, under DLw.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsZ(SideRailsData2 data)
        {
            IDictionary<TypeOfLoadCase, double> loadings = new Dictionary<TypeOfLoadCase, double>();
            loadings.Add(TypeOfLoadCase.DLw, data.CladdingWeight);

            return loadings;
        }

        /// <summary>
        /// Uplift is stored negated, opposite in sign to pressure. Example: pressure 0.8 and uplift
        /// 0.6 give WPw 0.8 and WUw -0.6. With a bay index the values come from that ExtendedData
        /// entry instead of the global fields.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsY(SideRailsData2 data, int? bayIndex = default)
        {
            IDictionary<TypeOfLoadCase, double> loadingsY = new Dictionary<TypeOfLoadCase, double>();
            if (!bayIndex.HasValue)
            {
                loadingsY.Add(TypeOfLoadCase.WPw, data.WindPressure);
                loadingsY.Add(TypeOfLoadCase.WUw, -data.WindUplift);
            }
            else
            {
                loadingsY.Add(TypeOfLoadCase.WPw, data.ExtendedData[bayIndex.Value].WindPressure);
                loadingsY.Add(TypeOfLoadCase.WUw, -data.ExtendedData[bayIndex.Value].WindUplift);
            }

            return loadingsY;
        }
    }
}
