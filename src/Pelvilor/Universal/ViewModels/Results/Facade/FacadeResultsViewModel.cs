/*
 * Turns a FacadeResults set into rows shown through a WPF collection view, two rows per strut
 * count: the stored or lightest passing profile, then either the failing profile with the lowest
 * check or a shared invisible placeholder. Only results whose type matches the ProfileType flags
 * take part. Setting Results sorts the results and builds the rows. Scroll swaps the current row
 * for a neighbouring result of the same strut count and stores that index in
 * SelectedProfileResults, so a later rebuild keeps it. Changing ProfileType rebuilds the rows from
 * the best solutions and clears those stored choices.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.Universal.ViewModels.Results.Facade;

public class FacadeResultsViewModel : ResultsViewModel
{
    /// <summary>
    /// Static, so the slenderness message appears at most once across all instances of this view
    /// model for the life of the process.
    /// </summary>
    private static bool CanShowMessage = true;
    private ProfileType _profileType = ProfileType.All;
    private FacadeResults results;

    public FacadeResults Results
    {
        get => results;
        set
        {
            if (Equals(results, value))
                return;
            results = value;

            if (results == null)
                return;

            // Duplicates collapse before sorting, so three results of two types give two filter
            // entries.
            var profileTypes = results.ProfileResults.Select(p => p.ProfileType).Distinct().ToList();
            profileTypes.Sort();
            ProfileTypes = profileTypes;

            var type = results.SelectedProfileType;
            // Restores the filter stored with the results without running OnProfileTypeChanged,
            // which would rebuild the rows and clear the stored selections before they are read
            // below.
            SetProfileTypeWithoutCallback(type);
            // Sorting comes before the rows are built, so every index taken below and stored in
            // SelectedProfileResults refers to the sorted order.
            results.ProfileResults = SortResults(results.ProfileResults);

            // Filter out the best solution for each single strut group, 
            // in which the unit weight is minimal and the constraint <= 1, i.e the constraints is OK.
            var profiles = new List<ProfileResultViewModel>(6);

            foreach (var singleStrutGroup in value.ProfileResults.Where(p => ProfileType.HasFlag(p.ProfileType))
                         .GroupBy(i => i.StrutsCount))
            {
                int okIndex;
                ProfileResult okItem;
                ProfileResult notOkItem;
                // A stored index for this strut count, set by an earlier Scroll, wins over the
                // computed best; the partner row then becomes the invisible placeholder because
                // notOkItem is null.
                if (results.SelectedProfileResults?.TryGetValue(singleStrutGroup.Key, out okIndex) == true && okIndex >= 0)
                {
                    okItem = value.ProfileResults[okIndex];
                    notOkItem = null;
                }
                else (okItem, notOkItem) = GetBestSolution(singleStrutGroup);

                var (model1, model2) = CreateViewModels(okItem, notOkItem);
                profiles.Add(model1);
                profiles.Add(model2);
            }

            // The rows live in a plain List, so the in-place edits in Scroll and SetBestSolution
            // need an explicit Refresh of this view.
            ProfileResults = CollectionViewSource.GetDefaultView(profiles);
            LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);
            RaisePropertyChanged(nameof(Results));
        }
    }

    protected void SetProfileTypeWithoutCallback(ProfileType type)
    {
        _profileType = type;
        RaisePropertyChanged(nameof(ProfileType));
    }

    /// <summary>
    /// Picks the lightest passing result by UnitWeight, or the lowest Check in the group if none
    /// passes; the second value is the failing result with the lowest Check. Example: 0.8 (pass,
    /// weight 12), 0.6 (pass, weight 15) and 1.3 (fail) give 0.8 and 1.3; with only 1.2 and 1.5,
    /// both failing, both values are the 1.2 result.
    /// </summary>
    private (ProfileResult, ProfileResult) GetBestSolution(IEnumerable<ProfileResult> singleStrutGroup)
    {
        var okItem = singleStrutGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
        if (okItem == null)
            okItem = singleStrutGroup.MinByOrDefault(i => i.Check);
        var notOkItem = singleStrutGroup.Where(i => !i.Status).MinByOrDefault(i => i.Check);
        return (okItem, notOkItem);
    }

    private (ProfileResultViewModel, ProfileResultViewModel) CreateViewModels(ProfileResult okItem, ProfileResult notOkItem)
    {
        // Each row keeps its position in the sorted ProfileResults list, which CanScroll and
        // Scroll use to reach its neighbours.
        var model1 = new ProfileResultViewModel(results.ProfileResults.IndexOf(okItem));
        model1.SetModel(okItem);
        model1.DoubleProfile = results.DoubleProfile;
        ProfileResultViewModel model2;

        if (notOkItem != null)
        {
            // The failing row is disabled, so CanScroll refuses to scroll from it.
            model2 = new ProfileResultViewModel(results.ProfileResults.IndexOf(notOkItem)) { IsEnabled = false };
            model2.SetModel(notOkItem);
            model2.DoubleProfile = results.DoubleProfile;
        }
        else
        {
            model2 = ProfileResultViewModel.Invisible;
        }

        return (model1, model2);
    }

    public override ISelectedResultsProvider SelectedResults
    {
        set
        {
            if (value != null)
                value.GetBayResult = bayType =>
                {
                    // The current row is read when the delegate runs, not when it is set; its
                    // index into ProfileResults is returned whatever bayType is, or null when no
                    // row is current.
                    var current = ProfileResults.CurrentItem as ProfileResultViewModel;
                    return current?.Index;
                };
        }
    }

    public ProfileType ProfileType
    {
        get => _profileType;
        set
        {
            // None is ignored and the previous filter stays; any other new value rebuilds the rows
            // through OnProfileTypeChanged.
            if (_profileType == value)
                return;
            if (value == ProfileType.None)
                return;
            SetProperty(ref _profileType, value, OnProfileTypeChanged, nameof(ProfileType));
        }
    }

    protected override bool CanScroll(int direction)
    {
        // True before results load: the buttons ask once, when bound, and would stay disabled.
        if (results == null || ProfileResults == null)
            return true;

        var profile = ProfileResults.CurrentItem as ProfileResultViewModel;
        // Only an enabled row can scroll, so a disabled failing row cannot.
        if (profile == null || !profile.IsEnabled)
            return false;

        var index = profile.Index;

        if (direction < 0 && index == 0)
            return false;
        if (direction > 0 && index == results.ProfileResults.Count - 1)
            return false;

        // The adjacent entry in the sorted list must share the current strut count. This test
        // ignores the ProfileType filter, which Scroll applies itself.
        return results.ProfileResults[index + direction].StrutsCount == profile.StrutsCount;
    }

    protected override void Scroll(int direction)
    {
        var currentModel = ProfileResults?.CurrentItem as ProfileResultViewModel;
        if (currentModel == null || results == null)
            return;

        var index = currentModel.Index;

        if (index + direction < 0 || index + direction == results.ProfileResults.Count)
            return;

        var neighIndex = index + direction;
        // With a filter, the walk continues past results of other types and stops without change
        // at a strut-count boundary or either end of the list. Example: from index 4 with
        // direction +1, if entries 5 and 6 are filtered out and 7 matches with the same strut
        // count, the row moves to 7.
        if (ProfileType != ProfileType.All)
        {
            while (!ProfileType.HasFlag(results.ProfileResults[neighIndex].ProfileType))
            {
                if (results.ProfileResults[neighIndex].StrutsCount != currentModel.StrutsCount || neighIndex == 0 || neighIndex == results.ProfileResults.Count - 1)
                    return;
                neighIndex += direction;
            }
            // The first matching entry may already belong to the next strut group, so the count is
            // checked again after the walk.
            if (results.ProfileResults[neighIndex].StrutsCount != currentModel.StrutsCount)
                return;
        }

        var newModel = new ProfileResultViewModel(neighIndex);
        newModel.SetModel(results.ProfileResults[newModel.Index]);
        newModel.DoubleProfile = results.DoubleProfile;
        var source = ProfileResults.SourceCollection as IList;
        var position = ProfileResults.CurrentPosition;
        // The row is replaced in the backing list at the same position, and the current position
        // is set again so the selection stays on it.
        source![position] = newModel;
        ProfileResults.MoveCurrentToPosition(position);

        // Storing the index per strut count lets a later Results assignment rebuild this row. The
        // row after it, the partner of the enabled current row, is then hidden.
        results.SelectedProfileResults[newModel.StrutsCount] = newModel.Index;
        ((ProfileResultViewModel)source[position + 1]).IsVisible = false;

        // Shows the resource message once, when the new result's Check equals 1000 within 1e-10.
        if (CanShowMessage && newModel.Check.IsEqual(1000, 1e-10))
        {
            MessageBox.Show(Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
            CanShowMessage = false;
        }

        ProfileResults.Refresh();
    }

    protected override void OnProfileTypeChanged()
    {
        SetBestSolution(results);
    }

    /// <summary>
    /// Overwrites the rows in place, two per group, and appends rows when the new filter yields
    /// more strut groups than the list already holds rows for. Any stale rows beyond ind are left
    /// unchanged.
    /// </summary>
    private void SetBestSolution(FacadeResults results)
    {
        var ind = 0;
        var source = ProfileResults.SourceCollection as IList;
        foreach (var singleStrutGroup in results.ProfileResults.Where(p => ProfileType.HasFlag(p.ProfileType))
                     .GroupBy(p => p.StrutsCount))
        {
            var (okItem, notOkItem) = GetBestSolution(singleStrutGroup);
            var (model1, model2) = CreateViewModels(okItem, notOkItem);

            if (ind + 1 < source!.Count)
            {
                source[ind] = model1;
                source[ind + 1] = model2;
            }
            else
            {
                source.Add(model1);
                source.Add(model2);
            }
            ind += 2;
        }

        results.SelectedProfileResults.Clear();
        // Stores the filter with the results so the Results setter restores it; with the
        // selections cleared, that setter rebuilds from best solutions.
        results.SelectedProfileType = ProfileType;
        ProfileResults.Refresh();
    }
}
