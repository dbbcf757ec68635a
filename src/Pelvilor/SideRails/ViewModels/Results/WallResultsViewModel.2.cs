/*
 * Shows a wall's side rail solutions as one chosen profile per data entry, plus the total weight
 * of all entries. Setting Results picks a reference height, sorts each entry's candidates and
 * chooses a starting candidate for each. Each choice is kept both in the ProfileResults rows and
 * in the entry's SelectedResultIndex and SelectedProfileResults. Changing RefProfileHeight or the
 * profile type reselects with direction 0. Scroll steps one entry's choice through the candidates
 * that pass the height and type filter, using GetNewItemIndex and SetBestSolution.
 */
using Pelvilor.Common;
using Pelvilor.Resources.Properties;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.SideRails;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel.Profiles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using CI;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public class WallResultsViewModel : ResultsViewModel
    {
        /// <summary>
        /// Because this is static, the slenderness message appears at most once per process, across
        /// all instances.
        /// </summary>
        private static bool CanShowMessage = true;

        private double _refProfileHeight;
        private SideRailsResults results;
        private string name;
        private double totalWeight;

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
        /// Heights come from the first data entry only. With no results or no entries, the list is
        /// empty.
        /// </summary>
        public IEnumerable<double> ProfileHeights => results?.Data?.Any() == true ? (results.Data.First().Results as SameSpanResultsSleevedButt).ProfileResults.Select(p => p.ProfileHeight).Distinct() : Enumerable.Empty<double>();

        public double RefProfileHeight
        {
            get => _refProfileHeight;
            // The field must hold the new height before OnProfileTypeChanged runs, since
            // GetNewItemIndex filters by RefProfileHeight. Storing it on results afterwards lets
            // the Results setter reuse it instead of calling GetRefHeight.
            set
            {
                if (_refProfileHeight != value)
                {
                    _refProfileHeight = value;
                    RaisePropertyChanged(nameof(RefProfileHeight));
                    OnProfileTypeChanged();
                    results.RefProfileHeight = value;
                    var current = ProfileResults.CurrentItem as ProfileResultViewModel;
                    // Only the current row is tested: a Check equal to 1000 within 1E-10 triggers
                    // the message.
                    if (CanShowMessage && current.Check.IsEqual(1000.0, 1E-10))
                    {
                        MessageBox.Show(Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
                        CanShowMessage = false;
                    }
                }
            }
        }

        public SideRailsResults Results
        {
            get { return results; }
            set
            {
                if (Equals(results, value))
                    return;

                results = value;

                if (results == null)
                    return;

                // This writes the field directly, bypassing the setter, so nothing is reselected
                // here. A stored height above zero wins; a height computed by GetRefHeight is not
                // written back to results.
                if (results.RefProfileHeight <= 0)
                {
                    _refProfileHeight = GetRefHeight(results);
                }
                if (results.RefProfileHeight > 0)
                {
                    _refProfileHeight = results.RefProfileHeight;
                }

                List<ProfileResultViewModel> items = new List<ProfileResultViewModel>(6);
                double totalWeight = 0;
                for (int i = 0; i < results.Data.Count; i++)
                {
                    SameSpanResultsSleevedButt sr = results.Data[i].Results as SameSpanResultsSleevedButt;
                    // Sort key is the first three characters of the profile name followed by its
                    // last two, so "ABCDEFG" sorts as "ABCFG". Names shorter than three characters
                    // make Substring throw. Scroll steps through candidates in this order.
                    sr.ProfileResults = sr.ProfileResults.OrderBy(r =>
                    {
                        string height = r.Profile;
                        return $"{height.Substring(0, 3)}{height.Substring(height.Length - 2, 2)}";
                    })
                        .ToArray();

                    if (i == 0)
                    {
                        LoadingResults = CollectionViewSource.GetDefaultView(sr.LoadingResults);
                        ProfileTypes = sr.ProfileResults.Select(p => p.ProfileType).Distinct();
                        // If the flags are None or share no type with the first entry's
                        // candidates, all those types are OR-ed together, so every candidate
                        // passes the type filter.
                        if (ProfileType == ProfileType.None || !ProfileTypes.Any(pt => ProfileType.HasFlag(pt)))
                        {
                            ProfileType = ProfileTypes.Aggregate((t1, t2) => t1 | t2);
                        }
                    }
                    // The computed best candidate is used only when the entry has no stored
                    // selection; a stored SelectedProfileResults of zero or more wins.
                    int index = GetNewItemIndex(i, -1, 0);
                    if (results.Data[i].SelectedProfileResults >= 0)
                    {
                        index = results.Data[i].SelectedProfileResults;
                    }
                    var profileResult = sr.ProfileResults[index];

                    var item = new ProfileResultViewModel(index);
                    item.SetModel(profileResult);
                    results.Data[i].SelectedResultIndex = index;

                    totalWeight += profileResult.TotalWeight;

                    items.Add(item);
                }
                TotalWeight = totalWeight;
                ProfileResults = CollectionViewSource.GetDefaultView(items);

                RaisePropertyChanged(nameof(Results));
                RaisePropertyChanged(nameof(RefProfileHeight));
                RaisePropertyChanged(nameof(ProfileHeights));
                RaisePropertyChanged(nameof(TotalWeight));
            }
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
        /// <summary>
        /// Scrolling needs an enabled current row, and stops at either end of the entry's full
        /// candidate list. It is then allowed only when the neighbouring candidate in that full
        /// list has the same StrutsCount as the current one. With no results or view it returns
        /// true.
        /// </summary>
        protected override bool CanScroll(int direction)
        {
            if (results == null || ProfileResults == null)
                return true;

            var current = ProfileResults.CurrentItem as ProfileResultViewModel;
            if (current == null || !current.IsEnabled)
                return false;

            if (direction < 0 && current.Index == 0)
                return false;

            var viewIndex = ProfileResults.CurrentPosition;
            var sr = results.Data[viewIndex].Results as SameSpanResultsSleevedButt;
            if (direction > 0 && current.Index == sr.ProfileResults.Count - 1)
                return false;

            return sr.ProfileResults[current.Index + direction].StrutsCount == current.StrutsCount;

        }

        protected override void OnProfileTypeChanged()
        {
            if (results != null && ProfileResults != null)
            {
                for (int i = 0; i < results.Data.Count; i++)
                {
                    // Direction 0 keeps the current entry if it still passes the height
                    // and type filter. Otherwise the lightest passing entry is chosen, or the
                    // lowest Check when none passes.
                    SetBestSolution(0, ((ProfileResults.SourceCollection as IList)[i] as ProfileResultViewModel).Index, i);
                }
                UpdateTotalWeightOfStructure();
                ProfileResults.Refresh();
            }
        }

        /// <summary>
        /// Sums the rows of the source list. The extra notification fires even when the sum is
        /// unchanged, which the TotalWeight setter alone would skip.
        /// </summary>
        private void UpdateTotalWeightOfStructure()
        {
            var profiles = ProfileResults.SourceCollection as IList;
            var sum = 0.0;
            foreach (var item in profiles)
            {
                var p = item as ProfileResultViewModel;
                sum += p.TotalWeight;
            }
            TotalWeight = sum;
            RaisePropertyChanged(nameof(TotalWeight));
        }

        protected override void Scroll(int direction)
        {
            var current = ProfileResults?.CurrentItem as ProfileResultViewModel;
            if (current == null)
                return;

            var viewIndex = ProfileResults.CurrentPosition;
            // A result of -1 means the step would leave the filtered candidates, so nothing
            // changes.
            var newItemsIndex = SetBestSolution(direction, current.Index, viewIndex);
            if (newItemsIndex < 0)
                return;

            double totalWeight = 0;
            foreach (var item in ProfileResults)
            {
                var p = item as ProfileResultViewModel;
                totalWeight += p.TotalWeight;
            }
            TotalWeight = totalWeight;
            // newItemsIndex is the same row position, so the replaced row stays current.
            ProfileResults.MoveCurrentToPosition(newItemsIndex);

            var profileResult = ProfileResults.CurrentItem as ProfileResultViewModel;
            if (CanShowMessage && profileResult.Check.IsEqual(1000.0, 1E-10))
            {
                MessageBox.Show(Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
                CanShowMessage = false;
            }

            // The source is a plain List, which raises no change notifications, so the view must
            // be refreshed to show the replaced row.
            ProfileResults.Refresh();
        }

        /// <summary>
        /// Accumulates one height across all entries. Status stays true only while every entry's
        /// choice at that height passes, and Check keeps the worst value. TotalWeight adds
        /// UnitWeight times BeamsInGroup, and Groups counts the entries offering the height.
        /// </summary>
        private class WeightRes
        {
            public WeightRes(double profileHeight)
            {
                ProfileHeight = profileHeight;
                Status = true;
            }

            public double Check { get; set; }
            public double ProfileHeight { get; }
            public bool Status { get; set; }
            public double TotalWeight { get; set; }
            public int Groups { get; set; }
        }

        private static double GetRefHeight(SideRailsResults results)
        {
            var weights = new List<WeightRes>();
            foreach (var sideRailSolver in results.Data)
            {
                var sme = sideRailSolver.Results as SameSpanResultsSleevedButt;
                var resultGroups = sme.ProfileResults.GroupBy(r => r.ProfileHeight);
                foreach (var grp in resultGroups)
                {
                    // Within one entry and height, the choice is the lightest passing candidate by
                    // UnitWeight, or the lowest Check if none passes.
                    var item = grp.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight) ?? grp.MinByOrDefault(i => i.Check);
                    var weight = weights.Find(i => Math.Abs(i.ProfileHeight - item.ProfileHeight) < 1E-10);
                    if (weight == null)
                    {
                        weight = new WeightRes(item.ProfileHeight);
                        weights.Add(weight);
                    }
                    weight.Status &= item.Status;
                    weight.Check = Math.Max(weight.Check, item.Check);
                    weight.TotalWeight += item.UnitWeight * sideRailSolver.BeamsInGroup;
                    weight.Groups++;
                }
            }

            // Preference goes first to heights passing in every entry, by lowest total weight.
            // Next come heights present in every entry, by lowest worst Check, and last any
            // height, by lowest Check. Example with entries of 4 and 2 beams: height 200 with unit
            // weights 5 and 6 gives 5*4+6*2=32. Height 250 with 4 and 12 gives 16+24=40, so 200
            // wins.
            var res = weights.Where(i => i.Status && i.Groups == results.Data.Count).MinByOrDefault(i => i.TotalWeight)
                ?? weights.Where(i => i.Groups == results.Data.Count).MinByOrDefault(i => i.Check) ?? weights.MinByOrDefault(i => i.Check);
            return res.ProfileHeight;
        }

        /// <summary>
        /// Returns an index into the entry's full candidate list, or -1 when a step leaves the
        /// filtered list.
        /// </summary>
        private int GetNewItemIndex(int currentViewIndex, int currentItemIndex, int direction)
        {
            var sr = results.Data[currentViewIndex].Results as SameSpanResultsSleevedButt;
            var filteredResults = sr.ProfileResults.AsEnumerable();
            // A candidate passes if it lies within 1E-10 of the reference height, when one is set,
            // and its type is among the ProfileType flags. gAvailable keeps the sorted order.
            if (RefProfileHeight > 0)
                filteredResults = filteredResults.Where(r => Math.Abs(r.ProfileHeight - RefProfileHeight) < 1E-10);

            filteredResults = filteredResults.Where(r => ProfileType.HasFlag(r.ProfileType));

            var gAvailable = filteredResults.ToList();
            Func<ProfileResult> findProfile = () =>
            {
                var profile = gAvailable.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight)
                              ?? gAvailable.MinByOrDefault(i => i.Check);
                return profile;
            };
            if (currentItemIndex < 0)
            {
                var item = findProfile();
                return sr.ProfileResults.IndexOf(item);
            }

            var profileResult = sr.ProfileResults[currentItemIndex];

            int currentFilteredIndex = gAvailable.IndexOf(profileResult);
            if (direction == 0)
            {
                if (currentFilteredIndex < 0)
                {
                    var item = findProfile();
                    return sr.ProfileResults.IndexOf(item);
                }
                return currentItemIndex;
            }

            // If the current candidate was filtered out, its filtered index is -1. Then +1 lands
            // on the first filtered candidate, and -1 returns -1.
            var newFilteredIndex = currentFilteredIndex + direction;
            if (newFilteredIndex < 0 || newFilteredIndex == gAvailable.Count)
                return -1;

            var newItem = gAvailable[newFilteredIndex];
            return sr.ProfileResults.IndexOf(newItem);
        }

        /// <summary>
        /// Writes the chosen index to both SelectedResultIndex and SelectedProfileResults, so a
        /// later Results assignment restores it. It also replaces the row in the source list with a
        /// new view model, and returns the row index, or -1 with nothing changed.
        /// </summary>
        private int SetBestSolution(int direction, int currentItemIndex, int currentViewIndex)
        {
            var newItemIndex = GetNewItemIndex(currentViewIndex, currentItemIndex, direction);
            if (newItemIndex < 0)
                return -1;

            results.Data[currentViewIndex].SelectedResultIndex = newItemIndex;

            var sr = results.Data[currentViewIndex].Results as SameSpanResultsSleevedButt;
            var profileResult = new ProfileResultViewModel(newItemIndex);
            profileResult.SetModel(sr.ProfileResults[profileResult.Index]);

            results.Data[currentViewIndex].SelectedProfileResults = profileResult.Index;
            (ProfileResults.SourceCollection as IList)[currentViewIndex] = profileResult;
            return currentViewIndex;
        }
    }
}
