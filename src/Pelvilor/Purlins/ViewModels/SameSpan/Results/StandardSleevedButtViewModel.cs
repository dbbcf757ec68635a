/*
 * Shows sleeved/butt same-span results as two bindable views: rows of chosen profiles and the
 * loading results. Setting Results rebuilds both. For each struts-count group it adds a first row
 * holding a remembered selection or the lightest passing profile. It then adds a second row
 * holding the best failing profile or an empty placeholder. The bay-result provider, CanScroll and
 * Scroll all read ProfileResults.CurrentItem. Scroll swaps that row for a neighbour in the flat
 * ProfileResults list and stores its index in SelectedProfileResults, which the Results setter
 * reads back when it builds rows.
 */
using CI;
using MyToolkit.Mvvm;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Purlins.Builders.UI;
using Pelvilor.Purlins.ViewModels.Common;
using Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Pelvilor.Purlins.ViewModels.SameSpan.Results
{
    public class StandardSleevedButtViewModel : ResultsViewModel
    {
        private ICollectionView _loadingResults;
        public ICollectionView LoadingResults
        {
            get { return _loadingResults; }
            private set
            {
                if (Equals(_loadingResults, value))
                    return;

                _loadingResults = value;
                RaisePropertyChanged(nameof(LoadingResults));
                RaisePropertyChanged(() => LoadingResults);
            }
        }

        private ICollectionView _profileResults;
        public ICollectionView ProfileResults
        {
            get { return _profileResults; }
            private set
            {
                if (Equals(_profileResults, value))
                    return;

                _profileResults = value;
                RaisePropertyChanged(nameof(ProfileResults));
                RaisePropertyChanged(() => ProfileResults);
            }
        }

        private SameSpanResultsSleevedButt _results;
        public SameSpanResultsSleevedButt Results
        {
            get { return _results; }
            set
            {
                if (Equals(_results, value))
                    return;

                _results = value;
                RaisePropertyChanged(nameof(Results));
                // ColumnWidthSleeved is derived from _results.System, so it must be re-notified
                // whenever the results object changes.
                RaisePropertyChanged(nameof(ColumnWidthSleeved));

                // Runs before the null check, so clearing Results still resets the defaults.
                ResultsSetDefault();

                if (_results == null)
                    return;

                var list = new List<ProfileResultViewModel>(6);

                // GroupBy keeps first-appearance order, and each group always adds exactly two
                // rows to the list.
                foreach (var item in value.ProfileResults.GroupBy(x => x.StrutsCount))
                {
                    ProfileResult profile;
                    int iProfile = 0;
                    // The stored value is an index into the flat value.ProfileResults list, not
                    // into the group, and it is used only when it is non-negative.
                    if (_results.SelectedProfileResults?.TryGetValue(item.Key, out iProfile) == true && iProfile >= 0)
                        profile = value.ProfileResults[iProfile];
                    else
                    {
                        // Example: passing profiles in a group weighing 12.5 and 9.8 give 9.8. If
                        // nothing in the group passes, the profile with the lowest Check is taken
                        // instead.
                        profile = item.Where(x => x.Status)
                            .MinByOrDefault(x => x.UnitWeight);

                        if (profile == null)
                            profile = item.MinByOrDefault(x => x.Check);

                        // The flat index is what CanScroll, Scroll and the bay-result provider use
                        // to look the profile up again.
                        iProfile = value.ProfileResults.IndexOf(profile);
                    }
                    var prof = new ProfileResultViewModel(iProfile);
                    ProfileResultsBuilder.SetValues(prof, profile);

                    if (_results.System == TalvedexSystem.Sleeved)
                        prof.Profile = _results.ProfileResults[prof.IndexProfile].Profile.GetProfileSleeved(true,_results.CountryCode);

                    list.Add(prof);

                    // When a selection was remembered, the second row is left as an empty
                    // placeholder.
                    if (_results.SelectedProfileResults?.TryGetValue(item.Key, out iProfile) == true && iProfile >= 0)
                    {
                        prof = new ProfileResultViewModel();
                    }
                    else
                    {
                        // Among failing profiles, the one with the lowest Check is shown beneath
                        // the chosen one.
                        profile = item
                            .Where(x => !x.Status)
                            .MinByOrDefault(x => x.Check);

                        if (profile != null)
                        {
                            iProfile = value.ProfileResults.IndexOf(profile);
                            prof = new ProfileResultViewModel(iProfile)
                            {
                                IsLastNode = false
                            };
                            ProfileResultsBuilder.SetValues(prof, profile);

                            if (_results.System == TalvedexSystem.Sleeved)
                                prof.Profile = _results.ProfileResults[prof.IndexProfile].Profile.GetProfileSleeved(true, _results.CountryCode);
                        }
                        else
                            prof = new ProfileResultViewModel();
                    }

                    list.Add(prof);
                }
                // The default view's SourceCollection is this list, which Scroll casts to IList
                // and edits in place.
                ProfileResults = CollectionViewSource.GetDefaultView(list);

                LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);
                PurlinStability = _results.PurlinStability;
                RaisePropertyChanged(() => Results);
            }
        }

        private static bool CanShowMessage = true;

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                // Only inner bays get a result: the profile behind the current row, looked up by
                // its flat index.
                if (value != null)
                    value.GetBayResult = b => b != BayType.Inner ? null : ProfileResults.CurrentItem is ProfileResultViewModel result ? _results.ProfileResults[result.IndexProfile] : null;
            }
        }

        protected override bool CanScroll(int direction)
        {
            if (_results == null || ProfileResults == null)
                return false;

            var current = ProfileResults.CurrentItem as ProfileResultViewModel;
            // Scrolling is offered only on rows marked IsLastNode.
            if (current == null || !current.IsLastNode)
                return false;

            if (direction < 0 && current.IndexProfile == 0)
                return false;

            if (direction > 0)
            {
                if (current.IndexProfile == _results.ProfileResults.Count - 1)
                    return false;
            }

            // Example: at index 4 with StrutsCount 2 and direction +1, scrolling is allowed only
            // if entry 5 also has StrutsCount 2.
            return _results.ProfileResults[current.IndexProfile + direction].StrutsCount == current.StrutsCount;
        }

        protected override void Scroll(int direction)
        {
            var profile = ProfileResults.CurrentItem as ProfileResultViewModel;
            if (profile == null)
                return;

            var iprofile = profile.IndexProfile;
            // Repeats the bounds check from CanScroll, because Scroll reads neighbouring entries
            // directly.
            if (iprofile + direction < 0 || iprofile + direction == _results.ProfileResults.Count)
                return;

            var newProfile = new ProfileResultViewModel(iprofile + direction);
            ProfileResultsBuilder.SetValues(newProfile, _results.ProfileResults[newProfile.IndexProfile]);

            var profiles = ProfileResults.SourceCollection as IList;

            var ind = ProfileResults.CurrentPosition;
            // Replaces the current row in the source list, then re-selects the same position after
            // the replacement.
            profiles[ind] = newProfile;
            var s = ProfileResults.MoveCurrentToPosition(ind);

            // Remembered per struts count, so the next build of rows in the Results setter shows
            // this profile.
            _results.SelectedProfileResults[newProfile.StrutsCount] = newProfile.IndexProfile;

            // Here the sleeved profile is also substituted for MPS systems, not only for Sleeved.
            if (_results.System == TalvedexSystem.Sleeved || _results.System == TalvedexSystem.MPS)
                newProfile.Profile = _results.ProfileResults[newProfile.IndexProfile].Profile.GetProfileSleeved(true, _results.CountryCode);

            (profiles[ind + 1] as ProfileResultViewModel).IsLastNode = false;
            // CanShowMessage is static, so this message appears at most once per process across
            // all instances. A unit weight of 1000 is what triggers it.
            if (CanShowMessage)
            {
                if (newProfile.UnitWeight.IsEqual(1000))
                {
                    var result = Pelvilor.Common.MessageBox.Show(Resources.Properties.Resources.ResourceManager.GetString("MessageFurringProfileEmpty"));
                    CanShowMessage = false;
                }
            }
            // Makes bound controls re-read the replaced row and the changed IsLastNode flag.
            ProfileResults.Refresh();
        }

        /// <summary>
        /// The value is 120 for the Sleeved system and 0 otherwise, including when Results is null.
        /// </summary>
        public int ColumnWidthSleeved => _results?.System == TalvedexSystem.Sleeved ? 120 : 0;
    }
}
