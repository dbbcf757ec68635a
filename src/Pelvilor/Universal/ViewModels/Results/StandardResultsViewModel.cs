/*
 * Presents the level results of a universal-module calculation as one row per beam, lets the user
 * choose depth groups and profile types per level, and lets the user step a beam's cross-section
 * up or down before re-running the checks. Setting CalculationUniversalModuleData feeds Results.
 * The Results setter reads the level-0 beam checks and derives MaxLevel. It then seeds the three
 * depth selections from each beam's profile height, builds the row view models and fills the
 * offered profile types. The depth option lists are cached in fields, set to null when an upstream
 * choice changes and rebuilt lazily by their getters, while initializeCombo holds those getters
 * off until the Results setter releases them. Scroll maps every row to a cross-section from its
 * level's selected group and swaps the current row's entry for its neighbour in sorted order. When
 * every row has a profile, it runs UniversalModuleController.CheckForLevel and writes the outcome
 * back into level 0 of the shared results.
 */
#region using

using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Point = System.Windows.Point;

#endregion

namespace Pelvilor.Universal.ViewModels.Results
{
    /// <summary>
    /// The level stored on each row decides which selection and candidate list it uses: Level equal
    /// to MaxLevel takes ProfileDepth and the primary type, MaxLevel - 1 takes ProfileDepth1 and
    /// MaxLevel - 2 takes ProfileDepth2, both with the secondary type.
    /// </summary>
    public sealed class StandardResultsViewModel : ResultsViewModel
    {
        /// <summary>
        /// Backing fields for the primary and secondary profile types; the Results setter writes
        /// them straight from the calculation data so that the property setters' list rebuild and
        /// re-check do not run.
        /// </summary>
        private ProfileType _profileTypeSecondary;
        private ProfileType _profileType;
        private IEnumerable<ProfileType> _profileTypesSecondary;
        /// <summary>
        /// Sorted distinct heights of the primary type's cross-sections, built on the first read of
        /// AllHeights.
        /// </summary>
        private List<double> allHeights;
        /// <summary>
        /// Source of the country, data system, geometry, combinations and results; most members
        /// read it without a null check, so it has to be set before they run.
        /// </summary>
        private CalculationUniversalModuleData calculationUniversalModuleData;
        /// <summary>
        /// Selected depth-group names: profileDepth for the primary level, profileDepth1 for the
        /// level just below it and profileDepth2 for the level below that.
        /// </summary>
        private string profileDepth;
        private string profileDepth1;
        private string profileDepth2;
        /// <summary>
        /// Cached option lists for the three selections; null means the matching getter builds the
        /// list on its next read, unless initializeCombo is set.
        /// </summary>
        private IEnumerable<string> profileDepths;
        private IEnumerable<string> profileDepths1;
        private IEnumerable<string> profileDepths2;
        private UniversalModuleResults results;
        /// <summary>
        /// Cross-sections keyed by profile name, loaded in the Results setter; Scroll reads a row's
        /// current width from here as Values[11].
        /// </summary>
        private Dictionary<string, ProfileChars> allCss;
        /// <summary>
        /// Highest Level among the level-0 beam checks; beams at this level are primary and the
        /// levels below it are secondary.
        /// </summary>
        private int maxLevel;
        /// <summary>
        /// While true, the three depth-list getters return their cached field, even when it is
        /// null, instead of building a list.
        /// </summary>
        private bool initializeCombo;
        /// <summary>
        /// Sum of the displayed rows' weights, written by GenerateResViewModel.
        /// </summary>
        private double totalWeight;
        private UniversalDataSystem universalDataSystem;

        public Dictionary<string, ProfileChars> AllCss
        {
            get => allCss;
            private set
            {
                if (Equals(allCss, value))
                {
                    return;
                }

                allCss = value;
                OnPropertyChanged(nameof(AllCss));
            }
        }
        /// <summary>
        /// Swapping the data drops all three cached lists and holds their getters off. The
        /// notifications below therefore show empty selectors until the Results setter has read the
        /// new results and cleared initializeCombo.
        /// </summary>
        public CalculationUniversalModuleData CalculationUniversalModuleData
        {
            get => calculationUniversalModuleData;
            set
            {
                if (Equals(calculationUniversalModuleData, value))
                {
                    return;
                }

                initializeCombo = true;
                profileDepths = null;
                profileDepths1 = null;
                profileDepths2 = null;
                calculationUniversalModuleData = value;
                OnPropertyChanged(nameof(ProfileDepths));
                OnPropertyChanged(nameof(ProfileDepth));
                OnPropertyChanged(nameof(ProfileDepths1));
                OnPropertyChanged(nameof(ProfileDepth1));
                OnPropertyChanged(nameof(ProfileDepths2));
                OnPropertyChanged(nameof(ProfileDepth2));
                OnPropertyChanged(nameof(AllHeights));
                OnPropertyChanged(nameof(CalculationUniversalModuleData));

                // A results object of another type casts to null here, which clears the rows
                // through the Results setter.
                if (value != null)
                {
                    Results = calculationUniversalModuleData.Results as UniversalModuleResults;
                }
            }
        }

