/*
 * Presents calculated profile results as pairs of rows, an end-bay row followed by its inner-bay
 * row, one pair per struts count, and keeps each pair consistent while the user filters and
 * scrolls. Assigning Results sorts the model's end and inner lists, then either restores stored
 * selections or picks the lightest passing pair through GetBestSolution, and wraps the rows in a
 * collection view. Scroll moves one row through its bay list and moves the partner row so both
 * share a profile height and the end profile does not compare below the inner one. Row indices
 * point into the model's lists. Refresh and Scroll write them back into the model's selection
 * dictionaries, keyed by struts count, which the Results setter reads on the next assignment. A
 * pair's total weight is shown on one row only; the other row holds NaN.
 */
using Pelvilor.CalcController.Checks;
using CI;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Pelvilor.SideRails.ViewModels.Results;
/// <summary>
/// Other members rely on the row order in PresentedResults: even positions hold end rows and the
/// next position holds the inner row of the same struts count, so UpdateWeight, Scroll and
/// GetBayResult reach a partner by stepping one position.
/// </summary>
public sealed class StandardResultsHebViewModel : ResultsViewModel, IReportSettingsBehavior
{
    public List<ProfileResultViewModel> PresentedResults
    {
        get => _presentedResults;
        // Only a new list instance raises the change; elsewhere the list is edited in place, so
        // the collection view built over it stays bound.
        private set
        {
            if (Equals(_presentedResults, value)) return;

            _presentedResults = value;

            OnPropertyChanged(nameof(PresentedResults));
        }
    }

    public SameSpanResultsHebSelsalix? Results
    {
        get => results;
        set
        {
            // Reassigning the same instance does nothing, so the rows are not rebuilt and stored
            // selections are not reapplied.
            if (Equals(results, value)) return;

            results = value;

            // The sleeved column width depends only on the system, so its change is raised before
            // the early return below.
            OnPropertyChanged(nameof(ColumnWidthSleeved));

            // With no end results the setter stops here: PresentedResults, ProfileResults and
            // ProfileTypes keep their previous values and no Results change is raised.
            if (results?.ProfileResultsEnd == null || results.ProfileResultsEnd.Count == 0) return;

            // The filter choices are taken from the end list only.
            ProfileTypes = results.ProfileResultsEnd.Select(p => p.ProfileType).Distinct();

            // The stored filter type is overridden by the type of the result that the first stored
            // end selection points at, so a previously chosen row decides the filter.
            ProfileType selectedType = results.SelectedProfileType;
            if (results.SelectedProfileResultsEnd?.Count > 0)
            {
                SelectedIndex selectedIndex = results.SelectedProfileResultsEnd.First().Value;
                selectedType = value.ProfileResultsEnd[selectedIndex.Index].ProfileType;
            }

            SetProfileTypeWithoutCallback(selectedType);

            // Both lists are sorted before grouping; the row indices computed afterwards by
            // CreateViewModels refer to these sorted lists.
            results.ProfileResultsEnd = SortResults(results.ProfileResultsEnd);
            results.ProfileResultsInner = SortResults(results.ProfileResultsInner);

            PresentedResults = new List<ProfileResultViewModel>(6);
            // Only results whose type is included in the current filter flags take part, and each
            // struts count becomes one group; every end group needs an inner group with the same
            // key, because First throws otherwise.
            IEnumerable<IGrouping<int, ProfileResult>> groupEnd = results.ProfileResultsEnd.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);
            IEnumerable<IGrouping<int, ProfileResult>> groupInn = results.ProfileResultsInner.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);

