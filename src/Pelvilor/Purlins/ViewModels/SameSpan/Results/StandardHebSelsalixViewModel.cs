/*
 * Turns a same-span purlin calculation result into a grid of rows that can be picked from, with
 * two rows per struts count: first the end-bay profile, then the inner-bay profile. Assigning
 * Results builds the pairs, either by restoring indices saved in the result object or by choosing
 * the lightest compatible end/inner combination. Refresh writes the user's row choices back into
 * those saved indices. AlignAllProfiles, UpdateWeight and CurrentResultForBay then work on the
 * rows. Several members rely on the End-then-Inner order and on an even row count.
 */
namespace Pelvilor.Purlins.ViewModels.SameSpan.Results
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows.Data;
	using CI;
	using Pelvilor.CalcController.Checks;
	using Pelvilor.CalcController.Purlins;
	using Pelvilor.CalcController.Results;
	using Pelvilor.DataModel;
	using Pelvilor.DataModel.Profiles;
	using Pelvilor.Purlins.Utilities.Resources;

	public class StandardHebSelsalixViewModel : ResultsViewModel, IReportSettingsBehavior
    {
		ICollectionView loadingResults;
		ICollectionView profileResults;
		SameSpanResultsHebSelsalix results;
		/// <summary>
		/// Rows in End, Inner, End, Inner order, one pair per struts count; index arithmetic
		/// elsewhere depends on this layout.
		/// </summary>
		List<ProfileResultViewModel> presentedResults;

		/// <summary>
		/// Gets the loading results.
		/// </summary>
		/// <value>The loading results.</value>
		public ICollectionView LoadingResults
		{
			get
			{
				return loadingResults;
			}

			private set
			{
				if (Equals(loadingResults, value))
					return;
				loadingResults = value;
				RaisePropertyChanged(nameof(LoadingResults));
				RaisePropertyChanged(() => LoadingResults);
			}
		}

		public List<ProfileResultViewModel> PresentedResults
		{
			get
			{
				return presentedResults;
			}

			private set
			{
				if (Equals(presentedResults, value))
		return;
				presentedResults = value;
				RaisePropertyChanged(nameof(PresentedResults));
			}
		}

		/// <summary>
		/// Gets the profile results.
		/// </summary>
		/// <value>The profile results.</value>
		public ICollectionView ProfileResults
		{
			get
			{
				return profileResults;
			}

			private set
			{
				if (Equals(profileResults, value))
					return;
				profileResults = value;
				RaisePropertyChanged(nameof(ProfileResults));
				RaisePropertyChanged(() => ProfileResults);
			}
		}

		/// <summary>
		///     Gets or sets calculated results for purlin profile selection
		/// </summary>
		/// <value>
		///     Purline profile selection results container
		/// </value>
		public SameSpanResultsHebSelsalix Results
		{
			get
			{
				return results;
			}
			set
			{
				if (Equals(results, value))
				return;

				results = value;
				RaisePropertyChanged(nameof(Results));
				RaisePropertyChanged(() => Results);

				// Runs before the null check, so it also runs when the results are cleared.
				InitializeResults(false);

				if (results == null)
					return;

				PresentedResults = new List<ProfileResultViewModel>(6);
				// The end and inner candidates are grouped by struts count separately; every end
				// group must have an inner group with the same key, or First throws.
				var patterns = results.ProfileResultsEnd.GroupBy((arg) => arg.StrutsCount);
				var inners = results.ProfileResultsInner.GroupBy((arg) => arg.StrutsCount);
				foreach (var spans in patterns)
				{
					var innerPattern = inners.First((arg) => arg.Key == spans.Key);
					var potentialPairs = spans.GroupBy((arg) => arg.ProfileHeight);
					var potentialPairsInn = innerPattern.GroupBy((arg) => arg.ProfileHeight);

					var pairs = new List<PairedResult>(12);
					PairedResult result;
					// Reuses a selection saved by Refresh only when both dictionaries hold an
					// entry for this struts count and both indices are non-negative; otherwise a
					// pair is computed from scratch.
					if (results.SelectedProfileResultsEnd != null && results.SelectedProfileResultsInner != null && results.SelectedProfileResultsEnd.TryGetValue(spans.Key, out var index) && results.SelectedProfileResultsInner.TryGetValue(innerPattern.Key, out var index1) &&
						index.Index >= 0 && index1.Index >= 0)
					{
						var end1 = results.ProfileResultsEnd[index.Index];
						var inner1 = results.ProfileResultsInner[index1.Index];
						result = new PairedResult()
						{
							EndResult = end1,
							InnerResult = inner1,
							TotalWeight = end1.TotalWeight + inner1.TotalWeight,
							ToReportEnd =  index.ToReport,
							ToReportInn =  index1.ToReport
						};
					}
					else
					{
						// For each profile height, takes the lightest passing candidate per bay,
						// or the one with the lowest Check if none passes, and then adjusts the
						// end profile so it is not smaller than the inner one.
						foreach (var end in potentialPairs)
						{
							var inn = potentialPairsInn.First((arg) => arg.Key == end.Key);
							var min = end.Where((arg) => arg.Status).MinByOrDefault((arg) => arg.UnitWeight);
							var minInn = inn.Where((arg) => arg.Status).MinByOrDefault((arg) => arg.UnitWeight);
							if (min == null)
							{
								min = end.MinByOrDefault((arg) => arg.Check);
							}
							if (minInn == null)
							{
								minInn = inn.MinByOrDefault((arg) => arg.Check);
							}
							// we must align profiles
							if (min != null && minInn != null)
							{
								// If the end pick is lower than the inner pick, the end result for
								// exactly the inner profile is taken instead.
								if (min.ProfileHeight < minInn.ProfileHeight)
								{
									min = end.First((arg) => arg.Profile == minInn.Profile);
								}
								if (min.Profile.CompareTo(minInn.Profile) < 0)
								{
									// Takes the first passing end profile that compares at or
									// above the inner profile, or the exact inner profile as a
									// last resort.
									min = end.Where((arg) => arg.Status && arg.Profile.CompareTo(minInn.Profile) >= 0).FirstOrDefault() ?? end.First((arg) => arg.Profile == minInn.Profile);
								}

								// Status counts passing members minus one: -1 if neither passes, 0
								// if one passes, 1 if both pass.
								int status = -1;
								if (min.Status)
									status++;
								if (minInn.Status)
									status++;

								pairs.Add(new PairedResult() { EndResult = min, InnerResult = minInn, TotalWeight = min.TotalWeight + minInn.TotalWeight, Status = status });
							}
						}
						// Prefers the lightest pair where both pass, then the lightest where one
						// passes, and otherwise the pair with the lowest end Check.
						result = pairs.Where((arg) => arg.Status == 1).MinByOrDefault((arg) => arg.TotalWeight) ??
											pairs.Where((arg) => arg.Status == 0).MinByOrDefault((arg) => arg.TotalWeight) ??
											pairs.MinByOrDefault((arg) => arg.EndResult.Check);
					}

					// Index is the position in the full end list, which later lookups use to reach
					// the underlying result.
					var selected = new ProfileResultViewModel(results.ProfileResultsEnd.IndexOf(result.EndResult), this, result.ToReportEnd);
					selected.Result = result.EndResult;
					selected.Bay = BayType.End;
					selected.TotalWeight = result.TotalWeight;
					if (results.System == TalvedexSystem.Sleeved)
						selected.Sleeved = result.EndResult.Profile.GetProfileSleeved(false, results.CountryCode);
					PresentedResults.Add(selected);

					selected = new ProfileResultViewModel(results.ProfileResultsInner.IndexOf(result.InnerResult), this, result.ToReportInn);
					selected.Result = result.InnerResult;
					selected.Bay = BayType.Inner;
					// Only the end row shows the pair's combined weight; NaN on the inner row
					// leaves the cell without a number.
					selected.TotalWeight = double.NaN;
					if (results.System == TalvedexSystem.Sleeved)
						selected.Sleeved = result.InnerResult.Profile.GetProfileSleeved(true, results.CountryCode);
					PresentedResults.Add(selected);
				}

				ProfileResults = CollectionViewSource.GetDefaultView(PresentedResults);
				LoadingResults = CollectionViewSource.GetDefaultView(value.LoadingResults);

				PurlinStability = results.PurlinStability;

				RaisePropertyChanged(() => Results);
				// In skin-direction mode the first row marked for the report becomes the
				// selection, and First throws if no row is marked.
				if (SelectedSkinDirection)
				{
					SelectedResult = PresentedResults.First((arg) => arg.ToReport);
					UpdateWeight();
				}
			}
		}

		public override ISelectedResultsProvider SelectedResults
		{
			set
			{
				if (value == null)
					return;
				// Lets the provider ask this view model for the result of a given bay through
				// CurrentResultForBay.
				value.GetBayResult = CurrentResultForBay;
			}
		}

		/// <summary>
		/// Every row whose height differs from the pattern's is replaced by a candidate from the
		/// same bay at the pattern height with the same struts count: the lightest passing one, or
		/// else the one with the lowest Check. The ToReport flag is kept.
		/// </summary>
		public void AlignAllProfiles(ProfileResultViewModel pattern)
		{
			var height = pattern.ProfileHeight;
			bool isChanged = false;
			for (int i = 0; i < PresentedResults.Count; i++)
			{
				var _this = PresentedResults[i];
				if (_this.ProfileHeight != height)
				{
					var input = _this.Bay == BayType.End ? results.ProfileResultsEnd : results.ProfileResultsInner;
					var input1 = input.Where(item => item.ProfileHeight == height).ToArray();
					var select = input1.Where((arg) => arg.StrutsCount == _this.StrutsIndex && arg.Status).MinByOrDefault((arg) => arg.UnitWeight) ??
						input1.Where((arg) => arg.StrutsCount == _this.StrutsIndex).MinByOrDefault((arg) => arg.Check);
					if (select != null)
					{
						// The replacement row gets no TotalWeight; UpdateWeight recomputes the
						// weights.
						var selected = new ProfileResultViewModel(input.IndexOf(select), this, _this.ToReport);
						selected.Bay = _this.Bay;

						var r = selected;
						r.Result = select;
						PresentedResults[i] = r;
						isChanged = true;
					}
				}
			}
			if (isChanged)
			{
				ProfileResults.Refresh();
			}
		}

		public bool IsCustomReport()
		{
			// A report counts as custom once any inner-bay row is flagged for reporting.
			return PresentedResults.Any((arg) => arg.Bay == BayType.Inner && arg.ToReport);
		}

		public void UpdateWeight()
		{
			if (SelectedSkinDirection)
			{
				UpdateWeightSkin();
				return;
			}

			// Steps through the rows in pairs, so the row count must be even. For example, end
			// 120.5 plus inner 98.0 gives 218.5 on the end row.
			for (int i = 0; i < PresentedResults.Count; i += 2)
			{
				var item = PresentedResults[i];
				var item1 = PresentedResults[i + 1];
				item.TotalWeight = results.ProfileResultsEnd[item.Index].TotalWeight + results.ProfileResultsInner[item1.Index].TotalWeight;
				item1.TotalWeight = double.NaN;
			}
		}

		/// <inheritdoc />
		public void Refresh()
        {
			ProfileResults.Refresh();
			foreach (var item in PresentedResults)
			{
				if (item.Bay == BayType.End)
				{
					// Saves the choice under the row's struts index, which is what the Results
					// setter looks up the next time results are assigned.
					results.SelectedProfileResultsEnd[item.StrutsIndex] =  new SelectedIndex() { Index = item.Index, ToReport = item.ToReport } ;
				}
				else
				{
					results.SelectedProfileResultsInner[item.StrutsIndex] = new SelectedIndex() { Index = item.Index, ToReport = item.ToReport } ;
                    }
            }
        }


		void UpdateWeightSkin()
		{
			// select current weight of selected profile
			var currentSelected = PresentedResults.Find((arg) => arg.Bay == BayType.End && arg.ToReport);

			// set NaN rest resilts
			foreach (var item in PresentedResults)
			{
				if (item != currentSelected)
					item.TotalWeight = double.NaN;
			}

			if (currentSelected == null)
				return;

			var innerIndex = PresentedResults.Find((arg) => arg.Bay == BayType.Inner && arg.ToReport);
			currentSelected.TotalWeight = currentSelected != null && innerIndex != null ? results.ProfileResultsEnd[currentSelected.Index].TotalWeight + results.ProfileResultsInner[innerIndex.Index].TotalWeight : double.NaN;
		}
		
		/// <summary>
		/// A width of 0 collapses the sleeve column for systems that are not sleeved.
		/// </summary>
		public int ColumnWidthSleeved => Results?.System == TalvedexSystem.Sleeved ? 120 : 0;

		private object CurrentResultForBay(BayType bay)
		{
			var current = ProfileResults.CurrentItem as ProfileResultViewModel;
			if (SelectedSkinDirection)
			{
				// In skin-direction mode, the row flagged for reporting in the requested bay takes
				// priority over the grid's current row.
				var sel = PresentedResults.Where((arg) => arg.Bay == bay).FirstOrDefault((arg) => arg.ToReport);
				if (sel != null)
					current = sel;
			}

			if (current == null)
				return null;
			if (current.Bay != bay)
			{
				// Because each inner row follows its end row, the partner of the current row is
				// one position before it (end) or one position after it (inner).
				int offset = bay == BayType.End ? -1 : 1;
				current = PresentedResults[ProfileResults.CurrentPosition + offset];
			}
			if (bay == BayType.End)
				return results.ProfileResultsEnd[current.Index];
			return results.ProfileResultsInner[current.Index];
		}

		/// <summary>
		/// Holds a candidate end/inner combination while the setter compares weights and pass
		/// state.
		/// </summary>
		private sealed class PairedResult
		{
			public ProfileResult EndResult { get; set; }

			public ProfileResult InnerResult { get; set; }

			public int Status { get; set; }

			public double TotalWeight { get; set; }

			public bool ToReportEnd { get; set; }

			public bool ToReportInn { get; set; }
		}
	}
}
