/*
 * Handles the user actions for the variable-span purlin module: running the calculation, showing
 * the results, building reports, editing sandwich panels and opening snow-load dialogs.
 * ExecuteAction dispatches each action. CalculateAsync runs the controller on a worker task and
 * stores the result in the shared checkResults field. ApplyCheckResults turns that result into
 * per-bay view models, and ShowBriefReport reads the same field. ApplyCountryDefaults resets every
 * input to a fixed eight-bay layout and then calls UpdateSpans.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using PrideZa.Diagnostics;
using MyToolkit.Mvvm;
using Instances;
using Pelvilor.Common;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Purlins.Views;
using VariableSpan = Pelvilor.DataModel.Purlins.VariableSpan;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels
{
	public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
	{
		/// <summary>
		/// Builds eight bay result view models, one per slot, and fills only the slots of actual
		/// bays; the other slots keep default values. The slot is chosen by the bay's Index, but
		/// results are read by the bay's position i in the actual-bay list.
		/// </summary>
		private void ApplyCheckResults(ICheckResults checkResults)
		{
			var resultsViewModel = new SpanResultsViewModel[8];

			for (int i = resultsViewModel.Length - 1; i >= 0; i--)
			{
				resultsViewModel[i] = new SpanResultsViewModel();
			}

			var actBays = VariableSpanDataTools.GetActualBays(GetModel());
			var actBaysLength = actBays.Count;
			for (int i = 0; i < actBaysLength; i++)
			{
				var act = actBays[i];

				var bayResultsVM = resultsViewModel[act.Index];

				// msg and tip come from the bay error check. A non-null msg adds an error entry.
				// tip is reused below as the SLS moment info text.
				string msg;
				string tip;
				SpanResultsViewModel.SetHasError(
					bayResultsVM, ResultsHelpers.HasBayError(i, checkResults, out msg, out tip));

				SpanResultsViewModel.SetFactor(
					bayResultsVM, ResultsHelpers.GetBayFactor(i, checkResults));
				bayResultsVM.RatioSls = Instances.BayResultReader.GetSlsRatio(i, checkResults);
				bayResultsVM.Deflection = Instances.BayResultReader.GetDeformation(i, checkResults, out _);
				bool isCritical;
				SpanResultsViewModel.SetIsChecked(
					bayResultsVM, ResultsHelpers.IsCriticalCombi(i, checkResults, out isCritical));
				SpanResultsViewModel.SetIsCritical(bayResultsVM, isCritical);

				if (msg != null)
					Errors.Insert(
						new HelpMessage()
						{
							Message = msg,
							Tooltip = tip,
							Topic = HelpTopics.VariableSpanTopic,
						});

				// These ratio getters run after the bay's values have been set above. A ratio
				// above 1 colours the moment red.
				if (SpanResultsViewModel.GetRefMIyAndRdMRationSls(bayResultsVM) > 1)
				{
					SpanResultsViewModel.SetFgSlsMoment(bayResultsVM, Brushes.Red);
					SpanResultsViewModel.SetInfoMomentSls(bayResultsVM, tip);
				}

				// An exceeded SLS ratio takes precedence. The negative-deflection check only
				// applies when that ratio is 1 or less, and it uses a different colour and
				// message.
				if (SpanResultsViewModel.GetRefWQZRElaRdWQZRElaRatio(bayResultsVM) > 1)
				{
					SpanResultsViewModel.SetFgReducedDeflection(bayResultsVM, Brushes.Red);
					SpanResultsViewModel.SetInfoLateral(
						bayResultsVM, Resources.Properties.Resources.VSR_SlsNotOk);

				}
				else if (ResultsHelpers.IsNegDeflExceeded(i, checkResults))
				{
					SpanResultsViewModel.SetFgReducedDeflection(bayResultsVM, Brushes.MediumVioletRed);
					SpanResultsViewModel.SetInfoLateral(bayResultsVM,
							Resources.Properties.Resources.VSR_SlsNegDeflExceeded);
				}
			}

			// Replaces the whole array and then raises change notifications for the properties
			// bound in the view.
			SpanResults = resultsViewModel;
			RaisePropertyChanged(nameof(SpanRes));
			RaisePropertyChanged(nameof(ShowSpanRes));
		}

		private VariableSpanReportBuilder CreateReportBuilder()
		{
			// Report logs go to a "Log" subfolder of the project's working directory.
			return new VariableSpanReportBuilder(
				Path.Combine(GetProjectItem().WorkingDir, "Log"), this.GetReportCulture());
		}

		/// <summary>
		/// Resets every input to a fixed eight-bay layout for the given country.
		/// </summary>
		private void ApplyCountryDefaults(CountryCode country)
		{
			filterPrefix = "VariableSpanDataViewModel";
			SLSLimit = 270;
			CountryCode = country;
			BracingSpacing = 200;
			Climate = ModuleViewModel.GetDefaultLoad(country);
			Wind = ModuleViewModel.GetDefaultWindLoad(country);
			Eccentricity = 750;
			EnableSandwichPanelNearEaves = false;
			EnableSandwichPanelBehindEaves = false;
			SandwichPanelUplift = true;
			SandwichPanelDownward = true;
			LoadSituationType = LoadSituationType.All;
			LoadFactorGravity = 1.0;
			LoadFactorClimate = 10000.0;
			BayNo = 8;
			Design = StabilityRestriction.Stability;
			FlangeBracing = 0.2617993877991494;
			// Chained assignment: CTo, CToInternal and CToEnd all become 600.
			CToEnd = CToInternal = CTo = 600.0;
			C1Internal = C1 = 5.0;
			C2Internal = C2 = 5.0;
			C3Internal = C3 = 5.0;
			DistanceToBending = 100.0;
			MaxInternalSupport = 200.0;
			MaxExtensionOverEave = 600.0;
			OverlapsType = OverlapsType.Standard;
			LoadSituationType = LoadSituationType.All;
			IsDefaultSandwichPanelDims = false;
			StiffnessesType = StiffnessesType.UserInput;
			Bays = new List<VariableSpan>(new[]
			{
				new VariableSpanFirst() {Length = 10.0},
				new VariableSpan() {Length = 12.5},
				new VariableSpan() {Length = 12.5},
				new VariableSpan() {Length = 9.5},
				new VariableSpan() {Length = 9.5},
				new VariableSpan() {Length = 12.5},
				new VariableSpan() {Length = 12.5},
				new VariableSpanLast() {Length = 10.0}
			});
			// HR and RuMos use a different profile for the two middle bays of the fixed layout.
			var isCroMSK = country == CountryCode.HR || country == CountryCode.RuMos;
			if (ProfilesHelper.IsMyDain(out var myDain))
			{
				// Every bay gets the same profile: the first key accepted by
				// StartsWithFilterPrefix, or else the first key of all. First throws if the
				// country has no profiles.
				var first = ProfilesZ.GetInstance(country).Keys.FirstOrDefault(StartsWithFilterPrefix)
				            ?? ProfilesZ.GetInstance(country).Keys.First();
				Bays[0].Profile = Bays[1].Profile = Bays[2].Profile = Bays[3].Profile = Bays[4].Profile = Bays[5].Profile = Bays[6].Profile = Bays[7].Profile = first;
			}
			else
			{
			  Bays[0].Profile = "Z275 - 2,0";
			  Bays[1].Profile = "Z350 - 2,5";
			  Bays[2].Profile = "Z350 - 2,5";
			  Bays[3].Profile = Bays[4].Profile =  !isCroMSK ? "Z550 - 3,0" : "Z600 - 3,0";
			  Bays[5].Profile = "Z350 - 2,5";
			  Bays[6].Profile = "Z350 - 2,5";
			  Bays[7].Profile = "Z275 - 2,0";
			}

			// Index is set to the list position, and ApplyCheckResults uses it to choose the
			// result slot.
			for (int i = 0; i < Bays.Count; i++)
			{
				var span = Bays[i];
				span.Struts = 0;
				span.OverlapBeg = 0.1;
				span.OverlapEnd = 0.1;
				span.Index = i;
			}

			SnowRoof = new double[15];

			// Runs last so that it sees the finished bay list.
			UpdateSpans(GetModel());
		}

		private void ExecuteAction(ActionType type)
		{
			switch (type)
			{
				// Fire-and-forget: CalculateAsync is async void, so this returns before the
				// calculation ends.
				case ActionType.Calculate:
					CalculateAsync();
					break;
				case ActionType.Cancel:
					// Does nothing when no calculation is running, because CalculateAsync sets
					// cancellationSource to null when it finishes.
					cancellationSource?.Cancel();
					break;
				case ActionType.SetAllProfiles:
					PropagateFirstBayProfile();
					break;
				case ActionType.SetAllStruts:
					PropagateFirstBayStruts();
					break;
				case ActionType.BriefReport:
					ShowBriefReport();
					break;
				case ActionType.DetailedReport:
					GenerateReport();
					break;
				case ActionType.SandwichPanel:
					EditSandwichPanel();
					break;
				case ActionType.SnowLoad:
				// The basic and full snow-load actions both open the dialog in primary mode.
				case ActionType.SnowLoadBasic:
					ShowSnowLoadDialog(type, CalculationMode.Primary);
					break;
				case ActionType.SnowLoadRight:
					ShowSnowLoadDialog(type, CalculationMode.Secondary);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}

		private void EditSandwichPanel()
		{
			var dialogService = ServiceLocator.GetInstance<IDialogService>();
			// Validation stays off while the dialog is open and is always turned back on
			// afterwards, even when the dialog is dismissed.
			DisableErrorsValidation();
			SandwichPanelData prev = Design == StabilityRestriction.Sls ? SlsSandwichPanel : FlsSandwichPanel;
			var res = dialogService.ShowSandwichPanelDialog(prev);
			// A null result means the dialog was cancelled: neither panel changes and no event is
			// logged.
			if (res != null)
			{
				var logEventInfo = new CLogEventInformation
				{
					EventAction = "SandwichPanel",
					EventLabel = CountryCode.ToString(),
					StabilityRestriction = Design
				};
				LogEventInformationC(logEventInfo);
				if (Design == StabilityRestriction.Sls)
				{
					SlsSandwichPanel = res;
				}
				else
				{
					FlsSandwichPanel = res;
				}
			}

			EnableErrorsValidation();
		}

		private void ShowBriefReport()
		{
			var reportBuilder = CreateReportBuilder();
			var workingDir = GetProjectItem();
			var theDataModel = GetModel();
			var userInfo = workingDir.GetUserInfo();
			var projectInfo = workingDir.GetProjectInfo(ProjectController);

			var allCombinations = VariableSpanController.GetCriticalCombinations(theDataModel);
			var loadCaseTypes = GetLoadCaseTypes(true, theDataModel);


			// Uses the checkResults field from the last calculation together with the critical
			// combinations for the current model.
			var resultText = reportBuilder.GenerateReport(
				theDataModel, loadCaseTypes, allCombinations, checkResults, femResultsService.Value,
				Toggle.Unset, userInfo,
				workingDir.Info, projectInfo);

			LogEventInformationC(new CLogEventInformation
			{
				EventAction = "ShowReport",
				EventLabel = CountryCode.ToString(),
				StabilityRestriction = Design,
				ExtendedInput = IsSettingsExtended
			});

			ShowReport(resultText, GetDateTimeForProject(workingDir, userInfo, projectInfo), HandleReportAction);
		}

		/// <summary>
		/// For example, BayNo 8 gives "Overlaps_8".
		/// </summary>
		private string FormatedOverlapForGA => $"Overlaps{String.Format("_{0}", BayNo)}";

		private async void CalculateAsync()
		{
			// Re-entry guard: a second request while a calculation runs is ignored.
			if (IsCalculating)
				return;

			var projectItem = GetProjectItem();
			var theDataModel = GetModel();

			cancellationSource = new CancellationTokenSource();
			// Cleared first so that a failed or cancelled run leaves IsCalculated false.
			checkResults = null;
			IsCalculating = true;
			PrepareNextErrorsValidation();

			try
			{
				femResultsService.Value.SaveBeforeCalculate(theDataModel, projectItem.WorkingDir);
				// The token passed to Task.Run only stops the task if it has not started yet; it
				// does not interrupt the running calculation.
				checkResults = await Task.Run(() =>
					VsController.Calculate(theDataModel, FormatedOverlapForGA, CalledFrom.SPLT_Program),
					cancellationSource.Token);
			}
			catch (OperationCanceledException)
			{
			}
			catch (CalculationException exception)
			{
				Errors.Insert(exception.GetTranslatedObj());
			}
			catch (LicenseControllerException exception)
			{
				Errors.Insert(exception.GetTranslatedObj());
			}
			catch (Exception exception)
			{
				Errors.Insert(exception.GetTranslatedObj());
			}
			finally
			{
				IsCalculating = false;
				IsCalculated = checkResults != null;

				// The source is disposed and set to null here, so later Cancel actions have
				// nothing to cancel.
				cancellationSource.Dispose();
				cancellationSource = null;
			}

			// Results are applied after the finally block, once IsCalculating is false again.
			if (checkResults != null)
			{
				ApplyCheckResults(checkResults);
			}
		}

		private void ShowNegativeDeflectionWarning(ICheckResults checkResults, int bayCount)
		{
			// Each slot holds the one-based bay number when flagged and 0 otherwise. Flags from
			// several combinations land in the same slot, so each bay is listed once.
			var baysWithNegativeDeflection = new int[bayCount];
			var resultsVariableSpan = checkResults as ICheckResultsVariableSpan;
			if (resultsVariableSpan != null)
			{
				foreach (var combi in resultsVariableSpan.CombiResults)
				{
					var combiResult = combi;
					for (int i = 0; i < combiResult.BaysResults.Count; i++)
					{
						ICheckResultsBay currentBay = combiResult.BaysResults[i];
						if (currentBay.WuplNegativeDeflStatus == 1)
						{
							// For example, bays at positions 0 and 2 flagged in any combination
							// give the list "1, 3".
							baysWithNegativeDeflection[i] = i + 1;
						}
					}
				}
			}

			if (baysWithNegativeDeflection.Any(b => b > 0))
			{
				string bayList = string.Join(", ", baysWithNegativeDeflection.Where(b => b > 0));
				var warning = new NegativeDeflectionWarning
				{
					Tag = String.Format(Resources.Properties.Resources.VS_NegativedeflectionWarning, bayList)
				};
				// A modal OK-only dialog is shown only if at least one bay was flagged.
				new DialogWindow(true, false) { Button = MessageBoxButton.OK, Content = warning }.ShowDialog();
			}
		}
	}
}
