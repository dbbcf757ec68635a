/*
 * Wraps a sleeved-butt same-span result set for the results screen. Assigning Results builds one
 * ProfileResultViewModel row per profile result, numbered as bays from 1, and publishes the rows
 * and the loading results as default collection views. SelectedResults then installs a callback
 * that returns the profile result behind the row currently selected in that view. Scrolling is
 * switched off and profile-type changes are ignored, so the inherited scroll commands never do
 * anything. Results must be assigned before SelectedResults, because the SelectedResults setter
 * does nothing while no results are held.
 */
using System;
using Prism.Commands;
using Pelvilor.DataModel;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Common;
using Pelvilor.Resources.Properties;
using System.Windows.Data;
using System.Collections.Generic;

namespace Pelvilor.SideRails.ViewModels.Results {
    public class ExtendedResultsViewModel : ResultsViewModel {
        #region Fields

        private SameSpanResultsExtended results;

        #endregion Fields

        #region Properties

        public SameSpanResultsExtended Results {
            get => results;
            set {
                if (Equals(results, value)) {
                    return;
                }
                results = value;
                // Null is stored, but the earlier ProfileResults and LoadingResults views stay in
                // place and no change notification is raised.
                if (results==null) {
                    return;
                }

                IEnumerable<ProfileResultViewModel> profiles;

                // The stored value is read through SameSpanResultsSleevedButt, so any other
                // runtime type makes this cast throw InvalidCastException.
                var baseResults = (SameSpanResultsSleevedButt)value;
                var g=new List<ProfileResultViewModel>(3);
                for (var i=0;i<baseResults.ProfileResults.Count;i++) {
                    var r = baseResults.ProfileResults[i];
                    // Index keeps the zero-based list position used later to look the result up
                    // again, while Bay is 1-based for display, so position 0 shows as bay 1; these
                    // rows are built without an owner.
                    var row = new ProfileResultViewModel(i) {Bay= i+ 1};
                    row.SetModel(r);
                    g.Add(row);
                }

                profiles = g;

                ProfileResults = CollectionViewSource.GetDefaultView(profiles);
                LoadingResults = CollectionViewSource.GetDefaultView(baseResults.LoadingResults);
                RaisePropertyChanged();
            }
        }

        public override ISelectedResultsProvider SelectedResults {
            set {
                // Assigning null, or assigning before Results holds a value, leaves the provider
                // untouched.
                if (value==null || results==null) {
                    return;
                }

                // The bayType argument is ignored; results and the current item are read when the
                // callback runs, so it follows later selection changes.
                value.GetBayResult = bayType => {
                    if (!(ProfileResults.CurrentItem is ProfileResultViewModel item)) {
                        return null;
                    }
                    return ((SameSpanResultsSleevedButt)results).ProfileResults[item.Index];
                };
            }
        }
        #endregion Properties

        #region Methods

        protected override bool CanScroll(int direction) {
            return false;
        }

        protected override void OnProfileTypeChanged()
        {
        }

        protected override void Scroll(int direction) {
        }
        #endregion Methods
    }
}
