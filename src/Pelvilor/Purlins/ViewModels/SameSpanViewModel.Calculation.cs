/*
 * Runs the same-span purlin calculation from a command. It validates the profile depth, builds the
 * model, and computes check results in one of two ways: a performance loop over several bay
 * lengths, or a single run on a background task after an analytics event is logged. The results
 * are then shown in the view. Progress is started first and ended in the finally block, and a
 * token source shared with the progress view model lets the user cancel.
 */
using PrideZa.Diagnostics;
using Microsoft.Win32;
using MyToolkit.Command;
using MyToolkit.Mvvm;
using Pelvilor.Common;
using Pelvilor.Common.Report;
using Pelvilor.Common.Validation;
using Pelvilor.ClimaLoads.ViewModels;
using Pelvilor.Common.Combinations;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;

namespace Pelvilor.Purlins.ViewModels
{
	/// <summary>
	/// Represents viewmodel of one span data.
	/// </summary>
	public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
	{
		/// <summary>
		/// Because the method is async void, exceptions cannot reach the caller, so every one is
		/// caught and logged here.
		/// </summary>
		public async void CalculateAsync(object parameter)
		{
			try
			{
				ProgressViewModelHelper.SetStartProgress(Progress);
				string validationError = ValidateProfileDepth();
				if (!string.IsNullOrEmpty(validationError))
				{
					ShowError(validationError);
					return;
				}

				// Settings are created from the country code only when none exist yet, so earlier
				// settings are reused.
				if (CalculationSettings == null) CalculationSettings = GetCalculationSettings(CountryCode);
				SameSpanData model = GetModel();
				// A new token source is made for each run and handed to Progress, so cancelling
				// affects only this run.
				cancellationSource = new CancellationTokenSource();
				Progress.CancellationTokenSource = cancellationSource;
				var pr = new Progress<ProgressChangedEventArgs>(OnProgressChanged);
				ICheckResults checkResults = null;
				// This path runs synchronously, and only the last span's results are kept.
				// Range(8, 6) gives bay lengths 8 to 13, and Sleeved or Heb systems get 6 to 11.
				if (CommandLineArgs.Contains("performance", out _, true))
				{
					IEnumerable<int> range;
					if (TalvedexSystem != TalvedexSystem.Sleeved && TalvedexSystem != TalvedexSystem.Heb) { 
						range = Enumerable.Range(8, 6);
					}
					else
					{
						range = Enumerable.Range(6, 6);

					}
					foreach (var span in range)
					{
						// This changes the shared model, so BayLength stays at the last value of
						// the range after the loop.
						model.BayLength = span;
						checkResults = CreateResults(model, cancellationSource.Token, pr);
					}
				}
				else
				{
					CLogEventInformationCombination combinationInfo = CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
					var eventInfo = new CLogEventInformation
					{
						EventAction = "SameSpanCalculate",
						EventLabel = TalvedexSystem.ToString(),
						StabilityRestriction = model.PurlinStability,
						FireResistanceType = model.FireResistanceData?.FireResistanceType,
						FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
						ExtendedInput = model.IsExtendedInput,
						PointLoad = model.IsLoadForces,
						CLogEventInformationCombination = combinationInfo
					};
					if (!model.IsExtendedInput && model.RoofType == RoofType.PitchedRoof)
					{
						eventInfo.SS_DoubleBending = true;
					}
					LogEventInformationC(eventInfo);

					// CreateResults runs off the UI thread, and the await resumes here before the
					// results are assigned.
					checkResults = await Task.Factory.StartNew(() => CreateResults(model, cancellationSource.Token, pr));
				}

				if (model.PurlinStability != StabilityRestriction.NonRestrained)
				{
					WarnNegativeDeflections(checkResults, model.BaysCount);
				}

				Results = checkResults;
				ResultsVisibility = Visibility.Visible;
				// This makes WPF re-query CanExecute, so commands that depend on Results refresh.
				CommandManager.InvalidateRequerySuggested();
			}
#pragma warning disable RCS1075
			catch (OperationCanceledException) { logger.LogInformation("Cancellation of CalculateAsync() action"); }
#pragma warning restore RCS1075
			catch (Exception ex)
			{
				logger.LogError("Error in ViewModel SameSpanViewModel", ex);
			}
			finally
			{
				// This also runs after a failed validation returns early, so progress is always
				// cleared.
				ProgressViewModelHelper.SetEndProgress(Progress, string.Empty);
			}
		}
	}
}
