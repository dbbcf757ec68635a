/*
 * Builds and shows the same-span calculation report, and separately warns the user about bays with
 * a problem negative deflection. ShowSameSpanReport gathers the end-bay and inner-bay profile
 * results, fills in default snow data if none is set, and collects the model, user and project
 * info and critical combinations. It then builds the report, logs a usage event and displays the
 * document. WarnNegativeDeflections marks each bay whose negative-deflection case fails its check
 * and lists their labels in one modal warning.
 */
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
        private void ShowSameSpanReport()
        {
            // If GetBayResult is null or returns something other than a ProfileResult, the result
            // is null and is passed on to the report builder as null.
            var resEnd = SelectedResults.GetBayResult?.Invoke(BayType.End) as ProfileResult;
            var resInter = SelectedResults.GetBayResult?.Invoke(BayType.Inner) as ProfileResult;

            var reportFile = Path.Combine(GetProjectItem().WorkingDir, CalcController.Checks.Constants.TCreportName);
            var reportBuilder = new SameSpanReportBuilder(reportFile, GetReportCulture());

            var projItem = GetProjectItem();
            // The snowData field is filled with the defaults for CountryCode only when it is still
            // null, so any later report reuses this same object.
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

            var lastIdx = GetTypesOfLoadCases(true, model);

            // The returned document mark is what ShowReport displays below.
            var docMark = reportBuilder.BuildReport(model, lastIdx, criticalCombinations, userInfo,
                projItem.Info,
                projectInfo, checkResults, resEnd, resInter);

            // log event
            var logEventInfo = new CLogEventInformation
            {
                EventAction = CalcController.Checks.Constants.TCreportName,
                EventLabel = System.ToString(),
                StabilityRestriction = model.PurlinStability,
                FireResistanceType = model.FireResistanceData?.FireResistanceType,
                FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
                ExtendedInput = model.IsExtendedInput,
                PointLoad = model.IsLoadForces
            };
            // The event is logged before the report is displayed.
            LogEventInformationC(logEventInfo);

            // The completion callback is empty, so nothing further happens after the report is
            // shown.
            ShowReport(docMark, GetDateTimeForProject(projItem, userInfo, projectInfo), (date, actionType, onCompleted) =>
            {
            });
        }

        private void WarnNegativeDeflections(ICheckResults results, int length)
        {
            // Holds one label slot per bay, where slot i corresponds to entry i of the results;
            // empty slots are ignored later.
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
                    // Bays after the first two use the shared default, and the first two bays take
                    // their value from the user settings.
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
                        // A bay is flagged only when its check ratio exceeds 1 and the setting is
                        // below 4. For example, a check of 1.2 with setting 2 flags the bay, while
                        // a check of 0.9 does not.
                        if (resultsResult.ProfileResults[i].Check > 1d && digitNegativeInfo < 4)
                        {
                            problemRow[i] = LabelHelper.GetBayLabel(i, length, System);
                        }
                    }
                }
            }

            if (problemRow.Any(x => !String.IsNullOrEmpty(x)))
            {
                // The labels are joined with " ," in bay order, e.g. "label1 ,label2".
                string warningPointsName = String.Join(" ,", problemRow.Where(x => !String.IsNullOrEmpty(x)));
                var negWarning = new NegativeDeflectionWarning();
                negWarning.Tag = string.Format(Resources.Properties.Resources.VS_NegativedeflectionWarning, warningPointsName);
                // The dialog is modal with only an OK button, so this call blocks until the user
                // closes it.
                new DialogWindow(true, false) { Button = MessageBoxButton.OK, Content = negWarning }.ShowDialog();
            }
        }

    }
}
