/*
 * Turns an extended same-span result into row view models for a WPF grid, and lets the user step
 * the current row to a neighbouring profile result. Setting Results builds ProfileResults with one
 * row per profile result, builds LoadingResults and copies PurlinStability. CanScroll allows a
 * step only to a neighbour with the same struts count. Scroll then swaps the current row in the
 * source list for the neighbour's view model. GetBayResult and GetBayResultIndex are passed to the
 * selected-results provider and read whichever row is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels.SameSpan.Results
{
    public class ExtendedViewModel : ResultsViewModel
    {
        /// <summary>
        /// Static, so it is shared by all instances; once the out-of-range message has been shown
        /// it stays false, and the message appears at most once per process.
        /// </summary>
        private static bool ShowMessage = true;
        public ICollectionView LoadingResults
        {
            get => NotifyGet(nameof(LoadingResults));
            private set => NotifySet(nameof(LoadingResults), value);
        }

        public ICollectionView ProfileResults
        {
            get => NotifyGet(nameof(ProfileResults));
            private set => NotifySet(nameof(ProfileResults), value);
        }

        public SameSpanResultsExtended Results
        {
            get => NotifyGet(nameof(Results));
            set
            {
                // If NotifySet returns false, nothing below runs and the rows are not rebuilt.
                if (!NotifySet(nameof(Results), value))
                    return;

                // These are raised before the null check, so the column widths also update when
                // Results is cleared.
                RaisePropertyChanged(nameof(ColumnWidthSleeved));
                RaisePropertyChanged(nameof(ColumnWidth));

                if (value is null)
                    return;

                var data = new List<ProfileResultViewModel>(3);
                for (int num = 0; num < value.ProfileResults.Count; num++)
                {
                    ProfileResult pr = value.ProfileResults[num];
                    ProfileResultViewModel pr1 = GetProfileResultViewModel(num);
                    pr1.Number = num + 1;
                    // The value must be a SameSpanResultsSleevedButt, or these casts throw.
                    pr1.IsMiddle = ProfileResultViewModel.GetMiddleValue(num, value.ProfileResults.Count, ((SameSpanResultsSleevedButt)value).System);
                    pr1.Result = pr;

                    if (((SameSpanResultsSleevedButt)value).System == TalvedexSystem.SleeveAndButt1)
                        pr1.ProfileLeft = value.ProfileResults[num].Profile.GetProfileSleeved(true, Results.CountryCode);

                    // For SleeveAndButt2 the first row takes false and later rows take true, so
                    // three rows get false, true, true.
                    if (((SameSpanResultsSleevedButt)value).System == TalvedexSystem.SleeveAndButt2)
                    {
                        if (num == 0)
                            pr1.ProfileLeft = value.ProfileResults[num].Profile.GetProfileSleeved(false, Results.CountryCode);
                        else
                            pr1.ProfileLeft = value.ProfileResults[num].Profile.GetProfileSleeved(true, Results.CountryCode);
                    }

                    data.Add(pr1);
                }
                // Scroll later writes into this list through the view's SourceCollection, so the
                // view must stay over a list that supports indexed writes.
                ProfileResults = CollectionViewSource.GetDefaultView(data);
                LoadingResults = CollectionViewSource.GetDefaultView(((SameSpanResultsSleevedButt)value).LoadingResults);
                PurlinStability = Results.PurlinStability;
                RaisePropertyChanged(nameof(Results));
            }
        }

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                if (value is null)
                    return;

                // Handing over delegates lets the provider read whatever row is current at call
                // time; a null provider is ignored.
                value.GetBayResult = GetBayResult;
                value.GetBayResultIndex = GetBayResultIndex;
            }
        }
        protected override bool CanScroll(int direction)
        {
            // With no results or rows yet, CanScroll reports true; Scroll itself does nothing
            // while ProfileResults is null.
            if (Results is null || ProfileResults is null)
                return true;
            if (!(ProfileResults.CurrentItem is ProfileResultViewModel prvm))
                return false;
            if (direction < 0)
            {
                if (prvm.Index == 0)
                    return false;
            }
            if (direction > 0)
            {
                if (prvm.Index == Results.ProfileResults.Count - 1)
                    return false;
            }

            // With the current row at Index 2 and direction +1, this compares row 3's StrutsCount
            // with the current one; a different struts count blocks the step.
            return Results
                   .ProfileResults[prvm.Index + direction]
                   .StrutsCount
                   == prvm.StrutsCount;
        }

        protected override void Scroll(int direction)
        {
            if (!(ProfileResults?.CurrentItem is ProfileResultViewModel prvm))
                return;

            int index = prvm.Index;
            // Stops a step past either end: with 4 results, index 3 plus direction +1 gives 4, and
            // the method returns.
            if (index + direction < 0 || index + direction == Results.ProfileResults.Count)
                return;

            ProfileResultViewModel prvm1 = GetProfileResultViewModel(index + direction);
            prvm1.Result = Results
                           .ProfileResults[prvm1.Index];

            // While scrolling, either sleeved system takes the sleeved profile with true, except
            // the first row of SleeveAndButt2, which takes false as when the list is built.
            if (Results.System == TalvedexSystem.SleeveAndButt1 || Results.System == TalvedexSystem.SleeveAndButt2)
                prvm1.ProfileLeft = Results.ProfileResults[prvm1.Index].Profile.GetProfileSleeved(!(Results.System == TalvedexSystem.SleeveAndButt2 && prvm1.Index == 0), Results.CountryCode);
            if (!(ProfileResults.SourceCollection is IList collection))
                return;
            int position = ProfileResults.CurrentPosition;
            // The row object at the current position is replaced, not edited, so the current item
            // is set again at the same position.
            collection[position] = prvm1;
            ProfileResults.MoveCurrentToPosition(position);
            // Only the row directly after the replaced one has IsMiddle cleared.
            if (position + 1 < collection.Count)
                (collection[position + 1] as ProfileResultViewModel).IsMiddle = false;

            if (ShowMessage)
            {
                // The message appears when the new row's LineLength equals 1000 within 1e-10; the
                // result of Show is not used.
                if (prvm1.LineLength.IsEqual(1000, 1e-10))
                {
                    var result = Common.MessageBox.Show(Resources.Properties.Resources.OutOfRange);
                    ShowMessage = false;
                }
            }

            ProfileResults.Refresh();
        }

        /// <summary>
        /// The width is 0 for any other system, and also when Results is null, because a null
        /// System compares unequal.
        /// </summary>
        public int ColumnWidthSleeved => Results?.System == TalvedexSystem.SleeveAndButt1 || Results?.System == TalvedexSystem.SleeveAndButt2 ? 120 : 0;

        private object GetBayResult(BayType bay)
        {
            if (!(ProfileResults.CurrentItem is ProfileResultViewModel prvm))
                return null;
            // Number is 1-based, as set in the Results setter, so subtracting 1 gives the list
            // index.
            return Results.ProfileResults[prvm.Number - 1];
        }

        private int GetBayResultIndex(int index)
        {
            if (!(ProfileResults.CurrentItem is ProfileResultViewModel prvm))
                return -1;
            // This returns the 1-based Number, not Index, and returns -1 when no row is current.
            return prvm.Number;
        }
    }
}
