/*
 * Builds and shows the PDF report for the variable-span purlin model, and reacts to changes in
 * that model. GenerateReport collects the model, project and user info, critical combinations and
 * load case types. It passes these, with the stored check results, to the report builder, logs a
 * PDF-generation event and then shows the report; any exception ends in a message box.
 * OnModelPropertyChanged first drops stored check results on any model change, then runs the
 * updates chosen by the changed property's name. Both methods share the checkResults field: the
 * report reads it and each model change clears it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Instances;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Report;
using Pelvilor.DataModel.Purlins;
using MessageBox = Pelvilor.Common.MessageBox;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
    {
        private void GenerateReport()
        {
            try
            {
                var reportBuilder = CreateReportBuilder();
                var projectItem = GetProjectItem();
                var data = GetModel();
                var userInfo = projectItem.GetUserInfo();
                var projectInfo = projectItem.GetProjectInfo(ProjectController);

                // Critical combinations are derived from the current model, so they match the data
                // passed to the builder.
                var variant = VariableSpanController.GetCriticalCombinations(data);
                var loadCaseTypes = GetLoadCaseTypes(true, data);

                // checkResults is null here if the model changed after the last check, because
                // OnModelPropertyChanged clears it.
                var report = reportBuilder.GenerateReport(data, loadCaseTypes, variant, checkResults,
                    femResultsService.Value, Toggle.Set, userInfo, projectItem.Info, projectInfo);

                CLogEventInformation logEvent = new()
                {
                    EventAction = LogService.LOG_ACTION_PDFGENERATE,
                    EventLabel = GetType().Name.Replace("ViewModel", ""),
                    StabilityRestriction = Data?.StabilityRestriction,
                    ExtendedInput = Data?.ExtendedPurlin
                };

                LogEventInformationC(logEvent);

                // The callback ignores the date and action type; if a continuation is given, it is
                // called with a file-system-valid name made from the project's file name.
                Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>?> ActionsReportExecute
                    = (date, type, action) =>
                     {
                         var fileName = projectItem.FileName.GetValidFileName();
                         action?.Invoke(fileName);
                     };

                DateTime date = GetDateTimeForProject(projectItem, userInfo, projectInfo);
                //// Show the contents of the report.
                ShowReport(report, date, ActionsReportExecute);
            }
            catch (Exception exp)
            {
                // A failure in any step, including building, logging or showing the report, is
                // reported only by its message, and the dialog result is discarded.
                _ = MessageBox.Show(exp.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void OnModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any model change makes existing results stale; the null check raises the Results
            // change only once until new results exist.
            if (checkResults != null)
            {
                checkResults = null;
                ModelResult!.Message = null;
                ViewModelResult = null;
                RaisePropertyChanged(nameof(Results));
            }

            if (e.PropertyName == nameof(Data.LoadSettings))
            {
                ProcessOverlaps();
                UpdateStruts();
                ShowTotalBeamWeight();
                ValidateBayLengths();

                // Both height limits are lowered to the total bay length when they exceed it and
                // are never raised: with a total of 12.0, a limit of 15.0 becomes 12.0, while 10.0
                // stays.
                if (StabilityRestrictionAndPurlinHeightEquality)
                {
                    double calculatedHeight = GetTotalBayLength();
                    if (calculatedHeight < RightCellHeightLimit.Length)
                    {
                        RightCellHeightLimit.Length = calculatedHeight;
                    }
                    if (RoofStabilityRestriction)
                    {
                        if (calculatedHeight < RightCellHeightLimitRoof.Length)
                        {
                            RightCellHeightLimitRoof.Length = calculatedHeight;
                        }
                    }
                }

                if (DimensionsAngleEquality)
                {
                    double calculatedAngle = GetTotalBayLength();
                    if (calculatedAngle < AngleAB.Length)
                    {
                        AngleAB.Length = calculatedAngle;
                    }
                    if (RoofSlopeRestriction)
                    {
                        if (calculatedAngle < AngleABRoof.Length)
                        {
                            AngleABRoof.Length = calculatedAngle;
                        }
                    }
                }

                // The stored start and end wind/snow scenes are cleared before both climate-load
                // layout notifications are raised.
                begWindSnowScene = null;
                endWindSnowScene = null;
                RaisePropertyChanged(nameof(ClimaLoadsLayout));
                RaisePropertyChanged(nameof(ExtendedClimaLoadsLayout));
            }
            else if (e.PropertyName == nameof(Data.SurroundingConditions))
            {
                UpdateStruts();
                ShowTotalBeamWeight();
                ValidateNumberOfProfiles();
            }
            else if (e.PropertyName == nameof(Data.RoofSlope))
            {
                ShowTotalBeamWeight();
            }
            else if (e.PropertyName == nameof(Data.StabilityRestriction))
            {
                // The struts are rebuilt using the current input type, and any earlier strut
                // warning is cleared.
                UpdateStruts(StrutsInputType);
                StrutsWarning = null;
            }
        }
    }
}
