/*
 * Holds the input and result-display state of a member design screen, where geometry, loads,
 * supports, point forces and connections are edited, and exposes it to data binding. Most property
 * setters follow one pattern: skip an equal value, read the old value and any property computed
 * from the field, assign, then report each computed property and last the property itself through
 * OnPropertyChanged with old and new values. Changing LoadingArea or IsLoadForces also calls
 * DeleteResultsRedrawScene, so those edits discard the current results. The constructor wires
 * every command. SetMasterConnectionUMType turns a picked scene tag into the connection panel's
 * plate, text, error and angle values, taken from the whole-bay results.
 */
using MyToolkit.Storage;
using Prism.Events;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.Universal;
using Pelvilor.ClimaLoads;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Scene;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.Common.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;
using Pelvilor.Spreadsheet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelvilor.Universal.ViewModels
{
    internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
    {
        private List<ProfileType> _profileTypes;
        /// <summary>
        /// Primary and secondary profile types both start with the Z and Sigma flags combined in
        /// one value.
        /// </summary>
        private ProfileType _profileType = ProfileType.Z | ProfileType.Sigma;
        private ProfileType _profileTypeSecondary = ProfileType.Z | ProfileType.Sigma;
        /// <summary>
        /// The results service is built with its parameterless constructor on first access of
        /// Value, not when the view model is created.
        /// </summary>
        private Lazy<UniversalModelFemResultsService> femResultsService = new Lazy<UniversalModelFemResultsService>();
        private CalculationUniversalModuleData calculationUniversalModuleData;
        /// <summary>
        /// Shared with BreakCommand, which cancels it through a null-conditional call, so Break
        /// before any token source exists does nothing.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private ProgressViewModel progress;
        private ICheckResults results;
        private Scene2D scene2D;
        private Visibility resultsVisibility = Visibility.Collapsed;
        private bool _IsLoads2;
        /// <summary>
        /// Plate thicknesses and the connection texts below are display defaults.
        /// SetMasterConnectionUMType overwrites them from a connection result, writing the fields
        /// directly and announcing them afterwards.
        /// </summary>
        private int thicknessOfPlate01 = 8;
        private int thicknessOfPlate02 = 6;
        private int thicknessOfPlate03 = 4;
        private int thicknessOfPlate04 = 4;
        private string typeConnectionText01 = "Single";
        private string typeConnectionText02 = "Single";
        private string typeConnectionText03 = "Single";
        private string typeConnectionText04 = "Single";
        private UniversalDataSystem _UniversalDataSystem;
        private LoadingArea loadingArea;
        private ICommand actionCommand;
        private CalculationSettingsUniversalModel calculationSettings;
        private FireResistanceData fireResistanceData;
        private CombinationsAndLoadCases combinationsAndLoadCases;
        private List<LoadArea> loadAreas;
        private List<Connection> connections;
        private List<Support> supports;
        private List<PointForce> pointForces;
        private bool isLoadForces;
        private IEnumerable<ListItemData> wallWindZones;
        private WindLoad referencedWindData;
        private GeometryViewModel geometry;
        private LoadViewModel load;
        private LoadViewModel load2;
        private OtherViewModel other;
        private TrimmerViewModelEnum trimmerViewModelEnum;
        private Connection selectedConnection;
        private SimpleConnectionResult connectionResult;
        /// <summary>
        /// Per-position image error flags, copied from the selected connection's result and
        /// otherwise left at the values they were reset to.
        /// </summary>
        private bool DisplayedImage01Error;
        private bool DisplayedImage02Error;
        private bool DisplayedImage03Error;
        private bool DisplayedImage04Error;
        private bool useTCAngle;
        private bool useTCAngleReverse;
        private bool doubleProfile;
        private MasterConnectionUMType _MasterConnectionUMType;
        /// <summary>
        /// Created once and never replaced. SetMasterConnectionUMType reads the Whole bay result
        /// from it.
        /// </summary>
        public ISelectedResultsProvider SelectedResults { get; } = new SelectedResultsProvider();
        private ConnectionUMType _ConnectionUMType;
        private string _ConnectionName;
        private int connectionTextWarning;
        private string projectNote;
        private IEnumerable<ListItemData> roofWindZones;
        private UM_Scene2DSettingsViewModel scene2DSettings;

        /// <summary>
        /// Only stores the project controller and creates commands and the progress model. The
        /// event aggregator parameter is not kept.
        /// </summary>
        public TrimmerViewModel(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
            : base(dialogService)
        {
            ProjectController = projectController;

            // Both template commands ignore their string parameter and pass a separate predicate
            // that decides whether they can run.
            SelectTemplateCommand = new Prism.Commands.DelegateCommand<string>((p) => OnRunSelectTemplateCommand(), CanRunSelectTemplateCommand);
            SaveTemplateCommand = new Prism.Commands.DelegateCommand<string>((p) => OnRunSaveTemplateCommand(), CanRunSaveTemplateCommand);
            ApplyRoofWindZoneCommand = new Prism.Commands.DelegateCommand<EvlatraZoneResult>(ApplyRoofWindZone);
            ApplyWallWindZoneCommand = new Prism.Commands.DelegateCommand<EvlatraZoneResult>(ApplyWallWindZone);
            ExportResultsCommand = new Prism.Commands.DelegateCommand<BayType>(OnExportResults);

            Progress = new ProgressViewModel();

            // The setter only stores a new value when Results is non-null. If no results exist yet
            // at this point, the field keeps its default.
            TrimmerViewModelEnum = TrimmerViewModelEnum.Whole;


            BreakCommand = new Prism.Commands.DelegateCommand<string>((p) => { cancellationTokenSource?.Cancel(); });
            ActionCommand = new Prism.Commands.DelegateCommand<ActionType>(OnAction, CanAction);
            DetailRulesCommand = new DelegateCommand(OnDetailRules);

        }
        private bool switchLoadAreaDrawing = true;
        public ICommand BreakCommand { get; }
        public ICommand DetailRulesCommand { get; }
        public ICommand ActionCommand
        {
            get => actionCommand;
            private set
            {
                // A same-value assignment returns before anything is reported. Old and new values
                // are read through the getter, so the notification carries what bindings saw
                // before and after.
                if (Equals(actionCommand, value))
                {
                    return;
                }

                var oldActionCommand = ActionCommand;
                actionCommand = value;
                var newActionCommand = ActionCommand;
                OnPropertyChanged(nameof(ActionCommand), oldActionCommand, newActionCommand);

            }
        }

        public ICommand ApplyRoofWindZoneCommand { get; }
        public ICommand ApplyWallWindZoneCommand { get; }

        public CalculationSettingsUniversalModel CalculationSettings
        {
            get => calculationSettings;
            private set
            {
                if (Equals(calculationSettings, value))
                {
                    return;
                }

                var oldCalculationSettings = CalculationSettings;
                calculationSettings = value;
                var newCalculationSettings = CalculationSettings;
                OnPropertyChanged(nameof(CalculationSettings), oldCalculationSettings, newCalculationSettings);
            }
        }
        /// <summary>
        /// Read-only to bindings. The backing field is not assigned by any code in this class body.
        /// </summary>
        public CalculationUniversalModuleData CalculationUniversalModuleData
        {
            get => calculationUniversalModuleData;
        }

        public ICommand ExportResultsCommand { get; }

        public FireResistanceData FireResistanceData
        {
            get => fireResistanceData;
            private set
            {
                if (Equals(fireResistanceData, value))
                {
                    return;
                }

                // FireResistanceInfo is computed from this field, so it is sampled before the
                // assignment and its change is reported before the data's own change.
                var oldFireResistanceData = FireResistanceData;
                var oldFireResistanceInfo = FireResistanceInfo;
                fireResistanceData = value;
                var newFireResistanceInfo = FireResistanceInfo;
                OnPropertyChanged(nameof(FireResistanceInfo), oldFireResistanceInfo, newFireResistanceInfo);
                var newFireResistanceData = FireResistanceData;
                OnPropertyChanged(nameof(FireResistanceData), oldFireResistanceData, newFireResistanceData);

            }
        }


        public CombinationsAndLoadCases CombinationsAndLoadCases
        {
            get => combinationsAndLoadCases;
            set
            {
                if (Equals(combinationsAndLoadCases, value))
                {
                    return;
                }

                var oldCombinationsAndLoadCases = CombinationsAndLoadCases;
                // UserCombinationUsed is read before and after the new value is stored, so its
                // change is reported together with this property.
                var oldUserCombinationUsed = UserCombinationUsed;
                combinationsAndLoadCases = value;
                var newUserCombinationUsed = UserCombinationUsed;
                OnPropertyChanged(nameof(UserCombinationUsed), oldUserCombinationUsed, newUserCombinationUsed);
                var newCombinationsAndLoadCases = CombinationsAndLoadCases;
                OnPropertyChanged(nameof(CombinationsAndLoadCases), oldCombinationsAndLoadCases, newCombinationsAndLoadCases);

            }
        }
        public List<LoadArea> LoadAreas
        {
            get => loadAreas;
            private set
            {
                // List<T> does not override Equals, so this compares references. Assigning a
                // different list with the same items still reports a change, while edits made to
                // the current list in place never pass through here.
                if (Equals(loadAreas, value))
                {
                    return;
                }

                var oldLoadAreas = LoadAreas;
                loadAreas = value;
                var newLoadAreas = LoadAreas;
                OnPropertyChanged(nameof(LoadAreas), oldLoadAreas, newLoadAreas);
            }
        }

        public List<Connection> Connections
        {
            get => connections;
            private set
            {
                if (Equals(connections, value))
                {
                    return;
                }

                var oldConnections = Connections;
                connections = value;
                var newConnections = Connections;
                OnPropertyChanged(nameof(Connections), oldConnections, newConnections);
            }
        }
        public List<Support> Supports
        {
            get => supports;
            private set
            {
                if (Equals(supports, value))
                {
                    return;
                }

                var oldSupports = Supports;
                supports = value;
                var newSupports = Supports;
                OnPropertyChanged(nameof(Supports), oldSupports, newSupports);
            }
        }
        public LoadingArea LoadingArea
        {
            get => loadingArea;
            set
            {
                // Compared with ==, not Equals. Set stores the value before
                // DeleteResultsRedrawScene runs, so results are dropped only for an actual change,
                // and the old value is captured before Set.
                if (loadingArea == value)
                {
                    return;
                }

                var oldLoadingArea = LoadingArea;
                Set(() => LoadingArea, ref loadingArea, value);
                DeleteResultsRedrawScene();
                var newLoadingArea = LoadingArea;
                OnPropertyChanged(nameof(LoadingArea), oldLoadingArea, newLoadingArea);
            }
        }
        public List<PointForce> PointForces
        {
            get => pointForces;
            private set
            {
                if (Equals(pointForces, value))
                {
                    return;
                }

                var oldPointForces = PointForces;
                pointForces = value;
                var newPointForces = PointForces;
                OnPropertyChanged(nameof(PointForces), oldPointForces, newPointForces);
            }
        }

        public bool IsLoadForces
        {
            get => isLoadForces;
            set
            {
                // Like LoadingArea, an actual change discards results and redraws the scene. It is
                // then announced both through RaisePropertiesChanged and through OnPropertyChanged
                // with old and new values.
                if (isLoadForces == value)
                {
                    return;
                }

                var oldIsLoadForces = IsLoadForces;
                Set(() => IsLoadForces, ref isLoadForces, value);
                DeleteResultsRedrawScene();
                RaisePropertiesChanged(nameof(IsLoadForces));
                var newIsLoadForces = IsLoadForces;
                OnPropertyChanged(nameof(IsLoadForces), oldIsLoadForces, newIsLoadForces);
            }
        }

        /// <summary>
        /// Has no backing field. It is recomputed from FireResistanceData by the helper on each
        /// read, which is why the FireResistanceData setter reports it.
        /// </summary>
        public string FireResistanceInfo => FireResistanceHelper.FireResistanceInfo(FireResistanceData);
        public IEnumerable<ListItemData> WallWindZones
        {
            get => wallWindZones;
            set
            {
                if (Equals(wallWindZones, value))
                {
                    return;
                }

                var oldWallWindZones = WallWindZones;
                wallWindZones = value;
                var newWallWindZones = WallWindZones;
                OnPropertyChanged(nameof(WallWindZones), oldWallWindZones, newWallWindZones);
            }
        }

        public WindLoad ReferencedWindData
        {
            get => referencedWindData;
            set
            {
                if (Equals(referencedWindData, value))
                {
                    return;
                }

                var oldReferencedWindData = ReferencedWindData;
                referencedWindData = value;
                var newReferencedWindData = ReferencedWindData;
                OnPropertyChanged(nameof(ReferencedWindData), oldReferencedWindData, newReferencedWindData);
            }
        }

        /// <summary>
        /// True only for the SK country code combined with the EuroCode data system. Any other pair
        /// hides the second imposed load.
        /// </summary>
        public bool IsVisisbleImposedLoad2 => CountryCode == CountryCode.SK && UniversalDataSystem == UniversalDataSystem.EuroCode;
        public Visibility FireResistanceVisible
        {
            get
            {
                // The fire resistance section is collapsed for CZ, DE, SK and PL and visible for
                // every other country code.
                if (CountryCode == CountryCode.CZ || CountryCode == CountryCode.DE || CountryCode == CountryCode.SK
                    || CountryCode == CountryCode.PL)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        private void OnDetailRules()
        {
            // The dialog's data context is a list holding exactly one entry, the notch warning
            // resource text.
            List<string> warnings = new List<string>();
            warnings.Add(Resources.Properties.Resources.UM_WarningNotch);
            CladdingWarningsDIalog window = new CladdingWarningsDIalog();
            window.DataContext = warnings;

            DialogService.ShowCladdingRulesViolationDialog(window);
        }

        public GeometryViewModel Geometry
        {
            get => geometry;
            set
            {
                if (Equals(geometry, value))
                {
                    return;
                }

                var oldGeometry = Geometry;
                // Length and Width are read through Geometry, so both are sampled before the swap
                // and reported before Geometry itself.
                var oldWidth = Width;
                var oldLength = Length;
                geometry = value;
                var newLength = Length;
                OnPropertyChanged(nameof(Length), oldLength, newLength);
                var newWidth = Width;
                OnPropertyChanged(nameof(Width), oldWidth, newWidth);
                var newGeometry = Geometry;
                OnPropertyChanged(nameof(Geometry), oldGeometry, newGeometry);
            }
        }

        public double Length
        {
            // With no Geometry the length reads as 0, so assigning 0 in that state returns early
            // without touching Geometry or PointForces.
            get => Geometry == null ? 0 : Geometry.Length;
            set
            {
                // Any other value needs both Geometry and PointForces to be non-null, because both
                // are dereferenced below.
                if (Length == value)
                {
                    return;
                }

                var oldLength = Length;
                // Point forces are cleared in place whenever the length actually changes. The list
                // instance stays the same, so the PointForces setter is not involved and does not
                // report it.
                PointForces.Clear();
                Geometry.Length = value;
                RaisePropertiesChanged(nameof(Length));
                var newLength = Length;
                OnPropertyChanged(nameof(Length), oldLength, newLength);
            }
        }

        public int PointLoadColumn
        {
            get
            {
                // Yields 4 for the Legacy data system and 5 for every other value.
                if (UniversalDataSystem == UniversalDataSystem.Legacy)
                {
                    return 4;
                }
                else
                {
                    return 5;
                }
            }
        }
        public LoadViewModel Load
        {
            get => load;
            private set
            {
                if (Equals(load, value))
                {
                    return;
                }

                var oldLoad = Load;
                // IsLoads2Snow is sampled around the swap, so replacing Load also reports its
                // change.
                var oldIsLoads2Snow = IsLoads2Snow;
                load = value;
                var newIsLoads2Snow = IsLoads2Snow;
                OnPropertyChanged(nameof(IsLoads2Snow), oldIsLoads2Snow, newIsLoads2Snow);
                var newLoad = Load;
                OnPropertyChanged(nameof(Load), oldLoad, newLoad);

            }
        }

        public LoadViewModel Load2
        {
            get => load2;
            private set
            {
                if (Equals(load2, value))
                {
                    return;
                }

                var oldLoad2 = Load2;
                load2 = value;
                var newLoad2 = Load2;
                OnPropertyChanged(nameof(Load2), oldLoad2, newLoad2);
            }
        }

        public OtherViewModel Other
        {
            get => other;
            private set
            {
                if (Equals(other, value))
                {
                    return;
                }

                var oldOther = Other;
                other = value;
                var newOther = Other;
                OnPropertyChanged(nameof(Other), oldOther, newOther);
            }
        }

        public TrimmerViewModelEnum TrimmerViewModelEnum
        {
            get => trimmerViewModelEnum;
            set
            {
                if (trimmerViewModelEnum == value)
                {
                    return;
                }

                var oldTrimmerViewModelEnum = TrimmerViewModelEnum;
                var oldScene2D = Scene2D;
                // The old values are read before this check, but with no results the method
                // returns and neither the field nor any notification changes. Switching views
                // therefore takes effect only once results exist.
                if (Results == null)
                {
                    return;
                }

                trimmerViewModelEnum = value;
                // Scene2D is read again after the switch, and both properties are then announced a
                // second time through RaisePropertiesChanged.
                var newScene2D = Scene2D;
                OnPropertyChanged(nameof(Scene2D), oldScene2D, newScene2D);
                var newTrimmerViewModelEnum = TrimmerViewModelEnum;
                OnPropertyChanged(nameof(TrimmerViewModelEnum), oldTrimmerViewModelEnum, newTrimmerViewModelEnum);

                RaisePropertiesChanged(nameof(Scene2D));
                RaisePropertiesChanged(nameof(TrimmerViewModelEnum));
            }
        }

        internal void RedrawScene()
        {
            // Clears the stored scene and announces Scene2D so bound views read the property
            // again.
            scene2D = null;
            RaisePropertiesChanged(nameof(Scene2D));
        }

        private Connection SelectedConnection
        {
            get => selectedConnection;
            set
            {
                if (Equals(selectedConnection, value))
                {
                    return;
                }

                var oldSelectedConnection = SelectedConnection;
                // The connection picture size is sampled before and after, so selecting a
                // connection also reports width and height changes.
                var oldConnectionPictureWidth = ConnectionPictureWidth;
                var oldConnectionPictureHeight = ConnectionPictureHeight;
                selectedConnection = value;
                var newConnectionPictureHeight = ConnectionPictureHeight;
                OnPropertyChanged(nameof(ConnectionPictureHeight), oldConnectionPictureHeight, newConnectionPictureHeight);
                var newConnectionPictureWidth = ConnectionPictureWidth;
                OnPropertyChanged(nameof(ConnectionPictureWidth), oldConnectionPictureWidth, newConnectionPictureWidth);
                var newSelectedConnection = SelectedConnection;
                OnPropertyChanged(nameof(SelectedConnection), oldSelectedConnection, newSelectedConnection);
            }
        }
        private SimpleConnectionResult ConnectionResult
        {
            get => connectionResult;
            set
            {
                if (Equals(connectionResult, value))
                {
                    return;
                }

                var oldConnectionResult = ConnectionResult;
                connectionResult = value;
                var newConnectionResult = ConnectionResult;
                OnPropertyChanged(nameof(ConnectionResult), oldConnectionResult, newConnectionResult);
            }
        }

        public void SetMasterConnectionUMType(string selectedObjectTag)
        {
            // The tag must match a connection Name in Connections. With no match, Find returns
            // null and the Name read on the next line throws.
            SelectedConnection = Connections.Find(c => c.Name == selectedObjectTag);
            ConnectionName = SelectedConnection.Name;

            var selectedResults = SelectedResults;
            // The warning and the first three image error flags are reset first, so a connection
            // without a matching result shows them cleared.
            connectionTextWarning = 0;
            DisplayedImage01Error = false;
            DisplayedImage02Error = false;
            DisplayedImage03Error = false;
            // Assigned through the properties, not the fields, so turning an angle off also
            // reports the affected image and visibility changes.
            UseTCAngle = false;
            UseTCAngleReverse = false;
            if (Results is IUniversalModuleResults calcResults)
            {
                // Null when the provider gives no Whole bay result or that result is not a
                // LevelResults. Nothing is then copied, but the announcements below still run.
                LevelResults levelResults = (selectedResults?.GetBayResult(BayType.Whole)) as LevelResults;
                if (levelResults != null)
                {
                    // Returning here also skips every announcement at the end of the method,
                    // although SelectedConnection, ConnectionName and the reset flags have already
                    // changed.
                    if (levelResults.SimpleConnectionResult == null)
                    {
                        return;
                    }
                    // Matched by Id, not Name. If no result carries the selected connection's Id,
                    // Find returns null and the next line throws.
                    ConnectionResult = levelResults.SimpleConnectionResult.Find(c => c.Id == SelectedConnection.Id);
                    MasterConnectionUMType = ConnectionResult.MasterConnectionUMType;
                    thicknessOfPlate01 = ConnectionResult.ThicknessOfPlate01;
                    thicknessOfPlate02 = ConnectionResult.ThicknessOfPlate02;
                    thicknessOfPlate03 = ConnectionResult.ThicknessOfPlate03;
                    thicknessOfPlate04 = ConnectionResult.ThicknessOfPlate04;
                    connectionTextWarning = ConnectionResult.ConnectionTextWarning;
                    // Each position shows the Single resource text when its flag is set and the
                    // Doubled text otherwise.
                    typeConnectionText01 = ConnectionResult.Single01 ? Resources.Properties.Resources.UM_Single : Resources.Properties.Resources.UM_Doubled;
                    typeConnectionText02 = ConnectionResult.Single02 ? Resources.Properties.Resources.UM_Single : Resources.Properties.Resources.UM_Doubled;
                    typeConnectionText03 = ConnectionResult.Single03 ? Resources.Properties.Resources.UM_Single : Resources.Properties.Resources.UM_Doubled;
                    typeConnectionText04 = ConnectionResult.Single04 ? Resources.Properties.Resources.UM_Single : Resources.Properties.Resources.UM_Doubled;
                    DisplayedImage01Error = ConnectionResult.DisplayedImage01Error;
                    DisplayedImage02Error = ConnectionResult.DisplayedImage02Error;
                    DisplayedImage03Error = ConnectionResult.DisplayedImage03Error;
                    DisplayedImage04Error = ConnectionResult.DisplayedImage04Error;
                    DoubleProfile = ConnectionResult.DoubleProfile;

                    ConnectionUMType = ConnectionResult.ConnectionUMType;

                    UseTCAngle = ConnectionResult.UseTCAngle;
                    // Runs after the Single or Doubled texts are set, so a TC angle overrides
                    // positions 01 and 02. Position 03 is overridden only by the reverse angle
                    // below.
                    if (UseTCAngle)
                    {
                        typeConnectionText01 = "TC";
                        typeConnectionText02 = "TC";
                    }
                    UseTCAngleReverse = ConnectionResult.UseTCAngleReverse;
                    if (UseTCAngleReverse)
                    {
                        typeConnectionText03 = "TC";
                    }
                }
            }

            // Image properties are announced only for positions that are currently visible. The
            // visibility properties themselves are announced for every position right after.
            if (DisplayedImage01Visible == Visibility.Visible)
            {
                RaisePropertiesChanged(nameof(DisplayedImage01));
            }
            if (DisplayedImage02Visible == Visibility.Visible)
            {
                RaisePropertiesChanged(nameof(DisplayedImage02));
            }
            if (DisplayedImage03Visible == Visibility.Visible)
            {
                RaisePropertiesChanged(nameof(DisplayedImage03));
            }
            if (DisplayedImage04Visible == Visibility.Visible)
            {
                RaisePropertiesChanged(nameof(DisplayedImage04));
            }

            RaisePropertiesChanged(nameof(DisplayedImage01Visible));
            RaisePropertiesChanged(nameof(DisplayedImage02Visible));
            RaisePropertiesChanged(nameof(DisplayedImage03Visible));
            RaisePropertiesChanged(nameof(DisplayedImage04Visible));
            // The plate and text fields were written directly above without notification, so these
            // calls are what make bindings read the new values.
            RaisePropertiesChanged(nameof(ThicknessOfPlate01));
            RaisePropertiesChanged(nameof(ThicknessOfPlate02));
            RaisePropertiesChanged(nameof(ThicknessOfPlate03));
            RaisePropertiesChanged(nameof(ThicknessOfPlate04));
            // Every type connection text, positions 01 to 04, is refreshed in this list.
            RaisePropertiesChanged(nameof(TypeConnectionText01));
            RaisePropertiesChanged(nameof(TypeConnectionText02));
            RaisePropertiesChanged(nameof(TypeConnectionText03));
            RaisePropertiesChanged(nameof(TypeConnectionText04));

            // The connection type properties, the warning pair and the picture size are refreshed
            // as well.
            RaisePropertiesChanged(nameof(TypeConnection01));
            RaisePropertiesChanged(nameof(TypeConnection02));
            RaisePropertiesChanged(nameof(TypeConnection03));
            RaisePropertiesChanged(nameof(TypeConnection04));
            RaisePropertiesChanged(nameof(ConnectionTextWarning));
            RaisePropertiesChanged(nameof(ConnectionTextNoWarning));
            RaisePropertiesChanged(nameof(ConnectionPictureWidth));
            RaisePropertiesChanged(nameof(ConnectionPictureHeight));
        }
        public bool UseTCAngle
        {
            get => useTCAngle;
            private set
            {
                if (useTCAngle == value)
                {
                    return;
                }

                // The TC angle changes which images are shown for positions 01 and 02. Each image
                // and its visibility is captured before the field changes so that every change
                // carries correct old and new values.
                var oldUseTCAngle = UseTCAngle;
                // Images 01 to 03 and their visibilities are sampled here, so all three positions'
                // changes are reported before UseTCAngle itself.
                var oldDisplayedImage03Visible = DisplayedImage03Visible;
                var oldDisplayedImage03 = DisplayedImage03;
                var oldDisplayedImage02Visible = DisplayedImage02Visible;
                var oldDisplayedImage02 = DisplayedImage02;
                var oldDisplayedImage01Visible = DisplayedImage01Visible;
                var oldDisplayedImage01 = DisplayedImage01;
                useTCAngle = value;
                var newDisplayedImage01 = DisplayedImage01;
                OnPropertyChanged(nameof(DisplayedImage01), oldDisplayedImage01, newDisplayedImage01);
                var newDisplayedImage01Visible = DisplayedImage01Visible;
                OnPropertyChanged(nameof(DisplayedImage01Visible), oldDisplayedImage01Visible, newDisplayedImage01Visible);
                var newDisplayedImage02 = DisplayedImage02;
                OnPropertyChanged(nameof(DisplayedImage02), oldDisplayedImage02, newDisplayedImage02);
                var newDisplayedImage02Visible = DisplayedImage02Visible;
                OnPropertyChanged(nameof(DisplayedImage02Visible), oldDisplayedImage02Visible, newDisplayedImage02Visible);
                var newDisplayedImage03 = DisplayedImage03;
                OnPropertyChanged(nameof(DisplayedImage03), oldDisplayedImage03, newDisplayedImage03);
                var newDisplayedImage03Visible = DisplayedImage03Visible;
                OnPropertyChanged(nameof(DisplayedImage03Visible), oldDisplayedImage03Visible, newDisplayedImage03Visible);
                var newUseTCAngle = UseTCAngle;
                OnPropertyChanged(nameof(UseTCAngle), oldUseTCAngle, newUseTCAngle);
            }
        }
        public bool UseTCAngleReverse
        {
            get => useTCAngleReverse;
            private set
            {
                if (useTCAngleReverse == value)
                {
                    return;
                }

                var oldUseTCAngleReverse = UseTCAngleReverse;
                // The reverse angle affects only position 03, so only that image and its
                // visibility are sampled and reported.
                var oldDisplayedImage03Visible = DisplayedImage03Visible;
                var oldDisplayedImage03 = DisplayedImage03;
                useTCAngleReverse = value;
                var newDisplayedImage03 = DisplayedImage03;
                OnPropertyChanged(nameof(DisplayedImage03), oldDisplayedImage03, newDisplayedImage03);
                var newDisplayedImage03Visible = DisplayedImage03Visible;
                OnPropertyChanged(nameof(DisplayedImage03Visible), oldDisplayedImage03Visible, newDisplayedImage03Visible);
                var newUseTCAngleReverse = UseTCAngleReverse;
                OnPropertyChanged(nameof(UseTCAngleReverse), oldUseTCAngleReverse, newUseTCAngleReverse);
            }
        }
        public bool DoubleProfile
        {
            get => doubleProfile;
            private set
            {
                if (doubleProfile == value)
                {
                    return;
                }

                var oldDoubleProfile = DoubleProfile;
                // Double profile affects only position 01, so only that image and its visibility
                // are sampled before the field changes and reported afterwards.
                var oldDisplayedImage01Visible = DisplayedImage01Visible;
                var oldDisplayedImage01 = DisplayedImage01;
                doubleProfile = value;
                var newDisplayedImage01 = DisplayedImage01;
                OnPropertyChanged(nameof(DisplayedImage01), oldDisplayedImage01, newDisplayedImage01);
                var newDisplayedImage01Visible = DisplayedImage01Visible;
                OnPropertyChanged(nameof(DisplayedImage01Visible), oldDisplayedImage01Visible, newDisplayedImage01Visible);
                var newDoubleProfile = DoubleProfile;
                OnPropertyChanged(nameof(DoubleProfile), oldDoubleProfile, newDoubleProfile);
            }
        }
    }
}
