/*
 * Runs a variable-span purlin calculation when its command fires. It first refreshes overlap and
 * strut input, then builds and validates the model, and stops with a message if validation fails.
 * Otherwise it starts progress and runs RunCalculation on a background task with a cancellation
 * token and a progress reporter. It then logs the event, warns about negative deflection and
 * applies the results. A finally block ends progress with a message that depends on whether the
 * run succeeded, was cancelled or failed.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
    {
        private async void OnCalculationCommand()
        {
            this.CheckResults = null;

            // These refreshes happen before GetModel so the model reflects the current overlap and
            // strut input.
            if (this.Overlaps == OverlapsType.Yes_IndependentMembers)
            {
                this.UpdateOverlaps(this.Overlaps);
            }

            if (this.StrutsInput == StrutsInputType.UserInput)
            {
                this.UpdateStruts(this.StrutsInput);
            }

            var model = this.GetModel();
            var validateResult = VariableSpanDataTools.Validate(model, out var validateResultData);
            // A status other than Ok returns before progress starts, so the finally block below is
            // never reached for validation failures.
            if (validateResult != VariableSpanDataValidation.Ok)
            {
                this.ShowValidationMessage(validateResult, validateResultData);
                return;
            }
            ProgressViewModelHelper.SetStartProgress(this.ProgressViewModel);

            // A new source is made for each run and handed to the progress view model, so
            // cancelling there signals the token passed to RunCalculation.
            this.cancellationSource = new CancellationTokenSource();
            this.ProgressViewModel.CancellationTokenSource = this.cancellationSource;
            var token = this.cancellationSource.Token;
            // Progress<T> posts each report to the synchronization context that was current when
            // it was created. A negative percentage leaves the bar indeterminate, and a non-string
            // UserState sets Message to null.
            var progress = new Progress<ProgressChangedEventArgs>(args =>
            {
                if (args.UserState != null)
                {
                    this.ProgressViewModel.Message = args.UserState as string;
                }

                if (args.ProgressPercentage >= 0)
                {
                    this.ProgressViewModel.IsIndeterminate = false;
                    this.ProgressViewModel.Value = args.ProgressPercentage;
                }
            });

            string msg = null;
            try
            {
                // The caller's UI culture is captured here and passed explicitly to the background
                // calculation.
                var culture = Thread.CurrentThread.CurrentUICulture;
                // Exceptions thrown inside RunCalculation surface at this await and reach the
                // catch blocks below.
                var checkResult = await Task.Factory.StartNew(() => this.RunCalculation(model, token, progress, culture));
                var cLogEventInformationCombination =
                    CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
                var eventInformation = new CLogEventInformation()
                {
                    EventAction = MainToolbarConstants.EventActionCalculation,
                    EventLabel = this.AdvancedAISCVersion,
                    StabilityRestriction = this.StabilityRestrictions,
                    ExtendedInput = this.ExtendedInput,
                    CLogEventInformationCombination = cLogEventInformationCombination,
                };
                LogEventInformationC(eventInformation);
                ShowNegativeDeflectionWarning(checkResult, model.NumberOfBays);
                msg = Pelvilor.Resources.Properties.Resources.CalculationSuccessfullyDone;
                this.checkResults = checkResult;
                this.ApplyCheckResults(this.checkResults);

                // With a note line present, no success text is passed to SetEndProgress.
                if (this.NoteLine != null)
                    msg = null;

                if (CommandLineArgs.Contains("nosave"))
                    Pelvilor.Common.ProjectItemExtensions.Save(this, this.GetProjectItem().WorkingDir);

            }
            catch (OperationCanceledException)
            {
                var msgCancel = Pelvilor.Resources.Properties.Resources.CalculationInterrupted;
                msg = msgCancel;
            }
            catch (Exception e)
            {
                // The message is built from the exception type and its text, for example
                // "InvalidOperationException: text".
                var msgEx = $"{e.GetType().Name}: {e.Message}";
                msg = msgEx;
            }
            finally
            {
                // This runs after success, cancellation or error, so progress always ends once it
                // has started.
                ProgressViewModelHelper.SetEndProgress(this.ProgressViewModel, msg);
                // Asks WPF to re-query CanExecute on commands now that the run is over.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        private enum CalculationMode
        {
            Primary = 0,
            Secondary = 1,
            /// <summary>
            /// Full takes the next implicit value, 2.
            /// </summary>
            Full
        }
    }
}
