/*
 * Shows side-rail results as a grid with two rows per struts count: the chosen passing profile,
 * then a disabled failing alternative or an invisible placeholder. Setting Results builds these
 * rows, either restoring the picks saved per struts count in SelectedProfileResults or choosing
 * the lightest passing entry. Scroll swaps the current row for a neighbouring entry that has the
 * same struts count and passes the profile-type filter, then records that pick. Changing the
 * profile type discards the saved picks and recomputes the rows. Each row's Index is a position in
 * the sorted results.ProfileResults, which Scroll, CanScroll and the SelectedResults callback all
 * index into.
 */
using Pelvilor.CalcController.Checks;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.CalcController.Results;
using System.Windows.Data;
using CI;


namespace Pelvilor.SideRails.ViewModels.Results
{
    public sealed class StandardResultsViewModel : ResultsViewModel
    {
        /// <summary>
        /// Backing field that every other member reads; it stays null until Results is first
        /// assigned.
        /// </summary>
        private SameSpanResultsSleevedButt results;

        public SameSpanResultsSleevedButt Results
        {
            get => results;
            set
            {
                if (Equals(results, value)) return;

                results = value;

                // Column width depends only on System, so it is notified even when the new results
                // have no entries.
                OnPropertyChanged(nameof(ColumnWidthSleeved));

                // With no entries the setter returns here, and the rows, views and Results
                // notification are left as they were.
                if (results?.ProfileResults == null || results.ProfileResults.Count == 0) return;

                var profiles = results.ProfileResults.Select(p => p.ProfileType).Distinct().ToList();
                profiles.Sort();
                ProfileTypes = profiles;

                var selectedProfileType = results.SelectedProfileType;
                if (results.SelectedProfileResults?.Count > 0)
                {
                    var selectedIndex = results.SelectedProfileResults.First().Value;
                    _ = value.ProfileResults[selectedIndex];
                }

                SetProfileTypeWithoutCallback(selectedProfileType);

                // Sorting must come before the grouping and the IndexOf calls below, because row
                // indices and saved picks are positions in this sorted list.
                results.ProfileResults = SortResults(results.ProfileResults);

                var tmpProfileResults = new List<ProfileResultViewModel>(6);

                // Groups the entries whose type is in the current ProfileType flags by
                // StrutsCount, and each group adds exactly two rows.
                foreach (var singleStrutGroup in results.ProfileResults.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(i => i.StrutsCount))
                {
                    ProfileResult okItem;
                    ProfileResult notOkItem;
                    int savedIndex = default;
                    // A saved pick is used only if one exists for this struts count and is
                    // non-negative. It is then shown on its own, with an invisible companion row.
                    if ((results.SelectedProfileResults?.TryGetValue(singleStrutGroup.Key, out savedIndex) ?? false) && savedIndex >= 0)
                    {
                        okItem = value.ProfileResults[savedIndex];
                        notOkItem = null;
                    }
                    else
                    {
                        (okItem, notOkItem) = GetBestSolution(singleStrutGroup);
                    }

                    var (ok, notOk) = CreateViewModels(okItem, notOkItem);

                    tmpProfileResults.Add(ok);
                    tmpProfileResults.Add(notOk);
                }

                ProfileResults = CollectionViewSource.GetDefaultView(tmpProfileResults);
                LoadingResults = CollectionViewSource.GetDefaultView(results.LoadingResults);

                RaisePropertyChanged(nameof(Results));
            }
        }

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                if (value is not null)
                {
                    // Maps the current grid row back to its results entry. Requests for OneBay get
                    // null, and so does a call before results exist.
                    value.GetBayResult = bayType =>
                    {
                        if (results is null) return null;

                        if (bayType == BayType.OneBay)
                        {
                            return null;
                        }

                        var model = ProfileResults.CurrentItem as ProfileResultViewModel;

                        return model == null ? null : results.ProfileResults[model.Index];
                    };
                }
            }
        }

        protected override bool CanScroll(int direction)
        {
            // Scrolling is reported as possible while nothing is loaded yet.
            if (results == null || ProfileResults == null) return true;
            // Failing-alternative rows are disabled, so they cannot be scrolled.
            if (!(ProfileResults.CurrentItem is ProfileResultViewModel model) || !model.IsEnabled) return false;
            if (direction < 0 && model.Index == 0) return false;
            if (direction > 0 && model.Index == results.ProfileResults.Count - 1) return false;
            // Example: current Index 4 and direction +1 are allowed only if entry 5 has the same
            // StrutsCount. A different count marks the edge of the group. The type filter is not
            // checked here; Scroll applies it.
            return results.ProfileResults[(model.Index + direction)].StrutsCount == model.StrutsCount;
        }

        protected override void OnProfileTypeChanged()
        {
            SetBestSolution();
        }

        /// <summary>
        /// Returns 120 only for the SC18 and SC24 systems, and 0 for any other system or when no
        /// results are set.
        /// </summary>
        public int ColumnWidthSleeved => results?.System == TalvedexSystem.SC18 || results?.System == TalvedexSystem.SC24 ? 120 : 0;

        /// <summary>
        /// Static, so the message below appears at most once per process, across all instances.
        /// </summary>
        private static bool CanShowMessage = true;

        protected override void Scroll(int direction)
        {
            if (results == null || !(ProfileResults?.CurrentItem is ProfileResultViewModel model) || ProfileType == ProfileType.None) return;
            var tmpIndex = model.Index;
            // Stops without change at either end of the list.
            if (tmpIndex + direction < 0 || tmpIndex + direction == results.ProfileResults.Count) return;
            var newIndex = tmpIndex + direction;
            if (ProfileType != ProfileType.All)
            {
                // Skips entries whose type is excluded by the filter, and gives up on leaving the
                // struts group or hitting an end. Example: Index 3, direction +1, entry 4
                // excluded, entry 5 included with the same StrutsCount gives 5.
                while (!ProfileType.HasFlag(results.ProfileResults[newIndex].ProfileType))
                {
                    if (results.ProfileResults[newIndex].StrutsCount != model.StrutsCount || newIndex == 0 ||
                        newIndex == results.ProfileResults.Count - 1)
                    {
                        return;
                    }

                    newIndex += direction;
                }

                // The loop can stop on a matching entry that already belongs to the next struts
                // group, so this rejects it.
                if (results.ProfileResults[newIndex].StrutsCount != model.StrutsCount) return;
            }

            var newModel = new ProfileResultViewModel(newIndex);
            newModel.SetModel(results.ProfileResults[newModel.Index]);
            newModel.CountryCode = results.CountryCode;

            // Same per-system setup as CreateViewModels: SC18 rows use OneBay and the true sleeve
            // variant, SC24 rows the false one.
            if (results.System == TalvedexSystem.SC18)
            {
                newModel.BayType = BayType.OneBay;
                newModel.ProfileSleeved =
                    results.ProfileResults[newModel.Index].Profile.GetProfileSleeved(true, results.CountryCode);
            }

            if (results.System == TalvedexSystem.SC24)
            {
                newModel.ProfileSleeved =
                    results.ProfileResults[newModel.Index].Profile.GetProfileSleeved(false, results.CountryCode);
            }

            // Replaces the row in place in the underlying list and then reselects its position, so
            // the grid's current item stays on the scrolled row.
            var tmpSource = ProfileResults.SourceCollection as System.Collections.IList;
            var tmpCurrentPosition = ProfileResults.CurrentPosition;

            tmpSource[tmpCurrentPosition] = newModel;
            ProfileResults.MoveCurrentToPosition(tmpCurrentPosition);

            // Saves the pick under its struts count so that reassigning Results restores it. The
            // row after the current one is the group's failing alternative, which is hidden once a
            // pick is made by hand.
            results.SelectedProfileResults[newModel.StrutsCount] = newModel.Index;
            ((ProfileResultViewModel)tmpSource[(tmpCurrentPosition + 1)]).IsVisible = false;

            // Fires when the new row's Check equals 1000 within 1E-10, and only while the shared
            // flag is still set.
            if (CanShowMessage && newModel.Check.IsEqual(1000, 1E-10))
            {
                Pelvilor.Common.MessageBox.Show(Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
                CanShowMessage = false;
            }

            // Refresh makes the view redraw the replaced and hidden rows.
            ProfileResults.Refresh();
        }

        /// <summary>
        /// Picks the lightest passing entry by UnitWeight, and the failing entry with the lowest
        /// Check. If nothing passes, the first pick falls back to the lowest Check overall, so both
        /// picks can be the same entry.
        /// </summary>
        private (ProfileResult OkItem, ProfileResult NotOkItem) GetBestSolution(IEnumerable<ProfileResult> singleStrutGroup)
        {
            var okItem = singleStrutGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
            if (okItem == null)
            {
                okItem = singleStrutGroup.MinByOrDefault(i => i.Check);
            }
            var notOkItem = singleStrutGroup.Where(i => !i.Status).MinByOrDefault(i => i.Check);

            return (okItem, notOkItem);
        }

        private (ProfileResultViewModel OkViewModel, ProfileResultViewModel NotOkViewModel) CreateViewModels(ProfileResult okItem, ProfileResult notOkItem)
        {
            // IndexOf ties the row to its position in the sorted list, which Scroll and the
            // SelectedResults callback use.
            var okViewModel = new ProfileResultViewModel(results.ProfileResults.IndexOf(okItem));
            okViewModel.SetModel(okItem);
            okViewModel.CountryCode = results.CountryCode;

            if (results.System == TalvedexSystem.SC18)
            {
                okViewModel.BayType = BayType.OneBay;
                okViewModel.ProfileSleeved = okItem.Profile.GetProfileSleeved(true, results.CountryCode);
            }

            if (results.System == TalvedexSystem.SC24)
            {
                okViewModel.ProfileSleeved = okItem.Profile.GetProfileSleeved(false, results.CountryCode);
            }

            ProfileResultViewModel notOkViewModel;
            if (notOkItem != null)
            {
                // Disabled so that CanScroll refuses to move it.
                notOkViewModel = new ProfileResultViewModel(results.ProfileResults.IndexOf(notOkItem)) { IsEnabled = false };
                notOkViewModel.SetModel(notOkItem);
                notOkViewModel.CountryCode = results.CountryCode;

                if (results.System == TalvedexSystem.SC18)
                {
                    notOkViewModel.BayType = BayType.OneBay;
                    notOkViewModel.ProfileSleeved = notOkItem.Profile.GetProfileSleeved(true, results.CountryCode);
                }

                if (results.System == TalvedexSystem.SC24)
                {
                    notOkViewModel.ProfileSleeved = notOkItem.Profile.GetProfileSleeved(false, results.CountryCode);
                }
            }
            else
            {
                // The shared placeholder keeps two rows per group, so position + 1 in Scroll is
                // always the companion row.
                notOkViewModel = ProfileResultViewModel.Invisible;
            }

            return (okViewModel, notOkViewModel);
        }

        private void SetBestSolution()
        {
            // Expects Results and ProfileResults to be set, since both are used without checks.
            // The list is cleared in place so the existing view stays bound.
            var rows = ProfileResults.SourceCollection as System.Collections.IList;
            rows.Clear();
            foreach (var singleStrutGroup in results.ProfileResults.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(i => i.StrutsCount))
            {
                var (okItem, notOkItem) = GetBestSolution(singleStrutGroup);
                var (okViewModel, notOkViewModel) = CreateViewModels(okItem, notOkItem);

                rows.Add(okViewModel);
                rows.Add(notOkViewModel);
            }

            // Saved picks are dropped because they were made under the old filter. The new type is
            // stored in results so the next assignment restores it.
            results.SelectedProfileResults.Clear();
            results.SelectedProfileType = ProfileType;
            ProfileResults.Refresh();
        }
    }
}