            foreach (IGrouping<int, ProfileResult> endStrutsCountGroup in groupEnd)
            {
                IGrouping<int, ProfileResult> innStrutsCountGroup = groupInn.First(p => p.Key == endStrutsCountGroup.Key);

                ProfileResultSorter sorter;
                // A stored pair is reused only when both dictionaries hold an entry for this
                // struts count and both indices are non-negative; otherwise the pair is chosen
                // afresh.
                if (results.SelectedProfileResultsEnd?.TryGetValue(endStrutsCountGroup.Key, out var selectedEnd) == true &&
                    results.SelectedProfileResultsInner?.TryGetValue(innStrutsCountGroup.Key, out var selectedInn) == true &&
                    selectedEnd.Index >= 0 && selectedInn.Index >= 0)
                {
                    List<ProfileResult> innResults = value.ProfileResultsEnd.ToList();
                    // If the stored index lies beyond the list, this struts count gets no
                    // row pair at all.
                    if (innResults.Count <= selectedEnd.Index)
                        continue;

                    ProfileResult endResult = innResults[selectedEnd.Index];
                    ProfileResult innerResult = value.ProfileResultsInner.ToList()[selectedInn.Index];

                    sorter = new ProfileResultSorter
                    {
                        EndResult = endResult,
                        InnerResult = innerResult,
                        TotalWeight = endResult.TotalWeight + innerResult.TotalWeight,

                        ToReportEnd = selectedEnd.ToReport,
                        ToReportInn = selectedInn.ToReport
                    };

                    // The filter follows each restored end row, so after the loop it holds the
                    // type of the last restored pair.
                    SetProfileTypeWithoutCallback(endResult.ProfileType);
                }
                else
                {
                    sorter = GetBestSolution(endStrutsCountGroup, innStrutsCountGroup);
                }

                (ProfileResultViewModel resultEnd, ProfileResultViewModel resultInn) = CreateViewModels(sorter);

                // The end row is added first and then the inner row, which keeps the even/odd
                // pairing.
                PresentedResults.Add(resultEnd);
                PresentedResults.Add(resultInn);
            }

