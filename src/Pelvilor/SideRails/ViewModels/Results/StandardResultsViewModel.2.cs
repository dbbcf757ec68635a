/*
 * Builds the results grid for a side-rail calculation: each strut count gets one pair of rows, the
 * chosen profile first and then the best failing profile (or a shared invisible placeholder). The
 * Results setter sorts the results and builds the pairs. Scroll lets the user step the chosen row
 * to a neighbouring result with the same strut count and records that choice in
 * SelectedProfileResults. Changing the profile type discards those choices and rebuilds the pairs
 * from the best solutions. Scroll relies on the ok/not-ok pairing, so the not-ok row of the
 * current pair always sits right after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public sealed class StandardResultsViewModel : ResultsViewModel
    {
        /// <summary>
        /// Static, so all instances share it. Once the slenderness message has been shown, it is
        /// not shown again for the rest of the process.
        /// </summary>
        private static bool CanShowMessage = true;

        private SameSpanResultsSleevedButt results;

        public SameSpanResultsSleevedButt Results
        {
            get => results;
            set
            {
                if (Equals(results, value))
                {
                    return;
                }

                results = value;
                // A null or empty result set is stored, but nothing else is rebuilt and no change
                // notification is raised.
                if (results?.ProfileResults == null || results.ProfileResults.Count == 0)
                {
                    return;
                }

                List<ProfileType> profileTypes = results
                    .ProfileResults
                    .Select(p => p.ProfileType)
                    .Distinct()
                    .ToList();
                profileTypes.Sort();
                ProfileTypes = profileTypes;

                // A saved selection overrides the stored profile type, so the filter matches the
                // row the user last picked. For example, a saved entry {2 struts → index 4} takes
                // the type of ProfileResults[4].
                ProfileType profileType = results.SelectedProfileType;
                if (results.SelectedProfileResults?.Count > 0)
                {
                    int index = results.SelectedProfileResults.First().Value;
                    profileType = value.ProfileResults[index].ProfileType;
                }

                // The profile type is set without the callback, so OnProfileTypeChanged does not
                // run and clear the saved selections before they are used below.
                SetProfileTypeWithoutCallback(profileType);

                results.ProfileResults = SortResults(results.ProfileResults);

                var viewModels = new List<ProfileResultViewModel>(6);

                var profileResults = results.ProfileResults
                    .Where(p => ProfileType.HasFlag(p.ProfileType))
                    .GroupBy(i => i.StrutsCount);
                foreach (System.Linq.IGrouping<int, ProfileResult> singleStrutGroup in profileResults)
                {
                    ProfileResult okSolution;
                    ProfileResult notOkSolution;
                    // A saved index for this strut count replaces the computed best pair. Its
                    // not-ok slot is then filled by the invisible placeholder.
                    if (results.SelectedProfileResults?.TryGetValue(singleStrutGroup.Key, out int index) == true && index >= 0)
                    {
                        okSolution = value.ProfileResults[index];
                        notOkSolution = null;
                    }
                    else
                    {
                        (okSolution, notOkSolution) = GetBestSolution(singleStrutGroup);
                    }

                    (ProfileResultViewModel okModel, ProfileResultViewModel notOkModel) = CreateViewModels(okSolution, notOkSolution);
                    // Both rows are always added, so positions 0,1 belong to the first strut
                    // group, 2,3 to the next, and so on.
                    viewModels.Add(okModel);
                    viewModels.Add(notOkModel);
                }

                ProfileResults = CollectionViewSource.GetDefaultView(viewModels);
                LoadingResults = CollectionViewSource.GetDefaultView(results.LoadingResults);

                RaisePropertyChanged(nameof(Results));
            }
        }

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                if (value != null)
                {
                    // The delegate reads the current grid row each time it is called, so bay
                    // results follow later scrolling. End bays and an empty grid yield null.
                    value.GetBayResult =
                        bayType =>
                        {
                            if (results == null)
                            {
                                return null;
                            }

                            if (bayType == BayType.EndBay)
                            {
                                return null;
                            }

                            var model = ProfileResults.CurrentItem as ProfileResultViewModel;
                            if (model == null)
                            {
                                return null;
                            }

                            return results.ProfileResults[model.Index];
                        };
                }
            }
        }

        /// <summary>
        /// Gives true while nothing is loaded. It gives false on disabled rows, which are the
        /// not-ok rows. It only allows a step to the adjacent sorted result when that result has
        /// the same strut count. For example, with strut counts [1,1,1,2] and Index 2, scrolling +1
        /// is refused because index 3 belongs to the 2-strut group.
        /// </summary>
        protected override bool CanScroll(int direction)
        {
            if (results == null || ProfileResults == null)
            {
                return true;
            }

            var model = ProfileResults.CurrentItem as ProfileResultViewModel;
            if (model == null || !model.IsEnabled)
            {
                return false;
            }

            if (direction < 0 && model.Index == 0)
            {
                return false;
            }

            if (direction > 0 && model.Index == results.ProfileResults.Count - 1)
            {
                return false;
            }

            return results.ProfileResults[model.Index + direction].StrutsCount == model.StrutsCount;
        }

        protected override void OnProfileTypeChanged()
        {
            SetBestSolution();
        }

        protected override void Scroll(int direction)
        {
            var model = ProfileResults?.CurrentItem as ProfileResultViewModel;
            // With ProfileType.A, scrolling does nothing.
            if (results == null || model == null || ProfileType == ProfileType.A)
            {
                return;
            }

            int prev = model.Index;
            if (prev + direction < 0 || prev + direction == results.ProfileResults.Count)
            {
                return;
            }

            int current = prev + direction;
            // When a type filter is active, non-matching results are skipped in the scroll
            // direction. The walk gives up if it crosses into another strut group or reaches
            // either end of the list.
            if (ProfileType != ProfileType.All)
            {
                while (!ProfileType.HasFlag(results.ProfileResults[current].ProfileType))
                {
                    if (results.ProfileResults[current].StrutsCount != model.StrutsCount || current == 0 || current == results.ProfileResults.Count - 1)
                    {
                        return;
                    }

                    current += direction;
                }

                if (results.ProfileResults[current].StrutsCount != model.StrutsCount)
                {
                    return;
                }
            }

            var modelToAdd = new ProfileResultViewModel(current);
            modelToAdd.SetModel(results.ProfileResults[modelToAdd.Index]);

            // The current slot is replaced in place in the source collection. The view's position
            // is then restored, so the same row stays selected.
            var list = (IList)ProfileResults.SourceCollection;
            int position = ProfileResults.CurrentPosition;
            list[position] = modelToAdd;
            ProfileResults.MoveCurrentToPosition(position);

            // Records the choice by strut count, so a later Results assignment restores it.
            results.SelectedProfileResults[modelToAdd.StrutsCount] = modelToAdd.Index;

            // The paired not-ok row is hidden after a manual choice.
            var notUsedViewModel = list[position + 1] as ProfileResultViewModel;
            notUsedViewModel.IsVisible = false;

            // The message is shown only for a result whose check value equals 1000, and only while
            // the static flag still allows it.
            if (CanShowMessage && modelToAdd.Check.IsEqual(1000))
            {
                MessageBox.Show(Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ErrorSlenderness"));
                CanShowMessage = false;
            }

            ProfileResults.Refresh();
        }

        /// <summary>
        /// The ok pick is the lightest passing profile by UnitWeight. If none pass, it falls back
        /// to the lowest Check in the whole group, which may be a failing item and may then be the
        /// same as bestNotOk. bestNotOk is the failing profile with the lowest Check, or null when
        /// every item passes.
        /// </summary>
        private (ProfileResult bestOk, ProfileResult bestNotOk) GetBestSolution(IEnumerable<ProfileResult> singleStrutGroup)
        {
            ProfileResult bestOk = singleStrutGroup.Where(i => i.Status).MinByOrDefault(i => i.UnitWeight);
            if (bestOk == null)
            {
                bestOk = singleStrutGroup.MinByOrDefault(i => i.Check);
            }

            ProfileResult bestNotOk = singleStrutGroup.Where(i => i.Status == false).MinByOrDefault(i => i.Check);

            return (bestOk, bestNotOk);
        }

        private (ProfileResultViewModel okModel, ProfileResultViewModel notOkModel) CreateViewModels(ProfileResult okItem, ProfileResult notOkItem)
        {
            // The row index comes from IndexOf in the current, sorted ProfileResults. Scroll,
            // CanScroll and GetBayResult all index that list with it.
            var okModel = new ProfileResultViewModel(results.ProfileResults.IndexOf(okItem));
            okModel.SetModel(okItem);
            ProfileResultViewModel notOkModel;
            if (notOkItem != null)
            {
                // Not-ok rows are disabled, so CanScroll refuses to scroll from them.
                notOkModel = new ProfileResultViewModel(results.ProfileResults.IndexOf(notOkItem)) { IsEnabled = false };
                notOkModel.SetModel(notOkItem);
            }
            else
            {
                // The shared placeholder keeps the pair layout intact when a group has no failing
                // result.
                notOkModel = ProfileResultViewModel.Invisible;
            }

            return (okModel, notOkModel);
        }

        private void SetBestSolution()
        {
            // Rebuilds the pairs from slot 0.
            var list = (IList)ProfileResults.SourceCollection;
            list.Clear();

            var profileResults = results.ProfileResults
                    .Where(p => ProfileType.HasFlag(p.ProfileType))
                    .GroupBy(p => p.StrutsCount);

            foreach (System.Linq.IGrouping<int, ProfileResult> singleStrutGroup in profileResults)
            {
                (ProfileResult okSolution, ProfileResult notOkSolution) = GetBestSolution(singleStrutGroup);

                (ProfileResultViewModel okModel, ProfileResultViewModel notOkModel) = CreateViewModels(okSolution, notOkSolution);

                list.Add(okModel);
                list.Add(notOkModel);
            }

            // Manual choices are dropped and the new type is saved. This needs results and
            // ProfileResults to be already set, or the method fails on null.
            results.SelectedProfileResults.Clear();
            results.SelectedProfileType = ProfileType;
            ProfileResults.Refresh();
        }
    }
}
