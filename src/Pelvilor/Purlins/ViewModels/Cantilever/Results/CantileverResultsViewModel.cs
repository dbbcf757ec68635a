/*
 * Presents cantilever purlin results. Assigning Results picks one beam result and wraps its bays
 * as ProfileResultViewModels in a collection view. It also exposes the loading results and the
 * stability restriction. The beam result picked is the stored SelectedProfileResults if there is
 * one, else the lightest passing beam, else the beam with the lowest final check. CanScroll and
 * Scroll step to the neighbouring beam result by PolohaModulu, refill the same source list in
 * place and store the new index back into the results. SelectedResults receives a callback that
 * maps the current bay back to its beam result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Data;
using CI;
using Pelvilor.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;
using Pelvilor.Purlins.ViewModels.SameSpan.Results;

namespace Pelvilor.Purlins.ViewModels.Cantilever.Results
{
    public class CantileverResultsViewModel : ResultsViewModel
    {
        private ICollectionView m_loadingResults;
        private ICollectionView m_ProfileResults;
        private CantileverResults m_results;

        /// <summary>
        /// Static, so it is shared by all instances and the non-standard spacing message appears at
        /// most once per process.
        /// </summary>
        private static bool CanShowMessage = true;

        public bool HasResults { get; private set; }

        public StabilityRestriction NutnostStability { get; private set; }

        public ICollectionView LoadingResults
        {
            get => m_loadingResults;

            private set
            {
                if (Equals(m_loadingResults, value))
                    return;

                m_loadingResults = value;

                RaisePropertyChanged(nameof(LoadingResults));
                RaisePropertyChanged(() => LoadingResults);
            }
        }

        public ICollectionView ProfileResults
        {
            get => m_ProfileResults;

            private set
            {
                if (Equals(m_ProfileResults, value))
                    return;

                m_ProfileResults = value;

                RaisePropertyChanged(nameof(ProfileResults));
                RaisePropertyChanged(() => ProfileResults);
            }
        }

        public CantileverResults Results
        {
            get => m_results;

            set
            {
                if (Equals(m_results, value))
                    return;

                m_results = value;

                RaisePropertyChanged(nameof(Results));

                // Reset before building, so it stays false when Results is set to null and becomes
                // true only after every view is assigned.
                HasResults = false;
                if (m_results is null)
                    return;

                List<ProfileResultViewModel> source = new List<ProfileResultViewModel>(6);

                var beamResultsList = new List<(CantileverBeamResults BeamResults, double UnitWeight, int Index)>();

                int vyberMetodyVypoctu = 0;

                // The counter advances for passing and failing beams alike, so each stored Index
                // equals the beam's position in BeamResults. Each beam needs at least two bays.
                foreach (var beamResult in value.BeamResults)
                {
                    // Only the first two bays decide whether a beam passes. Every passing beam is
                    // collected, so the lightest of them is picked below.
                    if (new List<ProfileResult>{ beamResult.Bays[0], beamResult.Bays[1] }.FirstOrDefault(c => c.Status == false) == null)
                    {
                        // A passing beam is weighted by its lightest bay across all bays, not only
                        // the first two.
                        var unitWeight = beamResult.Bays.MinByOrDefault(c => c.UnitWeight)!.UnitWeight;
                        beamResultsList.Add((beamResult, unitWeight, vyberMetodyVypoctu));
                        ++vyberMetodyVypoctu;
                        continue;
                    }
                    ++vyberMetodyVypoctu;
                }
               --vyberMetodyVypoctu;

                CantileverBeamResults cantileverBeamResults = null;

                // A stored selection of zero or more overrides the automatic choice and is used
                // directly as an index, so it must be below BeamResults.Count.
                if (m_results.SelectedProfileResults >= 0)
                {
                    vyberMetodyVypoctu = m_results.SelectedProfileResults;
                    cantileverBeamResults = value.BeamResults[vyberMetodyVypoctu];
                }
                else
                {
                    // Example: passing beams with lightest weights 5.2 and 4.8 give the 4.8 beam.
                    // With no passing beam, the beam whose GetFinalVydaha has the smallest Check
                    // is used.
                    if (beamResultsList.Any())
                    {
                        var beamResult = beamResultsList.MinByOrDefault(c => c.UnitWeight);
                        cantileverBeamResults = beamResult.BeamResults;
                    }

                    if (cantileverBeamResults is null)
                        cantileverBeamResults = value.BeamResults.MinByOrDefault(c => GetFinalVydaha(c).Check);
                    vyberMetodyVypoctu = value.BeamResults.IndexOf(cantileverBeamResults);
                }

                // Every bay view model is created from the same beam index.
                int index = vyberMetodyVypoctu;
                    foreach (var profileResult in cantileverBeamResults.Bays)
                    {
                        ProfileResultViewModel profileResultViewModel = ProfileResultViewModel.CreateFromIndex(index);

                        profileResultViewModel.ProfileResults = profileResult;
                        // Description is used as a resource key; when no resource matches, the key
                        // text is kept as shown.
                        profileResultViewModel.Description = Resources.Properties.Resources.ResourceManager.GetString(profileResultViewModel.Description) ?? profileResultViewModel.Description;

                        source.Add(profileResultViewModel);
                    }

                // Scroll later casts SourceCollection to IList and edits it in place, so the
                // source must stay a mutable list.
                ProfileResults = CollectionViewSource.GetDefaultView(source);
                LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);
                NutnostStability = m_results.PurlinStability; 
                HasResults = true;

                RaisePropertyChanged(() => Results);
            }
        }

        /// <summary>
        /// Returns the lightest passing bay; when no bay passes, it returns the bay with the
        /// smallest Check instead.
        /// </summary>
        private ProfileResult GetFinalVydaha(CantileverBeamResults beamResults)
        {
            IList<ProfileResult> navrhy = beamResults.Bays;
            var result = navrhy.Where(x => x.Status).MinByOrDefault(c => c.UnitWeight);
            if (result == null) result = beamResults.Bays.MinByOrDefault(c => c.Check);
            return result;
        }

        public override ISelectedResultsProvider SelectedResults
        {
            set
            {
                if (value is { } res)
                    res.GetBayResult = t => ProfileResults.CurrentItem is ProfileResultViewModel current ? Results.BeamResults[current.PolohaModulu] : null;
            }
        }

        protected override bool CanScroll(int direction)
        {
            // With nothing loaded, scrolling is reported as not allowed, because Scroll relies on
            // ProfileResults being set.
            if (Results == null || ProfileResults == null)
                return false;

            if (ProfileResults.CurrentItem is not ProfileResultViewModel profileResultViewModel || !profileResultViewModel.IsValid)
                return false;

            int polohaModulu = profileResultViewModel.PolohaModulu;
            // Example: with three beam results, position 0 blocks moving back and position 2
            // blocks moving forward.
            if (direction < 0 && polohaModulu == 0) 
                return false;
            if (direction > 0 && polohaModulu == Results.BeamResults.Count - 1) 
                return false;
            return true;
        }

        protected override void Scroll(int direction)
        {
            if (ProfileResults.CurrentItem is not ProfileResultViewModel profileResultViewModel)
                return;

            int polohaModulu = profileResultViewModel.PolohaModulu;
            // Bounds are checked again so that a direct call with an out-of-range step changes
            // nothing.
            if (polohaModulu + direction < 0 || polohaModulu + direction >= Results.BeamResults.Count) 
                return;

            // The existing list is cleared and refilled so the same collection view stays bound.
            // The current position is saved first and restored afterwards, and Refresh lets the
            // view see changes to a plain list.
            IList items = (IList)ProfileResults.SourceCollection;
            int pos = ProfileResults.CurrentPosition;
            items.Clear();
            foreach (ProfileResult bayResult in Results.BeamResults[polohaModulu + direction].Bays)
            {
                ProfileResultViewModel bayViewModel = ProfileResultViewModel.CreateFromIndex(polohaModulu + direction);

                bayViewModel.ProfileResults = bayResult;
                bayViewModel.Description = Resources.Properties.Resources.ResourceManager.GetString(bayViewModel.Description) ?? bayViewModel.Description;

                int addedIndex = items.Add(bayViewModel);
                // The notice appears at most once, for the first refilled bay whose spacing equals
                // 1000.
                if (CanShowMessage 
                    && bayViewModel.PurlinSpacing.IsEqual(1000))
                {
                    MessageBox.Show(Resources.Properties.Resources.ResourceManager.GetString(nameof(Resources.Properties.Resources.ntf_NonStandardSpacingMessage))!);
                    CanShowMessage = false;
                }
                // Stores the shown beam index in the results; the Results setter prefers a stored
                // index over its automatic pick.
                m_results.SelectedProfileResults = bayViewModel.PolohaModulu;
            }
            bool moved = ProfileResults.MoveCurrentToPosition(pos);
            ProfileResults.Refresh();
        }
    }
}
