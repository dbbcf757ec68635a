using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using PrideZa.Diagnostics;
using Instances;
using MyToolkit.Messaging;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.Report;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Builds the design report from the last check results and the end and intermediate bay
        /// profile results, logs a report event, then shows the report. Either bay result is null
        /// when no GetBayResult delegate is set or its result is not a ProfileResult.
        /// </summary>
        private void ShowSameSpanReport()
        {
            var resEnd = ProjectItemModel.GetBayResult?.Invoke(BayType.End) as ProfileResult;
            var resInter = ProjectItemModel.GetBayResult?.Invoke(BayType.Inner) as ProfileResult;

            var reportFile = Path.Combine(GetProjectItem().WorkingDir, Constants.TCreportName);
            var reportBuilder = new SameSpanReportBuilder(reportFile, GetReportCulture());

            var projItem = GetProjectItem();
            // The report needs snow data, so when none is set yet it gets the country's default
            // snow region values. This object is kept for later reports.
            if (snowData == null)
            {
                var snowRegionProvider = new SnowRegionProvider(CountryCode);
                snowData = new DataModel.Snow.SnowLoad();
                snowRegionProvider.SetDefault(snowData);
            }

            SameSpanData model = GetModel();
            var userInfo = projItem.GetUserInfo();
            var projectInfo = projItem.GetProjectInfo(ProjectController);

            var criticalCombinations = SameSpanController.GetCriticalCombinations(model);

            // The index of the last end load case sets how many load cases the report lists.
            var lastIdx = GetEndLoadCaseIndex(true, model);

            var docMark = reportBuilder.BuildReport(model, lastIdx, criticalCombinations, userInfo,
                projItem.Info,
                projectInfo, checkResults, resEnd, resInter);

            // log event
            var logEventInfo = new CLogEventInformation
            {
                EventAction = Constants.TCreportName,
                EventLabel = System.ToString(),
                StabilityRestriction = model.PurlinStability,
                FireResistanceType = model.FireResistanceData?.FireResistanceType,
                FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
                ExtendedInput = model.IsExtendedInput,
                PointLoad = model.IsLoadForces
            };
            LogEventInformationC(logEventInfo);

            ShowReport(docMark, GetDateTimeForProject(projItem, userInfo, projectInfo), (date, actionType, onCompleted) =>
            {
            });
        }

        /// <summary>
        /// Runs the check in the background and publishes the results. Being async void, every
        /// failure must be caught here, so cancellation and errors are turned into a
        /// finished-with-null notice and a message box.
        /// </summary>
        private async void ShowReportAsync()
        {
            var model = GetModel();
            if (model == null)
                return;

            // Nothing to calculate unless at least one of the four load cases has an ultimate load
            // case selected.
            if (model.LoadCase1.SelLoadCaseUltimate == null && model.LoadCase2.SelLoadCaseUltimate == null &&
                model.LoadCase3.SelLoadCaseUltimate == null && model.LoadCase4.SelLoadCaseUltimate == null)
                return;

            try
            {
                // A new token source for each run, so a cancel from an earlier run does not stop
                // this one.
                OperationCancelationToken = new global::System.Threading.CancellationTokenSource();

                var loads = SameSpanController.GetCASFileLoads(model, 0.0, this.CoordinateType(), OperationCancelationToken.Token);
                // With no result lines there are no load levels to check, so this is reported as
                // an error.
                if (loads.TotalResultLines == 0)
                {
                    throw new Exception(Resources.Properties.Resources.CommonEx_NoLoadLevels);
                }

                LoadCasesPurlinsController loadController = this.ConstructLoadCasesPurlinsController();

                SameSpanController purlin = SameSpanController.Create(model, this.UnitsSystem, loads, this.CalcBaseAccessor, Constants.RModulePurlins);

                OnCalculationStarted(ProjItem, ModuleIndex, purlin, loadController);
                Logger.Information("START - Purlins calculation");

                checkResults = await Task.Run(() => purlin.GetResults(OperationCancelationToken.Token));
                // The check is done, so the token is cancelled at once and any work still tied to
                // it stops.
                OperationCancelationToken?.Cancel();
                // An error carried inside the results is raised again so it goes through the same
                // error path as a thrown exception.
                if (checkResults?.Error != null)
                {
                    throw new Exception(checkResults.Error.Message);
                }

                if (checkResults == null || checkResults.Combinations == null)
                {
                    throw new Exception(Resources.Resources.VS_SameSpanMsg09);
                }

                // The load forces are sent out only after a run that gave combinations.
                Messenger.Default.Send(new LoadForcesMessage() { LoadForceList = SameSpanController.SimpleLoads, Source = GetType() });
                OnCalculationFinished(ProjItem, ModuleIndex, checkResults);

                WarnNegativeDeflections(checkResults, Constants.NumberOfCheckNegativeDeflections);
            }
            catch (OperationCanceledException)
            {
                Logger.Warning("Purlins calculation cancelled.");
                OnCalculationFinished(ProjItem, ModuleIndex, null);
                this.BMessageBoxService.ShowWarning(Resources.Resources.VS_SolutionFndNotGlobal, Resources.Resources.VS_PurlinsLbl06, true);
            }
            catch (Exception e)
            {
                Logger.Error($"Purlins calculation failed. Exception:{e}.");

                this.CreateCalcInternalError(Constants.RModuleStringTimber, e);

                OnCalculationFinished(ProjItem, ModuleIndex, null);
                this.BMessageBoxService.ShowError(e.Message, Constants.RModuleStringTimber);
            }
        }

        /// <summary>
        /// Lists the bays with upward deflection whose check ratio is over 1 and whose colour
        /// setting is below 4. The first two bays take their setting from the user settings, the
        /// others from the default. Warns about them in a non-modal dialog.
        /// </summary>
        private void WarnNegativeDeflections(ICheckResults results, int length)
        {
            // One slot per bay. A bay with no problem keeps a null slot and is left out of the
            // list.
            string[] problemRow = new string[length];

            if (results is SameSpanResultsExtended resultsResult)
            {
                for (int i = 0; i < resultsResult.NegativeDeflections.Count; i++)
                {
                    var negativeInfo = resultsResult.NegativeDeflections[i];
                    if (negativeInfo is null)
                    {
                        continue;
                    }
                    var digitNegativeInfo = DataModel.Purlins.SameSpanData.DefaultNegativeDeflectionColors;

                    if (i == 0)
                    {
                        digitNegativeInfo = CustomUserSettingsData.GetInstance().DefaultNegativeDeflectionLine1;
                    }
                    else if (i == 1)
                    {
                        digitNegativeInfo = CustomUserSettingsData.GetInstance().DefaultNegativeDeflectionLine2;
                    }
                    if (negativeInfo.IsNegativeDeflection)
                    {
                        // Check is a utilisation ratio, so a value over 1 is a failing bay. For
                        // example, 1.05 fails and 1.0 passes.
                        if (resultsResult.ProfileResults[i].Check > 1d && digitNegativeInfo < 4)
                        {
                            problemRow[i] = LabelHelper.GetBayLabel(i, length, System);
                        }
                    }
                }
            }

            if (problemRow.Any(x => !String.IsNullOrEmpty(x)))
            {
                string warningPointsName = String.Join(" ,", problemRow.Where(x => !String.IsNullOrEmpty(x)));
                var negWarning = new NegativeDeflectionWarning();
                negWarning.Tag = string.Format(Resources.Properties.Resources.VS_NegativedeflectionWarning, warningPointsName);
                new DialogWindow(isCancelButtonActive: true, modal: false) { Button = MessageBoxButton.OK, Content = negWarning }.ShowDialog();
            }
        }

    }
}
