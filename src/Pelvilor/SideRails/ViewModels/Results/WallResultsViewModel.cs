/*
 * Shows side-rail wall results as one row per group in results.Data, each row holding the profile
 * chosen from that group's sorted SameSpanResultsSleevedButt list. Assigning Results sorts every
 * group's profiles and picks a reference height (GetRefHeight when none is stored). It then
 * selects the lightest passing profile of that height and profile type per group, or a stored user
 * choice. Scroll and OnProfileTypeChanged go through GetNewItemIndex and SetBestSolution, which
 * write the chosen index back into results.Data and swap the row's view model. A static flag
 * limits the ErrorSlenderness message to one showing for all instances together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using CI;
using Pelvilor.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.SideRails;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public class WallResultsViewModel : ResultsViewModel
    {
        /// <summary>
        /// Static, so it is shared by every instance; nothing here sets it back to true, so the
        /// message appears at most once per process.
        /// </summary>
        private static bool CanShowMessage = true;
        private double _refProfileHeight;
        private SideRailsResults results;
        private string name;
        private double totalWeight;
        private TalvedexSystem system;

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Heights come from the first group only, deduplicated with exact double equality.
        /// </summary>
        public IEnumerable<double> ProfileHeights
            => results?.Data?.Any() == true
                ? (results.Data.First().Results as SameSpanResultsSleevedButt)
                .ProfileResults
                .Select(p => p.ProfileHeight)
                .Distinct()
                : Enumerable.Empty<double>();

        public double RefProfileHeight
        {
            get => _refProfileHeight;
            set
            {
                // The order matters: OnProfileTypeChanged reselects every row through
                // GetNewItemIndex, which reads the new _refProfileHeight, and the value is then
                // stored on results so that a later Results assignment reuses it.
                if (_refProfileHeight != value)
                {
                    _refProfileHeight = value;
                    RaisePropertyChanged(nameof(RefProfileHeight));
                    OnProfileTypeChanged();
                    results.RefProfileHeight = value;

                    // The check looks only at the row that is current, and only when its Check
                    // equals 1000.
                    if (ProfileResults.CurrentItem is ProfileResultViewModel pr 
                        && CanShowMessage && pr.Check.IsEqual(1000))
                    {
                        MessageBox.Show( Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness") );
                        CanShowMessage = false;
                    }
                }
            }
        }

        public SideRailsResults Results
        {
            get => results;

            set
            {
                if (Equals(results, value))
                    return;

                results = value;

                OnPropertyChanged(nameof(ColumnWidthSleeved));
                if (results == null)
                    return;
                
                // Assigning the field rather than the property skips the setter's reselection and
                // message, which would act on the old rows; a stored positive height takes
                // precedence over the computed one.
                if (results.RefProfileHeight <= 0)
                    _refProfileHeight = GetRefHeight(results);
                if (results.RefProfileHeight > 0)
                    _refProfileHeight = results.RefProfileHeight;

                var newItems = new List<ProfileResultViewModel>(6);
                double totalWeight = 0;
                this.System = results.System;
                for (var i = 0; i < results.Data.Count; i++)
                {
                    var result = results.Data[i].Results as SameSpanResultsSleevedButt;
                    // The sort key is the first three and last two characters of the profile name,
                    // so "ABC200-15" sorts as "ABC15"; names shorter than three characters make
                    // Substring throw. OrderBy is stable, so equal keys keep their order, and
                    // every stored index refers to this sorted order.
                    result.ProfileResults = result.ProfileResults
                        .OrderBy(r => {
                            var name = r.Profile;
                            return name.Substring(0,3) + name.Substring(name.Length-2,2);
                        })
                        .ToArray();
                    // Only the first group supplies LoadingResults and the list of available
                    // profile types.
                    if (i == 0)
                    {
                        LoadingResults = CollectionViewSource.GetDefaultView(result.LoadingResults);
                        var newProfileTypes = result.ProfileResults
                            .Select(p => p.ProfileType)
                            .Distinct()
                            .ToList();
                        newProfileTypes.Sort();
                        ProfileTypes = newProfileTypes;

                        // If the filter is Any or shares no flag with the available types, it
                        // widens to their union, e.g. types A and B give A | B.
                        if (ProfileType == ProfileType.Any || 
                            !ProfileTypes.Any(pt => ProfileType.HasFlag(pt)))
                        {
                            ProfileType = ProfileTypes.Aggregate((t1, t2) => t1 | t2);
                        }
                    }

                    // An item index of -1 asks GetNewItemIndex for the best profile under the
                    // current height and type filter.
                    var newItemIndex = GetNewItemIndex(i, -1, 0);
                    // A group with no matching profile falls back to the best of its full list.
                    if (newItemIndex < 0)
                        newItemIndex = result.ProfileResults.IndexOf(
                            result.ProfileResults.Where(p => p.Status).MinByOrDefault(p => p.UnitWeight)
                            ?? result.ProfileResults.MinByOrDefault(p => p.Check));
                    // A group with no profile at all gets no row.
                    if (newItemIndex >= 0)
                    {
                        var r = result.ProfileResults[newItemIndex];
                        // A choice previously stored by SetBestSolution overrides the computed
                        // best profile.
                        if (results.Data[i].SelectedProfileResults >= 0)
                        {
                            newItemIndex = results.Data[i].SelectedProfileResults;
                            r = result.ProfileResults[newItemIndex];
                        }
                        
                        var newViewModel = new ProfileResultViewModel(newItemIndex);
                        newViewModel.SetModel(r);
                        newViewModel.CountryCode = results.CountryCode;
                        // Single skin forces a multi-span bay and asks for the sleeved profile
                        // with true; double skin asks with false; other systems leave
                        // ProfileSleeved unset.
                        if (results.System == TalvedexSystem.SingleSkin)
                        {
                            newViewModel.BayType = BayType.MultiSpan;
                            newViewModel.ProfileSleeved = r.Profile.GetProfileSleeved(true, results.CountryCode);
                        }
                        if (results.System == TalvedexSystem.DoubleSkin)
                        {
                            newViewModel.ProfileSleeved = r.Profile.GetProfileSleeved(false, results.CountryCode);
                        }
                        // SelectedResultIndex is the starting point OnProfileTypeChanged uses
                        // later.
                        results.Data[i].SelectedResultIndex = newItemIndex;
                        totalWeight += r.TotalWeight;
                        newItems.Add(newViewModel);
                    }
                }

                TotalWeight = totalWeight;
                ProfileResults = CollectionViewSource.GetDefaultView(newItems);
                RaisePropertyChanged(nameof(Results));
                RaisePropertyChanged(nameof(RefProfileHeight));
                RaisePropertyChanged(nameof(ProfileHeights));
                RaisePropertyChanged(nameof(TotalWeight));
            }
        }

        /// <summary>
        /// Aggregates one profile height across groups: Status stays true only if every
        /// contributing group passed, Check keeps the worst value, TotalWeight sums weight times
        /// beams, and Groups counts contributing groups.
        /// </summary>
        private class WeightRes
        {
            public WeightRes(double profileHeight) 
            {
                ProfileHeight = profileHeight;
                Status = true;
            }

            public bool Status { get; set; }

            public double Check { get; set; }

            public double ProfileHeight { get; }

            public double TotalWeight { get; set; }

            public int Groups { get; set; }
        }

        /// <summary>
        /// Per group and height, takes the lightest passing profile, or the lowest Check when none
        /// passes. It then prefers a height that passes in every group with the least total weight.
        /// Otherwise it takes the lowest worst Check among heights present in all groups, or among
        /// any height. E.g. heights 200 (total 30) and 250 (total 35) both passing everywhere give
        /// 200. At least one profile must exist, or bestResult stays null.
        /// </summary>
        private static double GetRefHeight(SideRailsResults results)
        {
            var weights = new List<WeightRes>();
            foreach (var groupResult in results.Data)
            {
                var sameSpanResultsSleeved = ((groupResult.Results as SameSpanResultsSleevedButt).ProfileResults);
                var groups = sameSpanResultsSleeved.GroupBy(r => r.ProfileHeight);
                foreach (var resultsGroup in groups)
                {
                    var item = resultsGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
                    if (item == null)
                        item = resultsGroup.MinByOrDefault(i => i.Check);

                    // Heights are matched with IsEqual rather than ==, so near-equal doubles share
                    // one entry.
                    var weightRes = weights.Find(i => i.ProfileHeight.IsEqual(item.ProfileHeight));
                    if (weightRes == null)
                    {
                        weightRes = new WeightRes(item.ProfileHeight);
                        weights.Add(weightRes);
                    }
                    weightRes.Status = weightRes.Status & item.Status;
                    weightRes.Check = Math.Max(weightRes.Check, item.Check);
                    // Unit weight is scaled by BeamsInGroup so larger groups weigh more in the
                    // choice.
                    weightRes.TotalWeight += item.UnitWeight * groupResult.BeamsInGroup;
                    weightRes.Groups++;
                }
            }

            var bestResult = weights.Where(i => i.Status && i.Groups == results.Data.Count).MinByOrDefault(i => i.TotalWeight);
            if (bestResult == null)
                bestResult = weights.Where(i => i.Groups == results.Data.Count).MinByOrDefault(i => i.Check)
                    ?? weights.MinByOrDefault(i => i.Check);

            return bestResult.ProfileHeight;
        }

        /// <summary>
        /// Returns an index into the group's full ProfileResults list, not the filtered one, or -1.
        /// The filter keeps the reference height (when positive) and profiles whose type is set in
        /// ProfileType. With direction 0 the current item is kept if it passes the filter,
        /// otherwise the best profile is returned. A nonzero direction steps through the filtered
        /// list.
        /// </summary>
        private int GetNewItemIndex(int currentViewIndex, int currentItemIndex, int direction)
        {
            var results = this.results.Data[currentViewIndex].Results as SameSpanResultsSleevedButt;

            IEnumerable<ProfileResult> filteredResults = results.ProfileResults;
            if (RefProfileHeight > 0)
                filteredResults = filteredResults.Where(r => r.ProfileHeight.IsEqual(RefProfileHeight));
            filteredResults = filteredResults.Where(r => ProfileType.HasFlag(r.ProfileType));

            var filtered = filteredResults.ToList();

            ProfileResult GetBestProfile()
            {
                var bestProfile = filtered.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
                if (bestProfile == null)
                {
                    bestProfile = filtered.MinByOrDefault(i => i.Check);
                }

                return bestProfile;
            }

            if (currentItemIndex < 0)
            {
                var bestProfile = GetBestProfile();
                return results.ProfileResults.IndexOf(bestProfile);
            }

            var currentItem = results.ProfileResults[currentItemIndex];
            var newIndex = filtered.IndexOf(currentItem);

            if (direction == 0)
            {
                if (newIndex < 0)
                {
                    var bestProfile = GetBestProfile();
                    return results.ProfileResults.IndexOf(bestProfile);
                }
                return currentItemIndex;
            }

            newIndex += direction;
            // Stepping past either end gives -1, e.g. from filtered position 3 of 4 with direction
            // +1. An item outside the filter sits at -1, so +1 lands on the first filtered
            // profile.
            if (newIndex < 0 || newIndex == filtered.Count)
                return -1;

            var profile = filtered[newIndex];
            return results.ProfileResults.IndexOf(profile);
        }
        
        /// <summary>
        /// Nonzero only for single- and double-skin systems, the same two that get ProfileSleeved
        /// set.
        /// </summary>
        public int ColumnWidthSleeved => results?.System == TalvedexSystem.SingleSkin || results?.System == TalvedexSystem.DoubleSkin ? 120 : 0;

        /// <summary>
        /// Selection is driven only through Results and Scroll.
        /// </summary>
        public override ISelectedResultsProvider SelectedResults
        {
            set => throw new NotSupportedException();
        }

        public double TotalWeight
        {
            get => totalWeight;
            private set
            {
                if (totalWeight == value)
                    return;
                totalWeight = value;
                OnPropertyChanged(nameof(TotalWeight));
            }
        }

        public TalvedexSystem System
        {
            get => system;
            set
            {
                if (system == value)
                    return;
                system = value;
                OnPropertyChanged(nameof(System));
            }
        }

        #region Private
        protected override bool CanScroll(int direction)
        {
            // Without data, scrolling is reported as allowed.
            if (results == null || ProfileResults == null)
                return true;

            if (!(ProfileResults.CurrentItem is ProfileResultViewModel profileResultResult) || !profileResultResult.IsEnabled)
                return false;
            
            if (direction < 0 && profileResultResult.Index == 0)
                return false;
            
            // The row position is used as the group index into results.Data.
            var index = ProfileResults.CurrentPosition;
            var sleevedResults = this.results.Data[index].Results as SameSpanResultsSleevedButt;
            
            if (direction > 0 && profileResultResult.Index == sleevedResults.ProfileResults.Count - 1)
                return false;

            // Bounds are checked on the full list, and a move is allowed only when the
            // neighbouring profile there has the same StrutsCount.
            return sleevedResults.ProfileResults[profileResultResult.Index + direction].StrutsCount == profileResultResult.StrutsCount;
        }

        protected override void OnProfileTypeChanged()
        {
            if (results != null && ProfileResults != null)
            {
                for (var i = 0; i < results.Data.Count; i++)
                {
                    // Direction 0 keeps each row's selection if it still passes the height and
                    // type filter, otherwise picks that group's best profile.
                    SetBestSolution(0, results.Data[i].SelectedResultIndex, i);
                }

                UpdateTotalWeightOfStructure();
                ProfileResults.Refresh();
            }
        }

        private void UpdateTotalWeightOfStructure()
        {
            var items = ProfileResults.SourceCollection as IList;
            double totalWeight = 0;

            foreach (var i in items)
            {
                totalWeight += (i as ProfileResultViewModel).TotalWeight;
            }
            TotalWeight = totalWeight;
            RaisePropertyChanged(nameof(TotalWeight));
        }

        /// <summary>
        /// Moves the current row's profile one step within the filtered list, then recomputes the
        /// total weight from every row.
        /// </summary>
        protected override void Scroll(int direction)
        {
            if (!(ProfileResults?.CurrentItem is ProfileResultViewModel profileResultResult))
                return;
            
            var currentViewIndex = ProfileResults.CurrentPosition;
            var currentItemIndex = profileResultResult.Index;

            // The returned value is the row position, not a profile index.
            var newIndex = SetBestSolution(direction, currentItemIndex, currentViewIndex);
            
            if (newIndex < 0)
                return;

            double totalWeight = 0;
            foreach (ProfileResultViewModel item in ProfileResults)
            {
                totalWeight += item.TotalWeight;
            }
            TotalWeight = totalWeight;
            // Current is moved back to the edited row, now holding the new view model.
            ProfileResults.MoveCurrentToPosition(newIndex);
            profileResultResult = ProfileResults.CurrentItem as ProfileResultViewModel;

            if (CanShowMessage && profileResultResult.Check.IsEqual(1000))
            {
                MessageBox.Show(Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
                CanShowMessage = false;
            }
            
            ProfileResults.Refresh();
        }

        /// <summary>
        /// Builds a new row view model for the chosen profile, replaces the row at currentViewIndex
        /// and returns that position, or -1 when no profile qualifies.
        /// </summary>
        private int SetBestSolution(int direction, int currentItemIndex, int currentViewIndex)
        {
            var newIndex = GetNewItemIndex(currentViewIndex, currentItemIndex, direction);
            if (newIndex < 0)
                return -1;

            results.Data[currentViewIndex].SelectedResultIndex = newIndex;
            var result = results.Data[currentViewIndex].Results as SameSpanResultsSleevedButt;

            ProfileResultViewModel newViewModel = new ProfileResultViewModel(newIndex);
            newViewModel.SetModel(result.ProfileResults[newViewModel.Index]);
            newViewModel.CountryCode = results.CountryCode;
            if (results.System == TalvedexSystem.SingleSkin)
            {
                newViewModel.BayType = BayType.MultiSpan;
                newViewModel.ProfileSleeved =
                    result.ProfileResults[newViewModel.Index].Profile.GetProfileSleeved(true, results.CountryCode);
            }
            if (results.System == TalvedexSystem.DoubleSkin)
            {
                newViewModel.ProfileSleeved = result.ProfileResults[newViewModel.Index].Profile.GetProfileSleeved(
                    false, results.CountryCode);
            }
            // SelectedProfileResults is the value the Results setter honours, so this choice
            // survives reassigning Results.
            results.Data[currentViewIndex].SelectedProfileResults = newViewModel.Index;

            // An empty view is filled with the same new row repeated once per group so that
            // indexing by currentViewIndex works; the other slots share this object until
            // replaced.
            if (ProfileResults.IsEmpty)
            {
                var initialRows = new List<ProfileResultViewModel>(Enumerable.Repeat(newViewModel, results.Data.Count));

                ProfileResults = CollectionViewSource.GetDefaultView(initialRows);
            }
            var resultViewModels = ProfileResults.SourceCollection as IList;
            if (resultViewModels.Count < 1)
                return -1;
            resultViewModels[currentViewIndex] = newViewModel;
            return currentViewIndex;
        }
        
        private bool HasProfileType(ProfileType pt) => ProfileType.HasFlag(pt);
        #endregion
    }
}
