/*
 * Wraps an extended same-span calculation result in one row view model per bay for display.
 * Setting Results builds a ProfileResultViewModel for each profile result and picks its bay type
 * and sleeved profile from the result's system. It then exposes those rows and the loading results
 * as default collection views. SelectedResults gets a lookup that returns the raw profile result
 * for the selected row, so it only works once Results is set. Scrolling is turned off.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using System;
using System.ComponentModel;
using System.Windows.Data;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public class ExtendedResultsViewModel : ResultsViewModel
    {
        SameSpanResultsExtended results;

        public new SameSpanResultsExtended Results
        {
            get => results;
            set
            {
                // An equal value returns here, with no notifications and no rebuild of the views.
                if (Equals(results, value))
                    return;

                results = value;
                // This is raised before the null check so the sleeved column also updates when
                // results are cleared.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ColumnWidthSleeved)));

                // On null, ProfileResults and LoadingResults keep their previous views and no
                // Results change is raised.
                if (results is null)
                    return;

                // Profile results
                var profiles = new System.Collections.Generic.List<ProfileResultViewModel>(3);

                for (int i = 0; i < value.ProfileResults.Count; i++)
                {
                    var r = value.ProfileResults[i];

                    // Index i ties the row back to ProfileResults for the SelectedResults lookup,
                    // while Bay is 1-based for display.
                    var vm = new ProfileResultViewModel(i)
                    {
                        Bay = i + 1
                    };
                    vm.SetModel(r);
                    vm.CountryCode = results.CountryCode;

                    // Euro makes every bay inner and sleeved. Butt makes bay 0 an unsleeved end
                    // bay and the rest inner, so three bays give End, Inner, Inner. Any other
                    // system leaves BayType and ProfileSleeved at their defaults.
                    if (results.System == TalvedexSystem.Euro)
                    {
                        vm.BayType = BayType.Inner;
                        vm.ProfileSleeved = value.ProfileResults[i].Profile.GetProfileSleeved(true, results.CountryCode);
                    }

                    if (results.System == TalvedexSystem.Butt)
                    {
                        if (i == 0)
                        {
                            vm.BayType = BayType.End;
                            vm.ProfileSleeved = value.ProfileResults[i].Profile.GetProfileSleeved(false, results.CountryCode);
                        }
                        else
                        {
                            vm.BayType = BayType.Inner;
                            vm.ProfileSleeved = value.ProfileResults[i].Profile.GetProfileSleeved(true, results.CountryCode);
                        }
                    }

                    profiles.Add(vm);
                }

                ProfileResults = CollectionViewSource.GetDefaultView(profiles);

                // binding of LS results
                LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);

                RaisePropertyChanged(nameof(Results));
            }
        }

        public int ColumnWidthSleeved
        {
            get
            {
                // The column is 120 wide for Euro or Butt and 0 otherwise, including when results
                // is null.
                if (results?.System == TalvedexSystem.Euro || results?.System == TalvedexSystem.Butt)
                    return 120;

                return 0;
            }
        }

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                if (value != null && results != null)
                {
                    // The bayType argument is ignored. The result is the profile result at the
                    // current row's Index, or null when no row is selected.
                    value.GetBayResult = (BayType bayType) =>
                    {
                        if (!(ProfileResults.CurrentItem is ProfileResultViewModel vm))
                            return null;

                        return results.ProfileResults[vm.Index];
                    };
                }
            }
        }

        protected override bool CanScroll(int direction) => false;

        protected override void OnProfileTypeChanged() { }
        protected override void Scroll(int direction) { }
    }
}
