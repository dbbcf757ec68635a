/*
 * Drives the facade calculation screen. It holds every input of a facade member as bindable
 * properties, turns them into a FacadeData model through GetModel and back through SetModel, runs
 * the structural calculation on a background task, and exposes the results, a 2D scene, a brief
 * report and a spreadsheet export. Every property setter passes into the overridden
 * OnPropertyChanged, which discards the current results and cached scene when an input changes,
 * trims point loads that no longer fit the span, and keeps the distortion setting in step with the
 * flange restraint. View commands go through OnAction, gated by CanAction, and open dialogs for
 * wind, point loads, fire resistance, options and combinations, whose answers come back through
 * the same setters. Results are stored straight into the _results field, so storing them never
 * triggers the discard logic, and ResultsVisibility then reveals them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using CI;
using Prism.Events;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Report;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Universal;
using Pelvilor.Common.Validation;
using Pelvilor.Common.Wind;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Universal.ViewModels
{
    internal class FacadeViewModel : AbstractFacadeModel
    {
        /// <summary>
        /// Tolerance shared by the BayLength validation attribute and ValidateBeamForces. For
        /// example, on one beam with BayLength 3.4, forces whose distances sum to 3.2 pass, because
        /// 3.2 + 0.2 = 3.4 is not above 3.401, while a sum of 3.25 fails because 3.45 is.
        /// </summary>
        const double DeltaLength = 0.001;

        /// <summary>
        /// Replaced by a new source at the start of each calculation. Its token goes to
        /// FacadeController, and a cancellation observed there surfaces in OnCalculate as
        /// OperationCanceledException, which is turned into the interrupted message.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Holds the current results, or null when none are valid. OnCalculate, SetResults and the
        /// discard paths write the field directly and never through a setter, so storing results
        /// cannot pass through OnPropertyChanged and be discarded again at once.
        /// </summary>
        private ICheckResults _results;
        private ICommand actionCommand;
        private FacadeViewModelEnum facadeViewModelEnum;
        /// <summary>
        /// Handed to the report provider, and read by OnExportResults for the index of the profile
        /// result that goes into the spreadsheet.
        /// </summary>
        public ISelectedResultsProvider SelectedResults { get; } = new SelectedResultsProvider();
        private string errorText;
        private ConnectionData selectedConnection;
        private string _ConnectionName;
        private TypeOfFacadeConnection _TypeOfFacadeConnection;
        /// <summary>
        /// While true, OnPropertyChanged only raises change notifications and skips both the base
        /// handler and the discarding of results. SetMasterConnectionUMType sets it around its own
        /// property updates and always resets it before returning.
        /// </summary>
        private bool disableDeleteResults;
        /// <summary>
        /// Cached drawing. The code asks the view to rebuild the scene by setting this to null and
        /// raising Scene2D, which is what the discard paths and the edit handlers do.
        /// </summary>
        private Pelvilor.Common.Scene.Scene2D scene2D;
        /// <summary>
        /// Starts collapsed, so the results panel stays hidden until a calculation finishes or
        /// SetResults accepts stored results.
        /// </summary>
        private Visibility resultsVisibility = Visibility.Collapsed;

        private CalculationSettingsUniversalModel calculationSettings;
        private FireResistanceData fireResistanceData;
        private ProfileType profileType;
        private bool doubleProfile;
        private double normalForce;
        private bool isNormalForce;
        private TypeOfStruts typeOfStruts;
        private double heightOfWall;
        private bool isHeightOfWall;
        private double windUplift;
        private double windPressure;
        private List<LoadForce> loadForces;
        private bool isLoadForces;
        private List<ConnectionData> connectionData;
        private Struts struts;
        private FacadeModel facadeModel;
        private FlangeType flangeType;
        private StaticScheme staticScheme;
        private string projectNote;
        private double deflectionLimit;
        private double deflectionLimit2;
        private double facadeExcentricity;
        private double facadeWeight;
        private double loadWidth;
        private double bayLength;
        private WindLoad windData;
        private CombinationsAndLoadCases combinationsAndLoadCases;

        /// <summary>
        /// Wires the commands. ActionCommand routes every toolbar action into OnAction, and
        /// CanAction decides which of them are enabled; the wind zone command applies a zone chosen
        /// in the zone list. The project controller is kept so the report can look up project
        /// information.
        /// </summary>
        public FacadeViewModel(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
            : base(dialogService)
        {
            this.ProjectController = projectController;

            this.ActionCommand = new Prism.Commands.DelegateCommand<ActionType>(this.OnAction, this.CanAction);

            this.ExportResultsCommand = new DelegateCommand(this.OnExportResults);
            this.TestExportResultsCommand = new DelegateCommand(this.OnTestExportResults);
            this.ApplyWindZoneCommand = new Prism.Commands.DelegateCommand<EvlatraZoneResult>(ApplyWindZone);
        }

        // Bindings
        public ICommand ActionCommand
        {
            get { return this.actionCommand; }
            private set
            {
                // Setters in this class follow one pattern: an equal value returns at once, so
                // nothing spurious reaches OnPropertyChanged, and otherwise the old and new values
                // are captured and reported together.
                if (Equals(this.actionCommand, value))
                    return;

                var before = this.ActionCommand as object;
                this.actionCommand = value;
                var after = this.ActionCommand as object;
                this.OnPropertyChanged(nameof(this.ActionCommand), before, after);
            }
        }

        public ICommand ExportResultsCommand { get; }
        public ICommand TestExportResultsCommand { get; }

        public ICommand ApplyWindZoneCommand { get; }

        /// <summary>
        /// Starts as an empty list, so the view has something to bind to before any wind data
        /// exists.
        /// </summary>
        private IEnumerable<ListItemData> windZones = new List<ListItemData>();

        public IEnumerable<ListItemData> WindZones
        {
            get { return windZones; }
            set
            {
                // List<T> compares by reference, so ApplyWindZone, which passes a fresh list from
                // ToList, always gets past this check and notifies the view.
                if (Equals(windZones, value))
                    return;

                var before = WindZones;
                windZones = value;
                var after = WindZones;

                // WindZones is not in the presentation-only list in OnPropertyChanged, so
                // replacing the zones also discards results and the cached scene.
                OnPropertyChanged(nameof(WindZones), before, after);
            }
        }

        public string ErrorText
        {
            get { return this.errorText; }
            set
            {
                // ErrorText is in the presentation-only list of OnPropertyChanged, so showing or
                // clearing an error message never discards results.
                if (string.Equals(this.errorText, value, StringComparison.Ordinal))
                    return;

                var before = this.ErrorText;
                this.errorText = value;
                var after = this.ErrorText;
                this.OnPropertyChanged(nameof(this.ErrorText), before, after);
            }
        }

        /// <summary>
        /// The options dialog is offered only when the process was started with the "talvedex"
        /// command-line argument.
        /// </summary>
        public override bool CanOptions()
        {
            if (CommandLineArgs.Contains("talvedex"))
                return true;

            return false;
        }

        public FacadeViewModelEnum FacadeViewModelEnum
        {
            get
            {
                return facadeViewModelEnum;
            }
            set
            {
                if (facadeViewModelEnum == value)
                {
                    return;
                }

                var before = this.FacadeViewModelEnum;
                facadeViewModelEnum = value;
                var after = this.FacadeViewModelEnum;
                // Switching the view mode only refreshes the view: the name is exempt from
                // discarding in OnPropertyChanged, and Scene2D is raised so the view asks for the
                // drawing again for the new mode.
                this.OnPropertyChanged(nameof(this.FacadeViewModelEnum), before, after);
                RaisePropertiesChanged(nameof(this.Scene2D));
                RaisePropertiesChanged(nameof(this.FacadeViewModelEnum));
            }
        }

        private ConnectionData SelectedConnection
        {
            get { return selectedConnection; }
            set
            {
                if (Equals(selectedConnection, value))
                    return;

                // Both image paths depend on the selection, so they are read before and after the
                // field changes and reported together. All three names pass through the
                // presentation-only branch of OnPropertyChanged and do not discard results.
                var before = this.SelectedConnection;
                var before1 = this.DisplayedImage01;
                var before2 = this.DisplayedImage02;
                selectedConnection = value;
                var after1 = DisplayedImage01;
                this.OnPropertyChanged(nameof(this.DisplayedImage01), before1, after1);
                var after2 = this.DisplayedImage02;
                this.OnPropertyChanged(nameof(this.DisplayedImage02), before2, after2);
                var after = this.SelectedConnection;

                OnPropertyChanged(nameof(SelectedConnection), before, after);
            }
        }

        // Connection name for UI
        public string ConnectionName
        {
            get
            {
                // The getter prepends a resource label to the stored name, while the setter
                // compares only the raw field. Setting the same name again therefore raises
                // nothing, even though the displayed text carries the prefix.
                return Pelvilor.Resources.Properties.Resources.UM_ConnectionDetail + _ConnectionName;
            }
            set
            {
                if (string.Equals(this._ConnectionName, value, StringComparison.Ordinal))
                    return;

                var before = this.ConnectionName;
                _ConnectionName = value;
                var after = this.ConnectionName;
                this.OnPropertyChanged(nameof(this.ConnectionName), before, after);
                RaisePropertiesChanged(nameof(this.ConnectionName));
            }
        }

        // Connection type for UI
        public TypeOfFacadeConnection TypeOfFacadeConnection
        {
            get
            {
                return _TypeOfFacadeConnection;
            }
            set
            {
                if (_TypeOfFacadeConnection == value)
                    return;

                var before = this.TypeOfFacadeConnection;
                _TypeOfFacadeConnection = value;
                var after = this.TypeOfFacadeConnection;
                // TypeOfFacadeConnection is not in the presentation-only list, so a change made by
                // the user discards results. Only SetMasterConnectionUMType avoids that, through
                // disableDeleteResults.
                this.OnPropertyChanged(nameof(this.TypeOfFacadeConnection), before, after);
                RaisePropertiesChanged("ConnectionUMType");
                // Copies the choice into the selected connection, which is an element of
                // ConnectionData, so GetModel carries it into the model. SelectedConnection must
                // be non-null when this setter runs, or this line throws.
                SelectedConnection.TypeOfConnection = _TypeOfFacadeConnection;
            }
        }

        /// <summary>
        /// Lets a click on a connection in the scene select that connection by its tag. While the
        /// flag is set, the property changes only refresh the UI and do not discard results. If no
        /// connection matches, the method clears the flag and returns early.
        /// </summary>
        internal void SetMasterConnectionUMType(string selectedObjectTag)
        {
            disableDeleteResults = true;
            // Find returns null when no connection has this name. The image properties then fall
            // back to their default paths, and the early return below leaves the name and type
            // unchanged.
            SelectedConnection = ConnectionData.Find(c => c.Name == selectedObjectTag);
            if (SelectedConnection == null)
            {
                disableDeleteResults = false;
                return;
            }

            ConnectionName = SelectedConnection.Name;
            // Assigning the connection's own type writes the same value back into that connection.
            // With the flag set, the notifications refresh the view but no results are lost.
            TypeOfFacadeConnection = SelectedConnection.TypeOfConnection;
            disableDeleteResults = false;
        }

        /// <summary>
        /// Returns the URI path of the first image
        /// </summary>
        public string DisplayedImage01
        {
            get
            {
                // Only the connection named J3 gets a different image. No selection and every
                // other name share one path.
                if (SelectedConnection == null)
                    return "/ZalveVan;component/Images/KONCOVY_2_SROUBY_172.png";

                // If the current connection is internal, show the internal image
                if (SelectedConnection.Name == "J3")
                    return "/ZalveVan;component/Images/VNITRNI_2_SROUBY_172.png";

                // Border connection
                return "/ZalveVan;component/Images/KONCOVY_2_SROUBY_172.png";
            }
        }

        /// <summary>
        /// Returns the URI path of the second image
        /// </summary>
        public string DisplayedImage02
        {
            get
            {
                // Same choice as DisplayedImage01, but from a second pair of paths: J3 gets one,
                // and every other name or no selection gets the other.
                if (SelectedConnection == null)
                    return "/ZalveVan;component/Images/KONCOVY_2_SROUBY_172.png";

                // If the current connection is internal, show the internal image
                if (SelectedConnection.Name == "J3")
                    return "/ZalveVan;component/Images/VNITRNI_4_SROUBY_172.png"; // second image

                // Border connection
                return "/ZalveVan;component/Images/KONCOVY_4_SROUBY_172.png";
            }
        }

        private void OnAction(ActionType action)
        {
            // Single and Doubled are accepted and do nothing here. The remaining listed actions
            // throw, and CanAction returns false for each of them, so the command keeps them
            // disabled.
            switch (action)
            {
                case ActionType.Calculate: this.OnCalculate(); break;
                case ActionType.BriefReport: this.OnBriefReport(); break;
                case ActionType.FireResistance: this.OnRunFireResistance(); break;
                case ActionType.PointLoad: this.OnRunLoadForces(); break;
                case ActionType.WindLoad: OnWindLoad(); break;
                case ActionType.Single:
                case ActionType.Doubled:
                    break;
                case ActionType.SandwichPanel:
                case ActionType.MemberEdit:
                case ActionType.SnowLoad:
                case ActionType.SnowLoadBasic:
                default:
                    throw new NotImplementedException();
            }
        }

        private void OnWindLoad()
        {
            try
            {
                // The dialog receives the current WindData, so it opens with the previous wind
                // settings. A null result leaves the zones, loads and wind data unchanged.
                var projectItem = this.GetProjectItem();

                var result = this.DialogService.ShowWindModuleDialog(ViewState.UMFacade, projectItem, CountryCode, WindData);

                if (result != null)
                {
                    // The zone list is built first, and WindData must be assigned before
                    // SetWindLoadResults, because ApplyWindZone writes the chosen zone mark into
                    // WindData.
                    InitializeWindZones(result);
                    WindData = result;
                    SetWindLoadResults(result);
                }
            }
            catch (Exception e)
            {
                // Any failure from the dialog or from applying its result ends here with a
                // message. Assignments made before the failure stay in place.
                DialogService.ShowMessageBox($"An error occurred in wind module. Wind load was not apllied correctly.{e}");
            }
        }

        private void SetWindLoadResults(WindLoad windLoad)
        {
            IList<EvlatraZoneResult> zone;

            // Only the longitudinal and transverse wall choices are handled, and each picks its
            // own list of zone results. Any other value throws.
            switch (windLoad.Evlatra.EvlatraPickWall)
            {
                case EvlatraPickModel.Longitudinal:
                    zone = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Transverse:
                    zone = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }

            // The zone list shown to the user is rebuilt from the same zone results that are
            // searched below.
            var windZones = WindZonesHelper.GetWindZonesForPresentation(zone);
            this.WindZones = windZones;

            // Restores the zone saved in WallWindZoneMark after a reload or a new dialog run. When
            // no zone has that name, the first zone is applied, and an empty zone list makes
            // zone[0] throw.
            var selectedZone = zone.FirstOrDefault(c => c.Name == windLoad.WallWindZoneMark);
            if (selectedZone != null)
            {
                ApplyWindZone(selectedZone);
            }
            else
            {
                ApplyWindZone(zone[0]);
            }
        }

        private void ApplyWindZone(EvlatraZoneResult zone)
        {
            // Takes the magnitude and rounds it to the nearest multiple of 10, using Math.Round's
            // default midpoint-to-even rounding. For example, a pressure of -843 gives 84.3, which
            // rounds to 84, so WindPressure becomes 840. Both setters pass through
            // OnPropertyChanged and discard results.
            WindPressure = Math.Round(Math.Abs(zone.Pressure) * 0.1, 0) / 0.1;
            WindUplift = Math.Round(Math.Abs(zone.Sucction) * 0.1, 0) / 0.1;

            // Remembers the applied zone by name, so SetWindLoadResults can find it again the next
            // time wind data is loaded.
            WindData.WallWindZoneMark = zone.Name;

            if (WindZones == null)
                return;

            // Highlighting matches list items by their display text. A zone whose display name is
            // null or absent from WindZones still changes the loads above but leaves the highlight
            // as it was.
            var displayName = WindZonesHelper.GetZoneDisplayName(zone);
            if (displayName == null)
                return;

            var items = WindZones.ToList();

            var appliedZone = items.FirstOrDefault(c => (string)c.DisplayValue == displayName);
            if (appliedZone == null)
                return;

            // Every item is reset before the match is highlighted, so only the applied zone keeps
            // the highlight colours.
            foreach (var listItemData in items)
            {
                listItemData.BackgroundColor = Brushes.Transparent;
                listItemData.ForegroundColor = Brushes.Black;
            }

            appliedZone.BackgroundColor = BlueBrushBeam;
            appliedZone.ForegroundColor = Brushes.White;

            // items is a new list, so the WindZones setter sees a change and notifies. The extra
            // RaisePropertyChanged refreshes the same binding once more, so the item colours are
            // redrawn.
            this.WindZones = items;
            this.RaisePropertyChanged(nameof(WindZones));
        }

        protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            // Points the tab's help at the facade topic.
            this.TabPageContext.HelpTopic = "fasada.html";
        }

        private void InitializeWindZones(WindLoad windLoad)
        {
            // Without wind data, the zone list becomes an empty sequence rather than null, so
            // ApplyWindZone's null check is only a guard.
            if (windLoad == null)
            {
                this.WindZones = Enumerable.Empty<ListItemData>();
                return;
            }

            IList<EvlatraZoneResult> zone;

            // Chooses the wall zone list the same way SetWindLoadResults does, but only rebuilds
            // the list and applies no zone.
            switch (windLoad.Evlatra.EvlatraPickWall)
            {
                case EvlatraPickModel.Longitudinal:
                    zone = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Transverse:
                    zone = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }

            this.WindZones = WindZonesHelper.GetWindZonesForPresentation(zone);
        }

        private void OnRunLoadForces()
        {
            // The dialog view model receives the current forces, the span, the talvedex flag, the
            // country, two UI load cases, and whether the scheme has two beams.
            bool isTalveDex = CommandLineArgs.Contains("talvedex");
            IList<TypeOfUILoadCase> availabelLoadCases = new List<TypeOfUILoadCase>
            {
                TypeOfUILoadCase.Q_navrhová,
                TypeOfUILoadCase.Q_provozní
            };
            var loadForcesViewModel = new Pelvilor.Purlins.ViewModels.LoadForcesViewModel(LoadForces, BayLength, isTalveDex, CountryCode, availabelLoadCases, StaticScheme == StaticScheme.TwoBeams);
            var dialog = new DialogWindow
            {
                Width = 600,
                Height = 500,
                Button = MessageBoxButton.OKCancel,
            };
            dialog.Title = Resources.Properties.Resources.LoadForcesTitle;
            dialog.Content = new Common.LoadForces.LoadForcesView
            {
                DataContext = loadForcesViewModel,
            };

            // Only OK applies. Each dialog row's ToLoadForce can yield several LoadForce entries,
            // and they are collected into a new list, so the LoadForces setter sees a change and
            // discards results. Errors is cleared first, which drops old load-force messages. The
            // span trim in OnPropertyChanged does not run here, because it reacts only to
            // BayLength and StaticScheme.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                Errors.Clear();
                var forces = new List<LoadForce>();
                foreach (var loadForceViewModel in loadForcesViewModel.LoadForces)
                {
                    forces.AddRange(loadForceViewModel.ToLoadForce());
                }

                LoadForces = forces;
                IsLoadForces = true;

                this.RaisePropertyChanged(nameof(LoadForces));
            }

            // The dialog's row list is emptied after OK and after Cancel alike, once any content
            // has been copied out.
            loadForcesViewModel.LoadForces.Clear();
        }

        private bool CanAction(ActionType action)
        {
            // Calculate is enabled only without validation errors. BriefReport needs results that
            // are both present and visible. Every action not listed falls through to false, which
            // disables the actions OnAction rejects.
            switch (action)
            {
                case ActionType.Calculate:
                    return !this.HasErrors;
                case ActionType.BriefReport:
                    if (this.Results == null || this.ResultsVisibility == Visibility.Collapsed)
                        return false;

                    return true;
                case ActionType.FireResistance:
                case ActionType.Single:
                case ActionType.Doubled:
                case ActionType.PointLoad:
                case ActionType.WindLoad:
                    return true;
            }

            return false;
        }

        public ICheckResults Results
        {
            // Read-only. Only OnCalculate, SetResults and the discard paths change the backing
            // field.
            get
            {
                return this._results;
            }
        }

        public Visibility ResultsVisibility
        {
            get
            {
                return this.resultsVisibility;
            }

            private set
            {
                if (this.resultsVisibility == value)
                    return;

                var before = this.ResultsVisibility;
                // Set writes the field. The shared handler that follows exempts ResultsVisibility,
                // so hiding or showing results never discards them.
                this.Set(() => ResultsVisibility, ref this.resultsVisibility, value);
                var after = this.ResultsVisibility;
                this.OnPropertyChanged(nameof(this.ResultsVisibility), before, after);
            }
        }

        private string ValidateViewModel()
        {
            // Returns an empty string, so the validation branch in OnCalculate lets the
            // calculation go ahead.
            return string.Empty;
        }

        private static CalculationSettingsUniversalModel InitializeCalculationSettings()
        {
            // Used when settings are missing before a calculation or when a flange change needs
            // them. Options uses the overload below, which also sets MedConnectionkReduction.
            return CalculationSettingsUniversalModel.Default;
        }

        private string FacadeModelLog
        {
            // Label attached to the logged calculate and report events.
            get { return "Facade"; }
        }

        /// <summary>
        /// async void, so no caller can observe a failure. The catch blocks turn a cancellation
        /// into the interrupted message and any other exception into its type name and message, and
        /// the error is shown after the try.
        /// </summary>
        private async void OnCalculate()
        {
            FacadeData model;

            var errors = string.Empty;

            try
            {
                var validationResult = ValidateViewModel();

                if (!string.IsNullOrEmpty(validationResult))
                {
                    this.ShowError(validationResult);
                    return;
                }

                if (this.CalculationSettings == null)
                    this.CalculationSettings = InitializeCalculationSettings();

                // The model is taken once, before the background task starts, so edits made while
                // it runs do not enter this calculation; they discard its result later through
                // OnPropertyChanged.
                model = this.GetModel();

                cancellationTokenSource = new CancellationTokenSource();

                var calculationTracking = Common.Combinations.CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
                
                // The logged event records the stability restriction derived from FlangeType (None
                // means distortion, any other restraint lateral) and the fire settings when fire
                // data is present.
                var eventData = new CLogEventInformation
                {
                    EventAction = "Calculate",
                    EventLabel = this.FacadeModelLog,
                    StabilityRestriction = this.FlangeType == FlangeType.None ? StabilityRestriction.Distorsion : StabilityRestriction.Lateral,
                    FireResistanceType = model.FireResistanceData?.FireResistanceType ?? null,
                    FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod ?? null
                };
                this.LogEventInformationC(eventData);
                
                // Calculate runs on a thread-pool task. The await resumes on the captured UI
                // context, so the assignments below run where the bindings can see them.
                var results = await Task.Factory.StartNew(() => Calculate(model, cancellationTokenSource.Token));
             
                // When both the old and the new results are FacadeResults, the profile the user
                // had selected is carried over to the new results.
                if (_results is Pelvilor.CalcController.Universal.FacadeResults before && results is Pelvilor.CalcController.Universal.FacadeResults after) 
                {
                    after.SelectedProfileType = before.SelectedProfileType;
                }

                // Stored in the field rather than through a setter, so OnPropertyChanged cannot
                // discard the fresh results. The empty-name notification refreshes every binding,
                // and InvalidateRequerySuggested makes CanAction run again, which enables
                // BriefReport.
                this._results = results;
                this.ResultsVisibility = Visibility.Visible;
                this.RaisePropertiesChanged(string.Empty);
                CommandManager.InvalidateRequerySuggested();
            }
            catch (OperationCanceledException)
            {
                errors = Resources.Properties.Resources.CalculationInterrupted;
            }
            catch (Exception e)
            {
                errors = $"{e.GetType().Name}: {e.Message}";
            }

            if (!string.IsNullOrEmpty(errors))
                this.ShowError(errors);
        }

        /// <summary>
        /// Runs off the UI thread. It builds a FacadeController in the project's working directory,
        /// hands it the model builder, a FEM service and the shared lazy results service, and
        /// disposes the controller once Calculate returns or throws.
        /// </summary>
        private ICheckResults Calculate(object model, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress = null)
        {
            var projectItem = GetProjectItem();

            using (var controller = new FacadeController(ct, progress, projectItem.WorkingDir))
            {
                controller.SetServices(new FacadeModelStructuralModelBuilder(),
                                       new Pelvilor.CalcController.Purlins.FemService(),
                                       this.femResultsService.Value, null);
                return controller.Calculate((FacadeData)model);
            }
        }

        /// <summary>
        /// Created on first use and then reused by every calculation this view model runs.
        /// </summary>
        private Lazy<FacadeModelFemResultsService> femResultsService = new Lazy<FacadeModelFemResultsService>();

        /// <summary>
        /// Builds the report HTML once and opens the report dialog with a callback. The dialog
        /// calls the callback when the user asks to edit the note, the combination settings or the
        /// user info, and the callback rebuilds the HTML and hands it back.
        /// </summary>
        private void OnBriefReport()
        {
            FacadeData model;
            IUserInfo userInfo;
            IProjectItem projectItem;
            IProject project;
            string html;
            IList<TypeOfLoadCase> availableLoadCases;
            IList<CombinationCritical> combinations;
            try
            {

                // The provider receives a Report folder path under the project's working directory
                // and the report culture.
                var reportProvider = new Universal.Services.FacadeReportProvider(Path.Combine(this.GetProjectItem().WorkingDir, "Report"), GetReportCulture());

                projectItem = base.GetProjectItem();
                model = this.GetModel();
                userInfo = projectItem.GetUserInfo();
                project = projectItem.GetProjectInfo(this.ProjectController);
                // Critical combinations and available load cases are computed once here, and every
                // later rebuild inside the callback reuses them.
                combinations = FacadeController.GetCriticalCombinations(model);

                availableLoadCases = GetAvailableLoadCases(true, model);
                html = reportProvider.CreateReport(userInfo, availableLoadCases, combinations, projectItem.Info, project, model, this.Results, this.SelectedResults);

                var eventData = new CLogEventInformation
                {
                    EventAction = "Report",
                    EventLabel = this.FacadeModelLog,
                    FireResistanceType = model.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
                    StabilityRestriction = this.FlangeType == FlangeType.None ? StabilityRestriction.Distorsion : StabilityRestriction.Lateral
                };
                this.LogEventInformationC(eventData);

                // The lambda assigns the captured userInfo, project, model and html, so each later
                // callback starts from the values the previous one left. The date argument is used
                // only in the user-info branch.
                var reportCallback = new Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>>((date, reportActionType, callback) =>
                {
                    if (reportActionType == ReportBuilderBase.ReportActionType.Comment)
                    {
                        this.OnProjectNote();
                    }
                    else if (reportActionType == ReportBuilderBase.ReportActionType.CombinationType)
                    {
                        this.OnCombinationReportSettings(model.CombinationsAndLoadCases, true, true, true); 
                    }
                    else
                    {
                        userInfo = this.UpdateInfo(date, projectItem, userInfo);
                    }

                    // Project information is fetched again only when the first lookup returned
                    // null.
                    if (project == null)
                        project = projectItem.GetProjectInfo(this.ProjectController);

                    // The model is read again, so a note edited through the callback appears in
                    // the rebuilt report.
                    model = this.GetModel();

                    var reportProvider = new Universal.Services.FacadeReportProvider(Path.Combine(this.GetProjectItem().WorkingDir, "Report"), this.GetReportCulture());
                    html = reportProvider.CreateReport(userInfo, availableLoadCases, combinations, projectItem.Info, project, model, this.Results, this.SelectedResults);
                    callback(html);
                });

                // The dialog receives the first HTML, a date derived from the project item, the
                // user info and the project, and the rebuild callback.
                var dateTimeForProject = ModuleViewModel<FacadeData>.GetDateTimeForProject(projectItem, userInfo, project);
                DialogService.ShowReport(html, dateTimeForProject, reportCallback, true);
            }
            catch (Exception e)
            {
                // Any failure while preparing the report is shown as its type name and message,
                // and no dialog opens.
                this.ShowError($"{e.GetType().Name}: {e.Message}");
                
            }
        }

        public Pelvilor.Common.Scene.Scene2D Scene2D
        {
            get
            {
                // Builds a scene from a fresh model while no scene is cached. The handlers passed
                // in write edited load width and bay length back into this view model.
                if (this.scene2D == null)
                {
                    FacadeData model = GetModel();
                    var widthChanged = this.CreateHandlerLoadWidth(model);
                    var lengthChanged = this.CreateHandlerBayLength(model);

                    int numberOfStruts = DataTools.GetStrutsCount(Struts).FirstOrDefault();
                    const int numberOfRollers = -2;

                    this.scene2D = UM_FacadeScene2D.CreateScene2D(model, true, widthChanged, lengthChanged, numberOfRollers);

                    return scene2D;
                }
                return null;
            }
        }

        private LoadWidthMemberHandler CreateHandlerLoadWidth(FacadeData data)
        {
            // A non-negative value is applied and discards results along with the scene. A
            // negative value leaves LoadWidth unchanged and only rebuilds the scene, so the
            // drawing returns to the stored value.
            var loadWidthHandler = new LoadWidthMemberHandler()
            {
                Handler = newValue =>
                {
                    if (newValue >= 0)
                    {
                        LoadWidth = newValue;
                        DeleteResultsRedrawScene();
                    }
                    else
                    {
                        this.scene2D = null;
                        RaisePropertiesChanged(nameof(this.Scene2D));
                    }
                }
            };

            return loadWidthHandler;
        }

        private DoubleHandler CreateHandlerBayLength(FacadeData data)
        {
            var bayLengthHandler = new DoubleHandler
            {
                Handler = (newValue) =>
                {
                    if (newValue >= 0)
                    {
                        BayLength = newValue;
                        DeleteResultsRedrawScene();
                    }
                    else
                    {
                        this.scene2D = null;
                        RaisePropertiesChanged(nameof(this.Scene2D));
                    }
                }
            };

            return bayLengthHandler;
        }

        public void DeleteResultsRedrawScene()
        {
            // Drops the scene and results together. ResultsVisibility goes through the shared
            // handler, which exempts it, and the other properties are raised directly so the view
            // rebinds.
            this.scene2D = null;
            this._results = null;
            ResultsVisibility = Visibility.Collapsed;

            RaisePropertiesChanged(nameof(this.Scene2D));
            RaisePropertiesChanged(nameof(this.Results));
            RaisePropertiesChanged(nameof(this.ResultsVisibility));
            RaisePropertiesChanged(nameof(this.Scene2D));
        }

        private void OnRunFireResistance()
        {
            // Error validation is suspended while the fire dialog is open, and resumed after it
            // closes whether or not a result came back.
            base.DisableErrorsValidation();
            var fireResistanceData = this.FireResistanceData;
            var result = DialogService
                .ShowFireResistanceDialog(fireResistanceData,
                                          FlangeType == FlangeType.None ? StabilityRestriction.Distorsion : StabilityRestriction.Lateral, CountryCode);
            if (result != null)
            {
                FireResistanceData = result;
                this.RaisePropertyChanged(nameof(this.FireResistanceVisible));
                this.RaisePropertyChanged(nameof(this.FireResistanceInfo));
                // The FireResistanceData setter read FlangeTypeItems, which can build the cache
                // from the old data. Clearing stabilityItems makes the next read run
                // InitStabilityItems against the new fire settings, and FlangeType is raised so
                // the selection rebinds to the new items.
                this.stabilityItems = null;
                this.RaisePropertyChanged(nameof(this.FlangeTypeItems));
                this.RaisePropertyChanged(nameof(this.FlangeType));
            }

            base.EnableErrorsValidation();
        }

        public Visibility FireResistanceVisible
        {
            get
            {
                // Hidden rather than Collapsed for these four country codes, so the fire controls
                // keep their layout space.
                if (CountryCode == CountryCode.AU ||
                    CountryCode == CountryCode.SK ||
                    CountryCode == CountryCode.Norms30 ||
                    CountryCode == CountryCode.Norms30ExWynikiKonsultacji)
                    return Visibility.Hidden;

                return Visibility.Visible;
            }
        }

        public string FireResistanceInfo
        {
            get
            {
                // Summary text of the current fire settings, produced by the shared
                // fire-resistance helper.
                return Common.FireResistance.FireResistanceHelper.FireResistanceInfo(FireResistanceData);
            }
        }

        protected override string EventCategory
        {
            get { return "Universal module"; }
        }

        protected override string Subtitle
        {
            get { return Pelvilor.Resources.Properties.Resources.UM_Facade; }
        }

        public override void SetModel(FacadeData model)
        {

            // Every setter here passes through OnPropertyChanged, so loading discards any results;
            // results have to be supplied afterwards through SetResults. FlangeType is assigned
            // before CalculationSettings, so the Distorsion value set by its branch lands on the
            // settings held before loading, which the assignment below then replaces unless it is
            // the same object.
            FlangeType = model.FlangeType;
            StaticScheme = model.StaticScheme;
            ProjectNote = model.ProjectNote;
            DeflectionLimit = model.DeflectionLimit;
            DeflectionLimit2 = model.DeflectionLimit2;
            FacadeExcentricity = model.FacadeExcentricity;
            FacadeWeight = model.FacadeWeight;
            LoadWidth = model.LoadWidth;
            // BayLength can trigger the point-load trim against the LoadForces held before
            // loading; the loaded forces are assigned further down.
            BayLength = model.BayLength;

            CalculationSettings = model.CalculationSettings;
            FireResistanceData = model.FireResistanceData;

            ProfileType = model.ProfileType;
            DoubleProfile = model.DoubleProfile;
            NormalForce = model.NormalForce;
            IsNormalForce = model.IsNormalForce;
            TypeOfStruts = model.TypeOfStruts;
            HeightOfWall = model.HeightOfWall;
            IsHeightOfWall = model.IsHeightOfWall;
            WindUplift = model.WindUplift;
            WindPressure = model.WindPressure;

            LoadForces = model.LoadForces;
            IsLoadForces = model.IsLoadForces;

            Struts = model.Struts;
            FacadeModel = model.FacadeModel;
            ConnectionData = model.ConnectionData;

            // After WindData, the stored zone is applied again. This overwrites WindPressure and
            // WindUplift with that zone's rounded values, replacing the values just loaded.
            WindData = model.WindData;
            if (WindData != null)
            {
                InitializeWindZones(WindData);
                SetWindLoadResults(WindData);
            }

            CombinationsAndLoadCases = model.CombinationsAndLoadCases;
        }

        public override FacadeData GetModel()
        {
            // Builds a new FacadeData from the current properties on each call. Version is always
            // written as 3.
            FacadeData model = new FacadeData();
            model.Version = 3;
            model.CountryCode = CountryCode;
            model.FlangeType = FlangeType;
            model.StaticScheme = StaticScheme;
            model.ProjectNote = ProjectNote;
            model.DeflectionLimit = DeflectionLimit;
            model.DeflectionLimit2 = DeflectionLimit2;
            model.FacadeExcentricity = FacadeExcentricity;
            model.FacadeWeight = FacadeWeight;
            model.LoadWidth = LoadWidth;
            model.BayLength = BayLength;

            model.CalculationSettings = CalculationSettings;
            model.FireResistanceData = FireResistanceData;

            model.ProfileType = ProfileType;
            model.DoubleProfile = DoubleProfile;
            model.NormalForce = NormalForce;
            model.IsNormalForce = IsNormalForce;
            model.TypeOfStruts = TypeOfStruts;
            model.HeightOfWall = HeightOfWall;
            model.IsHeightOfWall = IsHeightOfWall;
            model.WindUplift = WindUplift;
            model.WindPressure = WindPressure;

            model.LoadForces = LoadForces;
            model.IsLoadForces = IsLoadForces;

            model.Struts = Struts;
            model.FacadeModel = FacadeModel;
            model.ConnectionData = ConnectionData;

            model.WindData = WindData;

            model.CombinationsAndLoadCases = CombinationsAndLoadCases;
            return model;
        }

        public override ICheckResults GetResults()
        {
            if (this.Results == null)
                return null;

            return this.Results;
        }

        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            // While the flag is set, only the view is told. The base handler is skipped and
            // nothing is discarded.
            if (this.disableDeleteResults)
            {
                RaisePropertyChanged(propertyName);
                return;
            }

            // The base handler runs first for every change made outside that flag.
            base.OnPropertyChanged(propertyName, before, after);

            // These properties only affect presentation, so they are raised and nothing below
            // runs.
            if (propertyName == nameof(ErrorText) || 
                propertyName == nameof(FacadeViewModelEnum) ||
                propertyName == nameof(DisplayedImage01) ||
                propertyName == nameof(DisplayedImage02) ||
                propertyName == nameof(this.SelectedConnection) ||
                propertyName == nameof(this.ConnectionName) ||
                propertyName == nameof(this.SelectedConnection)
                )
            {
                RaisePropertyChanged(propertyName);
                return;
            }

            // Any other property counts as an input: results and scene are dropped and the results
            // panel is hidden. Results, ResultsVisibility and ProjectNote are exempt, so showing
            // results or editing the note keeps them. Setting ResultsVisibility here re-enters
            // this method under that exemption.
            if (propertyName != nameof(this.Results) && propertyName != nameof(ResultsVisibility) && propertyName != nameof(ProjectNote))
            {
                this._results = null;
                this.RaisePropertyChanged(nameof(this.Results));

                this.scene2D = null;
                this.RaisePropertyChanged(nameof(this.Scene2D));

                this.ResultsVisibility = Visibility.Collapsed;
            }

            if (this.LoadForces != null)
            {
                if (propertyName == nameof(this.BayLength) || propertyName == nameof(this.StaticScheme))
                {
                    // Forces are placed by a running sum of DistanceToPrevious, and any whose
                    // position exceeds the total span is queued for removal. Example: TwoBeams
                    // with BayLength 3.4 gives a span of 6.8; distances 1.0, 2.5 and 4.0 place
                    // forces at 1.0, 3.5 and 7.5, so the last is removed, and 3.5 lies within 0.2
                    // after the middle support, so an error is added.
                    double sumLength = StaticScheme == StaticScheme.TwoBeams ? BayLength * 2 : BayLength;
                    double length = 0.0;
                    var toRemove = new List<LoadForce>();
                    // Errors is emptied first, so each recheck replaces the earlier load-force
                    // messages.
                    Errors.Clear();
                    for (int i = 0; i < LoadForces.Count; i++)
                    {
                        LoadForce force = LoadForces[i];
                        length += force.DistanceToPrevious;

                        if (length > sumLength)
                        {
                            toRemove.Add(force);
                        }

                        if (StaticScheme == StaticScheme.TwoBeams)
                        {
                            // The ranges (BayLength − 0.2, BayLength] just before the middle
                            // support and (BayLength, BayLength + 0.2) just after it are both
                            // flagged, and ErrorText shows the message.
                            if (length > BayLength - 0.2 && length <= BayLength)
                            {
                                Errors.Add(string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport), new List<PropertyError> { new Common.PropertyError() });
                                ErrorText = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;
                            }
                            if (length < BayLength + 0.2 && length > BayLength)
                            {
                                Errors.Add(string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport), new List<PropertyError> { new Common.PropertyError() });
                                ErrorText = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;
                            }
                        }
                    }

                    // Removal waits until the loop has finished, so indexing and the running sum
                    // stay consistent during the scan.
                    foreach (LoadForce force in toRemove)
                    {
                        LoadForces.Remove(force);
                    }

                    // The scene is rebuilt because forces may have been removed.
                    this.scene2D = null;
                    this.RaisePropertyChanged(nameof(this.Scene2D));
                }
            }

            if (propertyName == nameof(this.FlangeType))
            {
                // FlangeType None switches distortion on and any other restraint switches it off.
                // The settings are created first when missing. This edits the settings object in
                // place, so the CalculationSettings setter does not fire.
                if (this.CalculationSettings == null)
                    this.CalculationSettings = InitializeCalculationSettings();

                if (FlangeType == FlangeType.None)
                {
                    this.CalculationSettings.Distorsion = true;
                }
                else
                {
                    this.CalculationSettings.Distorsion = false;
                }
            }

            // A Struts value of Error is undone by setting the previous value back. That re-enters
            // this handler with a non-Error value, so the undo stops after one step.
            if (propertyName == nameof(Struts) && after is Struts)
            {
                var newStructValue = (Struts)after;
                if (newStructValue == Struts.Error)
                {
                    Struts = (Struts)before;
                }
            }

            // Final notification for input properties, raised after all dependent updates above.
            RaisePropertyChanged(propertyName);
        }

        public override void InitializeViewModel(CountryCode countryCode)
        {
            // CountryCode is set first, because the fire default, the deflection limits and the
            // combinations below depend on it. Each later assignment passes through
            // OnPropertyChanged like a user edit.
            CountryCode = countryCode;

            FireResistanceData = Common.FireResistance.FireResistanceViewModel.GetDefault(countryCode);
            RaisePropertyChanged(nameof(FireResistanceVisible));

            FacadeModel = FacadeModel.Item;

            // Three connections. J3 starts with four bolts and is the one the image properties
            // treat differently.
            ConnectionData = new List<ConnectionData>{
                new ConnectionData{
                    TypeOfConnection = TypeOfFacadeConnection.Bolts2,
                    Name = "J1" },

                new ConnectionData {
                    TypeOfConnection = TypeOfFacadeConnection.Bolts2 ,
                    Name = "J2" },

                new ConnectionData {
                    TypeOfConnection = TypeOfFacadeConnection.Bolts4 ,
                    Name = "J3" }
            };


            BayLength = 3.4;
            IsHeightOfWall = true;
            HeightOfWall = 3.4;
            FacadeExcentricity = 0.15;
            FacadeWeight = 150.0;
            LoadWidth = 0.8;
            DoubleProfile = false;
            Struts = Struts.S3;
            // 250 for Latin American country codes and 300 for the rest, for both deflection
            // limits.
            DeflectionLimit = countryCode.IsLatinAmer() ? 250 : 300;
            DeflectionLimit2 = countryCode.IsLatinAmer() ? 250 : 300;

            WindPressure = 800.0;
            WindUplift = 800.0;
            LoadForces = new List<LoadForce>();
            IsLoadForces = false;
            // Starts in the Whole view mode.
            FacadeViewModelEnum = FacadeViewModelEnum.Whole;

            CalculationSettings = InitializeCalculationSettings();
            // Wall combinations and load cases for the chosen country.
            CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Wall);
        }

        public CalculationSettingsUniversalModel CalculationSettings
        {
            get { return this.calculationSettings; }
            set
            {
                if (Equals(this.calculationSettings, value))
                    return;

                var before = this.CalculationSettings;
                this.calculationSettings = value;
                var after = this.CalculationSettings;
                // Replacing the settings object passes through the handler and discards results.
                // Editing the object in place, as Options and the FlangeType branch do, bypasses
                // this setter, so Options clears results itself.
                this.OnPropertyChanged(nameof(this.CalculationSettings), before, after);
            }
        }

        public FireResistanceData FireResistanceData
        {
            get { return this.fireResistanceData; }
            set
            {
                if (Equals(this.fireResistanceData, value))
                    return;

                var before = this.FireResistanceData;
                // Info and FlangeTypeItems are read before and after the change so both can be
                // reported. FlangeTypeItems builds its cache on the first read, so the after value
                // can still be the list built from the old data, which is why OnRunFireResistance
                // clears that cache.
                var beforeItems = this.FlangeTypeItems;
                var beforeInfo = this.FireResistanceInfo;
                this.fireResistanceData = value;
                var afterInfo = this.FireResistanceInfo;
                this.OnPropertyChanged(nameof(this.FireResistanceInfo), beforeInfo, afterInfo);
                var afterItems = this.FlangeTypeItems;
                this.OnPropertyChanged(nameof(this.FlangeTypeItems), beforeItems, afterItems);
                var after = this.FireResistanceData;
                this.OnPropertyChanged(nameof(this.FireResistanceData), before, after);
            }
        }

        public ProfileType ProfileType
        {
            get { return this.profileType; }
            set
            {
                if (this.profileType == value)
                    return;

                var before = this.ProfileType;
                this.profileType = value;
                var after = this.ProfileType;
                this.OnPropertyChanged(nameof(this.ProfileType), before, after);
            }
        }

        public bool DoubleProfile
        {
            get { return this.doubleProfile; }
            set
            {
                if (this.doubleProfile == value)
                    return;

                var before = this.DoubleProfile;
                this.doubleProfile = value;
                var after = this.DoubleProfile;
                this.OnPropertyChanged(nameof(this.DoubleProfile), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double NormalForce
        {
            get { return this.normalForce; }
            set
            {
                if (this.normalForce == value)
                    return;

                var before = this.NormalForce;
                this.normalForce = value;
                var after = this.NormalForce;
                this.OnPropertyChanged(nameof(this.NormalForce), before, after);
            }
        }

        public bool IsNormalForce
        {
            get { return this.isNormalForce; }
            set
            {
                if (this.isNormalForce == value)
                    return;

                var before = this.IsNormalForce;
                this.isNormalForce = value;
                var after = this.IsNormalForce;
                this.OnPropertyChanged(nameof(this.IsNormalForce), before, after);
            }
        }

        public TypeOfStruts TypeOfStruts
        {
            get { return this.typeOfStruts; }
            set
            {
                if (this.typeOfStruts == value)
                    return;

                var before = this.TypeOfStruts;
                this.typeOfStruts = value;
                var after = this.TypeOfStruts;
                this.OnPropertyChanged(nameof(this.TypeOfStruts), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double HeightOfWall
        {
            get { return this.heightOfWall; }
            set
            {
                if (this.heightOfWall == value)
                    return;

                var before = this.HeightOfWall;
                this.heightOfWall = value;
                var after = this.HeightOfWall;
                this.OnPropertyChanged(nameof(this.HeightOfWall), before, after);
            }
        }

        public bool IsHeightOfWall
        {
            get { return this.isHeightOfWall; }
            set
            {
                if (this.isHeightOfWall == value)
                    return;

                var before = this.IsHeightOfWall;
                this.isHeightOfWall = value;
                var after = this.IsHeightOfWall;
                this.OnPropertyChanged(nameof(this.IsHeightOfWall), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double WindUplift
        {
            get { return this.windUplift; }
            set
            {
                if (this.windUplift == value)
                    return;

                var before = this.WindUplift;
                this.windUplift = value;
                var after = this.WindUplift;
                this.OnPropertyChanged(nameof(this.WindUplift), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double WindPressure
        {
            get { return this.windPressure; }
            set
            {
                if (this.windPressure == value)
                    return;

                var before = this.WindPressure;
                this.windPressure = value;
                var after = this.WindPressure;
                this.OnPropertyChanged(nameof(this.WindPressure), before, after);
            }
        }

        /// <summary>
        /// Replacing the list notifies and discards results. OnPropertyChanged and
        /// ValidateBeamForces read it by index and by running sums of DistanceToPrevious. Edits
        /// inside the list, such as the trim, do not pass through this setter.
        /// </summary>
        public List<LoadForce> LoadForces
        {
            get { return this.loadForces; }
            set
            {
                if (Equals(this.loadForces, value))
                    return;

                var before = this.LoadForces;
                this.loadForces = value;
                var after = this.LoadForces;
                this.OnPropertyChanged(nameof(this.LoadForces), before, after);
            }
        }

        public bool IsLoadForces
        {
            get { return this.isLoadForces; }
            set
            {
                if (this.isLoadForces == value)
                    return;

                var before = this.IsLoadForces;
                this.isLoadForces = value;
                var after = this.IsLoadForces;
                this.OnPropertyChanged(nameof(this.IsLoadForces), before, after);
            }
        }

        /// <summary>
        /// SetMasterConnectionUMType searches this list by name. Changing a connection's type edits
        /// an element in place and does not call this setter.
        /// </summary>
        public List<ConnectionData> ConnectionData
        {
            get { return this.connectionData; }
            set
            {
                if (Equals(this.connectionData, value))
                    return;

                var before = this.ConnectionData;
                this.connectionData = value;
                var after = this.ConnectionData;
                this.OnPropertyChanged(nameof(this.ConnectionData), before, after);
            }
        }

        public Struts Struts
        {
            get { return this.struts; }
            set
            {
                if (this.struts == value)
                    return;

                var before = this.Struts;
                // Scene2D is read before and after the change and reported. Reading it builds a
                // scene whenever none is cached, and a value of Error is undone in
                // OnPropertyChanged.
                var beforeScene = this.Scene2D;
                this.struts = value;
                var afterScene = this.Scene2D;
                this.OnPropertyChanged(nameof(this.Scene2D), beforeScene, afterScene);
                var after = this.Struts;
                this.OnPropertyChanged(nameof(this.Struts), before, after);
            }
        }

        public FacadeModel FacadeModel
        {
            get { return this.facadeModel; }
            set
            {
                if (this.facadeModel == value)
                    return;

                var before = this.FacadeModel;
                this.facadeModel = value;
                var after = this.FacadeModel;
                this.OnPropertyChanged(nameof(this.FacadeModel), before, after);
            }
        }

        /// <summary>
        /// A change also sets CalculationSettings.Distorsion in OnPropertyChanged, and the value
        /// feeds the stability restriction sent with logged events and the fire dialog.
        /// </summary>
        public FlangeType FlangeType
        {
            get { return this.flangeType; }
            set
            {
                if (this.flangeType == value)
                    return;

                var before = this.FlangeType;
                this.flangeType = value;
                var after = this.FlangeType;
                this.OnPropertyChanged(nameof(this.FlangeType), before, after);
            }
        }

        /// <summary>
        /// TwoBeams doubles the span used by the point-load trim and by ValidateBeamForces, and
        /// turns on the checks around the middle support.
        /// </summary>
        public StaticScheme StaticScheme
        {
            get { return this.staticScheme; }
            set
            {
                if (this.staticScheme == value)
                    return;

                var before = this.StaticScheme;
                this.staticScheme = value;
                var after = this.StaticScheme;
                this.OnPropertyChanged(nameof(this.StaticScheme), before, after);
            }
        }

        /// <summary>
        /// Exempt from discarding in OnPropertyChanged, so editing the note keeps the results; the
        /// report callback relies on this.
        /// </summary>
        public string ProjectNote
        {
            get { return this.projectNote; }
            set
            {
                if (string.Equals(this.projectNote, value, StringComparison.Ordinal))
                    return;

                var before = this.ProjectNote;
                this.projectNote = value;
                var after = this.ProjectNote;
                this.OnPropertyChanged(nameof(this.ProjectNote), before, after);
            }
        }

        public double DeflectionLimit
        {
            get { return this.deflectionLimit; }
            set
            {
                if (this.deflectionLimit == value)
                    return;

                var before = this.DeflectionLimit;
                this.deflectionLimit = value;
                var after = this.DeflectionLimit;
                this.OnPropertyChanged(nameof(this.DeflectionLimit), before, after);
            }
        }

        public double DeflectionLimit2
        {
            get { return this.deflectionLimit2; }
            set
            {
                if (this.deflectionLimit2 == value)
                    return;

                var before = this.DeflectionLimit2;
                this.deflectionLimit2 = value;
                var after = this.DeflectionLimit2;
                this.OnPropertyChanged(nameof(this.DeflectionLimit2), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double FacadeExcentricity
        {
            get { return this.facadeExcentricity; }
            set
            {
                if (this.facadeExcentricity == value)
                    return;

                var before = this.FacadeExcentricity;
                this.facadeExcentricity = value;
                var after = this.FacadeExcentricity;
                this.OnPropertyChanged(nameof(this.FacadeExcentricity), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double FacadeWeight
        {
            get { return this.facadeWeight; }
            set
            {
                if (this.facadeWeight == value)
                    return;

                var before = this.FacadeWeight;
                this.facadeWeight = value;
                var after = this.FacadeWeight;
                this.OnPropertyChanged(nameof(this.FacadeWeight), before, after);
            }
        }

        [ValidateMin(0, double.Epsilon)]
        public double LoadWidth
        {
            get { return this.loadWidth; }
            set
            {
                if (this.loadWidth == value)
                    return;

                var before = this.LoadWidth;
                this.loadWidth = value;
                var after = this.LoadWidth;
                this.OnPropertyChanged(nameof(this.LoadWidth), before, after);
            }
        }

        /// <summary>
        /// The allowed range comes from GetBayLength at validation time and widens when the app
        /// runs with "talvedex"; DeltaLength is the tolerance used by the check.
        /// </summary>
        [ValidateDelegateMinMax(nameof(GetBayLength), DeltaLength)]
        public double BayLength
        {
            get { return this.bayLength; }
            set
            {
                if (this.bayLength == value)
                    return;

                var before = this.BayLength;
                this.bayLength = value;
                var after = this.BayLength;
                this.OnPropertyChanged(nameof(this.BayLength), before, after);
            }
        }

        public WindLoad WindData
        {
            get { return this.windData; }
            set
            {
                if (Equals(this.windData, value))
                    return;

                var before = this.WindData;
                this.windData = value;
                var after = this.WindData;
                this.OnPropertyChanged(nameof(this.WindData), before, after);
            }
        }

        /// <summary>
        /// UserCombinationUsed depends on this object, so its value is read around the change and
        /// reported as well.
        /// </summary>
        public CombinationsAndLoadCases CombinationsAndLoadCases
        {
            get { return this.combinationsAndLoadCases; }
            set
            {
                if (Equals(this.combinationsAndLoadCases, value))
                    return;

                var before = this.CombinationsAndLoadCases;
                var beforeUsed = this.UserCombinationUsed;
                this.combinationsAndLoadCases = value;
                var afterUsed = this.UserCombinationUsed;
                this.OnPropertyChanged(nameof(this.UserCombinationUsed), beforeUsed, afterUsed);
                var after = this.CombinationsAndLoadCases;
                this.OnPropertyChanged(nameof(this.CombinationsAndLoadCases), before, after);
            }
        }

        /// <summary>
        /// Span limits in metres: 0.05 to 30 with "talvedex", 0.5 to 16 otherwise.
        /// </summary>
        private void GetBayLength(out double min, out double max)
        {
            if (CommandLineArgs.Contains("talvedex"))
            {
                min = 0.05;
                max = 30;
            }
            else
            {
                max = 16.0;
                min = 0.5;
            }
        }

        public override void SetResults(ICheckResults results)
        {
            // Only FacadeResults are stored and shown. Anything else, null included, leaves the
            // current results in place and only raises both properties again.
            if (results is FacadeResults)
            {
                this._results = results;
                this.ResultsVisibility = Visibility.Visible;
            }
            this.RaisePropertyChanged(nameof(Results));
            this.RaisePropertyChanged(nameof(ResultsVisibility));
        }

        protected override ProjectItemBase CreateProjectItem()
        {
            // Project items of this view model are tagged with the Facade module name.
            return new UniversalProjectItem(Modules.Facade.ToString());
        }

        private IList<ListItemData> stabilityItems;

        public IEnumerable<ListItemData> FlangeTypeItems
        {
            get
            {
                // Built on first read and cached until OnRunFireResistance clears it.
                if (this.stabilityItems == null)
                    InitStabilityItems();

                return this.stabilityItems;
            }
        }

        /// <summary>
        /// Builds the flange restraint options. "None" is disabled outside "talvedex" when a
        /// non-standard fire resistance type uses the tabular method.
        /// </summary>
        private void InitStabilityItems()
        {
            this.stabilityItems = new List<ListItemData>();

            this.stabilityItems.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.UM_FlangeOneSide, ToolTip = Resources.Properties.Resources.UM_FlangeOneSide, Value = FlangeType.OneSide });

            // OneSide carries no IsEnabled value and BothSide always gets true, so only None can
            // be disabled. For example, a fire type other than None with the CriticalTemperature
            // method disables None unless the talvedex argument is present.
            bool isEnabled = true;
            this.stabilityItems.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.UM_FlangeBothSide, ToolTip = Resources.Properties.Resources.UM_FlangeBothSide, Value = FlangeType.BothSide, IsEnabled = isEnabled });

            if (!CommandLineArgs.Contains("talvedex") && FireResistanceData != null && FireResistanceData.FireResistanceType != FireResistanceType.None && FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                isEnabled = false;
            }
            this.stabilityItems.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.UM_FlangeNone, ToolTip = Resources.Properties.Resources.UM_FlangeNone, Value = FlangeType.None, IsEnabled = isEnabled });
        }

        public override CombinationsAndLoadCases GetCombinationData()
        {
            // Returns the held object itself.
            return this.CombinationsAndLoadCases;
        }

        public override void CombinationSettings()
        {
            // Opens the combination dialog with a single wall entry and fixed settings: altitude
            // 400, upward deflection and wall structure. The two SK flags are read from the
            // current model.
            var data = this.GetModel();
            var combinationsAndCases = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
            combinationsAndCases.Add(CombinationStructure.Wall, this.CombinationsAndLoadCases);

            var settings = new CalcController.Combinations.LoadCaseSettings
            {
                Altitude = 400,
                OneRoofBuilding_SK = data.CombinationsAndLoadCases.OneRoofBuilding_SK,
                Psi1AndPsi2_SK = data.CombinationsAndLoadCases.Psi1AndPsi2_SK,
                DeflectionDirection = DeflectionDirection.Upwards,
                CombinationStructure = CombinationStructure.Wall
            };

            // Outside the report, the two extra EP load cases are offered to the dialog.
            var availableLoadCases = GetAvailableLoadCases(false, data);

            var result = this.DialogService.ShowCombinationDialog(data.CountryCode, "UM_Facade", ref settings, availableLoadCases, combinationsAndCases, CombinationStructure.Wall);

            if (result)
            {
                // On OK, only the two SK flags are copied back into the combination data.
                data.CombinationsAndLoadCases.OneRoofBuilding_SK = settings.OneRoofBuilding_SK;
                data.CombinationsAndLoadCases.Psi1AndPsi2_SK = settings.Psi1AndPsi2_SK;

                // Results are cleared through the field and the visibility setter, bypassing the
                // input branch of OnPropertyChanged, and the cached scene is left in place.
                this.ResultsVisibility = Visibility.Collapsed;
                this._results = null;
                this.RaisePropertyChanged(nameof(this.UserCombinationUsed));
            }
        }

        public string UserCombinationUsed
        {
            get
            {
                // Empty text unless combination data exists and uses user combinations, in which
                // case the resource message is shown.
                if (CombinationsAndLoadCases == null)
                    return string.Empty;

                if (CombinationsAndLoadCases.UserCombinations)
                    return Pelvilor.Resources.Properties.Resources.COMBI_UserCombinationUsed;

                return string.Empty;
            }
        }

        /// <summary>
        /// Four base cases are always present. The report adds the point-load cases only when point
        /// loads are enabled, while the combination dialog instead adds the two EP cases. Example:
        /// a report with IsLoadForces false returns exactly GI, EP_od_provoz_stat, Wx and Wz.
        /// </summary>
        private static IList<TypeOfLoadCase> GetAvailableLoadCases(bool report, FacadeData model)
        {
            var values = new List<TypeOfLoadCase>();
            values.Add(TypeOfLoadCase.GI);
            values.Add(TypeOfLoadCase.EP_od_provoz_stat);
            values.Add(TypeOfLoadCase.Wx);
            values.Add(TypeOfLoadCase.Wz);

            if (report)
            {
                if (model.IsLoadForces)
                {
                    foreach (var loadCase in ExtensionPF.GetAvailablePFLoadCases(model.CountryCode, model.LoadForces))
                    {
                        values.Add(loadCase);
                    }
                }
            }
            else
            {
                values.Add(TypeOfLoadCase.EP_pod_uci_dyn);
                values.Add(TypeOfLoadCase.EP_pod_uci_stat);
            }

            return values;
        }

        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            var isList = false;
            var error = string.Empty;
            // Only BayLength runs a check. For any other property, error stays empty, so ErrorText
            // is reset to empty whenever another property is validated.
            Validator.GetEmpty()
                .AddAction(nameof(BayLength),
                    () => error = ValidateBeamForces()
                )
                .TriggerActionOnProperty(propertyName);

            this.ErrorText = error;

            // Calculate's enabled state depends on errors, so CanAction is asked to run again
            // after each validation.
            CommandManager.InvalidateRequerySuggested();

            // A failed check becomes a PropertyError for this property, never marked as shown in a
            // list. Success returns null.
            if (!string.IsNullOrEmpty(error))
                return new PropertyError { PropertyName = propertyName, Error = error, PresentInList = isList };
            return null;
        }

        private string ValidateBeamForces()
        {
            // Returns null when there are no forces or every check passes. First, the total
            // distance plus 0.2 must not exceed the span by more than DeltaLength. Then, for
            // TwoBeams, the first force within 0.2 of the middle support ends the scan. Example:
            // BayLength 3.4 and distances 1.0 and 2.3 put a force at 3.3, inside (3.2, 3.4], so
            // the message is returned.
            double sumLength = StaticScheme == StaticScheme.TwoBeams ? BayLength * 2 : BayLength;

            if (!LoadForces.Any())
                return null;

            var sum = LoadForces.Select(f => f.DistanceToPrevious).DefaultIfEmpty().Sum();
            if (sum + 0.2 > sumLength + DeltaLength)
                return Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;

            if (StaticScheme == StaticScheme.TwoBeams)
            {
                double length = 0.0;
                // Errors is emptied before each two-beam scan, so only the current violation
                // remains in it.
                Errors.Clear();
                for (int i = 0; i < LoadForces.Count; i++)
                {
                    LoadForce force = LoadForces[i];
                    length += force.DistanceToPrevious;


                    if (length > BayLength - 0.2 && length <= BayLength)
                    {
                        Errors.Add(string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport), new List<PropertyError> { new Pelvilor.Common.PropertyError() });
                        return Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;
                    }
                    if (length < BayLength + 0.2 && length > BayLength)
                    {
                        Errors.Add(string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport), new List<PropertyError> { new Pelvilor.Common.PropertyError() });
                        return Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;
                    }
                }
            }

            return null;
        }



        public override void Options()
        {
            // base.Options runs first. Missing settings are created with MedConnectionkReduction
            // set to 0.2.
            base.Options();

            if (CalculationSettings == null)
                CalculationSettings = this.InitializeCalculationSettings(CountryCode);

            // The dialog view model starts from the current setting values, so Cancel leaves the
            // settings untouched.
            var viewModel = new ViewModels.FacadeOptionsViewModel(CalculationSettings)
            {
                IsFasade = Visibility.Visible,
                MedConnectionkReduction = CalculationSettings.MedConnectionkReduction,
                Distorsion = CalculationSettings.Distorsion,
                StiffForDefl = CalculationSettings.StiffForDefl,
                AlphaZg = CalculationSettings.AlphaZg,
                C1 = CalculationSettings.C1,
                C2 = CalculationSettings.C2,
                C3 = CalculationSettings.C3,
                CustomMcrCoef = CalculationSettings.CustomMcrCoef,
                CheckedConditions = CalculationSettings.CheckedConditions,
            };

            var dialog = new DialogWindow(true);
            // Strips the underscores that mark access keys in the menu text.
            dialog.Title = Resources.Properties.Resources.MenuOptions.Replace("_", string.Empty);
            dialog.Button = MessageBoxButton.OKCancel;
            dialog.Content = new Views.FacadeOptionsView { DataContext = viewModel };
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // On OK, the values are written into the existing settings object. This bypasses
                // the CalculationSettings setter, so results are discarded by hand below and every
                // binding is refreshed.
                CalculationSettings.MedConnectionkReduction = viewModel.MedConnectionkReduction;

                CalculationSettings.Distorsion = viewModel.Distorsion;
                CalculationSettings.StiffForDefl = viewModel.StiffForDefl;
                CalculationSettings.AlphaZg = viewModel.AlphaZg;
                CalculationSettings.C1 = viewModel.C1;
                CalculationSettings.C2 = viewModel.C2;
                CalculationSettings.C3 = viewModel.C3;
                CalculationSettings.CustomMcrCoef = viewModel.CustomMcrCoef;
                CalculationSettings.CheckedConditions = viewModel.CheckedConditions;


                this._results = null;
                this.ResultsVisibility = Visibility.Collapsed;
                this.RaisePropertiesChanged(string.Empty);
            }

        }

        private CalculationSettingsUniversalModel InitializeCalculationSettings(CountryCode countryCode)
        {
            // Starts from the default settings and sets MedConnectionkReduction to 0.2.
            CalculationSettingsUniversalModel cs = CalculationSettingsUniversalModel.Default;

            cs.MedConnectionkReduction = 0.2;

            return cs;
        }

        private void OnExportResults()
        {
            FacadeData data = GetModel();

            // The index of the profile result to export comes from the selected inner-bay result.
            // The workbook path comes from the application settings.
            int currentItemIndex = (int)SelectedResults?.GetBayResult(BayType.Inner);
            OnExportResults(data, true, this.Results, this.AppSettings.FacadeUMExcelTestFile, currentItemIndex);
        }

        private void OnTestExportResults()
        {
        }

        public static void OnExportResults(FacadeData data, bool startProcess, ICheckResults exp_results, string facadeUMExcelTestFile, int currentItemIndex)
        {
            // Does nothing when the file does not exist. Otherwise it opens the workbook, fills
            // the input sheet and the combinations sheet, writes the selected profile's results
            // when exp_results is FacadeResults, saves over the same path and, when startProcess
            // is set, opens the file through the shell. Failures show a message only when
            // startProcess is set.
            try
            {
                if (File.Exists(facadeUMExcelTestFile))
                {
                    string path = facadeUMExcelTestFile;                   

                    using (var workbook = new Spreadsheet.OpenXml.OpenXmlSpreadsheetEngine().Open(path))
                    {
                        var sheetZadani = workbook.GetWorksheet("Zadání");                        
                        var sheetKombinace = workbook.GetWorksheet("Kombinace");

                        // Header cells hold the executing assembly's version and the current date
                        // and time.
                        sheetZadani.SetValue(2, 5, $"ZalveVan {Assembly.GetExecutingAssembly().GetName().Version}");
                        sheetZadani.SetValue(2, 6, DateTime.Now.ToString("dd.MM.yyyy"));
                        sheetZadani.SetValue(2, 7, DateTime.Now.ToString("HH:mm:ss"));

                        IValueConverter surfaceLoadConv = Common.UnitConverters.SurfaceLoadConverter;

                        sheetZadani.SetNumber(5, 5, data.LoadWidth);
                        sheetZadani.SetNumber(6, 5, data.BayLength);
                        sheetZadani.SetNumber(7, 5, data.DeflectionLimit);

                        // Optional inputs write 0 when switched off. Forces and surface loads go
                        // through the UI unit converters, and the eccentricity is multiplied by
                        // 1000.
                        sheetZadani.SetNumber(9, 5, data.IsNormalForce ? (double)Common.UnitConverters.ForceConverter.Convert(data.NormalForce, typeof(double), "double", null) : 0);
                        sheetZadani.SetNumber(10, 5, (double)surfaceLoadConv.Convert(data.FacadeWeight, typeof(double), "double", null));
                        sheetZadani.SetNumber(11, 5, data.FacadeExcentricity * 1000);
                        sheetZadani.SetNumber(12, 5, data.IsHeightOfWall ? (double)Common.UnitConverters.GLConverter.Convert(data.HeightOfWall, typeof(double), "double", null) : 0);
                        // The height is capped at 1.5 before conversion: a wall of 3.4 writes the
                        // converted 1.5, and one of 1.2 writes the converted 1.2.
                        sheetZadani.SetNumber(18, 10, data.IsHeightOfWall ? (double)Common.UnitConverters.GLConverter.Convert(Math.Min(1.5, data.HeightOfWall), typeof(double), "double", null) : 0);

                        sheetZadani.SetNumber(14, 5, (double)surfaceLoadConv.Convert(data.WindPressure, typeof(double), "double", null));
                        sheetZadani.SetNumber(15, 5, (double)surfaceLoadConv.Convert(data.WindUplift, typeof(double), "double", null));

                        // 0= single;   1= double;   3= dle materiálu a síly
                        sheetZadani.SetNumber(3, 10, 0);

                        // 1=průběžná;  2=dvojpole;     3= konzola se vzepřením;    4= konzola s hadovým závěsem
                        sheetZadani.SetNumber(4, 10, (data.StaticScheme == StaticScheme.OneBeam) ? 1 : 2);                        

                        // 0=Polsko,    1=CH,       2=I,    3=GB
                        sheetZadani.SetNumber(5, 10, (int)data.CountryCode);

                        // 1=na horním pasu;    2=seshora;  3=na obou pasech;    4=hadí závěs
                        switch (data.FlangeType)
                        {
                            // The flange restraint maps to cell (6, 10) as OneSide 2, BothSide 3
                            // and None 1. Any other value writes nothing.
                            case DataModel.Universal.FlangeType.OneSide: 
                                sheetZadani.SetNumber(6, 10, 2); 
                                break;
                            case DataModel.Universal.FlangeType.BothSide: 
                                sheetZadani.SetNumber(6, 10, 3); 
                                break;
                            case DataModel.Universal.FlangeType.None: 
                                sheetZadani.SetNumber(6, 10, 1); 
                                break;
                        }

                        // 0=jednoduchý;   1=složený dvojitý
                        sheetZadani.SetNumber(8, 10, (data.DoubleProfile ? 1 : 0));

                        // 0= nezohledňovat;    1= zohledňovat
                        sheetZadani.SetNumber(9, 10, (data.LoadForces.Any() ? 1 : 0));

                        //Deformace vazníků pod břemenem
                        sheetZadani.ClearContent(5, 16, 12, 20);
                        // The first force goes into row 5. A force whose Value and Value2 are both
                        // zero leaves its row empty. Distances are multiplied by 1000 and values
                        // divided by 1000, with Value and Value2 in neighbouring columns sharing
                        // one distance cell.
                        for (int i = 0; i < data.LoadForces.Count; i++)
                        {
                            LoadForce force = data.LoadForces[i];
                            if (!Math.Abs(force.Value).IsEqual(0.0))
                            {
                                sheetZadani.SetNumber(5 + i, 16, force.DistanceToPrevious * 1000);
                                sheetZadani.SetNumber(5 + i, 18, force.Value / 1000);
                            }
                            if (!Math.Abs(force.Value2).IsEqual(0.0))
                            {
                                sheetZadani.SetNumber(5 + i, 16, force.DistanceToPrevious * 1000);
                                sheetZadani.SetNumber(5 + i, 19, force.Value2 / 1000);
                            }
                        }

                        // Další nastavení
                        sheetZadani.SetNumber(14, 10, data.CalculationSettings.MedConnectionkReduction);

                        // Settings flags are written as 1 or 0, from the distortion switch, the
                        // CheckedConditions bits C1 to C3 and the torsional bending stiffness bit.
                        sheetZadani.SetNumber(15, 32, (data.CalculationSettings.Distorsion ? 1 : 0));
                        sheetZadani.SetNumber(22, 32, (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1) ? 1 : 0));
                        sheetZadani.SetNumber(23, 32, (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C2) ? 1 : 0));
                        sheetZadani.SetNumber(24, 32, (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C3) ? 1 : 0));
                        sheetZadani.SetNumber(16, 32, (data.CalculationSettings.StiffForDefl.HasFlag(StiffnessesType.TorsionalBendingStiffness) ? 1 : 0));

                        // Požární odolnost
                        // 0= nevyžadováno
                        // 1= od pasů
                        // 2= zavěšené na profil
                        sheetZadani.SetNumber(15, 10, 3);
                        // Default values of the two fire cells. Below, they are overwritten only
                        // for the FromUpFlanch and HangingOnMessage types.
                        sheetZadani.SetNumber(16, 10, 0);


                        // Fire cells are filled only when fire data exists with a type other than
                        // None. The method is written as its enum integer, and the fire normal
                        // force is divided by 1000.
                        if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                        {
                            // 0= tabelární; 1= analytická
                            sheetZadani.SetNumber(17, 10, (int)data.FireResistanceData.FireResistanceMethod);

                            switch (data.FireResistanceData.FireResistanceType)
                            {
                                case FireResistanceType.None:
                                    break;
                                case FireResistanceType.FromUpFlanch:
                                    // 1= od pasů
                                    sheetZadani.SetNumber(15, 10, 1);

                                    // síla od pasů [kN]
                                    sheetZadani.SetNumber(16, 10, (double)data.FireResistanceData.NormalForce / 1000);
                                    break;
                                case FireResistanceType.HangingOnMessage:
                                    // "2 = zavěšené na profil",
                                    sheetZadani.SetNumber(15, 10, 2);

                                    // síla od pasů [kN]
                                    sheetZadani.SetNumber(16, 10, (double)data.FireResistanceData.NormalForce / 1000);
                                    break;
                            }
                        }

                        // Combinations, input parameters and load values come from the same static
                        // FacadeController helpers the calculation uses, and they feed the
                        // combinations sheet.
                        var combinations = Pelvilor.CalcController.Universal.FacadeController.GetCriticalCombinations(data);
                        var parameters = Pelvilor.CalcController.Universal.FacadeController.GetInputParams(data, combinations);
                        var loadsDictionary = Pelvilor.CalcController.Universal.FacadeController.GetLoadings(data);

                        FillCombinationsToExcel(data, sheetKombinace, combinations, parameters, loadsDictionary);

                        const int resultsColumn = 5;
                        // Výsledky
                        //clear
                        sheetZadani.ClearContent(22, resultsColumn - 2, 22, resultsColumn + 3);
                        // Result areas are cleared first, so an export without FacadeResults
                        // leaves them blank rather than holding values from an earlier export.
                        sheetZadani.ClearContent(27, resultsColumn - 2, 27, resultsColumn + 3);
                        sheetZadani.ClearContent(7, 23, 7, 33);
                        sheetZadani.ClearContent(12, 23, 12, 33);

                        var facadeResults = exp_results as FacadeResults;
                        if (facadeResults != null)
                        {
                            // Picks the profile result at currentItemIndex, then the extremes and
                            // connection results with the same profile and strut count.
                            var selectedResult = facadeResults.ProfileResults[currentItemIndex];
                            var extremes = facadeResults.FacadeExtremesResults.FirstOrDefault(c => c.Profile == selectedResult.Profile && c.StrutsCount == selectedResult.StrutsCount);
                            var cResults = facadeResults.ConnectionResults.FirstOrDefault(c => c.Profile == selectedResult.Profile && c.StrutsCount == selectedResult.StrutsCount);

                            sheetZadani.SetNumber(7, 10, selectedResult.StrutsCount);
                            sheetZadani.SetText(11, 10, selectedResult.Profile);

                            // downforce
                            sheetZadani.SetNumber(7, 23, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD.MaxMy1, typeof(double), "double", null));
                            sheetZadani.SetNumber(7, 24, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD.MaxMy2, typeof(double), "double", null));
                            sheetZadani.SetNumber(7, 25, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD.MaxVz1, typeof(double), "double", null));
                            sheetZadani.SetNumber(7, 26, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD.MaxVz2, typeof(double), "double", null));
                            sheetZadani.SetNumber(7, 27, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD.MaxVz3, typeof(double), "double", null));
                            sheetZadani.SetNumber(7, 28, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD.MaxNx, typeof(double), "double", null));

                            // uplift
                            sheetZadani.SetNumber(12, 23, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU.MaxMy1, typeof(double), "double", null));
                            sheetZadani.SetNumber(12, 24, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU.MaxMy2, typeof(double), "double", null));
                            sheetZadani.SetNumber(12, 25, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU.MaxVz1, typeof(double), "double", null));
                            sheetZadani.SetNumber(12, 26, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU.MaxVz2, typeof(double), "double", null));
                            sheetZadani.SetNumber(12, 27, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU.MaxVz3, typeof(double), "double", null));
                            sheetZadani.SetNumber(12, 28, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU.MaxNx, typeof(double), "double", null));

                            // Only the two-beam scheme writes the third connection's third force.
                            if (data.StaticScheme == StaticScheme.TwoBeams)
                            {
                                sheetZadani.SetNumber(12, 33, (double)surfaceLoadConv.Convert(cResults.ConnectionResult[2].Forces[2], typeof(double), "double", null));
                            }

                            sheetZadani.SetNumber(22, 3, selectedResult.C1D);
                            sheetZadani.SetNumber(22, 4, selectedResult.C2D);
                            sheetZadani.SetNumber(22, 5, selectedResult.C3D);
                            sheetZadani.SetNumber(22, 6, selectedResult.C4D);
                            sheetZadani.SetNumber(22, 7, selectedResult.DeflectionD * 1000);
                            // Utilisation written as |deflection / limit|. For example, a
                            // deflection of 0.012 against a limit of 0.0136 writes about 0.88.
                            sheetZadani.SetNumber(22, 8, Math.Abs(selectedResult.DeflectionD / selectedResult.LimitDeflectionD));

                            sheetZadani.SetNumber(27, 3, selectedResult.C1U);
                            sheetZadani.SetNumber(27, 4, selectedResult.C2U);
                            sheetZadani.SetNumber(27, 5, selectedResult.C3U);
                            sheetZadani.SetNumber(27, 6, selectedResult.C4U);
                            // The upward deflection cell takes the larger magnitude of DeflectionU
                            // and Deflection2 after scaling by 1000, and the ratio cell takes the
                            // larger of their two utilisations.
                            sheetZadani.SetNumber(35, 13, MathHelper.MaxAbs(selectedResult.DeflectionU * 1000, selectedResult.Deflection2 * 1000));
                            sheetZadani.SetNumber(27, 8, Math.Max(Math.Abs(selectedResult.DeflectionU / selectedResult.LimitDeflectionU), Math.Abs(selectedResult.Deflection2 / selectedResult.LimitDeflection2)));

                            // connections
                            sheetZadani.SetNumber(21, 27, cResults.ConnectionResult[0].NumberOfBolts);
                            sheetZadani.SetNumber(21, 28, cResults.ConnectionResult[1].NumberOfBolts);
                            sheetZadani.SetNumber(21, 29, cResults.ConnectionResult[2].NumberOfBolts);

                            sheetZadani.SetNumber(22, 27, cResults.ConnectionResult[0].BoltsDiameter);
                            sheetZadani.SetNumber(22, 28, cResults.ConnectionResult[1].BoltsDiameter);
                            sheetZadani.SetNumber(22, 29, cResults.ConnectionResult[2].BoltsDiameter);

                            sheetZadani.SetNumber(24, 27, cResults.ConnectionResult[0].UnityCheck);
                            sheetZadani.SetNumber(24, 28, cResults.ConnectionResult[1].UnityCheck);
                            sheetZadani.SetNumber(24, 29, cResults.ConnectionResult[2].UnityCheck);

                            // Without FireResistanceData there is no method (and no fire result).
                            var method = data.FireResistanceData?.FireResistanceMethod;
                            // Fire results need both FireResistance and its ProfileResult. The
                            // CriticalTemperature method fills a block with temperatures and
                            // times, and any other method fills a four-column block of conditions.
                            if (selectedResult.FireResistance != null && selectedResult.FireResistance.ProfileResult != null)
                            {
                                // results downforce FR 
                                sheetZadani.SetNumber(7, 29, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD_FR.MaxMy1, typeof(double), "double", null));
                                sheetZadani.SetNumber(7, 30, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD_FR.MaxMy2, typeof(double), "double", null));
                                sheetZadani.SetNumber(7, 31, (double)surfaceLoadConv.Convert(MathHelper.Max(extremes.FacadeExtremeResultsD_FR.MaxVz1, extremes.FacadeExtremeResultsD_FR.MaxVz2, extremes.FacadeExtremeResultsD_FR.MaxVz3), typeof(double), "double", null));
                                sheetZadani.SetNumber(7, 32, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsD_FR.MaxNx, typeof(double), "double", null));

                                // results uplift FR
                                sheetZadani.SetNumber(12, 29, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU_FR.MaxMy1, typeof(double), "double", null));
                                sheetZadani.SetNumber(12, 30, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU_FR.MaxMy2, typeof(double), "double", null));
                                sheetZadani.SetNumber(12, 31, (double)surfaceLoadConv.Convert(MathHelper.Max(extremes.FacadeExtremeResultsU_FR.MaxVz1, extremes.FacadeExtremeResultsU_FR.MaxVz2, extremes.FacadeExtremeResultsU_FR.MaxVz3), typeof(double), "double", null));
                                sheetZadani.SetNumber(12, 32, (double)surfaceLoadConv.Convert(extremes.FacadeExtremeResultsU_FR.MaxNx, typeof(double), "double", null));

                                if (method == FireResistanceMethod.CriticalTemperature)
                                {
                                    // Max    Kondice    C1a    C2a    C3a    ?crit [°C]    ?m [°C]    R [min]
                                    sheetZadani.SetNumber(22, 11, selectedResult.FireResistance.ProfileResult.C1D);
                                    sheetZadani.SetNumber(22, 12, selectedResult.FireResistance.ProfileResult.C2D);
                                    sheetZadani.SetNumber(22, 13, selectedResult.FireResistance.ProfileResult.C3D);
                                    sheetZadani.SetNumber(22, 14, selectedResult.FireResistance.ProfileResult.C5D);    // C4
                                    sheetZadani.SetNumber(22, 15, selectedResult.FireResistance.θ_critDownLoad);
                                    sheetZadani.SetNumber(22, 16, selectedResult.FireResistance.θ_m);
                                    // Times are divided by 60 before writing; for example, 1800
                                    // becomes 30.
                                    sheetZadani.SetNumber(22, 17, selectedResult.FireResistance.FR_timeDownLoad / 60);

                                    // Min    Kondice    C1b    C2b    C3b    ?crit [°C]    ?m [°C]    R [min]
                                    sheetZadani.SetNumber(27, 11, selectedResult.FireResistance.ProfileResult.C1U);
                                    sheetZadani.SetNumber(27, 12, selectedResult.FireResistance.ProfileResult.C2U);
                                    sheetZadani.SetNumber(27, 13, selectedResult.FireResistance.ProfileResult.C3U);
                                    sheetZadani.SetNumber(27, 14, selectedResult.FireResistance.ProfileResult.C4U);    // C5
                                    sheetZadani.SetNumber(27, 15, selectedResult.FireResistance.θ_critUplift);
                                    sheetZadani.SetNumber(27, 16, selectedResult.FireResistance.θ_m);
                                    sheetZadani.SetNumber(27, 17, selectedResult.FireResistance.FR_timeUplift / 60);
                                }
                                else
                                {
                                    // max    C1a    C2a    C3a
                                    sheetZadani.SetNumber(22, 20, selectedResult.FireResistance.ProfileResult.C1D);
                                    sheetZadani.SetNumber(22, 21, selectedResult.FireResistance.ProfileResult.C2D);
                                    sheetZadani.SetNumber(22, 22, selectedResult.FireResistance.ProfileResult.C3D);
                                    sheetZadani.SetNumber(22, 23, selectedResult.FireResistance.ProfileResult.C4D);

                                    // min    C1b    C2b    C3b
                                    sheetZadani.SetNumber(27, 20, selectedResult.FireResistance.ProfileResult.C1U);
                                    sheetZadani.SetNumber(27, 21, selectedResult.FireResistance.ProfileResult.C2U);
                                    sheetZadani.SetNumber(27, 22, selectedResult.FireResistance.ProfileResult.C3U);
                                    sheetZadani.SetNumber(27, 23, selectedResult.FireResistance.ProfileResult.C4U);
                                }
                            }
                        }

                        // Saves over the file that was opened, so the template itself carries the
                        // new values.
                        workbook.SaveAs(path);

                        if (startProcess)
                            Process.Start(new ProcessStartInfo() { FileName = path, UseShellExecute = true });
                    }
                }
            }
            catch (Exception e)
            {
                if (startProcess)
                    Common.MessageBox.Show(e.Message, "Export to XLS failed");
            }
        }

        private static void FillCombinationsToExcel(FacadeData data, Spreadsheet.ISpreadsheetWorksheet sheetKombinace, IList<CombinationCritical> combinations, InputParams param, IDictionary<TypeOfLoadCase, double> loads)
        {
            // Writes absolute load magnitudes divided by 1000 into blocks of the combinations
            // sheet. Each block clears its area, filters combinations by formula and load
            // situation, evaluates each combination on its own with CombiProvider.EvaluateNew, and
            // places it at the block's base row plus Id − 1, so Id 1 lands on the base row and Id
            // 3 in the first block lands on row 8.
            sheetKombinace.ClearContent(5, 42, 19, 42);
            sheetKombinace.ClearContent(6, 3, 14, 6);
            sheetKombinace.ClearContent(6, 9, 14, 9);

            // Facade weight and the two wind loads are written as absolute values divided by 1000.
            sheetKombinace.SetNumber(6, 42, Math.Abs(data.FacadeWeight / 1000));
            sheetKombinace.SetNumber(17, 42, Math.Abs(data.WindPressure / 1000));
            sheetKombinace.SetNumber(19, 42, Math.Abs(data.WindUplift / 1000));

            var combinationsDown = combinations.Where(c => c.CombinationFormula == CombinationFormula.BendingOrCompression).ToList();
            for (int i = 0; i < combinationsDown.Count; i++)
            {
                var combination = combinationsDown[i];

                (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(6 + combination.Id - 1, 5, combination.Description); // termín kombinace
                sheetKombinace.SetNumber(6 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                sheetKombinace.SetNumber(6 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
            }

            // The design download and uplift combinations go into fixed rows 14 and 15, each only
            // when present.
            if (param.CombiDownloadDesignNew != null)
            {
                sheetKombinace.SetValue(14, 5, param.CombiDownloadDesignNew.Description); // termín kombinace
                sheetKombinace.SetNumber(14, 6, Math.Abs(param.Qdd / 1000)); // max zatížení
                sheetKombinace.SetNumber(14, 9, Math.Abs(param.Qdd / 1000)); // max zatížení
            }

            if (param.CombiUpliftDesignNew != null)
            {
                sheetKombinace.SetValue(15, 5, param.CombiUpliftDesignNew.Description); // termín kombinace
                sheetKombinace.SetNumber(15, 9, Math.Abs(param.Qud / 1000)); // max zatížení
            }

            // pro navržení skladby
            sheetKombinace.ClearContent(19, 3, 21, 6);
            sheetKombinace.ClearContent(19, 9, 21, 9);
            var combinationsDownDesAnd = combinations.Where(c => c.CombinationFormula == CombinationFormula.DownForceDesignAnd).ToList();
            for (int i = 0; i < combinationsDownDesAnd.Count; i++)
            {
                var combination = combinationsDownDesAnd[i];
                (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(19 + combination.Id - 1, 5, combination.Description); // termín kombinace
                sheetKombinace.SetNumber(19 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                sheetKombinace.SetNumber(19 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
            }

            // pro zachytání vzepření
            sheetKombinace.ClearContent(26, 3, 34, 6);
            sheetKombinace.ClearContent(26, 9, 34, 9);
            var combinationsDownFormula = combinations.Where(c => c.CombinationFormula == CombinationFormula.DownForceUpLift).ToList();

            for (int i = 0; i < combinationsDownFormula.Count; i++)
            {
                var combination = combinationsDownFormula[i];
                (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(26 + combination.Id - 1, 5, combination.Description); // termín kombinace
                sheetKombinace.SetNumber(26 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                sheetKombinace.SetNumber(26 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
            }

            // pro ohyb + ťah, deformace dolu
            sheetKombinace.ClearContent(38, 3, 44, 6);
            sheetKombinace.ClearContent(38, 9, 44, 9);
            var combinationsTensionFormula = combinations.Where(c => c.CombinationFormula == CombinationFormula.BendingPlusTension && c.DeflectionDirection == DeflectionDirection.Downwards).ToList();

            for (int i = 0; i < combinationsTensionFormula.Count; i++)
            {
                var combination = combinationsTensionFormula[i];
                (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(38 + combination.Id - 1, 5, combination.Description); // termín kombinace
                sheetKombinace.SetNumber(38 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                sheetKombinace.SetNumber(38 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
            }

            // pro ohyb + ťah, deformace nahoru
            sheetKombinace.ClearContent(46, 3, 47, 6);
            sheetKombinace.ClearContent(46, 9, 47, 9);
            combinationsTensionFormula = combinations.Where(c => c.CombinationFormula == CombinationFormula.BendingPlusTension && c.DeflectionDirection == DeflectionDirection.Upwards).ToList();

            for (int i = 0; i < combinationsTensionFormula.Count; i++)
            {
                var combination = combinationsTensionFormula[i];
                (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(48 + combination.Id - 1, 5, combination.Description); // termín kombinace
                sheetKombinace.SetNumber(48 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                sheetKombinace.SetNumber(48 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
            }

            sheetKombinace.ClearContent(53, 3, 61, 6);
            sheetKombinace.ClearContent(53, 9, 61, 9);

            // Accidental up-down combinations and the fire design values are written only when
            // fire resistance is active; otherwise their cleared rows stay empty.
            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                var paramFR = FacadeController.GetInputParamsFR(data, combinations);

                var combinationsAccidentalUp = combinations.Where(c => c.CombinationFormula == CombinationFormula.Accidental && (c.LoadSituation == LoadSituationType.AccidentalUpDown || c.LoadSituation == LoadSituationType.AccidentalUpDownPartOne)).ToList();
                for (int i = 0; i < combinationsAccidentalUp.Count; i++)
                {
                    var combination = combinationsAccidentalUp[i];
                    (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                    sheetKombinace.SetValue(53 + combination.Id - 1, 5, combination.Description); // termín kombinace
                    sheetKombinace.SetNumber(53 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                    sheetKombinace.SetNumber(53 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
                }

                sheetKombinace.SetValue(60, 5, paramFR.CombiDownloadDesignNew.Description); // termín kombinace
                sheetKombinace.SetNumber(60, 6, Math.Abs(paramFR.Qdd / 1000)); // max zatížení
                sheetKombinace.SetNumber(60, 9, Math.Abs(paramFR.Qdd / 1000)); // max zatížení

                if (paramFR.CombiUpliftDesignNew != null)
                {
                    sheetKombinace.SetValue(61, 5, paramFR.CombiUpliftDesignNew.Description); // termín kombinace                
                }
                sheetKombinace.SetNumber(61, 9, Math.Abs(paramFR.Qud / 1000)); // max zatížení
            }

            // vzepření
            sheetKombinace.ClearContent(65, 3, 68, 6);
            sheetKombinace.ClearContent(65, 9, 68, 9);
            var combinationsAccidental = combinations.Where(c => c.CombinationFormula == CombinationFormula.Accidental && (c.LoadSituation == LoadSituationType.WupsideDownAccidental || c.LoadSituation == LoadSituationType.WupsideDownAccidentalPartOne)).ToList();
            for (int i = 0; i < combinationsAccidental.Count; i++)
            {
                var combination = combinationsAccidental[i];
                (double maxQd, int ofsD, double maxQu, int ofsU) = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { combination });

                sheetKombinace.SetValue(65 + combination.Id - 1, 5, combination.Description); // termín kombinace
                sheetKombinace.SetNumber(65 + combination.Id - 1, 6, Math.Abs(maxQu / 1000)); // max zatížení
                sheetKombinace.SetNumber(65 + combination.Id - 1, 9, Math.Abs(maxQd / 1000)); // max zatížení
            }

            
            //Save load cases
            sheetKombinace.ClearContent(30, 43, 53, 47);
            // Load case type i goes to row 30 + i for types 0 to 25. A type without a load case,
            // or a NaN factor, leaves its cell blank.
            for(int i=0; i<=25; i++)
            {
                var loadCase = data.CombinationsAndLoadCases.LoadCases.FirstOrDefault(l => (int)l.TypeOfLoadCase == i);
                if (loadCase == null)
                    continue;

                if (!Single.IsNaN(loadCase.Gamma))
                {
                    sheetKombinace.SetNumber(30 + i, 43, loadCase.Gamma);
                }

                if (!Single.IsNaN(loadCase.ξ))
                {
                    sheetKombinace.SetNumber(30 + i, 44, loadCase.ξ);
                }

                if (!Single.IsNaN(loadCase.Psi0))
                {
                    sheetKombinace.SetNumber(30 + i, 45, loadCase.Psi0);
                }

                if (!Single.IsNaN(loadCase.Psi1))
                {
                    sheetKombinace.SetNumber(30 + i, 46, loadCase.Psi1);
                }

                if (!Single.IsNaN(loadCase.Psi2))
                {
                    sheetKombinace.SetNumber(30 + i, 47, loadCase.Psi2);
                }
            }

            var userCombinationsUsed = data.CombinationsAndLoadCases.UserCombinations;
            // Writes 2 when user combinations are used and 0 otherwise.
            sheetKombinace.SetNumber(8, 52, userCombinationsUsed == true ? 2 : 0);

            sheetKombinace.ClearContent(59, 18, 76, 47);

            int row = 18;
            // At most the first six combinations are written, in blocks five rows apart starting
            // at row 18, so the second block uses row 23. Each load case takes three positions
            // starting from 59. Wind cases Wx and Wz place their absolute coefficient at row + 2,
            // all others at row + 1, and the combination total divided by 1000 goes to row + 1 at
            // 77.
            for (int i = 0; i < combinations.Count && i < 6; i++)
            {
                int wide = 59;
                CombinationCritical item = combinations[i];
                double combiQu = Pelvilor.CalcController.Combinations.CombiProvider.EvaluateNew(loads, new List<CombinationCritical> { item }).max;

                Common.Helpers.ExcelExtensions.AddCombiType(sheetKombinace, wide - 1, row, item);

                for (int j = 0; j < item.LoadCase.Count && i < 6; j++)
                {
                    Pelvilor.CalcController.Checks.LoadCaseCalc lc = item.LoadCase[j];

                    if (lc.TypeOfLoadCase == TypeOfLoadCase.Wx || lc.TypeOfLoadCase == TypeOfLoadCase.Wz)
                    {
                        sheetKombinace.SetValue(wide, row, lc.TypeOfLoadCase.ToString());
                        sheetKombinace.SetNumber(wide + 1, row + 2, Math.Abs(lc.Coeff));
                        wide += 3;
                    }
                    else
                    {
                        sheetKombinace.SetValue(wide, row, lc.TypeOfLoadCase.ToString());
                        sheetKombinace.SetNumber(wide + 1, row + 1, Math.Abs(lc.Coeff));
                        wide += 3;
                    }
                }
                sheetKombinace.SetNumber(77, row + 1, Math.Abs(combiQu / 1000));

                row += 5;
            }
        }

        /// <summary>
        /// Highlight background that ApplyWindZone gives the applied wind zone, shared by all
        /// instances.
        /// </summary>
        protected static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(Color.FromRgb(0, 128, 176));
    }
}