            // The default view wraps this list instance, so later in-place edits of
            // PresentedResults appear after a Refresh.
            ProfileResults = CollectionViewSource.GetDefaultView(PresentedResults);
            LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);

            RaisePropertyChanged(nameof(Results));

            // In a custom report, the first row marked for reporting sets the profile height for
            // every row. IsCustomReport guarantees that such a row exists, so First cannot throw.
            if (IsCustomReport())
            {
                AlignAllProfiles(PresentedResults.First(x => x.ToReport));
                UpdateWeight();
            }
        }
    }

    public override ISelectedResultsProvider? SelectedResults
    {
        set
        {
            if (value is not null)
            {
                // The provider calls this delegate to find the model result shown for a given bay.
                value.GetBayResult = bayType =>
                {
                    ProfileResultViewModel? result = (ProfileResults.CurrentItem as ProfileResultViewModel);
                    // In a custom report, the reported row of the requested bay is used instead of
                    // the current row.
                    if (IsCustomReport())
                    {
                        ProfileResultViewModel? selectedResult = PresentedResults
                            .Where(i => i.BayType == bayType)
                            .FirstOrDefault(i => i.ToReport);

                        if (selectedResult is not null)
                            result = selectedResult;
                    }

                    if (result is null)
                        return null;

                    // If the chosen row belongs to the other bay, its partner is one position
                    // away: an end row sits just before its inner row, so End looks back by one
                    // and Inner looks forward by one.
                    if (result.BayType != bayType)
                    {
                        int direction = (bayType == BayType.End) ? -1 : +1;
                        result = PresentedResults[ProfileResults.CurrentPosition + direction];
                    }

                    // The row's Index is a position in its bay's list, so the model result is read
                    // from that list.
                    return (bayType == BayType.End ? results?.ProfileResultsEnd : results?.ProfileResultsInner)?.ToList()[result.Index];
                };
            }
        }
    }

    /// <summary>
    /// Replaces each row whose profile height differs from the pattern's with a result of the
    /// pattern's height from the same bay and struts count, keeping owner, report flag and bay; a
    /// row with no such result is left as it was. For example, with pattern height 200, an inner
    /// row of height 240 becomes the lightest passing inner result of height 200 with the same
    /// struts count, or, if none passes, the one with the lowest Check.
    /// </summary>
    public void AlignAllProfiles(ProfileResultViewModel pattern)
    {
        double height = pattern.ProfileHeight;

        bool needRefresh = false;
        for (int i = 0; i < PresentedResults.Count; i++)
        {
            ProfileResultViewModel item = PresentedResults[i];

            if (item.ProfileHeight != height)
            {
                List<ProfileResult> resultsGroup = (item.BayType == BayType.End ? results?.ProfileResultsEnd : results?.ProfileResultsInner)!.ToList();

                ProfileResult[] matchesWithHeight = resultsGroup.Where(r => r.ProfileHeight == height).ToArray();

                // lightest passing result with the same struts count, otherwise the lowest check
                ProfileResult? newResult = matchesWithHeight
                    .Where(r => r.StrutsCount == item.StrutsCount && r.Status)
                    .MinByOrDefault(r => r.UnitWeight)
                    ?? matchesWithHeight.Where(r => r.StrutsCount == item.StrutsCount)
                    .MinByOrDefault(r => r.Check);

                if (newResult is not null)
                {
                    // The new row's Index is the result's position in the bay list, computed the
                    // same way as in CreateViewModels.
                    var newPresentedResult = new ProfileResultViewModel(resultsGroup.IndexOf(newResult), item.Owner, item.ToReport)
                    { BayType = item.BayType };
                    newPresentedResult.SetModel(newResult);
                    newPresentedResult.CountryCode = results!.CountryCode;

                    PresentedResults[i] = newPresentedResult;
                    needRefresh = true;
                }
            }
        }

        // The view is refreshed once, and only when at least one row was replaced.
        if (needRefresh)
            ProfileResults!.Refresh();
    }

    /// <summary>
    /// A report counts as custom as soon as any inner row is marked for reporting; marked end rows
    /// alone do not count.
    /// </summary>
    public bool IsCustomReport() => PresentedResults.Any(i => i.BayType == BayType.Inner && i.ToReport);

    /// <summary>
    /// In the standard case each pair shows its summed weight on the end row. For example, an end
    /// result weighing 120.5 and an inner result weighing 80 give 200.5 on the end row and NaN on
    /// the inner row.
    /// </summary>
    public void UpdateWeight()
    {
        if (IsCustomReport())
        {
            UpdateCustomReportWeight();
        }
        else
        {
            // Steps two rows at a time, so the list must hold whole pairs, because i + 1 is read
            // for each even i.
            for (int i = 0; i < PresentedResults.Count; i += 2)
            {
                ProfileResultViewModel endResult = PresentedResults[i];
                ProfileResultViewModel innerResult = PresentedResults[i + 1];

                endResult.TotalWeight = results!.ProfileResultsEnd[endResult.Index].TotalWeight + results.ProfileResultsInner[innerResult.Index].TotalWeight;
                innerResult.TotalWeight = double.NaN;
            }
        }
    }

    /// <summary>
    /// Writes each row's index and report flag back into the model's selection dictionaries, keyed
    /// by struts count, so the next Results assignment restores the same rows. A later row of the
    /// same bay and struts count overwrites an earlier one.
    /// </summary>
    public void Refresh()
    {
        ProfileResults?.Refresh();

        foreach (ProfileResultViewModel item in PresentedResults)
        {
            if (item.BayType == BayType.End)
            {
                results!.SelectedProfileResultsEnd[item.StrutsCount]
                    = new SelectedIndex { Index = item.Index, ToReport = item.ToReport };
            }
            else
            {
                results!.SelectedProfileResultsInner[item.StrutsCount]
                    = new SelectedIndex { Index = item.Index, ToReport = item.ToReport };
            }
        }
    }

    /// <summary>
    /// Only checks that the next index lies inside the current row's bay list. Scroll can still
    /// leave the rows unchanged when the filter, the struts count or the partner search stops it.
    /// </summary>
    protected override bool CanScroll(int direction)
    {
        if (results == null || ProfileResults?.CurrentItem is not ProfileResultViewModel current)
            return false;
        int count = current.BayType == BayType.End ? results.ProfileResultsEnd.Count() : results.ProfileResultsInner.Count();
        int index = current.Index + direction;
        return index >= 0 && index < count;
    }

    /// <summary>
    /// A filter change discards stored selections and rebuilds every pair from the best solution.
    /// </summary>
    protected override void OnProfileTypeChanged()
    {
        SetBestSolution();
    }

    /// <summary>
    /// Moves the current row one result through its bay list in the given direction, skipping
    /// results outside the filter, and then moves the partner row to keep the pair consistent. Each
    /// return below comes before any row is replaced, so an abandoned scroll changes nothing.
    /// </summary>
    protected override void Scroll(int direction)
    {
        ProfileResultViewModel? current = ProfileResults!.CurrentItem as ProfileResultViewModel;
        if (current is null)
            return;

        IList<ProfileResult> currents;
        IList<ProfileResult> others;
        if (current.BayType == BayType.End)
        {
            currents = results!.ProfileResultsEnd.ToList();
            others = results.ProfileResultsInner.ToList();
        }
        else
        {
            currents = results!.ProfileResultsInner.ToList();
            others = results.ProfileResultsEnd.ToList();
        }

        int index = current.Index;
        // cannot move outside the list
        if (index + direction < 0 || index + direction == currents.Count)
            return;

        int actualCurrentIndex = index + direction;

        // While a filter is set, results of other types are skipped; the walk gives up if it
        // reaches another struts count or either end of the list.
        if (ProfileType != ProfileType.All)
        {
            while (!ProfileType.HasFlag(currents[actualCurrentIndex].ProfileType))
            {
                if (currents[actualCurrentIndex].StrutsCount != current.StrutsCount ||
                    actualCurrentIndex == 0 ||
                    actualCurrentIndex == currents.Count - 1)
                    return;
                else
                    actualCurrentIndex += direction;
            }
        }

        // Rows never move into another struts count group, since each pair stands for one count.
        if (currents[actualCurrentIndex].StrutsCount != current.StrutsCount)
            return;
        ProfileResult currentResult = currents[actualCurrentIndex];

        int currentPosition = ProfileResults.CurrentPosition;
        // The partner is the next row for an end row and the previous row for an inner row.
        int otherDirection = (current.BayType == BayType.End) ? +1 : -1;
        int otherPosition = ProfileResults.CurrentPosition + otherDirection;

        IList sourceCollection = (IList)ProfileResults.SourceCollection;
        ProfileResultViewModel other = (ProfileResultViewModel)sourceCollection[otherPosition];

        ProfileResult otherResult = others[other.Index];
        int actualOtherIndex = -1;

        // Heights must match, so the partner walks in the same direction until it finds a result
        // of the current height whose type passes the filter, and scrolling is abandoned if it
        // runs off the list. actualOtherIndex stays -1 when the partner needs no move.
        if (otherResult.ProfileHeight != currentResult.ProfileHeight)
        {
            actualOtherIndex = other.Index;
            do
            {
                actualOtherIndex += direction;
                if (actualOtherIndex < 0 || actualOtherIndex >= others.Count)
                    return;
                otherResult = others[actualOtherIndex];

            } while (otherResult.ProfileHeight != currentResult.ProfileHeight
                    || !ProfileType.HasFlag(otherResult.ProfileType));
        }

        // The end profile may not compare below the inner one; when it does, the partner keeps
        // walking in the same direction until it reaches a result with the identical profile.
        if (current.BayType == BayType.End)
        {
            if (currentResult.Profile.CompareTo(otherResult.Profile) < 0)
            {
                if (actualOtherIndex < 0)
                    actualOtherIndex = other.Index;

                do
                {
                    actualOtherIndex += direction;
                    if (actualOtherIndex < 0 || actualOtherIndex >= others.Count)
                        return;
                    otherResult = others[actualOtherIndex];

                } while (otherResult.Profile != currentResult.Profile);
            }
        }
        else
        {
            if (otherResult.Profile.CompareTo(currentResult.Profile) < 0)
            {
                if (actualOtherIndex < 0)
                    actualOtherIndex = other.Index;

                do
                {
                    actualOtherIndex += direction;
                    if (actualOtherIndex < 0 || actualOtherIndex >= others.Count)
                        return;
                    otherResult = others[actualOtherIndex];

                } while (otherResult.Profile != currentResult.Profile);
            }
        }

        ProfileResultViewModel currentPresentation = new ProfileResultViewModel(actualCurrentIndex, other.Owner, current.ToReport) { BayType = current.BayType };
        currentPresentation.SetModel(currentResult);
        currentPresentation.CountryCode = results.CountryCode;
        // The sleeved profile is computed only for the Selsalix and Heb systems.
        if (results.System == TalvedexSystem.Selsalix
            || results.System == TalvedexSystem.Heb)
        {
            currentPresentation.ProfileSleeved = currentResult!.Profile!.GetProfileSleeved(false, results.CountryCode);
        }

        // Writing to the source list can shift the view's current item, so the current position is
        // restored afterwards.
        sourceCollection[currentPosition] = currentPresentation;
        ProfileResults.MoveCurrentToPosition(currentPosition);

        // The partner row is rebuilt only when its index changed.
        if (actualOtherIndex >= 0)
        {
            other = new ProfileResultViewModel(actualOtherIndex, other.Owner, other.ToReport) { BayType = (current.BayType == BayType.End) ? BayType.Inner : BayType.End };
            other.SetModel(otherResult!);
            other.CountryCode = results.CountryCode;
            if (results.System == TalvedexSystem.Selsalix
                   || results.System == TalvedexSystem.Heb)
            {
                other.ProfileSleeved = otherResult!.Profile!.GetProfileSleeved(true, results.CountryCode);
            }
            sourceCollection[otherPosition] = other;
        }

        // Both indices are stored together so the Results setter can restore the pair.
        if (current.BayType == BayType.End)
        {
            results.SelectedProfileResultsEnd[currentPresentation.StrutsCount] = new SelectedIndex { Index = currentPresentation.Index, ToReport = currentPresentation.ToReport };
            results.SelectedProfileResultsInner[other.StrutsCount] = new SelectedIndex { Index = other.Index, ToReport = other.ToReport };
        }
        else
        {
            results.SelectedProfileResultsInner[currentPresentation.StrutsCount] = new SelectedIndex { Index = currentPresentation.Index, ToReport = currentPresentation.ToReport };
            results.SelectedProfileResultsEnd[other.StrutsCount] = new SelectedIndex { Index = other.Index, ToReport = other.ToReport };
        }

        // Weights follow the same rules as UpdateWeight: custom reports use the reported rows,
        // otherwise the end row carries the sum and the inner row NaN.
        if (IsCustomReport())
        {
            UpdateCustomReportWeight();
        }
        else
        {
            double totalWeight = currentResult.TotalWeight + otherResult!.TotalWeight;
            if (currentPresentation.BayType == BayType.End)
            {
                currentPresentation.TotalWeight = totalWeight;
                other.TotalWeight = double.NaN;
            }
            else
            {
                currentPresentation.TotalWeight = double.NaN;
                other.TotalWeight = totalWeight;
            }
        }

        // The slenderness message appears when either row's Check equals 1000 within 1e-10.
        // CanShowMessage is static, so once the message has appeared, no instance shows it again.
        bool twoAreEqual = other is not null ? other.Check.IsEqual(1000d, 1e-10) : false;
        if (CanShowMessage && (currentPresentation.Check.IsEqual(1000d, 1e-10) || twoAreEqual))
        {
            MessageBox.Show(Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness")!);
            CanShowMessage = false;
        }

        ProfileResults.Refresh();
    }

    /// <summary>
    /// Within one struts count, pairs the end and inner results of each profile height and picks
    /// the pair with the lowest summed weight. It prefers pairs where both sides pass, then pairs
    /// where one side passes, and otherwise takes the pair whose end result has the lowest Check.
    /// For example, if the height-200 pair passes on both sides with 310 and the height-240 pair
    /// passes with 280, the 240 pair is returned.
    /// </summary>
    private static ProfileResultSorter GetBestSolution(IEnumerable<ProfileResult> endStrutsCountGroup, IEnumerable<ProfileResult> innStrutsCountGroup)
    {
        var endHeightGroups = endStrutsCountGroup.GroupBy(i => i.ProfileHeight);
        var innHeightGroups = innStrutsCountGroup.GroupBy(i => i.ProfileHeight);

        List<ProfileResultSorter> innerFilteredResults = new List<ProfileResultSorter>(12);
        foreach (var endHeightGroup in endHeightGroups)
        {
            // Every end height needs an inner group of the same height, because First throws
            // otherwise.
            var innerHeightGroup = innHeightGroups.First(i => i.Key == endHeightGroup.Key);

            // For each bay the lightest passing result by unit weight is taken; if none passes,
            // the result with the lowest Check is used instead.
            var endKzP = endHeightGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);

            var innResult = innerHeightGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);

            if (endKzP is null)
                endKzP = endHeightGroup.MinByOrDefault(i => i.Check);

            if (innResult is null)
                innResult = innerHeightGroup.MinByOrDefault(i => i.Check);

            if (endKzP is not null && innResult is not null)
            {
                if (endKzP.ProfileHeight < innResult.ProfileHeight)
                    endKzP = endHeightGroup.First(i => i.ProfileHeight == innResult.ProfileHeight);

                // If the end profile compares below the inner one, it is replaced by the first
                // passing end result not below it, or else by the end result with the identical
                // profile, which must then exist.
                if (endKzP.Profile.CompareTo(innResult.Profile) < 0)
                    endKzP = endHeightGroup.Where(i => i.Status && i.Profile.CompareTo(innResult.Profile) >= 0).FirstOrDefault()
                        ?? endHeightGroup.First(i => i.Profile == innResult.Profile);

                // pres is the number of passing sides minus one: -1 for none, 0 for one, 1 for
                // both.
                int pres = -1;
                if (endKzP.Status) ++pres;
                if (innResult.Status) ++pres;

                var sorterRes = new ProfileResultSorter
                {
                    EndResult = endKzP,
                    InnerResult = innResult,
                    TotalWeight = endKzP.TotalWeight + innResult.TotalWeight,
                    Status = pres
                };

                innerFilteredResults.Add(sorterRes);
            }
        }

        ProfileResultSorter? result = innerFilteredResults.Where(i => i.Status == 1).MinByOrDefault(i => i.TotalWeight);

        if (result is null)
        {
            result = innerFilteredResults.Where(i => i.Status == 0).MinByOrDefault(i => i.TotalWeight) ??
                innerFilteredResults.MinByOrDefault(i => i.EndResult.Check);
        }

        return result!;
    }

    /// <summary>
    /// Builds the two rows of a pair, with indices taken from the chosen results' positions in the
    /// bay lists. The end row receives false and the inner row true as the first GetProfileSleeved
    /// argument. The end row carries the pair's total weight and the inner row NaN, and the report
    /// flags come from the sorter.
    /// </summary>
    private (ProfileResultViewModel, ProfileResultViewModel) CreateViewModels(ProfileResultSorter item)
    {
        var endresultPresentation = new ProfileResultViewModel(results!.ProfileResultsEnd.IndexOf(item.EndResult), this, item.ToReportEnd);
        endresultPresentation.SetModel(item.EndResult);
        endresultPresentation.ProfileSleeved = item.EndResult.Profile!.GetProfileSleeved(false, results.CountryCode);
        endresultPresentation.BayType = BayType.End;
        endresultPresentation.CountryCode = results.CountryCode;

        endresultPresentation.TotalWeight = item.TotalWeight;

        var innerResultPresentation = new ProfileResultViewModel(results!.ProfileResultsInner.IndexOf(item.InnerResult), this, item.ToReportInn);
        innerResultPresentation.SetModel(item.InnerResult);
        innerResultPresentation.ProfileSleeved = item.InnerResult.Profile!.GetProfileSleeved(true, results.CountryCode);
        innerResultPresentation.BayType = BayType.Inner;
        innerResultPresentation.CountryCode = results.CountryCode;

        innerResultPresentation.TotalWeight = double.NaN;

        return (endresultPresentation, innerResultPresentation);
    }

    /// <summary>
    /// Rebuilds the rows pair by pair from the filtered groups. Stored selections are cleared, because they no longer match
    /// the new filter.
    /// </summary>
    private void SetBestSolution()
    {
        // The list is cleared in place rather than replaced, so the existing view keeps showing
        // it.
        if (results is null || PresentedResults is null) return;

        PresentedResults.Clear();
        IEnumerable<IGrouping<int, ProfileResult>> groupEnd = results.ProfileResultsEnd.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);
        IEnumerable<IGrouping<int, ProfileResult>> groupInn = results.ProfileResultsInner.Where(p => ProfileType.HasFlag(p.ProfileType)).GroupBy(p => p.StrutsCount);

        foreach (IGrouping<int, ProfileResult> endStrutsCountGroup in groupEnd)
        {
            IGrouping<int, ProfileResult> innStrutsCountGroup = groupInn.First(p => p.Key == endStrutsCountGroup.Key);

            ProfileResultSorter result = GetBestSolution(endStrutsCountGroup, innStrutsCountGroup);

            (ProfileResultViewModel resultEnd, ProfileResultViewModel resultInn) = CreateViewModels(result);

            PresentedResults.Add(resultEnd);
            PresentedResults.Add(resultInn);
        }

        results.SelectedProfileResultsEnd.Clear();
        results.SelectedProfileResultsInner.Clear();
        // The filter is stored in the model so the next Results assignment starts from it.
        results.SelectedProfileType = ProfileType;

        ProfileResults!.Refresh();
    }

    /// <summary>
    /// In a custom report only the end row marked for reporting shows a weight: its own plus that
    /// of the inner row marked for reporting, or NaN if there is no such inner row. Every other row
    /// gets NaN. The local variable named results hides the field, which is why the field is
    /// reached through this.
    /// </summary>
    private void UpdateCustomReportWeight()
    {
        var results = PresentedResults.Find(i => i.BayType == BayType.End && i.ToReport);
        foreach (var item in PresentedResults)
            if (item != results)
                item.TotalWeight = double.NaN;

        if (results is null) return;

        var other = PresentedResults.Find(i => i.BayType == BayType.Inner && i.ToReport);
        results.TotalWeight = results is not null && other is not null ? 
            this.results!.ProfileResultsEnd[results.Index].TotalWeight + this.results!.ProfileResultsInner[other.Index].TotalWeight : double.NaN;
    }

    private SameSpanResultsHebSelsalix? results;
    private List<ProfileResultViewModel>? _presentedResults;
    /// <summary>
    /// Static, so all instances share one flag.
    /// </summary>
    private static bool CanShowMessage = true;

    /// <summary>
    /// 120 shows the sleeved column for Selsalix and Hebel; 0 hides it.
    /// </summary>
    public int ColumnWidthSleeved
    {
        get
        {
            if (results?.System == TalvedexSystem.Selsalix ||
                results?.System == TalvedexSystem.Heb)
                return 120;
            return 0;
        }
    }

    /// <summary>
    /// Holds one candidate or chosen pair. Status is the number of passing sides minus one, and the
    /// report flags are set only when a stored selection is restored.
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
