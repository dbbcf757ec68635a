/*
 * Runs the mezzanine floor calculation on a worker task, folds its outcome into Results, builds
 * HTML reports with drawn 2D scenes, and reacts to property changes by discarding stale results
 * and redrawing. OnCalculate validates the model, starts Calculate with a fresh cancellation
 * source and a progress reporter, adjusts selection indexes, stores Results, logs a usage event
 * and ends progress. The argument p picks the stage: "G" girders, "C" connections, anything else a
 * full beam calculation, and the "G" and "C" stages build on the previous results. The
 * PropertyChanged handler first decides whether to clear all results, only connection results or
 * none, then runs follow-up updates for the property, and finally redraws unless the property is
 * excluded. DrawScene's IsDrawing flag keeps redraws from nesting.
 */
using MyToolkit.Messaging;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.ConnectionBuilder;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.Events;
using Pelvilor.Common.Report;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.MezzanineFloors.Project;
using Pelvilor.MezzanineFloors.Report;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MessageBox = Pelvilor.Common.MessageBox;
using ReportImages = Pelvilor.MezzanineFloors.Report.ReportImages;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        /// <summary>
        /// Being async void, every failure must be caught here; cancellation and errors become the
        /// message shown when progress ends, and an invalid geometry shows an error box and returns
        /// before anything is computed.
        /// </summary>
        private async void OnCalculate(string p)
        {
            // Progress starts before the try, so the finally block also ends it on the early
            // validation return, with an empty message.
            ProgressViewModelHelper.SetStartProgress(Progress);
            string message = string.Empty;

            try
            {
                MezzanineFloorsData model = GetModel();
                if (!CommandLineArgs.Contains("talvedex"))
                {
                    // Geometry checks are skipped when the program was started with the "talvedex"
                    // argument. In that case the calculation runs even on geometry this validation
                    // would reject.
                    string stability_result = ValidateViewModel(model);
                    if (!string.IsNullOrEmpty(stability_result))
                    {
                        MessageBox.Show(stability_result, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // Each run gets its own cancellation source, and it is handed to Progress so that
                // cancelling from the progress display reaches the token given to Calculate.
                cancellationTokenSource = new CancellationTokenSource();
                Progress.CancellationTokenSource = cancellationTokenSource;
                // Progress<T> is created here, so its callback is posted back to this context
                // while Calculate runs on a worker thread. A negative percentage, for example -1,
                // updates only the message and leaves the bar in its current state.
                var progressHandler = new Progress<ProgressChangedEventArgs>(e =>
                {
                    if (e.UserState != null)
                    {
                        Progress.Message = e.UserState as string;
                    }
                    if (e.ProgressPercentage >= 0)
                    {
                        Progress.IsIndeterminate = false;
                        Progress.Value = e.ProgressPercentage;
                    }
                });

                // Calculator is initialized and the project item fetched on this thread before the
                // worker starts; Calculate calls GetProjectItem again from the worker.
                Calculator.Initialize();
                GetProjectItem();

                // StartNew with an async lambda yields a Task<Task<ICheckResults>>: the first
                // await unwraps the outer task, and awaiting the inner one waits for the
                // calculation itself and rethrows its exceptions into the catch blocks below.
                Task<ICheckResults> task = await Task<Task<ICheckResults>>.Factory.StartNew(() =>
                {
                    // The previous results are passed in, because the "G" and "C" stages extend
                    // them instead of recomputing the beams.
                    return Calculate(model, results, p, cancellationTokenSource.Token, progressHandler, Thread.CurrentThread.CurrentUICulture);
                });
                await task;

                // The chosen profile type survives a recalculation only when both the previous and
                // the new results are floor beam results; otherwise a new floor beam result starts
                // at ProfileType.Free.
                if (results is FloorBeamResults fbr && task.Result is FloorBeamResults resultsFBR)
                {
                    resultsFBR.SelectedProfileType = fbr.SelectedProfileType;
                }
                else if (task.Result is FloorBeamResults floorResult)
                {
                    floorResult.SelectedProfileType = ProfileType.Free;
                }

                // Only a connection run keeps the selected beam result, because Calculate copies
                // the index into the new result in that case; every other run clears it to -1.
                if (task.Result is FloorBeamResults floorBeamResults && p != "C")
                {
                    floorBeamResults.SelectedResultIndex = -1;
                }
                if (task.Result is FloorStructureResults floorStructureResults)
                {
                    // A full run (null or empty p) drops every selection on both sides and the
                    // reference profile height, while a girder run only clears the girder
                    // selection.
                    if (string.IsNullOrEmpty(p))
                    {
                        foreach (var beama in floorStructureResults.BeamsA)
                        {
                            beama.SelectedResultIndex = -1;
                        }
                        foreach (var beamb in floorStructureResults.BeamsB)
                        {
                            beamb.SelectedResultIndex = -1;
                        }
                        floorStructureResults.RefProfileHeight = -1;
                    }
                    if (p == "G" && floorStructureResults.Girders != null)
                    {
                        floorStructureResults.Girders.SelectedResultIndex = -1;
                    }
                }


                // Results is assigned only after the selections are adjusted, so anything reading
                // it sees the final state.
                Results = task.Result;

                var info = CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
                CLogEventInformation logEvent = new CLogEventInformation()
                {
                    EventAction = "Calculate " + GetGaAction(p),
                    EventLabel = GetGaLabel(model, p),
                    FireResistanceType = this.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = this.FireResistanceData?.FireResistanceMethod,
                    StabilityRestriction = SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM ? this.BeamStabRest : this.BeamAStabRest,
                    PointLoad = LoadForcesEnabled, //true/false
                    CLogEventInformationCombination = info,
                };




                LogEventInformationC(logEvent);

                // The girder profile is refreshed only after a full beam calculation, not after a
                // girder or connection stage.
                if (string.IsNullOrEmpty(p))
                    UpdateGirderProfile();

                this.ResultsVisibility = Visibility.Visible;
                ResultsErrorMessage = null;
                // Asks WPF to re-evaluate command CanExecute states, since commands such as
                // reporting may depend on results now being present.
                CommandManager.InvalidateRequerySuggested();
            }
            catch (OperationCanceledException)
            {
                // This catch has to come before the general one; a cancelled run reports the
                // localized interruption message instead of a failure.
                message = Resources.Properties.Resources.CalculationInterrupted;
            }
            catch (Exception ex)
            {
                logger.LogError("Calculation failed", ex);
                // The message carries the exception type name and text, e.g. "Calculation failed:
                // InvalidOperationException - ...", and is shown through SetEndProgress.
                message = "Calculation failed: " + ex.GetType().Name + " - " + ex.Message;
            }
            finally
            {
                // The message is empty on success, so the progress display ends without text.
                ProgressViewModelHelper.SetEndProgress(Progress, message);
            }
            // The scene is updated after success, cancellation or failure, but not after the
            // validation return inside the try.
            ResultChangedUpdateScene();
        }

        /// <summary>
        /// Builds the event label for usage logging. For "C" it names the connection type and adds
        /// " notch" when the notch is on, so Fin with a notch gives "Fin notch", and a connection
        /// type other than Cleat or Fin gives "" or " notch". For "G" it names the side layout, and
        /// any other p, or an unlisted layout, gives null.
        /// </summary>
        private string GetGaLabel(MezzanineFloorsData data, string p)
        {
            if (p == "C")
            {
                string label = string.Empty;
                switch (data.ConnectionType)
                {
                    case ConnectionType.Cleat:
                        label = "Cleat";
                        break;
                    case ConnectionType.Fin:
                        label = "Fin";
                        break;
                }
                if (data.Notch)
                {
                    label += " notch";
                }
                return label;
            }
            else if (p == "G")
            {
                switch (data.FloorStructureType)
                {
                    case FloorStructureTypeEnum.BothSides:
                        return "Both side";
                    case FloorStructureTypeEnum.OneSide:
                        return "One side";
                }
            }

            return null;
        }

        /// <summary>
        /// Any p other than "G" or "C", including null and the empty string, is logged as "beam",
        /// so a full run logs "Calculate beam".
        /// </summary>
        private static string GetGaAction(string p)
        {
            switch (p)
            {
                case "G":
                    return "girder";
                case "C":
                    return "connection";
                default:
                    return "beam";
            }
        }

        /// <summary>
        /// Builds the report HTML with the builder for the selected module and hands it to
        /// ShowReport with a callback that rebuilds the HTML when the report view asks. The type
        /// argument goes to the builder, and "D" is logged as a detailed report.
        /// </summary>
        private void OnReport(string type)
        {
            //Reporting
            var reportFolder = Path.Combine(GetProjectItem().WorkingDir, "Report");

            MezzanineFloorsReportBuilderBase rb;
            ReportImages reportImages;

            // Floor beam reports use three scenes drawn at origin (0, 0): the whole beam, the
            // cross section and the connection detail.
            if (SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
            {
                rb = new FloorBeamReportBuilder(reportFolder, GetReportCulture(), type);

                var sceneWholeViewFB = new Scene2D();
                var sceneCrossSectionFB = new Scene2D();
                var sceneJoinDetailFB = new Scene2D();

                DrawWholeFloorBeam(0, 0, sceneWholeViewFB);
                DrawCrossSection(0, 0, sceneCrossSectionFB);
                DrawConnectionDetail(0, 0, sceneJoinDetailFB);

                reportImages = new ReportImages
                {
                    FB_Whole = sceneWholeViewFB,
                    FB_Cross = sceneCrossSectionFB,
                    FB_Join = sceneJoinDetailFB,
                };
            }
            else
            {
                rb = new FloorStructureReportBuider(reportFolder, GetReportCulture(), type);

                var sceneWholeViewFS = new Scene2D();
                DrawWholeFloorStructure(sceneWholeViewFS);

                reportImages = new ReportImages
                {
                    FS_Whole = sceneWholeViewFS
                };

                // Floor structure reports add one detail scene per calculated connection, in the
                // order of Connections; FS_Joins stays unset when there are no connection results.
                if ((this.Results as FloorStructureResults).Connections != null)
                {
                    reportImages.FS_Joins = new List<Scene2D>();
                    foreach (var connection in (this.Results as FloorStructureResults).Connections)
                    {
                        var detail = new Scene2D();
                        // A girder-to-column joint draws the girder connection detail; every other
                        // joint type draws the beam connection between the A and B beams it refers
                        // to.
                        switch (connection.ConnType)
                        {
                            case JointType.GirderToColumn:
                                DrawDetailGirderConnection(detail);
                                break;
                            default:
                                DrawDetailBeamConnection(detail, connection.BeamAIndex, connection.BeamBIndex);
                                break;
                        }
                        reportImages.FS_Joins.Add(detail);
                    }
                }
            }

            MezzanineFloorsData model = GetModel();
            IProjectItem projectItem = GetProjectItem();
            IUserInfo userInfo = projectItem.GetUserInfo();
            IProject project = projectItem.GetProjectInfo(ProjectController);

            // Critical combinations and load cases are taken from the current model so the report
            // matches what is now entered.
            IList<CombinationCritical> critCombs = Controller.GetCriticalCombinations(model);
            IList<TypeOfLoadCase> loadcases = GetAvailableLoadCases(true, model);
            string html = rb.CreateReport(model, loadcases, critCombs, userInfo, this.Results, projectItem.Info, project, reportImages);

            CLogEventInformation logEvent = new CLogEventInformation()
            {
                EventAction = type == "D" ? "Report detailed" : "Report",
                EventLabel = this.GetGaLabel(model, "C"), // FB connection type options Cleat/Fin + notch or without, FS model FB/FS
                FireResistanceType = this.FireResistanceData?.FireResistanceType,
                FireResistanceMethod = this.FireResistanceData?.FireResistanceMethod,
                StabilityRestriction = SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM ? this.BeamStabRest : this.BeamAStabRest,
                PointLoad = LoadForcesEnabled, //true/false
            };
            LogEventInformationC(logEvent);

            // Runs when the report view requests a refresh. EditNote opens the project note
            // editor, EditComb opens the combination report settings, and any other action updates
            // the user info with the given date. The model, combinations and load cases are then
            // read again and the HTML rebuilt with the same builder and scenes, so the drawings
            // are not redrawn. The captured userInfo, project, model and html are reassigned, so
            // later refreshes start from these updated values.
            var htmlCallBack = new Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>>((date, reportActionType, callback) => //create updated html
            {
                if (reportActionType == ReportBuilderBase.ReportActionType.EditNote) { OnProjectNote(); }
                else if (reportActionType == ReportBuilderBase.ReportActionType.EditComb) { OnCombinationReportSettings(model.CombinationsAndLoadCases, true, false, true); }
                else { userInfo = UpdateInfo(date, projectItem, userInfo); }
                // The project info is loaded again only if the first read returned null.
                if (project == null)
                    project = projectItem.GetProjectInfo(ProjectController);
                model = GetModel();
                IList<CombinationCritical> critCombs = Controller.GetCriticalCombinations(model);
                IList<TypeOfLoadCase> loadcases = GetAvailableLoadCases(true, model);

                html = rb.CreateReport(model, loadcases, critCombs, userInfo, this.Results, projectItem.Info, project, reportImages);
                callback(html);
            });

            // The report date is derived from the project item, user info and project before the
            // first display.
            DateTime date = ModuleViewModel<MezzanineFloorsData>.GetDateTimeForProject(projectItem, userInfo, project);
            ShowReport(html, date, htmlCallBack);
        }

        /// <summary>
        /// Runs on the worker thread started by OnCalculate. The given culture is set on this
        /// thread first so text produced during the calculation uses it. A new Controller is
        /// created per call with the token, progress reporter and working directory, and the using
        /// block disposes it when the stage returns or throws.
        /// </summary>
        private async Task<ICheckResults> Calculate(MezzanineFloorsData model, ICheckResults results, string p, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, CultureInfo ci)
        {
            Thread.CurrentThread.CurrentUICulture = ci;
            IProjectItem projectItem = GetProjectItem();
            using (Controller calculationController = new Controller(ct, progress, projectItem.WorkingDir))
            {
                switch (p)
                {
                    case "G":
                        // The girder stage requires the previous results to be floor structure
                        // results; the returned result keeps their beams, reactions and reference
                        // height, adds the new girders and takes PurlinStability from
                        // BeamStabRest, while earlier connection results are not carried over.
                        GirdersResults girdersResult = calculationController.CalculateGirders(model, results);
                        FloorStructureResults floorStructureResults = results as FloorStructureResults;
                        return new FloorStructureResults { BeamsA = floorStructureResults.BeamsA, BeamsB = floorStructureResults.BeamsB, BeamsReactions = floorStructureResults.BeamsReactions, Girders = girdersResult, RefProfileHeight = floorStructureResults.RefProfileHeight, PurlinStability = model.BeamStabRest };
                    case "C":
                        ConnectionsResults connectionResult;
                        // Both branches call the same connection calculation; they differ only in
                        // which previous fields are copied into the new result, and a floor beam
                        // result keeps its loading, profile, selected index and reactions.
                        if (results is FloorBeamResults floorBeamResults)
                        {
                            connectionResult = calculationController.CalculateConnection(model, results);
                            return new FloorBeamResults { LoadingResults = floorBeamResults.LoadingResults, ProfileResults = floorBeamResults.ProfileResults, SelectedResultIndex = floorBeamResults.SelectedResultIndex, Connections = connectionResult, Reactions = floorBeamResults.Reactions };
                        }
                        else
                        {
                            connectionResult = calculationController.CalculateConnection(model, results);
                            FloorStructureResults floorStructureResultsWithConnection = results as FloorStructureResults;
                            return new FloorStructureResults { BeamsA = floorStructureResultsWithConnection.BeamsA, BeamsB = floorStructureResultsWithConnection.BeamsB, BeamsReactions = floorStructureResultsWithConnection.BeamsReactions, Girders = floorStructureResultsWithConnection.Girders, Connections = connectionResult, RefProfileHeight = floorStructureResultsWithConnection.RefProfileHeight };
                        }
                    default:
                        // A full run is computed from the model alone; the previous results are
                        // not used.
                        return calculationController.Calculate(model);
                }
            }
        }

        /// <summary>
        /// Returns null when the geometry passes, otherwise a localized error message. Only the
        /// floor structure module is checked, so a floor beam model always passes.
        /// </summary>
        private string ValidateViewModel(MezzanineFloorsData model)
        {
            if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_STRUCTURE)
            {
                List<BeamWrapper> wrappersA = new List<BeamWrapper>();
                List<BeamWrapper> wrappersB = new List<BeamWrapper>();

                // Side A takes walls 0 and 1 and side B walls 2 and 3, so Walls needs at least
                // four entries.
                Controller.InitializeBeamWrappers(model.BeamsA, model.BeamsGroupsA, wrappersA, "A", model.GirderLength, model.LoadWidthOfFirstBeamA, model.LoadWidthOfLastBeamA, model.Walls[0], model.Walls[1]);
                Controller.InitializeBeamWrappers(model.BeamsB, model.BeamsGroupsB, wrappersB, "B", model.GirderLength, model.LoadWidthOfFirstBeamB, model.LoadWidthOfLastBeamB, model.Walls[2], model.Walls[3]);

                //beams are not so close
                if (FloorStructureType == FloorStructureTypeEnum.BothSides)
                {
                    double lastBeamDistance = 0;
                    // Beams of both sides are merged and sorted by distance from the origin, and
                    // each gap to the previous beam is checked, the first one being measured from
                    // 0. A gap of 0.001 or less counts as the same position and is allowed; e.g.
                    // with MinDistBetweenOpositeBeams of 0.2, beams at 1.0 and 1.1 fail with a gap
                    // of 0.1, while 1.0 and 1.0005 pass.
                    var orderedWrappers = wrappersA.Concat(wrappersB).OrderBy(b => b.DistanceToTheFirstBeamFromOrigin).ToArray();
                    for (int i = 0; i < orderedWrappers.Length; i++)
                    {
                        double distance = orderedWrappers[i].DistanceToTheFirstBeamFromOrigin - lastBeamDistance;
                        if (distance < MinDistBetweenOpositeBeams && distance > 0.001)
                        {
                            return string.Format(Resources.Properties.Resources.OppositeBeamsTooCloseErr, MinDistBetweenOpositeBeams);
                        }
                        lastBeamDistance = orderedWrappers[i].DistanceToTheFirstBeamFromOrigin;
                    }
                }

                //beam is not so close to a column (even considering column reduction settings)
                double reductionOfColumn = model.BetweenPillarAndGirder + model.DistToFirstGirderConnPlateNut + (model.NumOfConnBoltsColumns - 1) * model.DimBetweenGirderConnNuts;
                if (wrappersA[0].DistanceToTheFirstBeamFromOrigin - reductionOfColumn < 0.15 || wrappersB[0].DistanceToTheFirstBeamFromOrigin - reductionOfColumn < 0.15)
                    return string.Format(Resources.Properties.Resources.FirstBeamTooCloseToColumnErr, 0.15);
            }
            return null;
        }


        #region IDisposable Support
        /// <summary>
        /// Deregisters the messenger subscriptions for this view model's message types when the
        /// garbage collector finalizes the instance, which happens at a time the program does not
        /// control.
        /// </summary>
        ~MezzanineFloorViewModel()
        {
            Messenger.Default.Deregister<SaveProjectMessage>();
            Messenger.Default.Deregister<MezzFloorProjectItem>();
        }
        #endregion

        protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            ctx.HelpTopic = "podlahove-nosniky.html";
        }

        public void SaveProject(bool SaveAs)
        {
            Save(SaveAs);
            return;
        }

        /// <summary>
        /// IsInitializingValues stays true while the project loads, so the PropertyChanged handler
        /// skips the beam length cross-reads and its redraws; the scene is drawn once at the end.
        /// </summary>
        public void OpenProject(MezzFloorProjectItem projectItem)
        {
            this.IsInitializingValues = true;
            Open(projectItem);
            // The last dimension of each side is read through the side's indexer at index Count.
            LastDimensionA = this.BeamsA[this.BeamsA.Count];
            LastDimensionB = this.BeamsB[this.BeamsB.Count];

            this.IsInitializingValues = false;
            DrawScene();
        }

        /// <summary>
        /// Rebuilds the current result without its connection results, and does nothing when there
        /// are none. A floor beam result keeps beams in group, loading, profile and selected index;
        /// a floor structure result keeps beams, reactions and girders.
        /// </summary>
        private void DeleteConnectionResults()
        {
            if (Results is FloorBeamResults floorBeamResults && floorBeamResults.Connections != null)
            {
                Results = new FloorBeamResults { BeamsInGroup = floorBeamResults.BeamsInGroup, LoadingResults = floorBeamResults.LoadingResults, ProfileResults = floorBeamResults.ProfileResults, SelectedResultIndex = floorBeamResults.SelectedResultIndex };
            }
            else if (Results is FloorStructureResults floorStructureResults && floorStructureResults.Connections != null)
            {
                Results = new FloorStructureResults { BeamsA = floorStructureResults.BeamsA, BeamsB = floorStructureResults.BeamsB, BeamsReactions = floorStructureResults.BeamsReactions, Girders = floorStructureResults.Girders };
            }
        }

        /// <summary>
        /// Rebuilds a floor structure result with only beams and reactions, so girder and
        /// connection results are both dropped; it does nothing when there are no girder results.
        /// </summary>
        private void DeleteGirderResults()
        {
            if (Results is FloorStructureResults floorStructureResults && floorStructureResults.Girders != null)
            {
                Results = new FloorStructureResults { BeamsA = floorStructureResults.BeamsA, BeamsB = floorStructureResults.BeamsB, BeamsReactions = floorStructureResults.BeamsReactions };
            }
        }

        /// <summary>
        /// Besides clearing the results, this hides the results area that OnCalculate made visible.
        /// </summary>
        public void DeleteAllResults()
        {
            Results = null;
            this.ResultsVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Handles changes in three steps: clearing results, property-specific follow-up updates,
        /// and a final redraw. Each step can stop the handler early.
        /// </summary>
        private void MezzanineFloorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Properties whose names start with "Result", such as Results and ResultsVisibility,
            // and ProjectNote leave at once, so setting results in this class neither clears them
            // again nor redraws.
            if (e.PropertyName.StartsWith("Result") || e.PropertyName == nameof(ProjectNote))
            {
                return;
            }
            else if (e.PropertyName == nameof(IsChanged))
            {
                return;
            }
            else if (!doNotDeleteResultProperties.Contains(e.PropertyName) && !e.PropertyName.Contains("Scene"))
            {
                // Properties on the do-not-delete list and any name containing "Scene" keep the
                // results. Names on the connection-only list drop just the connection results, and
                // other changes clear everything only while canDeleteResultsDuringChange is set.
                if (deleteOnlyConnectionPropertiesArr.Contains(e.PropertyName))
                {
                    DeleteConnectionResults();
                }
                else if (canDeleteResultsDuringChange)
                {
                    DeleteAllResults();
                }

                CommandManager.InvalidateRequerySuggested();
            }

            // Scene properties and ErrorText stop here, so they never trigger a redraw.
            if (e.PropertyName.Contains("Scene") || e.PropertyName == nameof(ErrorText))
            {
                return;
            }
            else if (e.PropertyName == nameof(FloorBeamLength))
            {
            }
            else if (e.PropertyName == nameof(BeamConnPlateThickness))
            {
                // The thickness and its E variant are kept in step by notifying the E variant
                // whenever the thickness changes.
                RaisePropertyChanged(nameof(BeamConnPlateThicknessE));
            }
            // Dimensions
            else if (e.PropertyName == nameof(GirderLength))
            {
                // Both sides take the new girder length, their last dimensions are refreshed, and
                // the cropped beam length is the square root of the girder length divided by 4;
                // e.g. a length of 16 gives 1.0.
                BeamsA.SetGrinderLength(GirderLength);
                BeamsB.SetGrinderLength(GirderLength);
                lastDimensionA = BeamsA[BeamsA.Count];
                LastDimensionA = BeamsA[BeamsA.Count];
                lastDimensionB = BeamsB[BeamsB.Count];
                LastDimensionB = BeamsB[BeamsB.Count];
                BeamsCroppedLength = Math.Sqrt(GirderLength) / 4;
            }
            else if (e.PropertyName == nameof(GirderType))
            {
                // A girder type change returns the view to the whole structure and updates only
                // side A's beam spacing limit.
                this.FloorStructureView = FloorStructureViewEnum.Whole;
                if (GirderType == GirderTypeEnum.TypeTwo)
                {
                    // Type two allows at most 2 between beams; if side A already exceeds that, the
                    // user is warned and the type goes back to type one.
                    if (!BeamsA.SetMaxDistanceBetweenBeams(2))
                    {
                        MaxDimensionDistanceExceded(2);
                        GirderType = GirderTypeEnum.TypeOne;
                    }
                }
                else
                {
                    // Type one raises side A's spacing limit to 3; the result of that call is not
                    // checked.
                    BeamsA.SetMaxDistanceBetweenBeams(3);
                }
            }
            else if (e.PropertyName == nameof(FloorStructureType))
            {
                if (FloorStructureType == FloorStructureTypeEnum.BothSides)
                {
                    // Structures with beams on both sides always use girder type one.
                    GirderType = GirderTypeEnum.TypeOne;
                }
                this.FloorStructureView = FloorStructureViewEnum.Whole;
                RaisePropertyChanged(nameof(LateralBucklingLengthBVisible));
                RaisePropertyChanged(nameof(LateralBucklingLengthVisible));
                RaisePropertyChanged(nameof(FloorBeamLengthB));
                RaisePropertyChanged(nameof(FloorBeamLengthA));
            }
            else if (e.PropertyName == nameof(NumOfGirderConnNuts) || (e.PropertyName == nameof(NumOfConnBoltsColumns) || (e.PropertyName == nameof(DimBetweenGirderConnNuts)) || (e.PropertyName == nameof(BetweenPillarAndGirder)) || (e.PropertyName == nameof(DistToFirstGirderConnPlateNut))))
            {
                // Any change to the girder connection bolt layout pushes the current LastNutOffset
                // to both beam sides; the nut count and bolt column count also refresh their enum
                // views.
                if (e.PropertyName == nameof(NumOfGirderConnNuts))
                {
                    RaisePropertyChanged(nameof(NumOfGirderConnNutsEnum));
                }
                else if (e.PropertyName == nameof(NumOfConnBoltsColumns))
                {
                    RaisePropertyChanged(nameof(NumOfConnBoltsColumnsEnum));
                }
                BeamsA.LastNutOffset = LastNutOffset;
                BeamsB.LastNutOffset = LastNutOffset;
            }
            // Restricions
            else if (e.PropertyName == nameof(BeamStabRest))
            {
                RaisePropertyChanged(nameof(LateralBucklingLengthCanBeChanged));
                // Both BeamStabRest and BeamAStabRest drive DistorsionBeamA, which is true only
                // for AllSupportedPurlin.
                if (BeamStabRest == StabilityRestriction.AllSupportedPurlin)
                {
                    DistorsionBeamA = true;
                }
                else
                {
                    DistorsionBeamA = false;
                }
            }
            else if (e.PropertyName == nameof(BeamAStabRest))
            {
                RaisePropertyChanged(nameof(LateralBucklingLengthAVisible));
                RaisePropertyChanged(nameof(LateralBucklingLengthVisible));
                RaisePropertyChanged(nameof(LateralBucklingLengthCanBeChanged));

                if (BeamAStabRest == StabilityRestriction.AllSupportedPurlin)
                {
                    DistorsionBeamA = true;
                }
                else
                {
                    DistorsionBeamA = false;
                }
            }
            else if (e.PropertyName == nameof(GirderStabRest))
            {
                // DistorsionGirder is true only when the girder restriction is AllSupportedPurlin.
                if (GirderStabRest == StabilityRestriction.AllSupportedPurlin)
                {
                    DistorsionGirder = true;
                }
                else
                {
                    DistorsionGirder = false;
                }
            }
            else if (e.PropertyName == nameof(BeamBStabRest))
            {
                RaisePropertyChanged(nameof(LateralBucklingLengthBVisible));
                RaisePropertyChanged(nameof(LateralBucklingLengthVisible));
                RaisePropertyChanged(nameof(LateralBucklingLengthCanBeChanged));
                // DistorsionBeamB is true only when side B's restriction is AllSupportedPurlin.
                if (BeamBStabRest == StabilityRestriction.AllSupportedPurlin)
                {
                    DistorsionBeamB = true;
                }
                else
                {
                    DistorsionBeamB = false;
                }
            }
            else if (e.PropertyName == nameof(FloorBeamLengthB))
            {
                // A change to one beam length reads the indexer entry of the other and discards
                // the value; this is skipped while values are being initialized.
                if (!IsInitializingValues)
                {
                    _ = this["FloorBeamLengthA"];
                }
            }
            else if (e.PropertyName == nameof(FloorBeamLengthA))
            {
                if (!IsInitializingValues)
                {
                    _ = this["FloorBeamLengthB"];
                }
            }
            else if (sender == BeamsA && e.PropertyName == nameof(BeamsA.BeamsList))
            {
                // After side A's beam list changes, its last dimension is refreshed, and when both
                // sides are edited together side A is copied to side B and the wall is updated;
                // changes to side B are never copied back to side A.
                lastDimensionA = BeamsA[BeamsA.Count];
                LastDimensionA = BeamsA[BeamsA.Count];
                if (EditBothSidesOfStructure)
                {
                    CopySideAToSideB();
                    UpdateWall();
                }
            }
            else if (sender == BeamsB && e.PropertyName == nameof(BeamsB.BeamsList))
            {
                lastDimensionB = BeamsB[BeamsB.Count];
                LastDimensionB = BeamsB[BeamsB.Count];
            }
            else if (sender == BeamsA && e.PropertyName == nameof(BeamsA.LoadWidthOfFirstBeam) && EditBothSidesOfStructure)
            {
                // When both sides are edited together, side A's first and last load widths are
                // mirrored to side B as they change.
                BeamsB.LoadWidthOfFirstBeam = BeamsA.LoadWidthOfFirstBeam;
            }
            else if (sender == BeamsA && e.PropertyName == nameof(BeamsA.LoadWidthOfLastBeam) && EditBothSidesOfStructure)
            {
                BeamsB.LoadWidthOfLastBeam = BeamsA.LoadWidthOfLastBeam;
            }
            else if (e.PropertyName == nameof(FireResistanceData))
            {
                // co souvisi s cize resistanci
                RaisePropertyChanged(nameof(FireResistanceInfo));
                // The stored purlin stability list is reset before the notification, so after the
                // fire resistance data changes bindings read PurlinStabilityItems and BeamStabRest
                // again.
                purlinStabilityItems = null;
                RaisePropertyChanged(nameof(PurlinStabilityItems));
                RaisePropertyChanged(nameof(BeamStabRest));
            }
            else if (e.PropertyName == nameof(CountryCode))
            {
                RaisePropertyChanged(nameof(FireResistanceVisible));
            }
            else if (e.PropertyName == nameof(CrossSectionTypeOfColumn))
            {
                // The stored profile list is reset before AllProfiles is notified, so the column
                // cross-section type is taken into account when it is next read.
                allProfiles = null;
                RaisePropertyChanged(nameof(AllProfiles));
            }

            // Selection, detail editing and enum-view properties change only what is shown in the
            // panels, so they end here without a redraw.
            if (e.PropertyName == nameof(CurrentBeamConnPlateThicknessEnumA) || e.PropertyName == nameof(CurrentBeamConnPlateThicknessEnumB)
                || e.PropertyName == nameof(BeamConnPlateThicknessE)
                || e.PropertyName == nameof(CurrentBeamIndexA) || e.PropertyName == nameof(CurrentBeamIndexB) || e.PropertyName == nameof(CurrentConnectionIndex)
                || e.PropertyName == nameof(IsBeamConnectedA) || e.PropertyName == nameof(IsBeamConnectedB) || e.PropertyName == nameof(BothConnected)
                || e.PropertyName == nameof(EditBSideEnabledInDetail) || e.PropertyName == nameof(EditBothSidesEnabled) || e.PropertyName == nameof(LastDimensionA)
                || e.PropertyName == nameof(LastDimensionB) || e.PropertyName == nameof(NumOfGirderConnNutsEnum) || e.PropertyName == nameof(NumOfConnBoltsColumnsEnum)
                || e.PropertyName == nameof(EditEveryBeamInDetail) || e.PropertyName == nameof(EditBothSidesInDetail) || e.PropertyName == nameof(ErrorText))
            {
                return;
            }
            else if (e.PropertyName == nameof(ProfileGirderBeamName))
            {
                // A girder profile name change updates the girder profile and then falls through
                // to the redraw.
                UpdateGirderProfile();
            }


            // The scene is redrawn only once the view model is initialized and no bulk value
            // loading is in progress.
            if (_initializedVM && !IsInitializingValues)
            {
                DrawScene();
            }
        }

        /// <summary>
        /// Side B gets lists built by cloneList from side A's beams and beam groups, along with
        /// side A's load widths, and walls 0 and 1 are assigned to walls 2 and 3, so side B mirrors
        /// side A.
        /// </summary>
        private void CopySideAToSideB()
        {
            BeamsB.SetBeamList(cloneList(BeamsA.GetBeamList()));
            BeamsB.SetBeamsGroupsList(cloneList(BeamsA.GetBeamsGroupsList()));
            BeamsB.LoadWidthOfFirstBeam = BeamsA.LoadWidthOfFirstBeam;
            BeamsB.LoadWidthOfLastBeam = BeamsA.LoadWidthOfLastBeam;

            Walls[2] = Walls[0];
            Walls[3] = Walls[1];

            LastDimensionB = BeamsB[BeamsB.Count];
        }

        /// <summary>
        /// IsDrawing blocks nested calls, so property changes raised while drawing that lead back
        /// here return without drawing again.
        /// </summary>
        public void DrawScene()
        {
            if (IsDrawing)
                return;
            IsDrawing = true;

            // The floor beam module draws its own scene, and every other module draws the floor
            // structure.
            if (SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
            {
                this.DrawSceneFloorBeam();
            }
            else
            {
                this.DrawSceneFloorStructure();
            }

            IsDrawing = false;
        }
    }
}
