/*
 * Shows girder results in two slots: the chosen girder profile, and a second slot that is either a
 * disabled failing result or the Invisible placeholder. The first choice comes from
 * SelectedResultIndex or, when that is negative, from the lightest passing profile under the type
 * filter. It falls back to the lowest check and then to the unfiltered list. Scroll steps the
 * first slot through the sorted results, skipping other profile types, and records the position in
 * SelectedResultIndex.
 */
using CI;

using Prism.Events;

using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel.Profiles;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Pelvilor.MezzanineFloors.ViewModels.Results
{
	public class GirderResultsViewModel : ResultsViewModel
	{
		#region private fields

		private ICollectionView loadingResults;
		private ICollectionView profileResults;
		private GirdersResults results;

		#endregion private fields

		#region public properties

		public string Name { get; set; }

		private ProfileType profileType = ProfileType.All;

		public ProfileType ProfileType
		{
			get => profileType;
			set
			{
				// A type other than All scrolls the current slot at once: None goes backward and
				// any other type goes forward, landing on the next result of that type if one
				// exists.
				Set("ProfileType", ref profileType, value);

				if (ProfileType != ProfileType.All)
				{
					int direction = ProfileType == ProfileType.None ? -1 : 1;
					Scroll(direction);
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

		public ICollectionView ProfileResults
		{
			get => profileResults;
			private set
			{
				profileResults = value;
				RaisePropertyChanged(() => ProfileResults);
			}
		}

		#endregion public properties

		#region public methods

		public GirdersResults Results
		{
			get => results;
			set
			{
				results = value;
				if (results == null)
				{
					return;
				}

				ProfileTypes = results.ProfileResults.Select(p => p.Extreme.ProfileType).Distinct();

				results.ProfileResults = results.ProfileResults.OrderBy(
					r =>
					{
						// to have columns in the table ordered according to number
						string profile = r.Extreme.Profile;
						// The key joins the first three and last two characters of the profile
						// name. The list on results is replaced, so SelectedResultIndex refers to
						// this sorted order.
						return profile.Substring(0, 3) + profile.Substring(profile.Length - 2, 2);
					
					}).ToArray();

				var listOfModels = new List<ProfileResultViewModel>(6);

				IList<GirderResults> models = value.ProfileResults;
				IEnumerable<GirderResults> modelsFiltered = models;
				ProfileType type = ProfileType;
				if (type != ProfileType.All)
				{
					modelsFiltered = modelsFiltered.Where(r => r.Extreme.ProfileType == type);
				}
				var filteredResults = modelsFiltered.ToList();

				GirderResults extreme; int index;
				// A negative SelectedResultIndex means nothing has been chosen yet; a stored index
				// is reused even if it falls outside the current filter.
				if (results.SelectedResultIndex < 0)
				{
					extreme = filteredResults.Where(i => i.Extreme.Status).MinByOrDefault(i => i.Extreme.UnitWeight) ??
						filteredResults.MinByOrDefault(i => i.Extreme.Check) ??
						models.Where(i => i.Extreme.Status).MinByOrDefault(i => i.Extreme.UnitWeight) ??
						models.MinByOrDefault(i => i.Extreme.Check);
					index = models.IndexOf(extreme);
				}
				else
				{
					index = results.SelectedResultIndex;
					extreme = models[index];
				}

				ProfileResultViewModel optimalModel = new ProfileResultViewModel(index);
				optimalModel.SetModel(extreme.Extreme);
				// The total adds the floor beam weight, set by the parent view model, to the
				// girder weight.
				optimalModel.TotalWeightOfTheStructure = WeightOfBeams + extreme.Extreme.TotalWeight;

				results.SelectedResultIndex = index;

				listOfModels.Add(optimalModel);

				GirderResults extremeReminder = filteredResults.Where(i => !i.Extreme.Status).MinByOrDefault(i => i.Extreme.Check);

				if (extremeReminder != null && results.SelectedResultIndex < 0)
				{
					index = models.IndexOf(extremeReminder);
					optimalModel = new ProfileResultViewModel(index) { IsEnabled = false };
					optimalModel.SetModel(extremeReminder.Extreme);
					optimalModel.TotalWeightOfTheStructure = WeightOfBeams + extremeReminder.Extreme.TotalWeight;
				}
				else
				{
					optimalModel = ProfileResultViewModel.Invisible;
				}

				// Both branches add an entry, so the list always holds two items, which Scroll
				// relies on when it hides the item after the current one.
				listOfModels.Add(optimalModel);

				ProfileResults = CollectionViewSource.GetDefaultView(listOfModels);

				PurlinStability = results.PurlinStability;

				RaisePropertyChanged(() => Results);
			}
		}

		public double WeightOfBeams { get; internal set; }

		#endregion public methods

		#region ResultsViewModel overrides

		/// <summary>
		/// Allowed before results exist. Otherwise allowed only from an enabled slot, not past
		/// either end of the sorted list, and only when the neighbour has the same struts count.
		/// </summary>
		protected override bool CanScroll(int direction)
		{
			if (results == null || ProfileResults == null)
			{
				return true;
			}

			var modelResult = ProfileResults.CurrentItem as ProfileResultViewModel;
			if (modelResult == null || !modelResult.IsEnabled)
			{
				return false;
			}
			if (direction < 0 && modelResult.Index == 0)
			{
				return false;
			}
			if (direction > 0 && modelResult.Index == results.ProfileResults.Count - 1)
			{
				return false;
			}

			return results.ProfileResults[modelResult.Index + direction].Extreme.StrutsCount == modelResult.StrutsCount;
		}

		/// <summary>
		/// Replaces the current slot in place and keeps the current position. It then hides the
		/// following slot and refreshes the view rather than building a new one.
		/// </summary>
		protected override void Scroll(int direction)
		{
			var modelResult = ProfileResults.CurrentItem as ProfileResultViewModel;
			if (modelResult == null)
			{
				return;
			}

			var index = GetNewItemIndex(modelResult.Index, direction);
			if (index < 0)
			{
				return;
			}

			results.SelectedResultIndex = index;

			var newModelResult = new ProfileResultViewModel(index);
			newModelResult.SetModel(results.ProfileResults[newModelResult.Index].Extreme);
			newModelResult.TotalWeightOfTheStructure = WeightOfBeams + results.ProfileResults[newModelResult.Index].Extreme.TotalWeight;

			var shownModels = ProfileResults.SourceCollection as IList;
			var currentPosition = ProfileResults.CurrentPosition;

			shownModels[currentPosition] = newModelResult;

			ProfileResults.MoveCurrentToPosition(currentPosition);
			results.SelectedResultIndex = newModelResult.Index;
			(shownModels[currentPosition + 1] as ProfileResultViewModel).IsVisible = false;
			ProfileResults.Refresh();

			// Published after every successful step.
			EventAggregator?.GetEvent<ResultsChanged>().Publish(DeleteResultsChangedType.DeleteConnection);
		}

		/// <summary>
		/// Returns -1 when a step would leave the list. With a type filter it keeps stepping until
		/// a matching result is found. Example: with five results, current 1, direction 1 and only
		/// index 4 matching, it returns 4; with no match it returns -1.
		/// </summary>
		private int GetNewItemIndex(int currentItemIndex, int direction)
		{
			if (currentItemIndex + direction < 0 || currentItemIndex + direction == results.ProfileResults.Count)
			{
				return -1;
			}

			ProfileType type = ProfileType;
			if (type != ProfileType.All)
			{
				int index = currentItemIndex;
				ProfileResult result;

				do
				{
					index += direction;

					if (index < 0 || index == results.ProfileResults.Count)
					{
						return -1;
					}

					result = results.ProfileResults[index].Extreme;
					if (result.ProfileType != type)
					{
						result = null;
					}
				} while (result == null);

				return index;
			}

			return currentItemIndex + direction;
		}

		#endregion ResultsViewModel overrides
	}
}
