/*
 * Turns a same-span result set into per-bay rows for a WPF view. Assigning Results picks one beam
 * result: the stored selection, or an automatic choice when the index is negative. It wraps each
 * of that beam's profile results in a ProfileResultViewModel and publishes them, with the loading
 * results, as collection views. Scroll steps through the beam results by rewriting the rows of the
 * same source list in place, and stores the new SelectedBeamResults on the result object.
 * GetBayResult, handed to the selected-results provider, reads the beam result behind the current
 * row.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using MessageBox = Pelvilor.Common.MessageBox;
using CI;
using Instances;

namespace Pelvilor.Purlins.ViewModels.SameSpan.Results
{
    public class ExtendedToBeOptimizedViewModel : ResultsViewModel
    {
        private ICollectionView _loadingResults;
        private ICollectionView _profileResults;
        private SameSpanResultsExtendedToBeOptimized _results;

        /// <summary>
        /// Static, so it is shared by every instance; once the message has been shown, no instance
        /// shows it again.
        /// </summary>
        private static bool _showExtendedErrorMessage = true;

        /// <summary>
        /// Only the Results setter assigns this view, from the result set's own LoadingResults.
        /// </summary>
        public ICollectionView LoadingResults
        {
            get { return _loadingResults; }
            private set
            {
                if (Equals(_loadingResults, value)) return;
                _loadingResults = value;

                RaisePropertyChanged(nameof(LoadingResults));
                RaisePropertyChanged(() => LoadingResults);
            }
        }


        public ICollectionView ProfileResults
        {
            get { return _profileResults; }
            private set
            {
                if (Equals(_profileResults, value)) return;
                _profileResults = value;

                RaisePropertyChanged(nameof(ProfileResults));
                RaisePropertyChanged(() => ProfileResults);
            }
        }


        public SameSpanResultsExtendedToBeOptimized Results
        {
            get { return _results; }
            set
            {
                if (Equals(_results, value)) return;
                _results = value;

                RaisePropertyChanged(nameof(Results));
                RaisePropertyChanged(() => Results);

                // A null result set clears nothing; the row and loading views keep their previous
                // contents.
                if (_results == null) return;

                List<ProfileResultViewModel> profileResults = new List<ProfileResultViewModel>(3);

                IList<SameSpanResultsSleevedButt> beamResults = _results.BeamResults.Cast<SameSpanResultsSleevedButt>().ToArray();

                SameSpanResultsSleevedButt result;
                // A non-negative SelectedBeamResults is used as stored; a negative one triggers
                // the automatic choice below, which then writes its index back.
                if (_results.SelectedBeamResults >= 0)
                {
                    result = beamResults[_results.SelectedBeamResults];
                }
                else
                {
                    // Prefers the lightest beam result, by summed TotalWeight, whose profile
                    // results all pass.
                    SameSpanResultsSleevedButt firstRes = beamResults.Where(x => x.ProfileResults.All(c => c.Status))
                        .MinByOrDefault(c => c.ProfileResults.Sum(d => d.TotalWeight));

                    if (firstRes == null)
                    {
                        // No beam result passes in every bay, so each candidate has at least one
                        // failing profile, and the smallest failing Check is always defined.
                        firstRes = beamResults.MinByOrDefault(x => x.ProfileResults.Where(c => !c.Status).Min(c => c.Check));

                        // Candidates whose smallest failing Check is below 1 are narrowed bay by
                        // bay. ReduceNotConstructable indexes bays 0, 1 and 2, so each candidate
                        // needs at least three profile results.
                        SameSpanResultsSleevedButt[] slab = beamResults.Where(x => x.ProfileResults.Where(c => !c.Status).Min(c => c.Check) < 1).ToArray(); ;
                        slab = ReduceNotConstructable(slab, 0);
                        slab = ReduceNotConstructable(slab, 1);
                        slab = ReduceNotConstructable(slab, 2);

                        if (slab.Length > 0)
                        {
                            // Replaces the earlier fallback only when narrowing left some
                            // candidates.
                            firstRes = slab.MinByOrDefault(c => c.ProfileResults.Where(x => !x.Status).Min(d => d.Check));
                        }
                    }

                    result = firstRes;
                    _results.SelectedBeamResults = beamResults.IndexOf(result);
                }

                // Row Index is 1-based and BeamIndex is the selected beam. For example, bay 0 of 3
                // becomes row 1 with BayType.Left, and bays 1 and 2 become BayType.Right.
                for (int i = 0; i < result.ProfileResults.Count; i++)
                {
                    ProfileResult res = result.ProfileResults[i];
                    ProfileResultViewModel profileResult = GetProfileResultViewModel(_results.SelectedBeamResults, LabelHelper.GetSectionLabel(i, result.ProfileResults.Count, _results.System), i);

                    if (_results.System == TalvedexSystem.Sleeved)
                    {
                        profileResult.Profile = res.Profile.GetProfileSleeved(true, _results.CountryCode);
                    }

                    // For Stud, the first bay asks GetProfileSleeved for its non-sleeved form and
                    // the other bays for the sleeved form. Systems other than Sleeved and Stud
                    // leave Profile unset.
                    if (_results.System == TalvedexSystem.Stud)
                    {
                        if (i == 0)
                        {
                            profileResult.Profile = res.Profile.GetProfileSleeved(false, _results.CountryCode);
                        }
                        else
                        {
                            profileResult.Profile = res.Profile.GetProfileSleeved(true, _results.CountryCode);
                        }
                    }

                    profileResult.Result = res;

                    profileResults.Add(profileResult);
                }

                // A new list is built for every assignment, and Scroll later overwrites its items
                // in place.
                ProfileResults = CollectionViewSource.GetDefaultView(profileResults);
                LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);
                PurlinStability = value.PurlinStability;

                RaisePropertyChanged(() => Results);
            }
        }

        /// <summary>
        /// Width of the sleeved column: 120 for Sleeved and Stud systems, otherwise 0, which hides
        /// it.
        /// </summary>
        public int ColumnWidthSleeved
        {
            get
            {
                if (_results?.System == TalvedexSystem.Sleeved || _results?.System == TalvedexSystem.Stud)
                {
                    return 120;
                }

                return 0;
            }
        }


        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                // The provider's GetBayResult callback is routed to this view model, so it always
                // reads the current row.
                if (value != null)
                    value.GetBayResult = bayType => GetBayResult(bayType);
            }
        }

        protected override bool CanScroll(int direction)
        {
            // With nothing loaded, scrolling is allowed; Scroll then returns without effect.
            if (_results == null || ProfileResults == null)
            {
                return true;
            }
            
            ProfileResultViewModel currentItem = ProfileResults.CurrentItem as ProfileResultViewModel;

            if (currentItem == null)
            {
                return false;
            }

            // Scrolling is blocked at either end of BeamResults, judged by the BeamIndex of the
            // current row.
            if (direction < 0 && currentItem.BeamIndex == 0)
            {
                return false;
            }

            if (direction > 0)
            {
                if (currentItem.BeamIndex == _results.BeamResults.Count - 1)
                {                    
                    return false;
                }
            }


            return true;
        }

        protected override void Scroll(int direction)
        {
            ProfileResultViewModel currentItem = ProfileResults?.CurrentItem as ProfileResultViewModel;

            if (currentItem == null)
            {
                return;
            }

            int selectedIndex = currentItem.BeamIndex;

            // A one-step move that would leave the list ends the scroll.
            if ((selectedIndex + direction < 0) || (selectedIndex + direction == _results.BeamResults.Count))
            {
                return;
            }

            IList collection = ProfileResults.SourceCollection as IList;

            int index = selectedIndex + direction;
            // For Stud, the step is multiplied by GetNumberIncrement. For example, with 12 beam
            // results and 4 of them sharing the first beam's bay-1 profile, scrolling forward from
            // 0 jumps to 4. A jump out of range does nothing.
            if (currentItem.System == TalvedexSystem.Stud)
            {
                int numberIncrement = GetNumberIncrement();
                if ((selectedIndex + direction * numberIncrement >= 0) && (selectedIndex + direction * numberIncrement < _results.BeamResults.Count))
                {
                    index = selectedIndex + direction * numberIncrement;
                }
                else
                {
                    return;
                }
            }

            SameSpanResultsSleevedButt beamResult = _results.BeamResults[index] as SameSpanResultsSleevedButt;

            for (int i = 0; i < beamResult.ProfileResults.Count; i++)
            {
                ProfileResult res = beamResult.ProfileResults[i];
                ProfileResultViewModel profileResult = GetProfileResultViewModel(index, LabelHelper.GetSectionLabel(i, beamResult.ProfileResults.Count, _results.System), i);

                if (_results.System == TalvedexSystem.Sleeved || _results.System == TalvedexSystem.Stud)
                {
                    profileResult.Profile = res.Profile.GetProfileSleeved(!(_results.System == TalvedexSystem.Stud && i == 0), _results.CountryCode);
                }

                profileResult.Result = res;

                // Overwrites rows by position, so the source list must already hold as many rows
                // as this beam has profile results.
                collection[i] = profileResult;

                if (_showExtendedErrorMessage)
                {
                    // A row whose UnitWeight equals 1000 (within 1e-10) shows the
                    // ProfileNotSuitable resource message, at most once across all instances.
                    if (profileResult.UnitWeight.IsEqual(1000.0, 1e-10))
                    {
                        MessageBoxResult result = MessageBox.Show(Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("ProfileNotSuitable"));
                        _showExtendedErrorMessage = false;
                    }
                }
            }

            // Stored on the result object, so a later assignment of the same Results or a bay
            // lookup sees the scrolled-to beam.
            _results.SelectedBeamResults = index;

            // Refresh resets the current item, so the position is saved first and restored after.
            int currentIndex = ProfileResults.CurrentPosition;
            ProfileResults.Refresh();
            bool anotherTest = ProfileResults.MoveCurrentToPosition(currentIndex);
        }

        private static ProfileResultViewModel GetProfileResultViewModel(int index, string profile, int bayIndex)
        {
            var profileResult = new ProfileResultViewModel(index);
            profileResult.Title = profile;
            profileResult.Index = bayIndex + 1;
            profileResult.BayType = bayIndex == 0 ? BayType.Left : BayType.Right;
            return profileResult;
        }

        /// <summary>
        /// Finds the lightest passing profile in the given bay and keeps only candidates that use
        /// that same profile there. If no candidate passes in that bay, the array is returned
        /// unchanged.
        /// </summary>
        private static SameSpanResultsSleevedButt[] ReduceNotConstructable(SameSpanResultsSleevedButt[] beamResults, int bayIndex)
        {
            SameSpanResultsSleevedButt slab = beamResults.Where(x => x.ProfileResults[bayIndex].Status).MinByOrDefault(x => x.ProfileResults[bayIndex].UnitWeight);

            if (slab != null)
            {
                beamResults = beamResults.Where(x => x.ProfileResults[bayIndex].Profile == slab.ProfileResults[bayIndex].Profile).ToArray();
            }

            return beamResults;
        }

        /// <summary>
        /// Counts the beam results whose bay-1 profile matches that of the first beam result. This
        /// assumes each beam result has at least two profile results.
        /// </summary>
        private int GetNumberIncrement()
        {
            SameSpanResultsSleevedButt result = _results.BeamResults[0] as SameSpanResultsSleevedButt;
            string profile = result.ProfileResults[1].Profile;
            return _results.BeamResults.Count(x => (x as SameSpanResultsSleevedButt).ProfileResults[1].Profile == profile);
        }

        private object GetBayResult(BayType bayType)
        {
            // The bayType argument is not used: the whole beam result for the current row's
            // BeamIndex is returned, or null when no row is current.
            ProfileResultViewModel currentItem = ProfileResults.CurrentItem as ProfileResultViewModel;

            if (currentItem == null)
            {
                return null;
            }

            return _results.BeamResults[currentItem.BeamIndex];
        }
    }
}
