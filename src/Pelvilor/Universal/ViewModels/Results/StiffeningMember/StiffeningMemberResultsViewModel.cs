/*
 * Builds the rows of a StiffeningMemberResults view in pairs, one pair per strut count: the stored
 * or lightest passing profile, then either the failing profile with the lowest check or a shared
 * invisible placeholder. There is no profile type filter or sorting here, so results are used in
 * their given order. Scroll replaces the current row with the adjacent result of the same strut
 * count and stores its index in SelectedProfileResults, which the Results setter reads on the next
 * rebuild.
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

namespace Pelvilor.Universal.ViewModels.Results.StiffeningMember;

public class StiffeningMemberResultsViewModel : ResultsViewModel
{
    /// <summary>
    /// Shared by every instance, so the slenderness message shows at most once per process.
    /// </summary>
    private static bool CanShowMessage = true;
    private StiffeningMemberResults results;

    public StiffeningMemberResults Results
    {
        get => results;
        set
        {
            if (Equals(results, value))
                return;
            results = value;

            if (results == null)
                return;

            // Filter out the best solution for each single strut group, 
            // in which the unit weight is minimal and the constraint <= 1, i.e the constraints is OK.
            var profiles = new List<ProfileResultViewModel>(6);

            foreach (var singleStrutGroup in value.ProfileResults.GroupBy(i => i.StrutsCount))
            {
                int okIndex;
                ProfileResult okItem;
                // A stored non-negative index from an earlier Scroll replaces the computed choice;
                // otherwise the lightest passing result, or the lowest Check if none passes.
                // Either way okIndex ends up as the chosen result's position in ProfileResults.
                if (results.SelectedProfileResults?.TryGetValue(singleStrutGroup.Key, out okIndex) == true && okIndex >= 0)
                {
                    okItem = value.ProfileResults[okIndex];
                }
                else
                {
                    okItem = singleStrutGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
                    if (okItem == null)
                        okItem = singleStrutGroup.MinByOrDefault(i => i.Check);
                    okIndex = value.ProfileResults.IndexOf(okItem);
                }

                var model = new ProfileResultViewModel(okIndex);
                model.SetModel(okItem);
                model.DoubleProfile = results.DoubleProfile;
                profiles.Add(model);

                // The same lookup decides the partner row: a stored selection hides it, since the
                // chosen result then stands alone.
                if (results.SelectedProfileResults?.TryGetValue(singleStrutGroup.Key, out okIndex) == true && okIndex >= 0)
                {
                    model = ProfileResultViewModel.Invisible;
                }
                else
                {
                    // Without a stored selection, the failing result with the lowest Check fills
                    // the partner row, disabled so it cannot scroll; if every result passes, the
                    // placeholder is used. When none passes, this is the same result as the first
                    // row.
                    var notOkItem = singleStrutGroup.Where(i => !i.Status).MinByOrDefault(i => i.Check);
                    if (notOkItem != null)
                    {
                        okIndex = value.ProfileResults.IndexOf(notOkItem);
                        model = new ProfileResultViewModel(okIndex) { IsEnabled = false };
                        model.SetModel(notOkItem);
                        model.DoubleProfile = results.DoubleProfile;
                    }
                    else
                    {
                        model = ProfileResultViewModel.Invisible;
                    }
                }

                profiles.Add(model);
            }

            ProfileResults = CollectionViewSource.GetDefaultView(profiles);
            LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);
            RaisePropertyChanged(nameof(Results));
        }
    }

    public override ISelectedResultsProvider SelectedResults
    {
        set
        {
            if (value != null)
                value.GetBayResult = bayType =>
                {
                    // The Scada bay gets no result; other bay types get the ProfileResult of the
                    // current row, read when the delegate runs.
                    if (bayType == BayType.Scada) return null;

                    var current = ProfileResults.CurrentItem as ProfileResultViewModel;
                    if (current == null)
                        return null;
                    return results.ProfileResults[current.Index];
                };
        }
    }

    protected override bool CanScroll(int direction)
    {
        // Returns true before results load, so bound buttons are not left disabled.
        if (results == null || ProfileResults == null)
            return true;

        var profile = ProfileResults.CurrentItem as ProfileResultViewModel;
        if (profile == null || !profile.IsEnabled)
            return false;

        var index = profile.Index;

        if (direction < 0 && index == 0)
            return false;
        if (direction > 0 && index == results.ProfileResults.Count - 1)
            return false;

        // Only the adjacent result in ProfileResults is reachable, and it must share the current
        // strut count.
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

        // Moves exactly one step; the backing list is edited in place and the position restored,
        // so the current row stays selected.
        var newModel = new ProfileResultViewModel(index + direction);
        newModel.SetModel(results.ProfileResults[newModel.Index]);
        newModel.DoubleProfile = results.DoubleProfile;
        var source = ProfileResults.SourceCollection as IList;
        var position = ProfileResults.CurrentPosition;
        source![position] = newModel;
        ProfileResults.MoveCurrentToPosition(position);

        // The stored index makes the next Results rebuild keep this row and hide its partner,
        // matching the hiding done here.
        results.SelectedProfileResults[newModel.StrutsCount] = newModel.Index;
        ((ProfileResultViewModel)source[position + 1]).IsVisible = false;

        if (CanShowMessage && newModel.Check.IsEqual(1000, 1e-10))
        {
            MessageBox.Show(Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
            CanShowMessage = false;
        }

        // The backing List raises no change events, so the view is refreshed to show the replaced
        // row and the hidden partner.
        ProfileResults.Refresh();
    }

    /// <summary>
    /// With no profile type filter here, a type change has nothing to rebuild.
    /// </summary>
    protected override void OnProfileTypeChanged()
    {
    }
}
