/*
 * Shows end-bay and inner-bay profile results as adjacent row pairs, one pair per struts count,
 * and keeps each pair consistent as the user changes it. Assigning Results either restores stored
 * selections or picks the best pair per struts count with GetBestSolution, then builds rows
 * through CreateViewModels and exposes them through a collection view. Scroll, AlignAllProfiles
 * and a profile-type change replace rows in place. Scroll and Refresh write the chosen indexes
 * back into the results' selection dictionaries, so a later assignment can restore them. In each
 * pair the end row sits at an even position with its inner row right after it, and the pair's
 * combined weight is shown on a single row, with NaN on the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public sealed class StandardResultsHebViewModel : ResultsViewModel, IReportSettingsBehavior
    {
        /// <summary>
        /// Static, so it is shared by every instance. Once the slenderness message has been shown,
        /// nothing here sets it back to true, so the message appears at most once while this type
        /// stays loaded.
        /// </summary>
        private static bool CanShowMessage = true;

        /// <summary>
        /// Row list in End, Inn, End, Inn order. UpdateWeight, Scroll and GetSelectedProfileResult
        /// find a row's partner by position, so they depend on this layout.
        /// </summary>
        private List<ProfileResultViewModel> _presentedResults;
        private SameSpanResultsHebSelsalix results;

        public List<ProfileResultViewModel> PresentedResults
        {
            get => _presentedResults;
            private set
            {
                // Equals on lists compares references, so Clear and Add on the existing list never
                // raise the change. Only assigning a new list does.
                if (Equals(_presentedResults, value))
                    return;
                _presentedResults = value;
                OnPropertyChanged(nameof(PresentedResults));
            }
        }

        public SameSpanResultsHebSelsalix Results
        {
            get => results;
            set
            {
                if (Equals(results, value))
                    return;
                results = value;

                // A null value or one without end results is stored but leaves the rows,
                // collection views and profile type from the previous results unchanged.
                if (results?.ProfileResultsEnd == null || results.ProfileResultsEnd.Count == 0)
                    return;

                ProfileTypes = results.ProfileResultsEnd.Select(p => p.ProfileType).Distinct();

                // A stored end selection overrides the saved profile type. The type is taken from
                // the entry that its first dictionary value points to.
                var profileType = results.SelectedProfileType;

                if (results.SelectedProfileResultsEnd?.Count > 0)
                {
                    var selectedIndex = results.SelectedProfileResultsEnd.First().Value;
                    profileType = value.ProfileResultsEnd[selectedIndex.Index].ProfileType;
                }
                SetProfileTypeWithoutCallback(profileType);

                // Both lists are sorted before the loop below. From here on, stored selection
                // indexes, IndexOf lookups and Scroll's stepping all refer to these sorted lists.
                results.ProfileResultsEnd = SortResults(results.ProfileResultsEnd);
                results.ProfileResultsInner = SortResults(results.ProfileResultsInner);

                // 2 * 3 is only an initial capacity; the list grows past it when there are more
                // struts-count groups.
                PresentedResults = new List<ProfileResultViewModel>(2 * 3);

                var endingGroups = results.ProfileResultsEnd.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);
                var innGroups = results.ProfileResultsInner.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);
                foreach (var endStrutsCountGroup in endingGroups)
                {
                    // First throws InvalidOperationException unless an inner group exists for
                    // every end struts count, so both lists must share the same struts counts
                    // under the current profile type.
                    var innStrutsCountGroup = innGroups.First(p => p.Key == endStrutsCountGroup.Key);

                    ProfileResultSorter selectedResults;

                    // Stored choices are reused only when both bays have an entry for this struts
                    // count and both indexes are non-negative. Otherwise the pair falls back to
                    // the lightest valid combination.
                    if (results.SelectedProfileResultsEnd != null
                        && results.SelectedProfileResultsEnd.TryGetValue(endStrutsCountGroup.Key, out var selectedEndIndex)
                        && results.SelectedProfileResultsInner != null
                        && results.SelectedProfileResultsInner.TryGetValue(innStrutsCountGroup.Key, out var selectedInnIndex)
                        && selectedEndIndex.Index >= 0 && selectedInnIndex.Index >= 0)
                    {
                        var currentProfileEnd = value.ProfileResultsEnd[selectedEndIndex.Index];
                        var currentProfileInner = value.ProfileResultsInner[selectedInnIndex.Index];
                        selectedResults = new ProfileResultSorter
                        {
                            EndResult = currentProfileEnd,
                            InnerResult = currentProfileInner,
                            TotalWeight = currentProfileEnd.TotalWeight + currentProfileInner.TotalWeight,
                            ToReportEnd = selectedEndIndex.ToReport,
                            ToReportInn = selectedInnIndex.ToReport
                        };
                        // The profile type follows the restored end row, so with several stored
                        // groups the last one processed decides it.
                        SetProfileTypeWithoutCallback(currentProfileEnd.ProfileType);
                    }
                    else
                    {
                        selectedResults = GetBestSolution(endStrutsCountGroup, innStrutsCountGroup);
                    }

                    var (endResult, innResult) = CreateViewModels(selectedResults);
                    
                    PresentedResults.Add(endResult);
                    PresentedResults.Add(innResult);
                }

                // Rows are wrapped in the default collection view, and Scroll edits that view's
                // source list directly. Replacing PresentedResults later also requires resetting
                // ProfileResults.
                ProfileResults = System.Windows.Data.CollectionViewSource.GetDefaultView(PresentedResults);

                LoadingResults = System.Windows.Data.CollectionViewSource.GetDefaultView(value.LoadingResults);

                RaisePropertyChanged(nameof(Results));

                // In a custom report an inner row is flagged ToReport, so First below always finds
                // a row. Every other row is then moved to that row's profile height.
                if (IsCustomReport())
                {
                    AlignAllProfiles(PresentedResults.First(x => x.ToReport));
                    UpdateWeight();
                }
            }
        }

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                if (value != null)
                {
                    // Reports query results through this callback, so the answer follows the
                    // current selection at query time rather than at assignment.
                    value.GetBayResult = GetSelectedProfileResult;
                }
            }
        }

        /// <summary>
        /// For each row whose height differs from the pattern's, the replacement comes from the
        /// same bay's list with the same profile type, height and struts count. It prefers the
        /// lightest passing entry by unit weight and otherwise the lowest Check. Rows with no such
        /// entry are left unchanged, and the pattern row itself is skipped because its height
        /// already matches.
        /// </summary>
        public void AlignAllProfiles(ProfileResultViewModel pattern)
        {
            var pHeight = pattern.ProfileHeight;
            var hasChanged = false;
            for (var i = 0; i < PresentedResults.Count; i++)
            {
                var item = PresentedResults[i];
                if (item.ProfileHeight != pHeight)
                {
                    var results = item.BayType == BayType.End
                        ? (IList<ProfileResult>)this.results.ProfileResultsEnd
                        : (IList<ProfileResult>)this.results.ProfileResultsInner;
                    var allResults = results.Where(x => x.ProfileType == pattern.ProfileType).ToList();
                    var sameHeight = allResults.Where(r => r.ProfileHeight == pHeight).ToArray();
                    var selectedProfile =
                        sameHeight.Where(r => r.StrutsCount == item.StrutsCount && r.Status).MinByOrDefault(r => r.UnitWeight)
                        ?? sameHeight.Where(r => r.StrutsCount == item.StrutsCount).MinByOrDefault(r => r.Check);
                    if (selectedProfile != null)
                    {
                        // The replacement keeps the old row's Owner, ToReport flag and BayType.
                        // Its index is the position in the full bay list, not in the filtered
                        // list.
                        var newResultViewModel = new ProfileResultViewModel(results.IndexOf(selectedProfile), item.Owner, item.ToReport) { BayType = item.BayType };
                        newResultViewModel.SetModel(selectedProfile);
                        PresentedResults[i] = newResultViewModel;
                        hasChanged = true;
                    }
                }
            }

            // The view is refreshed only when some row was actually replaced.
            if (hasChanged)
            {
                ProfileResults.Refresh();
            }
        }

        public bool IsCustomReport()
        {
            // A report counts as custom as soon as any inner row is flagged for reporting. End-row
            // flags alone do not make it custom.
            return PresentedResults.Any(i => i.BayType == BayType.Inn && i.ToReport);
        }

        public void UpdateWeight()
        {
            if (IsCustomReport())
            {
                UpdateCustomReportWeight();
            }
            else
            {
                // Pairs are walked two at a time. For example, with rows [End A, Inn B], A's
                // TotalWeight becomes A.TotalWeight + B.TotalWeight and B's becomes NaN, so the
                // sum appears once per pair.
                for (int index = 0; index < PresentedResults.Count; index += 2)
                {
                    var end = PresentedResults[index];
                    var inn = PresentedResults[index + 1];
                    end.TotalWeight = results.ProfileResultsEnd[end.Index].TotalWeight + results.ProfileResultsInner[inn.Index].TotalWeight;
                    inn.TotalWeight = double.NaN;
                }
            }
        }

        /// <summary>
        /// The row indexes and report flags are written back, keyed by struts count, so that
        /// reassigning Results restores this state. Both selection dictionaries must already exist,
        /// because the indexer assignment would throw on null.
        /// </summary>
        public void Refresh()
        {
            ProfileResults.Refresh();
            foreach (var viewModel in PresentedResults)
            {
                if (viewModel.BayType == BayType.End)
                {
                    results.SelectedProfileResultsEnd[viewModel.StrutsCount] = new SelectedIndex { Index = viewModel.Index, ToReport = viewModel.ToReport };
                }
                else
                {
                    results.SelectedProfileResultsInner[viewModel.StrutsCount] = new SelectedIndex { Index = viewModel.Index, ToReport = viewModel.ToReport };
                }
            }
        }

        protected override void OnProfileTypeChanged()
        {
            SetBestSolution();
        }

        /// <summary>
        /// Moves the current row one step through its sorted bay list within the same struts count,
        /// then adjusts the partner row of the other bay to keep the pair valid. The step fails
        /// silently at either end of the list or at a struts-count boundary.
        /// </summary>
        protected override void Scroll(int direction)
        {
            if (ProfileResults.CurrentItem is not ProfileResultViewModel { } selectedItem) return;

            IList<ProfileResult> source, innerSource;
            if (selectedItem.BayType == BayType.End)
            {
                source = results.ProfileResultsEnd;
                innerSource = results.ProfileResultsInner;
            }
            else
            {
                source = results.ProfileResultsInner;
                innerSource = results.ProfileResultsEnd;
            }

            var index = selectedItem.Index;
            // With a step of ±1 these checks stop the move just before index -1 or past the last
            // entry.
            if (index + direction < 0 || index + direction == source.Count)
                return;

            var nextIndex = index + direction;
            // For any type other than IPE, entries not covered by the ProfileType flags are
            // skipped. Skipping stops at the first or last entry or when the struts count changes.
            if (ProfileType != ProfileType.IPE)
            {
                while (!ProfileType.HasFlag(source[nextIndex].ProfileType))
                {
                    if (source[nextIndex].StrutsCount != selectedItem.StrutsCount || nextIndex == 0 || nextIndex == source.Count - 1)
                        return;
                    nextIndex += direction;
                }
            }

            if (source[nextIndex].StrutsCount != selectedItem.StrutsCount)
                return;
            var next = source[nextIndex];
            var current = ProfileResults.CurrentPosition;

            // The partner of an end row is the next position in the view, and the partner of an
            // inner row is the previous one.
            var innerDirection = selectedItem.BayType == BayType.End ? 1 : -1;
            var innerCurrent = ProfileResults.CurrentPosition + innerDirection;
            var innerList = ProfileResults.SourceCollection as IList;
            var innerView = innerList[innerCurrent] as ProfileResultViewModel;
            var innerToView = innerSource[innerView.Index];

            var innerNext = -1;
            // The partner steps through its own list in the same direction until both height and
            // profile type match.
            if (innerToView.ProfileHeight != next.ProfileHeight)
            {
                innerNext = innerView.Index;
                do
                {
                    innerNext += direction;
                    if (innerNext < 0 || innerNext >= innerSource.Count)
                        return;
                    innerToView = innerSource[innerNext];
                } while (innerToView.ProfileHeight != next.ProfileHeight || !ProfileType.HasFlag(innerToView.ProfileType));
            }

            // An end row's profile must not compare lower than its inner partner's. When it would,
            // the partner keeps stepping until its profile equals the new row's, and the scroll is
            // abandoned if it runs off the list.
            if (selectedItem.BayType == BayType.End)
            {
                if (next.Profile.CompareTo(innerToView.Profile) < 0)
                {
                    if (innerNext < 0)
                        innerNext = innerView.Index;
                    do
                    {
                        innerNext += direction;
                        if (innerNext < 0 || innerNext >= innerSource.Count)
                            return;
                        innerToView = innerSource[innerNext];
                    } while (innerToView.Profile != next.Profile);
                }
            }
            else
            {
                // The mirrored case: when an inner row moves, an inner partner that compares lower
                // than the new row forces the same search for an equal profile.
                if (innerToView.Profile.CompareTo(next.Profile) < 0)
                {
                    if (innerNext < 0)
                        innerNext = innerView.Index;
                    do
                    {
                        innerNext += direction;
                        if (innerNext < 0 || innerNext >= innerSource.Count)
                            return;
                        innerToView = innerSource[innerNext];
                    } while (innerToView.Profile != next.Profile);
                }
            }

            // The name aside, this is the replacement for the moved row, whichever bay it belongs
            // to. Both the moved row and its partner stay at their view positions.
            var newEndResult = new ProfileResultViewModel(nextIndex, innerView.Owner, selectedItem.ToReport) { BayType = selectedItem.BayType };
            newEndResult.SetModel(next);
            innerList[current] = newEndResult;
            // Replacing the item in the source list can move the view's current item, so the
            // selection is put back on the same position.
            ProfileResults.MoveCurrentToPosition(current);

            // The partner row is replaced only when one of the searches above moved it. Otherwise
            // the existing partner is kept.
            if (innerNext >= 0)
            {
                innerView = new ProfileResultViewModel(innerNext, innerView.Owner, innerView.ToReport)
                {
                    BayType = selectedItem.BayType == BayType.End ? BayType.Inn : BayType.End,
                };
                innerView.SetModel(innerToView);
                innerList[innerCurrent] = innerView;
            }

            // Both bays' selections are stored after each move. An unmoved partner has its
            // unchanged index stored again.
            if (selectedItem.BayType == BayType.End)
            {
                results.SelectedProfileResultsEnd[newEndResult.StrutsCount] = new SelectedIndex { Index = newEndResult.Index, ToReport = newEndResult.ToReport };
                results.SelectedProfileResultsInner[innerView.StrutsCount] = new SelectedIndex { Index = innerView.Index, ToReport = innerView.ToReport };
            }
            else
            {
                results.SelectedProfileResultsInner[newEndResult.StrutsCount] = new SelectedIndex { Index = newEndResult.Index, ToReport = newEndResult.ToReport };
                results.SelectedProfileResultsEnd[innerView.StrutsCount] = new SelectedIndex { Index = innerView.Index, ToReport = innerView.ToReport };
            }

            // Outside a custom report the pair sum goes on the end row and the inner row gets NaN,
            // as in UpdateWeight.
            if (IsCustomReport())
            {
                UpdateCustomReportWeight();
            }
            else
            {
                var totalweight = next.TotalWeight + innerToView.TotalWeight;
                if (newEndResult.BayType == BayType.End)
                {
                    newEndResult.TotalWeight = totalweight;
                    innerView.TotalWeight = double.NaN;
                }
                else
                {
                    newEndResult.TotalWeight = double.NaN;
                    innerView.TotalWeight = totalweight;
                }
            }
            
            // A Check equal to 1000 within 1e-10 on either row of the new pair triggers the
            // slenderness message, subject to CanShowMessage.
            var checkEndVar = innerView != null && innerView.Check.IsEqual(1000d, 1e-10);
            if (CanShowMessage && (newEndResult.Check.IsEqual(1000d, 1e-10) || checkEndVar))
            {
                MessageBox.Show(Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
                CanShowMessage = false;
            }
            ProfileResults.Refresh();
        }

        /// <summary>
        /// Within one struts count, rows are grouped by height, and each height picks its lightest
        /// passing end and inner entries by unit weight, falling back to the lowest Check. The end
        /// is raised when its profile compares lower than the inner's. Heights then compete by
        /// total weight: first pairs where both pass, then pairs where one passes, and otherwise
        /// the lowest end Check wins.
        /// </summary>
        private static ProfileResultSorter GetBestSolution(IEnumerable<ProfileResult> endStrutsCountGroup, IEnumerable<ProfileResult> innStrutsCountGroup)
        {
            var endingGroup = endStrutsCountGroup.GroupBy(i => i.ProfileHeight);
            var innGroup = innStrutsCountGroup.GroupBy(i => i.ProfileHeight);
            var sortResult = new List<ProfileResultSorter>(2 * 3);
            foreach (var endHeightGroup in endingGroup)
            {
                // Throws unless an inner group exists at every height that has end results.
                var innProfile = innGroup.First(i => i.Key == endHeightGroup.Key);
                var end = endHeightGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
                var inn = innProfile.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);

                if (end == null) end = endHeightGroup.MinByOrDefault(i => i.Check);
                if (inn == null) inn = innProfile.MinByOrDefault(i => i.Check);

                if (end != null && inn != null)
                {
                    if (end.ProfileHeight < inn.ProfileHeight)
                    {
                        end = endHeightGroup.First(i => i.Profile == inn.Profile);

                    }
                    if (end.Profile.CompareTo(inn.Profile) < 0)
                    {
                        // The replacement is the first passing end profile not lower than the
                        // inner one. If none exists, it is the end entry with exactly the inner
                        // profile, and First throws when that is missing too.
                        end = endHeightGroup.Where(i => i.Status && i.Profile.CompareTo(inn.Profile) >= 0).FirstOrDefault() ?? endHeightGroup.First(i => i.Profile == inn.Profile);
                    }
                    // Starting from -1, each passing side adds one: both pass gives 1, one passes
                    // gives 0, and neither gives -1. For example, heights with totals 50 (1) and
                    // 45 (1) choose 45, while a lone 40 (0) loses to both.
                    var statusSum = -1;
                    if (end.Status) statusSum++;
                    if (inn.Status) statusSum++;
                    var sortProfile = new ProfileResultSorter { EndResult = end, InnerResult = inn, TotalWeight = end.TotalWeight + inn.TotalWeight, Status = statusSum };
                    sortResult.Add(sortProfile);
                }
            }
            // Each ?? falls back to the next rule only when the previous choice comes back null.
            var sortVar2 = sortResult.Where(i => i.Status == 1).MinByOrDefault(i => i.TotalWeight) ??
                        sortResult.Where(i => i.Status == 0).MinByOrDefault(i => i.TotalWeight) ??
                        sortResult.MinByOrDefault(i => i.EndResult.Check);
            return sortVar2;
        }

        /// <summary>
        /// Row indexes are found with IndexOf in the sorted bay lists, so each row points back to
        /// its entry for Scroll, UpdateWeight and GetSelectedProfileResult.
        /// </summary>
        private (ProfileResultViewModel end, ProfileResultViewModel inn) CreateViewModels(ProfileResultSorter item)
        {
            var newEndResult =
                new ProfileResultViewModel(results.ProfileResultsEnd.IndexOf(item.EndResult), this, item.ToReportEnd);
            newEndResult.SetModel(item.EndResult);
            newEndResult.BayType = BayType.End;
            newEndResult.TotalWeight = item.TotalWeight;

            var innerView =
                new ProfileResultViewModel(results.ProfileResultsInner.IndexOf(item.InnerResult), this, item.ToReportInn);
            innerView.SetModel(item.InnerResult);
            innerView.BayType = BayType.Inn;

            // NaN on the inner row leaves the pair's weight shown once, on the end row.
            innerView.TotalWeight = double.NaN;
            return (newEndResult, innerView);
        }

        /// <summary>
        /// Rows are rebuilt pair by pair for the new profile type.
        /// </summary>
        private void SetBestSolution()
        {
            // This does nothing until Results has been assigned with end results, because
            // PresentedResults is still null before then.
            if (results == null || PresentedResults == null)
                return;
            PresentedResults.Clear();
            var endingGroup = results.ProfileResultsEnd.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);
            var innGroup = results.ProfileResultsInner.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);

            foreach (var endStrutsCountGroup in endingGroup)
            {
                var innStrutsCountGroup = innGroup.First(p => p.Key == endStrutsCountGroup.Key);
                var (endResult, innResult) = CreateViewModels(GetBestSolution(endStrutsCountGroup, innStrutsCountGroup));
                PresentedResults.Add(endResult);
                PresentedResults.Add(innResult);
            }

            // Stored selections are dropped, so a later Results assignment rebuilds the best pairs
            // for the saved profile type.
            results.SelectedProfileResultsEnd.Clear();
            results.SelectedProfileResultsInner.Clear();
            results.SelectedProfileType = ProfileType;
            ProfileResults.Refresh();
        }

        /// <summary>
        /// Returns the end or inner entry for the requested bay. In a custom report it uses the row
        /// flagged for that bay; otherwise it uses the current row or its partner at the
        /// neighbouring position. It returns null when there is neither a reported row nor a
        /// current row.
        /// </summary>
        private object GetSelectedProfileResult(BayType bayType)
        {
            var profileResultViewModel = ProfileResults.CurrentItem as ProfileResultViewModel;

            if (IsCustomReport())
            {
                var item = PresentedResults.Where(i => i.BayType == bayType).FirstOrDefault(i => i.ToReport);
                if (item != null)
                {
                    profileResultViewModel = item;
                }
            }

            if (profileResultViewModel == null)
                return null;

            if (profileResultViewModel.BayType != bayType)
            {
                // An inner current row has its end partner one position before it, and an end
                // current row has its inner partner one position after it.
                var increment = bayType == BayType.End ? -1 : +1;
                profileResultViewModel = PresentedResults[ProfileResults.CurrentPosition + increment];
            }

            
            return bayType == BayType.End
                ? results.ProfileResultsEnd[profileResultViewModel.Index]
                : (object)results.ProfileResultsInner[profileResultViewModel.Index];
        }

        /// <summary>
        /// Every row except the reported end row gets NaN. The reported end row shows the sum of
        /// its own weight and the reported inner row's, or NaN when no inner row is reported. When
        /// no end row is reported, every row ends up NaN.
        /// </summary>
        private void UpdateCustomReportWeight()
        {
            var endModel = PresentedResults.Find(i => i.BayType == BayType.End && i.ToReport);
            foreach (var profileResultViewModel in PresentedResults)
            {
                if (!ReferenceEquals(profileResultViewModel, endModel))
                    profileResultViewModel.TotalWeight = double.NaN;
            }

            if (endModel == null)
                return;

            var innModel = PresentedResults.Find(i => i.BayType == BayType.Inn && i.ToReport);
            endModel.TotalWeight = endModel != null && innModel != null
                ? results.ProfileResultsEnd[endModel.Index].TotalWeight + results.ProfileResultsInner[innModel.Index].TotalWeight
                : double.NaN;
        }

        /// <summary>
        /// One candidate pair. Status ranges from -1 to 1 and counts passing sides as set in
        /// GetBestSolution, and the ToReport flags carry stored report choices into
        /// CreateViewModels.
        /// </summary>
        private sealed class ProfileResultSorter
        {
            public ProfileResult EndResult { get; set; }
            public ProfileResult InnerResult { get; set; }
            public int Status { get; set; }
            public double TotalWeight { get; set; }
            public bool ToReportEnd { get; set; }
            public bool ToReportInn { get; set; }
        }
    }
}
