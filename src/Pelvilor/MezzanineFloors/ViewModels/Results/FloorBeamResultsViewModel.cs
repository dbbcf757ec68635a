/*
 * Shows the design results for a single floor beam. Assigning Results sorts and filters the beam's
 * profile candidates, picks one to display, and builds a two-row collection view: the chosen
 * profile and the best failing one. It also builds a tab list, which gains a connection tab when
 * connections exist. The ProfileType setter and Scroll both swap the first row for another
 * candidate, hide the second row, and write the chosen index back into the shared FloorBeamResults
 * so the choice survives the next assignment. Results must be assigned before ProfileType changes
 * or Scroll runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using CI;
using MyToolkit.Mvvm;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.MezzanineFloors.ViewModels.Results;

public class FloorBeamResultsViewModel : ResultsViewModel
{
    private System.ComponentModel.ICollectionView loadingResults;
    private System.ComponentModel.ICollectionView profileResults;
    private FloorBeamResults results;
    /// <summary>
    /// Starts as All, meaning no family filter; the Results setter overwrites this field from the
    /// stored selection without raising a change notification.
    /// </summary>
    private ProfileType profileType = ProfileType.All;
    private System.ComponentModel.ICollectionView resultsView;
    private int selectedTabIndex = 0;
    private string hiddenColumns;

    public System.ComponentModel.ICollectionView LoadingResults
    {
        get => loadingResults;
        private set { loadingResults = value; RaisePropertyChanged(() => LoadingResults); }
    }

    public string Name { get; set; }

    public System.ComponentModel.ICollectionView ProfileResults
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

            // Reselects among the candidates whose type flags share a bit with the filter. When
            // none match, only the field changes and the displayed rows stay as they were. Results
            // and ProfileResults must already be set.
            var all = Results.ProfileResults.Select(p => p.ProfileResult).ToList();
            IEnumerable<ProfileResult> filtered = all;
            var type = ProfileType;
            if (type != ProfileType.All)
                filtered = filtered.Where(r => (type & r.ProfileType) != 0);
            if (filtered.Any())
            {
                var allFiltered = filtered.ToList();
                // Prefers the lightest passing profile; only when no profile passes does the one
                // with the lowest check take its place.
                var result = allFiltered.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
                result ??= allFiltered.MinByOrDefault(i => i.Check);
                // The index is taken in the unfiltered list, because SelectedResultIndex and the
                // row view models both address that list.
                var resultIndex = all.IndexOf(result);
                Results.SelectedResultIndex = resultIndex;

                var viewModel = new ProfileResultViewModel(resultIndex);
                viewModel.SetModel(Results.ProfileResults[viewModel.Index].ProfileResult);

                // The first row of the two-row source is replaced in place, then the current
                // position is restored so the view points at the new row.
                var rows = (IList)ProfileResults.SourceCollection;
                var currentPosition = ProfileResults.CurrentPosition;
                rows[currentPosition] = viewModel;
                ProfileResults.MoveCurrentToPosition(currentPosition);
                Results.SelectedResultIndex = viewModel.Index;
                ((ProfileResultViewModel)rows[currentPosition + 1]).IsVisible = false;
                ProfileResults.Refresh();
                // Storing the filter on the results lets the next Results assignment restore it.
                Results.SelectedProfileType = profileType;
            }
        }
    }

    public FloorBeamResults Results
    {
        get => results;
        set
        {
            results = value;
            if (results == null)
                return;
            // The stored filter is read before ProfileTypes and the candidate order are rebuilt,
            // so reopened results keep the previous family choice.
            profileType = results.SelectedProfileType;
            var profileTypes = results.ProfileResults.Select(p => p.ProfileResult.ProfileType).Distinct().ToList();
            profileTypes.Sort();
            ProfileTypes = profileTypes;
            results.ProfileResults = results.ProfileResults
                .OrderBy(r => // because profiles IPE, HEA, HEB have the same ordering number
                    {
                        var profile = r.Profile;
                        // The key joins the first three and last two characters of the name, so
                        // HEB300 sorts as HEB00. A name shorter than three characters makes the
                        // range throw.
                        return profile[..3] + profile[^2..];
                    }).ToArray();
            // Column 6 is hidden unless local effects were calculated.
            HiddenColumns = results.LocalEffects ? string.Empty : "6";
            var profileResults = new List<ProfileResultViewModel>(6);

            var all = value.ProfileResults.Select(p => p.ProfileResult).ToList();
            IEnumerable<ProfileResult> filtered = all;
            var type = ProfileType;
            if (type != ProfileType.All)
                filtered = filtered.Where(r => (type & r.ProfileType) != 0);
            // With no matching candidate the setter returns before any view, tab or event is set
            // up, so the previous views stay in place.
            if (!filtered.Any())
                return;

            var allFiltered = filtered.ToList();
            ProfileResult result;
            // A negative stored index means nothing has been chosen yet, so the best candidate is
            // computed and saved. Otherwise the stored index is read from the unfiltered list,
            // whether or not it matches the filter.
            var resultIndex = results.SelectedResultIndex;
            if (resultIndex < 0)
            {
                result = allFiltered.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
                result ??= allFiltered.MinByOrDefault(i => i.Check);
                resultIndex = all.IndexOf(result);
                results.SelectedResultIndex = resultIndex;
            }
            else
                result = all[resultIndex];

            var viewModel = new ProfileResultViewModel(resultIndex);
            viewModel.SetModel(result);
            results.SelectedResultIndex = resultIndex;
            profileResults.Add(viewModel);

            // The second row shows the failing filtered candidate with the lowest check, disabled
            // so that CanScroll refuses it. When there is none, the shared Invisible placeholder
            // fills the slot and keeps the row count at two.
            var minWeightButNonOk = allFiltered.Where(i => !i.Status).MinByOrDefault(i => i.Check);
            ProfileResultViewModel maxWeightButNonOkViewModel;
            if (minWeightButNonOk != null || results.SelectedResultIndex < 0)
            {
                var maxWeightButNonOkIndex = all.IndexOf(minWeightButNonOk);
                maxWeightButNonOkViewModel = new ProfileResultViewModel(maxWeightButNonOkIndex) { IsEnabled = false };
                maxWeightButNonOkViewModel.SetModel(minWeightButNonOk);
            }
            else
                maxWeightButNonOkViewModel = ProfileResultViewModel.Invisible;
            profileResults.Add(maxWeightButNonOkViewModel);

            ProfileResults = CollectionViewSource.GetDefaultView(profileResults);
            LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);
            RaisePropertyChanged(() => Results);

            var views = new List<ViewModelBase>();
            Name = Resources.Properties.Resources.FloorBeam;
            views.Add(this);
            int indexInResultView = 0;

            if (results.Connections?.Count > 0)
            {
                views.Add(new ConnectionResultViewModel() { Name = Resources.Properties.Resources.Connection, Results = results.Connections[0] });

                // Because profileResults holds two rows at this point, this evaluates to 1, which
                // selects the connection tab.
                indexInResultView = profileResults.Count - 1;
            }
            ResultsView = CollectionViewSource.GetDefaultView(views);
            RaisePropertyChanged("Results");
            PurlinStability = Results.PurlinStability;
            SelectedTabIndex = indexInResultView;
            // Subscribers are told that nothing needs deleting after a fresh assignment.
            EventAggregator?.GetEvent<ResultsChanged>().Publish(DeleteResultsChangedType.Nothing);
        }
    }

    public System.ComponentModel.ICollectionView ResultsView
    {
        get => resultsView;
        private set { resultsView = value; RaisePropertyChanged(() => ResultsView); }
    }

    public int SelectedTabIndex
    {
        get => selectedTabIndex;
        set
        {
            if (selectedTabIndex != value)
            {
                selectedTabIndex = value;
                RaisePropertyChanged("SelectedTabIndex");
            }
        }
    }

    public string HiddenColumns
    {
        get => hiddenColumns;
        private set
        {
            hiddenColumns = value;
            RaisePropertyChanged("HiddenColumns");
        }
    }

    /// <summary>
    /// Publishes the same no-delete notice as the Results setter as soon as an aggregator is
    /// attached.
    /// </summary>
    protected override void OnEventAggregatorChanged() => EventAggregator?.GetEvent<ResultsChanged>().Publish(DeleteResultsChangedType.Nothing);

    protected override bool CanScroll(int direction)
    {
        // Before results exist the command reports false. Scroll itself guards against a missing
        // current item.
        if (results == null || ProfileResults == null)
            return false;
        if (ProfileResults.CurrentItem is not ProfileResultViewModel viewModel || !viewModel.IsEnabled)
            return false;

        if (direction < 0 && viewModel.Index == 0)
            return false;
        if (direction > 0 && viewModel.Index == results.ProfileResults.Count - 1)
            return false;
        // Scrolling is allowed only when the adjacent entry in the unfiltered list has the same
        // struts count as the current one. For example, index 4 with 2 struts next to index 5 with
        // 3 struts blocks scrolling forward.
        return results.ProfileResults[viewModel.Index + direction].ProfileResult.StrutsCount == viewModel.StrutsCount;
    }

    protected override void Scroll(int direction)
    {
        if (ProfileResults.CurrentItem is not ProfileResultViewModel viewModel)
            return;

        // A result of -1 means either end of the list was reached or no further profile matches
        // the filter; nothing changes then.
        int newItemIndex = GetNewItemIndex(viewModel.Index, direction);
        if (newItemIndex < 0)
            return;

        results.SelectedResultIndex = newItemIndex;

        var profileResultViewModel = new ProfileResultViewModel(newItemIndex);
        profileResultViewModel.SetModel(results.ProfileResults[profileResultViewModel.Index].ProfileResult);

        var rows = (IList)ProfileResults.SourceCollection;
        var currentPosition = ProfileResults.CurrentPosition;
        rows[currentPosition] = profileResultViewModel;
        ProfileResults.MoveCurrentToPosition(currentPosition);
        results.SelectedResultIndex = profileResultViewModel.Index;
        ((ProfileResultViewModel)rows[currentPosition + 1]).IsVisible = false;
        ProfileResults.Refresh();
        // After a scroll, DeleteConnection is published instead of the Nothing notice that the
        // Results setter sends.
        EventAggregator?.GetEvent<ResultsChanged>().Publish(DeleteResultsChangedType.DeleteConnection);
    }

    /// <summary>
    /// Steps from an index in the unfiltered list. With the All filter it moves exactly one place;
    /// otherwise it keeps stepping until a profile's type flags overlap the filter. For example,
    /// moving +1 from index 3, with index 4 not matching and index 5 matching, returns 5. Running
    /// past either end returns -1.
    /// </summary>
    private int GetNewItemIndex(int currentItemIndex, int direction)
    {
        if (currentItemIndex + direction < 0 || currentItemIndex + direction == results.ProfileResults.Count)
            return -1;

        var type = ProfileType;
        if (type == ProfileType.All)
            return currentItemIndex + direction;

        var tmpIndex = currentItemIndex;
        while (true)
        {
            tmpIndex += direction;
            if (tmpIndex < 0 || tmpIndex == results.ProfileResults.Count)
                return -1;

            var r = results.ProfileResults[tmpIndex].ProfileResult;
            if ((type & r.ProfileType) == 0)
                r = null;
            if (r != null)
                return tmpIndex;
        }
    }
}
