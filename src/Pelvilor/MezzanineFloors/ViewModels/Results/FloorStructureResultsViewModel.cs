/*
 * Turns a FloorStructureResults into result tabs exposed through ResultsView. There is one tab for
 * each non-empty floor beam group A and B, then a girder tab and a connection tab when those
 * results exist. The summed weight of the beam tabs is passed to the girder tab. The profile
 * filter and reference profile height set here are pushed into every beam tab. When the beams
 * change and there are no girders yet, GetRefHeight picks a reference height, and assigning
 * Results again after the event aggregator arrives rebuilds the tabs so each child receives it.
 */
using CI;

using Prism.Events;

using MyToolkit.Mvvm;

using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Pelvilor.MezzanineFloors.ViewModels.Results
{
	public class FloorStructureResultsViewModel : ResultsViewModel
	{
		#region private fields

		private ICollectionView loadingResults;
		private ICollectionView resultsView;
		private FloorStructureResults results;
		private int selectedTabIndex;
		private double refProfileHeight;

		/// <summary>
		/// Set once a non-null Results has been applied while an event aggregator existed; until
		/// then every aggregator change reapplies Results.
		/// </summary>
		private bool eventAggregatorIsInitialized;

		#endregion private fields

		#region public properties

		private ProfileType profileType = ProfileType.All;

		public ProfileType ProfileType
		{
			get => profileType;
			set
			{
				if (profileType != value)
				{
					profileType = value;

					// Only the beam tabs receive the filter here.
					foreach (FloorBeamsResultsViewModel beam in ResultsView.SourceCollection.OfType<FloorBeamsResultsViewModel>())
					{
						beam.ProfileType = value;
					}

					RaisePropertyChanged("ProfileType");
				}
			}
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

		public ICollectionView LoadingResults
		{
			get => loadingResults;
			private set
			{
				loadingResults = value;
				RaisePropertyChanged(() => LoadingResults);
			}
		}

		public ICollectionView ResultsView
		{
			get => resultsView;
			private set
			{
				resultsView = value;
				RaisePropertyChanged(() => ResultsView);
			}
		}

		public double RefProfileHeight
		{
			get => refProfileHeight;
			set
			{
				if (refProfileHeight != value)
				{
					refProfileHeight = value;

					if (ResultsView != null)
					{
						foreach (FloorBeamsResultsViewModel beam in ResultsView.SourceCollection.OfType<FloorBeamsResultsViewModel>())
						{
							beam.RefProfileHeight = value;
						}
					}

					RaisePropertyChanged("RefProfileHeight");
				}

				// Written even when the value is unchanged, so the results object keeps the height
				// last set, and a later Results assignment restores it through its
				// RefProfileHeight > 0 branch.
				results.RefProfileHeight = value;
			}
		}

		#endregion public properties

		#region protected methods

		protected override void OnEventAggregatorChanged()
		{
			if (!eventAggregatorIsInitialized)
			{
				// Running the setter again rebuilds every tab with the EventAggregator that is now
				// available.
				Results = results;
			}
		}

		#endregion protected methods

		#region public methods

		public FloorStructureResults Results
		{
			get => results;
			set
			{
				// Its results parameter shadows the field, so inside this factory results means
				// the beam list passed in.
				FloorBeamsResultsViewModel CreateFloorBeamsResults(string name, IList<FloorBeamResults> results, StabilityRestriction purlinStability)
				{
					return new FloorBeamsResultsViewModel
					{
						CountryCode = CountryCode,
						EventAggregator = EventAggregator,
						Name = name,
						RefProfileHeight = RefProfileHeight,
						Results = results,
						PurlinStability = purlinStability
					};
				}

				// Computed before the field is overwritten; the beam lists are compared by
				// reference, so a new results object that shares both lists counts as unchanged.
				bool differBeams = results?.BeamsA != value?.BeamsA || results?.BeamsB != value?.BeamsB;

				results = value;
				if (results == null)
				{
					return;
				}

				if (EventAggregator != null)
				{
					eventAggregatorIsInitialized = true;
				}

				var tabViewModels = new List<ViewModelBase>();
				// A height is derived only for a result with beams and no girders, whose beam
				// lists changed and which carries no height yet. The RefProfileHeight setter also
				// stores it on results, so the next check reapplies the same value.
				if (results.Girders == null && differBeams && results.RefProfileHeight <= 0)
				{
					RefProfileHeight = GetRefHeight(results);
				}
				if (results.RefProfileHeight > 0)
				{
					RefProfileHeight = results.RefProfileHeight;
				}

				// Without girders or connections the previous tab stays selected; each of those
				// tabs moves the selection to itself when added, so connections win over girders.
				var index = SelectedTabIndex;
				var totalWeight = 0.0;

				// Floor beams A and B each get a tab only when their tabViewModels is non-empty, and their
				// weights are summed for the girder tab.
				if (this.results.BeamsA?.Any() ?? false)
				{
					var beamsA = CreateFloorBeamsResults(Resources.Properties.Resources.MF_FloorBeams + " A", this.results.BeamsA, this.results.PurlinStability);
					tabViewModels.Add(beamsA);
					totalWeight += beamsA.TotalWeight;
				}
				if (this.results.BeamsB?.Any() ?? false)
				{
					var beamsB = CreateFloorBeamsResults(Resources.Properties.Resources.MF_FloorBeams + " B", this.results.BeamsB, this.results.PurlinStability);
					tabViewModels.Add(beamsB);
					totalWeight += beamsB.TotalWeight;
				}

				if (this.results.Girders != null)
				{
					// WeightOfBeams comes before Results in this initializer because the girder
					// Results setter adds it to the weight it shows.
					var girders = new GirderResultsViewModel
					{
						CountryCode = CountryCode,
						EventAggregator = EventAggregator,
						Name = Resources.Properties.Resources.Girder,
						WeightOfBeams = totalWeight,
						Results = this.results.Girders
					};
					tabViewModels.Add(girders);
					index = tabViewModels.Count - 1;
				}

				if (this.results.Connections != null)
				{
					var connection = new ConnectionResultsViewModel
					{
						Name = Resources.Properties.Resources.Connection,
						Results = this.results.Connections
					};
					tabViewModels.Add(connection);
					index = tabViewModels.Count - 1;
				}

				ResultsView = CollectionViewSource.GetDefaultView(tabViewModels);

				RaisePropertyChanged("Results");

				// Clamped because the previous tab index may exceed the new tab count; with an
				// empty tabViewModels it becomes -1.
				SelectedTabIndex = Math.Min(index, tabViewModels.Count - 1);
			}
		}

		/// <summary>
		/// Per-height total over all beam groups: Status stays true only if the profile chosen for
		/// that height passes in every group, Check keeps the worst check, and TotalWeight sums
		/// unit weight times BeamsInGroup.
		/// </summary>
		private class WeightRes
		{
			public WeightRes(double profileHeight)
			{
				ProfileHeight = profileHeight;
				Status = true;
			}

			public bool Status { get; set; }
			public double ProfileHeight { get; }
			public double Check { get; set; }
			public double TotalWeight { get; set; }
		}

		/// <summary>
		/// For each beam group and height, takes the lightest passing profile, or the one with the
		/// lowest check if none passes. Example: 4 beams with a lightest passing 20 at height 200
		/// give 80, and 2 beams with 22 add 44, so height 200 totals 124. The lightest height that
		/// passes in all groups wins; otherwise the one with the lowest worst check wins.
		/// </summary>
		private static double GetRefHeight(FloorStructureResults results)
		{
			IEnumerable<FloorBeamResults> beams = Enumerable.Empty<FloorBeamResults>();
			if (results.BeamsA?.Any() ?? false)
			{
				beams = beams.Concat(results.BeamsA);
			}
			if (results.BeamsB?.Any() ?? false)
			{
				beams = beams.Concat(results.BeamsB);
			}

			var res = new List<WeightRes>();
			foreach (FloorBeamResults beam in beams)
			{
				foreach (var profileSet in beam.ProfileResults.GroupBy(r => r.ProfileResult.ProfileHeight))
				{
					ProfileResult min = profileSet.Where(i => i.ProfileResult.Status).MinByOrDefault(i => i.ProfileResult.UnitWeight)?.ProfileResult ??
						profileSet.MinByOrDefault(i => i.ProfileResult.Check)?.ProfileResult;

					WeightRes i = res.Find(i => i.ProfileHeight == min.ProfileHeight);
					if (i == null)
					{
						i = new WeightRes(min.ProfileHeight);
						res.Add(i);
					}
					i.Status &= min.Status;
					i.Check = Math.Max(i.Check, min.Check);
					i.TotalWeight += min.UnitWeight * beam.BeamsInGroup;
				}
			}

			// Returns 0 (no reference height) when no beams have profile results, since j is then null.
			WeightRes j = res.Where(i => i.Status).MinByOrDefault(i => i.TotalWeight) ??
				res.MinByOrDefault(i => i.Check);
			return j?.ProfileHeight ?? 0;
		}

		#endregion public methods

		#region ResultsViewModel overrides

		/// <summary>
		/// The tab container places no limit on scrolling.
		/// </summary>
		protected override bool CanScroll(int direction)
		{
			return true;
		}

		#endregion ResultsViewModel overrides
	}
}