        /// <summary>
        /// The first secondary selector is shown whenever at least one level lies below the primary
        /// one, that is MaxLevel 1 or 2; the second secondary selector only appears with MaxLevel
        /// 2.
        /// </summary>
        public Visibility Is1LevelVisible
        {
            get
            {
                if (MaxLevel == 1 || MaxLevel == 2)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility Is2LevelVisible
        {
            get
            {
                if (MaxLevel == 2)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Changing the level count changes both visibility flags, hence the extra notifications.
        /// </summary>
        public int MaxLevel
        {
            get => maxLevel;
            private set
            {
                if (maxLevel == value)
                {
                    return;
                }

                maxLevel = value;
                OnPropertyChanged(nameof(Is1LevelVisible));
                OnPropertyChanged(nameof(Is2LevelVisible));
                OnPropertyChanged(nameof(MaxLevel));
            }
        }

        /// <summary>
        /// While a list is cached, the getter returns the stored name only if the list contains it,
        /// so a selector is not handed a value outside its items. For example, with list 150, 250
        /// and stored 200 it returns null.
        /// </summary>
        public string ProfileDepth
        {
            get => (profileDepths != null) ? profileDepths.FirstOrDefault(c => c == profileDepth) : profileDepth;
            set
            {
                // A null value is ignored, so a selector clearing its choice while its items
                // change does not wipe the stored depth.
                if (profileDepth == value || value == null)
                {
                    return;
                }

                profileDepth = value;
                OnPropertyChanged(nameof(ProfileDepth));
                // The first secondary list depends on this depth and the second on the first, so
                // both are dropped and rebuilt in that order. A secondary selection is kept while
                // it is still offered; otherwise it is replaced by the list's first entry, or by
                // null when the list is empty.
                profileDepths1 = null;
                profileDepths2 = null;
                RaisePropertyChanged(nameof(ProfileDepths));
                RaisePropertyChanged(nameof(ProfileDepths1));
                if (!ProfileDepths1.Contains(profileDepth1))
                {
                    profileDepth1 = ProfileDepths1.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth1));
                }
                RaisePropertyChanged(nameof(ProfileDepths2));
                if (!ProfileDepths2.Contains(profileDepth2))
                {
                    profileDepth2 = ProfileDepths2.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth2));
                }
                // Scroll(0) steps no profile: it maps each row into the newly selected depth
                // groups and re-runs the checks with that mapping.
                calculationUniversalModuleData.ViewModel.OnResetProfileType();
                Scroll(0);
            }
        }
        public string ProfileDepth1
        {
            get => (profileDepths1 != null) ? profileDepths1.FirstOrDefault(c => c == profileDepth1) : profileDepth1;
            set
            {
                if (profileDepth1 == value || value == null)
                {
                    return;
                }

                profileDepth1 = value;
                OnPropertyChanged(nameof(ProfileDepth1));
                // Only the second secondary list depends on this depth, so the primary and first
                // secondary lists stay cached.
                profileDepths2 = null;
                RaisePropertyChanged(nameof(ProfileDepths2));
                if (!ProfileDepths2.Contains(profileDepth2))
                {
                    profileDepth2 = ProfileDepths2.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth2));
                }
                RaisePropertyChanged(nameof(ProfileDepth2));
                calculationUniversalModuleData?.ViewModel.OnResetProfileType();
                Scroll(0);
            }
        }
        public string ProfileDepth2
        {
            get => (profileDepths2 != null) ? profileDepths2.FirstOrDefault(c => c == profileDepth2) : profileDepth2;
            set
            {
                if (profileDepth2 == value || value == null)
                {
                    return;
                }

                // The last selection has no dependent list, so only the view model reset and the
                // re-check follow.
                profileDepth2 = value;
                OnPropertyChanged(nameof(ProfileDepth2));
                calculationUniversalModuleData?.ViewModel.OnResetProfileType();
                Scroll(0);
            }
        }

        public IEnumerable<string> ProfileDepths
        {
            get
            {
                // Built from the primary type's depth groups for the current country and data
                // system. Names are sorted as text, not as numbers, so if names of different
                // lengths occur, "90" sorts after "300".
                if (profileDepths == null && calculationUniversalModuleData != null && !initializeCombo)
                {
                    var result =
                        UniversalModuleController.GetGroupOfProfilesDepth(GetAllProfilesDepth(
                            calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileType)).Select(p => p.Name).ToList();
                    result.Sort();
                    profileDepths = result;
                }


                return profileDepths;
            }
        }

        public IEnumerable<string> ProfileDepths1
        {
            get
            {
                if (profileDepths1 == null && !initializeCombo)
                {
                    // Without results or a primary depth, a fresh empty list is returned and
                    // nothing is cached, so the list is built once both exist.
                    if (Results == null || string.IsNullOrEmpty(ProfileDepth))
                    {
                        return new List<string>();
                    }
                    // Offers the secondary type's groups whose depth falls inside the selected
                    // primary group's range, as computed by GetDependsList.
                    profileDepths1 = GetDependsList(ProfileDepth, ProfileType, ProfileTypeSecondary);
                }
                return profileDepths1;
            }
        }

        public IEnumerable<string> ProfileDepths2
        {
            get
            {
                if (profileDepths2 == null && !initializeCombo)
                {
                    if (Results == null)
                    {
                        return new List<string>();
                    }
                    // The second secondary list is bounded by the first secondary selection, and
                    // both sides of the range test use the secondary type.
                    profileDepths2 = GetDependsList(ProfileDepth1, ProfileTypeSecondary, ProfileTypeSecondary);
                }
                return profileDepths2;
            }
        }

        public ProfileType ProfileTypeSecondary
        {
            get => _profileTypeSecondary;
            set
            {
                if (_profileTypeSecondary == value)
                {
                    return;
                }
                // None is ignored and not stored.
                if (value == ProfileType.None)
                {
                    return;
                }

                SetProperty(ref _profileTypeSecondary, value);
                profileDepths1 = null;
                profileDepths2 = null;
                RaisePropertyChanged(nameof(ProfileDepths));
                RaisePropertyChanged(nameof(ProfileDepths1));
                if (!ProfileDepths1.Contains(profileDepth1))
                {
                    profileDepth1 = ProfileDepths1.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth1));
                }
                RaisePropertyChanged(nameof(ProfileDepths2));
                if (!ProfileDepths2.Contains(profileDepth2))
                {
                    profileDepth2 = ProfileDepths2.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth2));
                }

                // Collects every cross-section of the new secondary type whose Values[6] equals
                // one of its groups' depth strings divided by 1000; a depth entry of "250" matches
                // 0.25 within 1e-10. Only when at least one matches is the type pushed to the
                // calculation view model and the checks re-run.
                var testCss = GetAllProfilesDepth(
                    calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileTypeSecondary);
                var groupOfProfile = UniversalModuleController.GetGroupOfProfilesDepth(testCss);
                var allCsss = new List<KeyValuePair<string, ProfileChars>>();
                foreach (var item in groupOfProfile)
                {
                    // This loop variable is a single depth string and hides the field of the same
                    // name inside the loop.
                    foreach (var profileDepths in item.ProfileDepths)
                    {
                        allCsss.AddRange(testCss.ToList().Where(c => (c.Value.Values[6]).IsEqual(Convert.ToDouble(profileDepths) / 1000, 1e-10)).ToList());
                    }
                }
                if (allCsss.Any())
                {
                    // The ordered BeamChecks are taken from level 0. Selection moves to the first
                    // member that is not primary, so that Scroll acts on a secondary member. The
                    // position is BeamId - 1, which assumes that ids start at 1 and have no gaps.
                    // With a single level there is no such member and the selection stays.
                    var beams = results.LevelResults[0].BeamChecks.Select(c => c).OrderBy(f => f.BeamId).ToList().Find(c => c.Level != MaxLevel);
                    
                    if (beams != null)
                        ProfileResults.MoveCurrentToPosition(beams.BeamId - 1);
                    // The calculation view model gets the new secondary type before the reset, so
                    // the following Scroll(0) re-check runs with it.
                    calculationUniversalModuleData.ViewModel.ProfileTypeSecondary = _profileTypeSecondary;
                    calculationUniversalModuleData.ViewModel.OnResetProfileType();
                    Scroll(0);
                }
            }
        }

        public ProfileType ProfileType
        {
            get => _profileType;
            set
            {
                if (_profileType == value)
                {
                    return;
                }
                // For None, or before the primary depth list exists, the new type is not stored.
                // Only the depth and heights are re-announced, so bound controls re-read their
                // current values.
                if (value == ProfileType.None || profileDepths == null)
                {
                    OnPropertyChanged(nameof(ProfileDepth));
                    OnPropertyChanged(nameof(AllHeights));
                    return;
                }
                // Unlike the secondary setter, this one also drops the primary depth list, because
                // the primary groups come from this type.
                SetProperty(ref _profileType, value, OnProfileTypeChanged);
                profileDepths = null;
                profileDepths1 = null;
                profileDepths2 = null;
                    RaisePropertyChanged(nameof(ProfileDepths));
                RaisePropertyChanged(nameof(ProfileDepths1));
                if (!ProfileDepths1.Contains(profileDepth1))
                {
                    profileDepth1 = ProfileDepths1.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth1));
                }
                RaisePropertyChanged(nameof(ProfileDepths2));
                if (!ProfileDepths2.Contains(profileDepth2))
                {
                    profileDepth2 = ProfileDepths2.FirstOrDefault();
                    RaisePropertyChanged(nameof(ProfileDepth2));
                }

                var groupOfProfile = UniversalModuleController.GetAllCrossSectionList(
                    calculationUniversalModuleData.Data.CountryCode, ProfileType).Where(c1 =>
                        profileDepths.Contains((c1.Key).Substring(0, 3))).ToList().Where(c => (c.Value.Values[6]).IsEqual(Convert.ToDouble(profileDepth) / 1000, 1e-10)).ToList().Any();

                OnPropertyChanged(nameof(ProfileDepth));
                OnPropertyChanged(nameof(AllHeights));
            }
        }

        public IEnumerable<ProfileType> ProfileTypesSecondary
        {
            get => _profileTypesSecondary;
            set
            {
                if (Equals(_profileTypesSecondary, value))
                {
                    return;
                }
                SetProperty(ref _profileTypesSecondary, value);
                // Scroll needs rows to act on, so it is called only once ProfileResults exists.
                if (ProfileResults != null)
                {
                    Scroll(0);
                }
            }
        }

        public UniversalModuleResults Results
        {
            get => results;
            set
            {
                if (Equals(results, value))
                {
                    return;
                }

                results = value;
                // The rows are cleared first, so results without any level leave an empty table.
                ProfileResults = null;

                // On this early return initializeCombo is left as it was, so after a data swap the
                // depth getters keep returning null.
                if (results?.LevelResults == null || results.LevelResults.Count == 0)
                {
                    return;
                }

                var presentedResults = new List<ProfileResultViewModel>(6);
                // Level 0 holds the beam checks shown. If that entry is null, the last level entry
                // is used instead.
                var res = results.LevelResults[0];
                
                if (res == null)
                {
                    res = results.LevelResults.LastOrDefault();
                }

                if (res != null)
                {
                    // Loading results come from the same level entry as the rows.
                    LoadingResults = CollectionViewSource.GetDefaultView(res.LoadingResults);
                }

                // Width lookups in Scroll use the UChannel catalog for both metric systems and the
                // AISC catalog for the US system; any other system leaves AllCss as it was.
                if (CalculationUniversalModuleData.Data.UniversalDataSystem == UniversalDataSystem.MetricSection)
                {
                    AllCss = UniversalModuleController.GetAllCrossSectionList(calculationUniversalModuleData.Data.CountryCode, ProfileType.UChannel);
                }
                if (CalculationUniversalModuleData.Data.UniversalDataSystem == UniversalDataSystem.MetricStructure3)
                {
                    AllCss = UniversalModuleController.GetAllCrossSectionList(calculationUniversalModuleData.Data.CountryCode, ProfileType.UChannel);
                }

                if (CalculationUniversalModuleData.Data.UniversalDataSystem == UniversalDataSystem.UsaSection)
                {
                    AllCss = UniversalModuleController.GetAllCrossSectionList(calculationUniversalModuleData.Data.CountryCode, ProfileType.AISC);
                }
                UniversalDataSystem = calculationUniversalModuleData.Data.UniversalDataSystem;


                // Rows are ordered by BeamId, and a row's position in this list becomes its Bay
                // number minus one.
                var groupedByLevelCount = res != null ? res.BeamChecks.Select(c=>c).OrderBy(f=>f.BeamId).ToList() : null;
                MaxLevel = groupedByLevelCount.Max(c => c.Level);
                LeveltoBeam.Clear();
                profileDepths = null;
                profileDepths1 = null;
                profileDepths2 = null;

                // The lists are announced while still blocked because _profileType and
                // _profileTypeSecondary are only taken from the data further down. Lists built at
                // this point would use the previous types.
                initializeCombo = true;
                RaisePropertyChanged(nameof(ProfileDepths));
                RaisePropertyChanged(nameof(ProfileDepths1));
                RaisePropertyChanged(nameof(ProfileDepths2));
                initializeCombo = false;
                if (groupedByLevelCount != null)
                {
                    _profileType = CalculationUniversalModuleData.Data.ProfileType;
                    _profileTypeSecondary = CalculationUniversalModuleData.Data.ProfileTypeSecondary;
                    // Depth groups of the primary and secondary types. A beam's selection is the
                    // group whose depth strings contain its first result's height times 1000 as
                    // text; for example, 0.25 gives "250".
                    var GroupOFProfiles = UniversalModuleController.GetGroupOfProfilesDepth(GetAllProfilesDepth(
                           calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileType));
                    var GroupOFProfiles1 = UniversalModuleController.GetGroupOfProfilesDepth(GetAllProfilesDepth(
                           calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileTypeSecondary));
                    foreach (var levelRes in groupedByLevelCount)
                    {
                        // The branch follows the number of levels and then the beam's own level:
                        // the primary level takes a primary group, the lower levels take secondary
                        // groups. Later beams of a level overwrite earlier ones, so the beam with
                        // the highest BeamId in a level sets its depth. A MaxLevel above 2 matches
                        // no case and sets nothing.
                        var level = MaxLevel;
                        switch (level)
                        {
                            case 0:
                                if (levelRes.Level == 0)
                                {
                                    // The top level is primary and is looked up in the primary
                                    // type's groups; the lower levels use the secondary type's.
                                    var mevad = GroupOFProfiles.FirstOrDefault(c => c.ProfileDepths.Contains((levelRes.ProfileResult[0].ProfileHeight * 1000).ToString()));
                                    profileDepth = mevad.Name;
                                }
                                break;
                            case 1:
                                switch (levelRes.Level)
                                {
                                    case 0:
                                        {                                            
                                            var mevad = GroupOFProfiles1.FirstOrDefault(c => c.ProfileDepths.Contains((levelRes.ProfileResult[0].ProfileHeight * 1000).ToString()));
                                            profileDepth1 = mevad.Name;
                                            break;
                                        }
                                    case 1:
                                        {                                            
                                            var mevad = GroupOFProfiles.FirstOrDefault(c => c.ProfileDepths.Contains((levelRes.ProfileResult[0].ProfileHeight * 1000).ToString()));
                                            profileDepth = mevad.Name;
                                            break;
                                        }
                                }
                                break;
                            case 2:
                                switch (levelRes.Level)
                                {
                                    case 0:
                                        {
                                            var mevad = GroupOFProfiles1.FirstOrDefault(c => c.ProfileDepths.Contains((levelRes.ProfileResult[0].ProfileHeight * 1000).ToString()));
                                            profileDepth2 = mevad.Name;
                                            break;
                                        }
                                    case 1:
                                        {
                                            var mevad = GroupOFProfiles1.FirstOrDefault(c => c.ProfileDepths.Contains((levelRes.ProfileResult[0].ProfileHeight * 1000).ToString()));
                                            profileDepth1 = mevad.Name;
                                            break;
                                        }
                                    case 2:
                                        {
                                            var mevad = GroupOFProfiles.FirstOrDefault(c => c.ProfileDepths.Contains((levelRes.ProfileResult[0].ProfileHeight * 1000).ToString()));
                                            profileDepth = mevad.Name;
                                            break;
                                        }
                                }
                                break;
                        }
                    }
                    // Rows and the total weight are built from the same ordered beam checks.
                    GenerateResViewModel(groupedByLevelCount, presentedResults);
                    ProfileResults = CollectionViewSource.GetDefaultView(presentedResults);

                    // With _profileTypes cleared, the block below fills the offered types whenever
                    // ProfileTypes then reads null or empty.
                    _profileTypes = null;
                    profileDepths1 = null;
                    profileDepths2 = null;
                    if (ProfileTypes == null || !ProfileTypes.Any())
                    {
                        // Metric systems offer Z and C, plus Cp, F and FU outside TR; the US
                        // system offers M, plus Cp outside TR.
                        IList<ProfileType> test = new List<ProfileType>();
                        #region PROFILE_TYPES_METRIC
                        if (CalculationUniversalModuleData.Data.UniversalDataSystem == UniversalDataSystem.MetricSection)
                        {
                            test.Add(ProfileType.Z);
                            test.Add(ProfileType.C);
                            if (calculationUniversalModuleData.Data.CountryCode != CountryCode.TR)
                            {
                                test.Add(ProfileType.Cp);
                                test.Add(ProfileType.F);
                                test.Add(ProfileType.FU);
                            }
                        }
                        if (CalculationUniversalModuleData.Data.UniversalDataSystem == UniversalDataSystem.MetricStructure3)
                        {
                            test.Add(ProfileType.Z);
                            test.Add(ProfileType.C);
                            if (calculationUniversalModuleData.Data.CountryCode != CountryCode.TR)
                            {
                                test.Add(ProfileType.Cp);
                                test.Add(ProfileType.F);
                                test.Add(ProfileType.FU);
                            }
                        }
                        #endregion
                        #region PROFILE_TYPES_USA
                        if (CalculationUniversalModuleData.Data.UniversalDataSystem == UniversalDataSystem.UsaSection)
                        {
                            test.Add(ProfileType.M);
                            if (calculationUniversalModuleData.Data.CountryCode != CountryCode.TR)
                            {
                                test.Add(ProfileType.Cp);
                                // The F and FU types are offered in the US system only when the
                                // program was started with the "talvedex" argument.
                                if (CommandLineArgs.Contains("talvedex"))
                                {
                                    test.Add(ProfileType.F);
                                    test.Add(ProfileType.FU);
                                }
                            }
                        }
                        #endregion
                        // Primary and secondary types get the same list; since rows now exist, the
                        // ProfileTypesSecondary setter calls Scroll(0).
                        ProfileTypes = test;
                        ProfileTypesSecondary = test;
                    }
                    // The type fields are taken from the data again after the type lists have been
                    // assigned.
                    _profileType = CalculationUniversalModuleData.Data.ProfileType;
                    _profileTypeSecondary = CalculationUniversalModuleData.Data.ProfileTypeSecondary;
                    // The lists are rebuilt with the final types. A secondary selection survives
                    // only if the rebuilt list contains it and becomes null otherwise.
                    RaisePropertyChanged(nameof(ProfileDepths));
                    RaisePropertyChanged(nameof(ProfileDepths1));
                    RaisePropertyChanged(nameof(ProfileDepths2));
                    profileDepth1 = ProfileDepths1.FirstOrDefault(c => c == profileDepth1);
                    profileDepth2 = ProfileDepths2.FirstOrDefault(c => c == profileDepth2);
                    RaisePropertyChanged(nameof(Results));
                    RaisePropertyChanged(nameof(ProfileDepth));
                    RaisePropertyChanged(nameof(ProfileDepth1));
                    RaisePropertyChanged(nameof(ProfileDepth2));
                    RaisePropertyChanged(nameof(ProfileType));
                    RaisePropertyChanged(nameof(ProfileTypeSecondary));
                }
            }
        }

        /// <summary>
        /// The delegate ignores the bay type and reads the data's results each time it is called,
        /// so after Scroll replaces level 0 it returns the new level. With no results it returns
        /// null.
        /// </summary>
        public override ISelectedResultsProvider SelectedResults
        {
            set 
            {
                if (value != null)
                {
                    value.GetBayResult = bayType =>
                    {
                        if (results == null)
                        {
                            return null;
                        }
                        return (CalculationUniversalModuleData.Results as UniversalModuleResults).LevelResults[0];
                    };
                }
            }
        }

        public double TotalWeight
        {
            get => totalWeight;
            private set
            {
                if (totalWeight == value)
                {
                    return;
                }

                totalWeight = value;
                OnPropertyChanged(nameof(TotalWeight));
            }
        }

        public IDictionary<int, int> LeveltoBeam { get; } = new Dictionary<int, int>();

        /// <summary>
        /// Distinct h values of the primary type's cross-sections, in ascending order.
        /// </summary>
        private List<double> AllHeights
        {
            get
            {
                if (allHeights == null)
                {
                    Dictionary<string, ProfileChars> tmp = GetAllProfilesDepth(
                        calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileType);

                    allHeights = tmp
                        .Select(p => p.Value[ProfileChar.h])
                        .Distinct()
                        .ToList();

                    allHeights.Sort();
                }

                return allHeights;
            }
        }

        /// <summary>
        /// Mirrors the data system of the loaded data and is set by the Results setter.
        /// </summary>
        public UniversalDataSystem UniversalDataSystem
        {
            get => universalDataSystem;
            private set
            {
                if (universalDataSystem == value)
                {
                    return;
                }

                universalDataSystem = value;
                OnPropertyChanged(nameof(UniversalDataSystem));
            }
        }

        public StandardResultsViewModel()
        {
        }

        /// <summary>
        /// Scrolling is always allowed.
        /// </summary>
        protected override bool CanScroll(int direction)
        {
            if (results != null)
            {
                _ = ProfileResults;
            }
            return true;
        }

        /// <summary>
        /// The calculation view model gets both types as one flag set; for example, primary Z and
        /// secondary C give Z | C.
        /// </summary>
        protected override void OnProfileTypeChanged()
        {
            
            if (calculationUniversalModuleData.ViewModel == null)
            {
                return;
            }
            calculationUniversalModuleData.ViewModel.ProfileType = ProfileType | ProfileTypeSecondary;
            calculationUniversalModuleData.ViewModel.OnResetProfileType();
            Scroll(0);
        }

        /// <summary>
        /// Steps the current row's cross-section one place in its level's sorted candidates:
        /// direction above 0 moves to the next, below 0 to the previous, and 0 stays put. It then
        /// re-runs the checks for all rows with the resulting profiles.
        /// </summary>
        protected override void Scroll(int direction)
        {
            // Nothing happens before the primary depth list is built, or when there is no current
            // row.
            if (ProfileResults == null || profileDepths == null)
            {
                return;
            }
            var currentRow = ProfileResults.CurrentItem as ProfileResultViewModel;
            if (currentRow == null)
            {
                return;
            }


            #region GET_ALLCSS
            var groupOfProfile = UniversalModuleController.GetGroupOfProfilesDepth(
                GetAllProfilesDepth(
                    calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileType));


            // Members grouped by their LevelOfCalculation are handed unchanged to CheckForLevel.
            var levels = calculationUniversalModuleData.Data.Geometry.Members.GroupBy(c => c.LevelOfCalculation).ToList();
            var profileMB = new Dictionary<int, ProfileChars>();
            var ProfileMaster = groupOfProfile;
            var GroupOFProfiles = UniversalModuleController.GetGroupOfProfilesDepth(GetAllProfilesDepth(
                        calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, ProfileTypeSecondary));

            // Candidates per level come from the selected group of the level's type; a null or
            // unknown group name yields empty lists.
            GetAllCss(ProfileMaster, ProfileDepth, ProfileType, out var AllCss1, out var profileDepthsS);
            GetAllCss(GroupOFProfiles, ProfileDepth1, ProfileTypeSecondary, out var AllCss2, out var profileDepthsS1);
            GetAllCss(GroupOFProfiles, ProfileDepth2, ProfileTypeSecondary, out var AllCss3, out var profileDepthsS2);
            #endregion


            #region SORTING_CSS
            // The sort key is the first three characters of the name plus its last two, so a name
            // "ABCxy12" sorts as "ABC12"; ties keep the candidate order.
            var AllCsss = AllCss1.OrderBy(r => 
            { 
                var pp = r.Value.Name; 
                return pp.Substring(0, 3) + pp.Substring(pp.Length - 2, 2); }).ToArray();
            var AllCsss1 = AllCss2.OrderBy(r => 
                { 
                    var pp = r.Value.Name;
                    
                    return pp.Substring(0, 3) + pp.Substring(pp.Length - 2, 2);



                }).ToArray();

            var AllCsss2 = AllCss3.OrderBy(r =>
                { var pp = r.Value.Name;
                    return pp.Substring(0, 3) + pp.Substring(pp.Length - 2, 2);
                }).ToArray();

            #endregion
            #region RESLTS
            // Each row is mapped by BayId to a candidate of its own level, trying in order: the
            // same profile if it is in the group; one with the target height and the row's current
            // width (Values[11] from AllCss); any with that height; the group's first entry.
            foreach (ProfileResultViewModel item in ProfileResults)
            {
                ProfileChars matchingKamsi = null;
                if (item.Level == MaxLevel)
                {
                    matchingKamsi = AllCss1.Find(c => c.Key == item.Profile).Value;


                    if (matchingKamsi == null)
                    {
                        // For the primary level the target height is the selected group's name
                        // divided by 1000, so "250" gives 0.25; the secondary levels below use the
                        // row's own ProfileHeight.
                        var H = Convert.ToDouble(profileDepth) / 1000;
                        var W = AllCss.FirstOrDefault(c1 => c1.Key == item.Profile).Value.Values[11];
                        // Height matches are taken from the sorted array, so the fallback to the
                        // first of them picks the lowest sort key.
                        var profileAll = AllCsss.Where(c => c.Value.Values[6].IsEqual(H, 1e-10));
                        if (profileAll.Any())
                        {
                            matchingKamsi = profileAll.FirstOrDefault(c1 => c1.Value.Values[11].IsEqual(W, 1e-10)).Value;
                            if (matchingKamsi == null)
                            {
                                matchingKamsi = (profileAll.FirstOrDefault()).Value;
                            }
                        }
                        else
                        {
                            matchingKamsi = AllCss1.FirstOrDefault().Value;
                        }
                    }

                }
                if (item.Level == MaxLevel - 1)
                {

                    matchingKamsi = AllCss2.Find(c => c.Key == item.Profile).Value;


                    if (matchingKamsi == null)
                    {
                        var H = item.ProfileHeight;
                        // Only at this level does a row whose profile is missing from AllCss fall
                        // straight back to the group's first entry.
                        if (AllCss.FirstOrDefault(c1 => c1.Key == item.Profile).Value != null)
                        {
                            var W = AllCss.FirstOrDefault(c1 => c1.Key == item.Profile).Value.Values[11];
                            var profileAll = AllCsss1.Where(c => (c.Value.Values[6]).IsEqual(H, 1e-10));
                            if (profileAll.Any())
                            {
                                matchingKamsi = profileAll.FirstOrDefault(c1 => (c1.Value.Values[11]).IsEqual(W, 1e-10)).Value;
                                if (matchingKamsi == null)
                                {
                                    matchingKamsi = (profileAll.FirstOrDefault()).Value;
                                }
                            }
                            else
                            {
                                matchingKamsi = AllCss2.FirstOrDefault().Value;
                            }
                        }
                        else
                        {
                            matchingKamsi = AllCss2.FirstOrDefault().Value;
                        }
                    }
                }
                if (item.Level == MaxLevel - 2)
                {

                    matchingKamsi = AllCss3.Find(c => c.Key == item.Profile).Value;


                    if (matchingKamsi == null)
                    {
                        var H = item.ProfileHeight;
                        var W = AllCss.FirstOrDefault(c1 => c1.Key == item.Profile).Value.Values[11];
                        var profileAll = AllCsss2.Where(c => (c.Value.Values[6]).IsEqual(H, 1e-10));
                        if (profileAll.Any())
                        {
                            matchingKamsi = profileAll.FirstOrDefault(c1 => (c1.Value.Values[11]).IsEqual(W, 1e-10)).Value;
                            if (matchingKamsi == null)
                            {
                                matchingKamsi = (profileAll.FirstOrDefault()).Value;
                            }
                        }
                        else
                        {
                            matchingKamsi = AllCss3.FirstOrDefault().Value;
                        }
                    }
                }

                // A row left with null, from an empty group or a level outside the three handled,
                // blocks the re-check below. Each row must have a distinct BayId.
                profileMB.Add(item.BayId, matchingKamsi);
            }
            #endregion
            Dictionary<int, ProfileChars> newProfiles = null;
            // The current row's level alone decides which sorted list and depth strings the step
            // uses.
            if (currentRow.Level == MaxLevel)
            {
                newProfiles = Move_Kamsi_Profiles(AllCsss, profileMB, currentRow, direction, profileDepthsS);
            }
            if (currentRow.Level == MaxLevel - 1)
            {
                newProfiles = Move_Kamsi_Profiles(AllCsss1, profileMB, currentRow, direction, profileDepthsS1);
            }
            if (currentRow.Level == MaxLevel - 2)
            {
                newProfiles = Move_Kamsi_Profiles(AllCsss2, profileMB, currentRow, direction, profileDepthsS2);
            }
            if (newProfiles == null)
            {
                return;
            }
            var membersWithoutProfile = newProfiles.Values.Where(c => c == null);
            // Existing checks are cleared before the test, so they are gone even when no re-check
            // follows.
            calculationUniversalModuleData.checkMapHelper.ClearAllChecks();
            if (!membersWithoutProfile.Any())
            {
                // The new level replaces entry 0 inside the shared results object. Because the
                // reference stays the same, the Results setter does not run again, and MaxLevel
                // and the depth selections keep their values.
                var levelResults = UniversalModuleController.CheckForLevel(calculationUniversalModuleData.Data, null, null,
                    levels, calculationUniversalModuleData.Combinations, calculationUniversalModuleData.PointsOnMember, calculationUniversalModuleData.ResultsSWOnMember,
                    calculationUniversalModuleData.MembersResultsCombination, calculationUniversalModuleData.checkMapHelper, profiles: newProfiles);
                (calculationUniversalModuleData.Results as UniversalModuleResults).LevelResults[0] = levelResults;

                // Rows are rebuilt from the new level in BeamId order, as in the Results setter,
                // which also recomputes TotalWeight.
                List<ProfileResultViewModel> presentedResults = new List<ProfileResultViewModel>(6);
                var groupedByLevelCount = levelResults.BeamChecks.Select(c => c).OrderBy(f => f.BeamId).ToList();
                GenerateResViewModel(groupedByLevelCount, presentedResults);

                ProfileResults = CollectionViewSource.GetDefaultView(presentedResults);
                // The same row position is selected again in the new view, so repeated steps act
                // on the same member.
                ProfileResults.MoveCurrentToPosition(currentRow.Index);
                #region REFRESH_COMBO

                RaisePropertyChanged(nameof(Results));
                RaisePropertyChanged(nameof(ProfileDepths));
                RaisePropertyChanged(nameof(ProfileDepths1));
                RaisePropertyChanged(nameof(ProfileDepths2));
                // A secondary selection that is no longer offered becomes null.
                profileDepth1 = ProfileDepths1.FirstOrDefault(c => c == profileDepth1);
                profileDepth2 = ProfileDepths2.FirstOrDefault(c => c == profileDepth2);

                RaisePropertyChanged(nameof(ProfileDepth));
                RaisePropertyChanged(nameof(ProfileDepth1));
                RaisePropertyChanged(nameof(ProfileDepth2));

                #endregion
                ProfileResults.Refresh();
            }
        }

        /// <summary>
        /// Returns every cross-section of the given type whose Values[6] equals one of the named
        /// group's depth strings divided by 1000, in the order of those strings, together with the
        /// strings themselves. A null depth, or a name not found in grP, gives two empty lists.
        /// </summary>
        private void GetAllCss(IList<UniversalModuleController.GroupOfProfilesDepth> grP, string depth, ProfileType myProfileType, out List<KeyValuePair<string, ProfileChars>> allCssPrimary, out IList<string> profileDepthsS)
        {
            allCssPrimary = new List<KeyValuePair<string, ProfileChars>>();
            if (depth == null)
            {
                profileDepthsS = new List<string>();
                return;
            }
            var groupOfProfile = grP.FirstOrDefault(p => p.Name == depth);
            if (groupOfProfile == null)
            {
                profileDepthsS = new List<string>();
                return;
            }

            var testCss = UniversalModuleController.GetAllCrossSectionList(
                calculationUniversalModuleData.Data.CountryCode, myProfileType);

            foreach (var profileDepths in groupOfProfile.ProfileDepths)
            {
                // A depth string listed twice in the group adds its matches twice.
                allCssPrimary.AddRange(testCss.ToList().Where(c => (c.Value.Values[6]).IsEqual(Convert.ToDouble(profileDepths) / 1000, 1e-10)).ToList());

            }
            profileDepthsS = groupOfProfile.ProfileDepths;
        }
        /// <summary>
        /// The index is the row's position in the displayed list.
        /// </summary>
        private ProfileResultViewModel CreateViewModels(ProfileResult okItem, int index)
        {
            var vm = new ProfileResultViewModel(index);
            vm.SetModel(okItem);
            return vm;
        }

        /// <summary>
        /// Each beam check becomes one row showing its best solution. Bay is the 1-based position
        /// and BayId is the beam id. Three rows weighing 10, 12 and 8 give a TotalWeight of 30.
        /// </summary>
        private void GenerateResViewModel(List<BeamChecks> groupedByLevelCount, List<ProfileResultViewModel> presentedResults)
        {
            double totalWeight = 0;
            for (var i = 0; i < groupedByLevelCount.Count; i++)
            {
                var strutsCountGroup = groupedByLevelCount[i];

                var (bestSolution, ___) = GetBestSolution(strutsCountGroup.ProfileResult);
                // The member must exist in the geometry under the beam's id; its DoubleProfile
                // flag sets the "2x " label prefix, and its bay length is read from it.
                var member = calculationUniversalModuleData.Data.Geometry.Members.Find(m => m.Id == strutsCountGroup.BeamId);
                var vm = CreateViewModels(bestSolution, i);
                if (member.DoubleProfile)
                    vm.Member = "2x " + strutsCountGroup.Name;
                else
                    vm.Member = strutsCountGroup.Name;
                vm.Level = strutsCountGroup.Level;
                if (strutsCountGroup.Level == MaxLevel)
                {
                    vm.BayLayer = Resources.Properties.Resources.UM_Primary;
                }
                else
                {
                    vm.BayLayer = Resources.Properties.Resources.UM_Secondary;
                }
                // Marks rows of the level directly under the primary one.
                vm.SelectedFirstSecondary = strutsCountGroup.Level == (MaxLevel - 1);
                vm.Bay = i + 1;
                vm.Length = MemberDataHelper.GetBayLength(calculationUniversalModuleData.Data, member);
                vm.BayId = strutsCountGroup.BeamId;
                presentedResults.Add(vm);
                totalWeight += vm.TotalWeight;
            }
            TotalWeight = totalWeight;
        }

        /// <summary>
        /// The shown solution is the lightest passing result by UnitWeight, or, if none passes, the
        /// result with the lowest Check. The second item is the failing result with the lowest
        /// Check. For example, passing A (weight 5) and B (weight 4) with failing C give (B, C).
        /// </summary>
        private (ProfileResult minCheckSolution, ProfileResult fastestUnfeasibleSolution) GetBestSolution(
            IEnumerable<ProfileResult> singleStrutGroup)
        {
            var minCheckSolution = singleStrutGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);

            if (minCheckSolution == null)
            {
                minCheckSolution = singleStrutGroup.MinByOrDefault(i => i.Check);
            }

            var fastestUnfeasibleSolution = singleStrutGroup.Where(i => !i.Status).MinByOrDefault(i => i.Check);

            return (minCheckSolution, fastestUnfeasibleSolution);
        }

        /// <summary>
        /// Lists the slave type's group names whose numeric value lies between the master group's
        /// Min and the master group's numeric name, sorted as text. If profileDepth names no master
        /// group, the first master group's range is used. For example, master group "200" with Min
        /// 150 admits slave groups "150", "180" and "200" but not "250".
        /// </summary>
        private IEnumerable<string> GetDependsList(string profileDepth, ProfileType profileTypeMaster, ProfileType profileTypeSlave)
        {
            var masterProfiles = GetAllProfilesDepth(calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, profileTypeMaster);
            var slaveProfiles = GetAllProfilesDepth(calculationUniversalModuleData.Data.CountryCode, calculationUniversalModuleData.Data.UniversalDataSystem, profileTypeSlave);
            List<string> result = new List<string>();
            var masterDepths = UniversalModuleController.GetGroupOfProfilesDepth(masterProfiles);
            var slaveDepths = UniversalModuleController.GetGroupOfProfilesDepth(slaveProfiles);
            var i = 0;
            for (var k = 0; k < masterDepths.Count; k++)
            {
                if (masterDepths[k].Name == profileDepth)
                {
                    i = k;
                    break;
                }
            }
            // The lower bound is the group's Min value; the upper bound is the group's name parsed
            // as a number.
            var min = masterDepths[i].Min;
            var max = Convert.ToDouble(masterDepths[i].Name);

            i = 0;
            for (; i < slaveDepths.Count; i++)
            {
                var n = Convert.ToDouble(slaveDepths[i].Name);
                if (n >= min && n <= max)
                {
                    result.Add(slaveDepths[i].Name);
                }
            }

            result.Sort();
            return result;
        }

        #region ALL Cross section
        /// <summary>
        /// Merges the catalogs picked by each flag set in profileType for the country: Z, Cp and C
        /// in both metric systems, M and Cp in the US system, plus F and FU outside TR. Z | C, for
        /// example, yields the Z entries followed by the C entries. Any other data system yields an
        /// empty dictionary. Entries go in with Add, so a key present in two selected catalogs
        /// throws.
        /// </summary>
        private static Dictionary<string, ProfileChars> GetAllProfilesDepth(CountryCode countryCode, UniversalDataSystem universalDataSystem, ProfileType profileType)
        {
            var result = new Dictionary<string, ProfileChars>();
            if (universalDataSystem == UniversalDataSystem.MetricSection)
            {
                var profileTypeQuery = profileType;
                if ((profileTypeQuery & ProfileType.Z) != 0)
                {
                    foreach (var item in ProfilesZ.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if ((profileTypeQuery & ProfileType.Cp) != 0)
                {
                    foreach (var item in ProfilesCp.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if ((profileTypeQuery & ProfileType.C) != 0)
                {
                    foreach (var item in ProfilesC.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if (countryCode != CountryCode.TR)
                {
                    if ((profileTypeQuery & ProfileType.F) != 0)
                    {
                        foreach (var item in ProfilesF.GetInstance(countryCode))
                            result.Add(item.Key, item.Value);
                    }
                    if ((profileTypeQuery & ProfileType.FU) != 0)
                    {
                        foreach (var item in ProfilesFU.GetInstance(countryCode))
                            result.Add(item.Key, item.Value);
                    }
                }
            }
            if (universalDataSystem == UniversalDataSystem.MetricStructure3)
            {
                var profileTypeQuery = profileType;
                if ((profileTypeQuery & ProfileType.Z) != 0)
                {
                    foreach (var item in ProfilesZ.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if ((profileTypeQuery & ProfileType.Cp) != 0)
                {
                    foreach (var item in ProfilesCp.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if ((profileTypeQuery & ProfileType.C) != 0)
                {
                    foreach (var item in ProfilesC.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if (countryCode != CountryCode.TR)
                {
                    if ((profileTypeQuery & ProfileType.F) != 0)
                    {
                        foreach (var item in ProfilesF.GetInstance(countryCode))
                            result.Add(item.Key, item.Value);
                    }
                    if ((profileTypeQuery & ProfileType.FU) != 0)
                    {
                        foreach (var item in ProfilesFU.GetInstance(countryCode))
                            result.Add(item.Key, item.Value);
                    }
                }

            }
            if (universalDataSystem == UniversalDataSystem.UsaSection)
            {
                var profileTypeQuery = profileType;
                if ((profileTypeQuery & ProfileType.M) != 0)
                {
                    foreach (var item in ProfilesM.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if ((profileTypeQuery & ProfileType.Cp) != 0)
                {
                    foreach (var item in ProfilesCp.GetInstance(countryCode))
                        result.Add(item.Key, item.Value);
                }
                if (countryCode != CountryCode.TR)
                {
                    if ((profileTypeQuery & ProfileType.F) != 0)
                    {
                        foreach (var item in ProfilesF.GetInstance(countryCode))
                            result.Add(item.Key, item.Value);
                    }

                    if ((profileTypeQuery & ProfileType.FU) != 0)
                    {
                        foreach (var item in ProfilesFU.GetInstance(countryCode))
                            result.Add(item.Key, item.Value);
                    }
                }
            }

            return result;
        }
        #endregion

        #region FILTER_LAG_KAMSI
        /// <summary>
        /// Method try to find Profile above or under the clicked Profile within its level's depth group
        /// </summary>
        /// <param name="profilesMB"></param>
        /// <param name="currentItem"></param>
        /// <param name="direction"></param>
        private Dictionary<int, ProfileChars> Move_Kamsi_Profiles(IList<KeyValuePair<string, ProfileChars>> allCss, Dictionary<int, ProfileChars> profilesMB, ProfileResultViewModel currentItem, int direction, IList<string> profileDepthsS)
        {
            // Works on a copy of profilesMB, so the caller's map is left unchanged and only the
            // current row's entry may be replaced.
            Dictionary<int, ProfileChars> result = new Dictionary<int, ProfileChars>();
            foreach (var item in profilesMB)
            {
                result.Add(item.Key, item.Value);
            }
            // The current member has no profile when its level's depth list is empty (its depth is
            // null or not offered). Then allCss is empty too and the unchanged map is returned.
            profilesMB.TryGetValue(currentItem.BayId, out var mbProfile);

            // The current profile is found by name in the sorted list. Direction 0, a step past
            // either end, or a name not in the list all return the copy unchanged. With sorted
            // list A, B, C and current B, direction 1 picks C and -1 picks A.
            var profileIndex = allCss.FirstOrDefault(c => c.Value.Name == mbProfile?.Name);
            if (profileIndex.Value == null)
            {
                return result;
            }

            var index = allCss.IndexOf(profileIndex);

            ProfileChars profile = null;
            if (index == 0 && direction < 0)
            {
                return result;
            }
            if (direction > 0)
            {
                if (index + 1 >= allCss.Count)
                {
                    return result;
                }
                profile = allCss[index + 1].Value;
            }
            if (direction < 0)
            {
                profile = allCss[index - 1].Value;
            }
            if (profile == null)
            {
                return result;
            }

            string testss;
            // The neighbour is accepted only when its first three characters equal one of the
            // group's depth strings, so a step stays inside the selected group. The test is the
            // same for all three level offsets, and any other offset accepts the neighbour without
            // it.
            switch (MaxLevel - currentItem.Level)
            {
                case 0:
                    testss = profile.Name.Substring(0, 3);
                    if (!profileDepthsS.Contains(testss))
                    {
                        return result;
                    }
                    break;
                case 1:
                    testss = profile.Name.Substring(0, 3);
                    if (!profileDepthsS.Contains(testss))
                    {
                        return result;
                    }
                    break;
                case 2:
                    testss = profile.Name.Substring(0, 3);
                    if (!profileDepthsS.Contains(testss))
                    {
                        return result;
                    }

                    break;
            }
            result[currentItem.BayId] = profile;

            return result;
        }
        #endregion
    }
}
