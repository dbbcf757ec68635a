/*
 * Runs the eaves calculation when the calculate command fires. It checks the strut count, then
 * starts progress reporting with a fresh cancellation source and runs RunEavesCalculation as a
 * task. Afterwards it stores the results, logs the run's settings and shows the results panel.
 * Cancellation and errors become a message passed to SetEndProgress.
 */
using Pelvilor.Common;
using Pelvilor.ClimaLoads;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using Pelvilor.Common.Combinations;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Pelvilor.CalcController;
using Pelvilor.Common.Tabs;
using Pelvilor.Purlins.Project;
using System.Reflection;
using PrideZa.Diagnostics;

namespace Pelvilor.Purlins.ViewModels
{
    public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
    {
        /// <summary>
        /// Being async void, any exception rethrown here escapes to the caller's synchronization
        /// context rather than to an awaiting task.
        /// </summary>
        protected async void OnCalculate(object obj)
        {
            // Stays null when the run succeeds; otherwise it holds the message passed to
            // SetEndProgress.
            string result = null;
            try
            {
                string strutCountError = GetStrutCountError();
                // A strut count error stops the run before progress starts, but finally still
                // calls SetEndProgress with a null result.
                if (!string.IsNullOrEmpty(strutCountError))
                {
                    ShowError(strutCountError);
                    return;
                }

                ProgressViewModelHelper.SetStartProgress(ProgressViewModel);
                EavesData modelCopy = GetModel();
                ProgressViewModelHelper.SetStartProgress(ProgressViewModel);

                // Each run gets a new source; the progress view model holds it so cancelling there
                // reaches this run's token.
                cancellationTokenSource = new CancellationTokenSource();
                ProgressViewModel.CancellationTokenSource = cancellationTokenSource;
                CancellationToken cancellationToken = cancellationTokenSource.Token;

                // Progress captures the current synchronization context here, so OnProgressChanged
                // runs on the thread that started the calculation.
                var progress = new Progress<ProgressChangedEventArgs>(OnProgressChanged);

                Task<ICheckResults> entryTask = Task.Factory.StartNew(() => RunEavesCalculation(modelCopy, cancellationToken, progress));

                var check = await entryTask;
                
                CheckResults = check;

                CLogEventInformationCombination clogEventCombiantion = CombinationHelper.GetCLogEventInformationCombination(modelCopy.CountryCode, modelCopy.CombinationsAndLoadCases);
                CLogEventInformation clogEventInformation = new CLogEventInformation
                {
                    EventAction = Resources.Properties.Resources.BinoStatica,
                    EventLabel = GetType().ToString(),
                    StabilityRestriction = modelCopy.PurlinStability,
                    FireResistanceType = modelCopy.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = modelCopy.FireResistanceData?.FireResistanceMethod,
                    ExtendedInput = modelCopy.IsExtendedInput,
                    CLogEventInformationCombination = clogEventCombiantion,
                };
                LogEventInformationC(clogEventInformation);

                ResultsVisibility = Visibility.Visible;
                // Asks WPF to re-evaluate the commands' CanExecute states now that results exist.
                CommandManager.InvalidateRequerySuggested();
            }
            catch (OperationCanceledException)
            {
                result = Resources.Properties.Resources.CalculationInterrupted;
            }
            catch (Exception e)
            {
                // The message is built for SetEndProgress in finally, which runs before the
                // rethrown exception leaves the method.
                var msg = $"{e.GetType().Name} - {e.Message}";
                result = msg;
                throw;
            }
            finally 
            {
                ProgressViewModelHelper.SetEndProgress(ProgressViewModel, result);
            }
        }
    }
}
