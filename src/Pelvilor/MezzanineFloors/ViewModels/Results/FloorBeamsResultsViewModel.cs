/*
 * Shows design results for several floor beam groups, one row per group in a collection view; the
 * first row also carries the total weight of the whole structure. Assigning Results sorts each
 * group's candidates, picks a profile per group, and multiplies its weight by the number of beams
 * in the group. Changing ProfileType or RefProfileHeight reselects every group through NewMethod.
 * NewMethod asks GetNewItemIndex for an index under the current height and family filters,
 * replaces that group's row and publishes a girder-delete notice. Scroll moves the current group's
 * selection one filtered step and recomputes the structure total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using CI;
using MyToolkit.Mvvm;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using System.Linq;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Common;

namespace Pelvilor.MezzanineFloors.ViewModels.Results;

public class FloorBeamsResultsViewModel : ResultsViewModel
{
    /// <summary>
    /// Zero or less means no height filter; a positive value keeps only candidates whose height
    /// matches it.
    /// </summary>
    private double _refProfileHeight;
    private ICollectionView loadingResults;
    private ICollectionView profileResults;
    private IList<FloorBeamResults> results;
    private ProfileType profileType = ProfileType.All;

    public ICollectionView LoadingResults
    {
        get => loadingResults;
        private set { loadingResults = value; RaisePropertyChanged(() => LoadingResults); }
    }

    public string Name { get; set; }

    /// <summary>
    /// Offers every distinct profile height from the two catalogues for the current country code as
    /// choices for RefProfileHeight; the list is rebuilt on each read.
    /// </summary>
    public IEnumerable<double> ProfileHeights => ((ProfilesM.GetInstance(CountryCode) as Dictionary<string, ProfileChars>)!.Values)
        .Concat((ProfilesCp.GetInstance(CountryCode) as Dictionary<string, ProfileChars>)!.Values)
        .Select(p => p[ProfileChar.h]).Distinct().ToArray();

    public ICollectionView ProfileResults
    {
        get => profileResults;
        private set { profileResults = value; RaisePropertyChanged(() => ProfileResults); }
    }

    public ProfileType ProfileType
    {
        get => profileType;
        set
        {
            Set(ref profileType, value);
            // All means no family filter. Otherwise every group is reselected from its stored
            // selection with direction 0: a profile that still matches the filters is kept, and
            // one that does not is replaced by the best match.
            if (ProfileType != ProfileType.All && results != null)
            {
                for (int i = 0; i < results.Count; i++)
                    NewMethod(0, results[i].SelectedResultIndex, i);
                UpdateTotalWeightOfStructure();
                ProfileResults.Refresh();
            }
        }
    }

    /// <summary>
    /// Sums the rows' TotalWeight, which already includes the beams-in-group factor, and stores the
    /// sum on the first row only. The source must not be empty.
    /// </summary>
    private void UpdateTotalWeightOfStructure()
    {
        var viewModels = (IList)ProfileResults.SourceCollection;
        double totalWeight = 0;
        foreach (var viewModel in viewModels)
            totalWeight += ((ProfileResultViewModel)viewModel).TotalWeight;
        ((ProfileResultViewModel)viewModels[0]).TotalWeightOfTheStructure = totalWeight;
    }

    public double RefProfileHeight
    {
        get => _refProfileHeight;
        set
        {
            if (_refProfileHeight != value)
            {
                _refProfileHeight = value;
                RaisePropertyChanged("RefProfileHeight");
                // Setting the height back to zero also reselects every group; each group then
                // keeps its stored profile unless the family filter excludes it.
                if (results != null)
                {
                    for (int i = 0; i < results.Count; i++)
                    {
                        NewMethod(0, results[i].SelectedResultIndex, i);
                    }
                    UpdateTotalWeightOfStructure();
                    ProfileResults.Refresh();
                }
            }
        }
    }

    public IList<FloorBeamResults> Results
    {
        get => results;
        set
        {
            results = value;
            if (results == null)
                return;

            // The family list is the union of the types found across all groups.
            var profileTypes = results.SelectMany(r => r.ProfileResults.Select(p => p.ProfileResult.ProfileType).Distinct()).Distinct().ToList();
            profileTypes.Sort();
            ProfileTypes = profileTypes;

            var profileResults = new List<ProfileResultViewModel>(6);
            double totalWeight = 0;
            for (int i = 0; i < results.Count; i++)
            {
                results[i].ProfileResults = results[i].ProfileResults.OrderBy(r => // because profiles IPE, HEA, HEB have the same ordering number
                {
                    var profile = r.Profile;
                    // Same key as the single-beam view: the first three plus the last two
                    // characters of the name.
                    return profile[..3] + profile[^2..];
                }).ToArray();
                // A stored selection overrides this computed index, so only groups with a negative
                // stored index get a fresh choice from the filters.
                int index = GetNewItemIndex(i, results[i].SelectedResultIndex, 0);
                if (results[i].SelectedResultIndex >= 0)
                    index = results[i].SelectedResultIndex;

                var viewModel = new ProfileResultViewModel(index);
                viewModel.SetModel(results[i].ProfileResults[index].ProfileResult);
                results[i].SelectedResultIndex = index;
                // The row weight covers the whole group: for example, 120 per beam times 4 beams
                // gives 480.
                viewModel.TotalWeight *= results[i].BeamsInGroup;
                // The group weight goes into the TotalWeight property as well as the local sum;
                // only the local sum ends up on the first row.
                TotalWeight += viewModel.TotalWeight;
                totalWeight += viewModel.TotalWeight;
                profileResults.Add(viewModel);

                // Only the first group's loading results are shown.
                if (i == 0)
                    LoadingResults = CollectionViewSource.GetDefaultView(results[i].LoadingResults);
            }
            // Indexing the first row requires at least one group in the list.
            profileResults[0].TotalWeightOfTheStructure = totalWeight;
            ProfileResults = CollectionViewSource.GetDefaultView(profileResults);

            RaisePropertyChanged(() => Results);
        }
    }

    internal double TotalWeight { get; set; }

    protected override bool CanScroll(int direction)
    {
        // Returns true before results exist. The later checks read the group at the current row
        // position.
        if (results == null || ProfileResults == null)
            return true;
        if (ProfileResults.CurrentItem is not ProfileResultViewModel viewModel || !viewModel.IsEnabled)
            return false;

        if (direction < 0 && viewModel.Index == 0)
            return false;
        // A row's position equals its group's index in results, because rows are added one per
        // group in order.
        var resultIndex = ProfileResults.CurrentPosition;
        if (direction > 0 && viewModel.Index == results[resultIndex].ProfileResults.Count - 1)
            return false;
        // Compares the struts count with the adjacent entry in the group's unfiltered list, not
        // with the next filtered candidate.
        return results[resultIndex].ProfileResults[viewModel.Index + direction].ProfileResult.StrutsCount == viewModel.StrutsCount;
    }

    protected override void Scroll(int direction)
    {
        if (ProfileResults.CurrentItem is not ProfileResultViewModel viewModel)
            return;

        int resultIndex = ProfileResults.CurrentPosition;
        // NewMethod returns the row position, not the profile index. The later
        // MoveCurrentToPosition therefore keeps the same group selected after its row object is
        // replaced.
        int newItemIndex = NewMethod(direction, viewModel.Index, resultIndex);
        if (newItemIndex < 0)
            return;

        double totalWeight = 0;
        // The first loop clears the total on every row while summing group weights. The second
        // loop sets the total on the first row alone, so only that row shows the structure total.
        foreach (ProfileResultViewModel viewModel1 in ProfileResults)
        {
            viewModel1.TotalWeightOfTheStructure = double.NaN;
            totalWeight += viewModel1.TotalWeight;
        }

        foreach (ProfileResultViewModel viewModel1 in ProfileResults)
        {
            viewModel1.TotalWeightOfTheStructure = totalWeight;
            break;
        }

        ProfileResults.MoveCurrentToPosition(newItemIndex);
        ProfileResults.Refresh();
    }

    /// <summary>
    /// The indices passed in and returned address the group's unfiltered list. Stepping happens in
    /// the filtered list, and the result is mapped back through IndexOf.
    /// </summary>
    private int GetNewItemIndex(int currentViewIndex, int currentItemIndex, int direction)
    {
        var girder = results[currentViewIndex];
        var enumerable = girder.ProfileResults
            .AsEnumerable();
        if (RefProfileHeight > 0)
        {
            bool Aprox(FloorBeamResult r) => r.ProfileResult.ProfileHeight.IsEqual(RefProfileHeight);
            enumerable = enumerable.Where(Aprox);
        }
        if (ProfileType != ProfileType.All)
        {
            // The family filter tests the profile name: M keeps names containing M, and any other
            // non-All value keeps names containing C+.
            var prefix = ProfileType == ProfileType.M ? "M" : "C+";
            enumerable = enumerable.Where(r => r.Profile.Contains(prefix));
        }

        var filteredResults = enumerable.ToList();

        // A negative index asks for a fresh choice: the lightest passing filtered profile, or else
        // the one with the lowest check. If the filtered list is empty, the same is taken from the
        // whole list.
        if (currentItemIndex < 0)
        {
            FloorBeamResult GetMinContract()
            {
                IList<FloorBeamResult> candidates = filteredResults.Count > 0 ? filteredResults : girder.ProfileResults;
                var minContract = candidates.Where(i => i.ProfileResult.Status).MinByOrDefault(i => i.ProfileResult.UnitWeight);
                minContract ??= candidates.MinByOrDefault(i => i.ProfileResult.Check);
                return minContract;
            }

            var minContract = GetMinContract();
            return girder.ProfileResults.IndexOf(minContract);
        }

        var currentResult = girder.ProfileResults[currentItemIndex];
        // This is the position in the filtered list, or -1 when the current profile has been
        // filtered out.
        var currentIndex = filteredResults.IndexOf(currentResult);
        if (direction == 0)
        {
            // With direction 0 the current profile is kept if it still passes the filters.
            // Otherwise the best filtered candidate replaces it, without the fallback to the whole
            // list used for a negative index.
            if (currentIndex < 0)
            {
                FloorBeamResult GetMinContract()
                {
                    var minContract = filteredResults.Where(i => i.ProfileResult.Status).MinByOrDefault(i => i.ProfileResult.UnitWeight);
                    minContract ??= filteredResults.MinByOrDefault(i => i.ProfileResult.Check);
                    return minContract;
                }

                var minContract = GetMinContract();
                return girder.ProfileResults.IndexOf(minContract);
            }
            return currentItemIndex;
        }

        // Example: at filtered position 2 of 5, moving +1 gives position 3, while from position 4
        // it reaches 5 and returns -1. A filtered-out current profile gives -1 + 1 = 0 when moving
        // forward, which is the first filtered candidate.
        var newIndex = currentIndex + direction;
        if (newIndex < 0 || newIndex == filteredResults.Count)
            return -1;

        var newProfile = filteredResults[newIndex];
        return girder.ProfileResults.IndexOf(newProfile);
    }

    /// <summary>
    /// Applies a reselection to one group. A negative index leaves the row untouched. Otherwise the
    /// group's stored index is updated, its row is replaced by a view model whose weight is scaled
    /// by BeamsInGroup, and DeleteGirder is published. It returns the row position and leaves
    /// totals and refresh to the caller.
    /// </summary>
    private int NewMethod(int direction, int currentItemIndex, int currentViewIndex)
    {
        int newItemIndex = GetNewItemIndex(currentViewIndex, currentItemIndex, direction);
        if (newItemIndex < 0)
            return -1;

        results[currentViewIndex].SelectedResultIndex = newItemIndex;

        var profileResultViewModel = new ProfileResultViewModel(newItemIndex);
        profileResultViewModel.SetModel(results[currentViewIndex].ProfileResults[profileResultViewModel.Index].ProfileResult);
        profileResultViewModel.TotalWeight *= results[currentViewIndex].BeamsInGroup;
        ((IList)ProfileResults.SourceCollection)[currentViewIndex] = profileResultViewModel;
        results[currentViewIndex].SelectedResultIndex = profileResultViewModel.Index;
        EventAggregator?.GetEvent<ResultsChanged>().Publish(DeleteResultsChangedType.DeleteGirder);
        return currentViewIndex;
    }
}
