namespace Pelvilor.Purlins.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Input;

    using MyToolkit.Storage;

    using Pelvilor.CalcController;
    using Pelvilor.CalcController.Purlins;
    using Pelvilor.Common;
    using Pelvilor.Common.Scene;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.DataModel.Snow;

    /// <summary>
    /// The variable span data view model.
    /// </summary>
    public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
    {
        /// <summary>
        /// Holds the version.
        /// </summary>
        private int version;
        private double altitude;

        private List<VariableSpan> bays;

        /// <summary>
        /// Holds the dead load.
        /// </summary>
        private double deadLoad;

        /// <summary>
        /// Holds the deflection limit.
        /// </summary>
        private double deflectionLimit;

        /// <summary>
        /// Holds the deflection limit2.
        /// </summary>
        private double deflectionLimit2;

        /// <summary>
        /// Holds the imposed load.
        /// </summary>
        private double imposedLoad;

        /// <summary>
        /// Holds the imposed load2.
        /// </summary>
        private double imposedLoad2;

        /// <summary>
        /// Holds the IsNormalForce.
        /// </summary>
        private bool isNormalForce;

        /// <summary>
        /// Holds the IsPointForce.
        /// </summary>
        private bool isPointForce;

        private bool isSecondOrder;

        private bool isSnowAccumulation;

        private bool isSnowAccumulationLeftEnd;

        private bool isSnowAccumulationRightEnd;

        /// <summary>
        /// Holds the load situation.
        /// </summary>
        private LoadSituationType loadSituation;

        /// <summary>
        /// Holds the load width.
        /// </summary>
        private double loadWidth;

        /// <summary>
        /// Holds the neglect self weight.
        /// </summary>
        private bool neglectSelfWeight;

        /// <summary>
        /// Holds the normal force.
        /// </summary>
        private double normalForce;

        /// <summary>
        /// Holds the number of bays.
        /// </summary>
        private int numberOfBays;

        private OverlapsType overlapsType;

        private StabilityRestriction purlinStability;

        /// <summary>
        /// Holds the roof angle.
        /// </summary>
        private double roofAngle;

        /// <summary>
        /// Holds the simple analysis model.
        /// </summary>
        private bool simpleAnalysisModel;

        /// <summary>
        /// Holds the snow accumulation left.
        /// </summary>
        private double snowAccuLeft;

        /// <summary>
        /// Holds the snow accumulation left length.
        /// </summary>
        private double snowAccuLeftLength;

        /// <summary>
        /// Holds the snow accumulation right.
        /// </summary>
        private double snowAccuRight;

        /// <summary>
        /// Holds the snow accumulation right length.
        /// </summary>
        private double snowAccuRightLength;

        /// <summary>
        /// Holds the snow access explicit snow accumulation left.
        /// </summary>
        private double snowAcExsdAccuLeft;

        /// <summary>
        /// Holds the snow access explicit snow accumulation left length.
        /// </summary>
        private double snowAcExsdAccuLeftLength;

        /// <summary>
        /// Holds the snow access explicit snow accumulation right.
        /// </summary>
        private double snowAcExsdAccuRight;

        /// <summary>
        /// Holds the snow access explicit snow accumulation right length.
        /// </summary>
        private double snowAcExsdAccuRightLength;

        /// <summary>
        /// Holds the snow access explicit snow accumulation first part.
        /// </summary>
        private double snowAcExsfAccuLeft;

        private double snowAcExsfAccuRight;

        private double spanStiffness;

        private double spanDeflection;

        private double snowLoad;

        private double bayWidth;

        private StiffnessesType stiffnessesType;

        private StrutsInputType strutsInputType;

        private double bayLength;

        private double bayHeight;

        private double bayInertia;

        private double[] valueArray;

        private double bayArea;

        private SandwichPanelData sandwichPanel;

        private SandwichPanelData sandwichPanelAlt;

        private bool isCalculationReady;

        private string statusText;

        private FireResistanceData fireResistance;

        private bool isFireCheckEnabled;

        private bool isLoadCaseActive;

        private bool isResultsValid;

        private bool isDesignChecked;

        private bool isInputModified;

        private bool isExportAllowed;

        private SnowDrifts leftSnowDrifts;

        private SnowDrifts rightSnowDrifts;

        private SnowLoad snowLoad2;

        private int windZoneIndex;

        private IList<WindZone> windZones;

        private int windZoneCount;

        private IList<WindZone> windZonesCopy;

        private double windPressure;

        private double snowLoadFactor;

        private SnowDrifts snowDriftOne;

        private SnowDrifts snowDriftTwo;

        private SnowDrifts snowDriftThree;

        private SnowDrifts snowDriftFour;

        private bool isSnowCheckPassed;

        private bool isWindCheckPassed;

        private bool isLoadDataLoaded;

        private List<LoadForce> loadForces;

        private CombinationsAndLoadCases combinationsAndLoadCases;

        private SameSpanDataCalculationSettings sameSpanCalculationSettings;

        private bool isCalculationRunning;

        private bool isCalculationCancelled;

        private IList<VariableSpanViewModel> spanViewModels;

        private CancellationTokenSource cancellationSource;

        private object lastSelection;

        private string filterPrefix;

        private IList<string> profileDepthCache;

        private IList<ListItemData> listItems;

        private ProgressViewModel progress;

        private ICheckResults checkResults;

        private object errorMessage;

        private IList<SpanResultsViewModel> spanResults;

        private StrutType strutType;

        private string beamWeight;

        private ICommand actionCommand;

        private Func<bool> canExecuteCheck;

        private WindSnowScene begWindSnowScene;

        private WindSnowScene endWindSnowScene;

        private SnowCombiDrawing snowCombiDrawing;

        public ICommand InfoCommand { get; }

        private string debugInfo = string.Empty;

        /// <summary>
        /// The service is created on first access to Value, not when the view model is constructed.
        /// </summary>
        private Lazy<VariableSpanFemResultsService> femResultsService = new Lazy<VariableSpanFemResultsService>();

        /// <summary>
        /// This starts at -1 rather than 0, so it differs from an unset double field.
        /// </summary>
        private double groundSnowLoad = -1d;

        /// <summary>
        /// The dialog service is cast to null explicitly so that the compiler can pick the matching
        /// base constructor overload. This view model is therefore built without a dialog service.
        /// </summary>
        public VariableSpanDataViewModel() : base(null)
        {
            // The country is read from the stored application settings and not passed in. Every
            // new instance therefore starts from whatever country was last saved.
            CountryCode countryCode = ApplicationSettings.GetSetting<CountryCode>(Pelvilor.Purlins.Settings.Set.CountryCode);
            // This runs before ApplyCountryDefaults, so the defaults are applied after the country
            // switch, never before it.
            AfterCountrySwitched(countryCode);
            ApplyCountryDefaults(countryCode);
            // The action command is created only after the country defaults are in place.
            // CanExecuteAction can therefore not be queried against fields that are still unset.
            CalculateCommand = new Prism.Commands.DelegateCommand<ActionType>(this.ExecuteAction, this.CanExecuteAction);
            this.InfoCommand = new DelegateCommand(() => OpenHelp());
            CalculationProgress = new ProgressViewModel();
            // The handler is attached only after the country calls above. Any change notifications
            // those calls raise reach no handler in this class.
            PropertyChanged += OnModelPropertyChanged2;
            // This runs last, so the values set during construction become the accepted starting
            // state rather than pending edits.
            AcceptChanges();
        }

        public int Version
        {
            get => this.version;
            set
            {
                // The guard returns before Set. Assigning the same version raises neither Version
                // nor PelvilorVersion.
                if(this.version == value) return;
                this.Set(nameof(Version), ref this.version, value);
                // The Pelvilor-prefixed property is notified only after Set has stored the new
                // value, so a binding that reads it sees the updated field.
                RaisePropertyChanged(nameof(PelvilorVersion));
            }
        }

        public double Altitude
        {
            get => this.altitude;

            set
            {
                // Doubles are compared exactly, so values that differ only by rounding still count
                // as a change. NaN never equals itself, so assigning NaN always passes the guard
                // and notifies again.
                if(this.altitude == value) return;
                this.Set(nameof(this.Altitude), ref this.altitude, value);
                this.RaisePropertyChanged(nameof(this.PelvilorAltitude));
            }
        }

        /// <summary>
        /// Gets or sets the bays.
        /// </summary>
        public List<VariableSpan> Bays
        {
            get => this.bays;

            set
            {
                // Equals on a List compares references here. Assigning a new list with the same
                // items still notifies, and changing items inside the current list raises nothing.
                if(Equals(this.bays, value)) return;
                this.Set(nameof(this.Bays), ref this.bays, value);
                // The mirror property is raised after Set, so listeners of PelvilorBayList see the
                // new list.
                RaisePropertyChanged(nameof(this.PelvilorBayList));
            }
        }

        /// <summary>
        /// Gets or sets the dead load.
        /// </summary>
        public double DeadLoad
        {
            get => this.deadLoad;

            set
            {
                // The exact double comparison means 0.0 and -0.0 count as equal, so switching
                // between them raises no notification.
                if(this.deadLoad == value) return;
                this.Set(nameof(this.DeadLoad), ref this.deadLoad, value);
                this.RaisePropertyChanged(nameof(PelvilorDeadLoad));
            }
        }

        /// <summary>
        /// Gets or sets the deflection limit.
        /// </summary>
        public double DeflectionLimit
        {
            get => this.deflectionLimit;

            set
            {
                // Only PelvilorDeflectionLimit is re-raised. The second limit has its own setter
                // and its own mirror property.
                if(this.deflectionLimit == value) return;
                this.Set(nameof(DeflectionLimit), ref this.deflectionLimit, value);
                RaisePropertyChanged(nameof(PelvilorDeflectionLimit));
            }
        }

        /// <summary>
        /// Gets or sets the deflection limit2.
        /// </summary>
        public double DeflectionLimit2
        {
            get => this.deflectionLimit2;

            set
            {
                if(this.deflectionLimit2 == value) return;
                this.Set(nameof(DeflectionLimit2), ref this.deflectionLimit2, value);
                RaisePropertyChanged(nameof(PelvilorDeflectionLimit2));
            }
        }

        /// <summary>
        /// Gets or sets the imposed load.
        /// </summary>
        public double ImposedLoad
        {
            get => this.imposedLoad;

            set
            {
                // The same pattern applies as for the other loads: the guard, then Set, then the
                // Pelvilor mirror. Dropping the last call would leave bindings to
                // PelvilorImposedLoad stale.
                if(this.imposedLoad == value) return;
                this.Set(nameof(this.ImposedLoad), ref this.imposedLoad, value);
                this.RaisePropertyChanged(nameof(this.PelvilorImposedLoad));
            }
        }

        /// <summary>
        /// Gets or sets the imposed load2.
        /// </summary>
        public double ImposedLoad2
        {
            get => this.imposedLoad2;

            set
            {
                if(this.imposedLoad2 == value) return;
                this.Set(nameof(ImposedLoad2), ref this.imposedLoad2, value);
                RaisePropertyChanged(nameof(PelvilorImposedLoad2));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is normal force.
        /// </summary>
        public bool IsNormalForce
        {
            get => this.isNormalForce;

            set
            {
                if(this.isNormalForce == value) return;
                this.Set(nameof(this.IsNormalForce), ref this.isNormalForce, value);
                RaisePropertyChanged(nameof(this.PelvilorIsNormalForce));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is point force.
        /// </summary>
        public bool IsPointForce
        {
            get => this.isPointForce;

            set
            {
                if(this.isPointForce == value) return;
                this.Set(nameof(this.IsPointForce), ref this.isPointForce, value);
                RaisePropertyChanged(nameof(this.PelvilorIsPointForce));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is second order.
        /// </summary>
        public bool IsSecondOrder
        {
            get => this.isSecondOrder;

            set
            {
                if(this.isSecondOrder == value) return;
                this.Set(nameof(this.IsSecondOrder), ref this.isSecondOrder, value);
                RaisePropertyChanged(nameof(this.PelvilorIsSecondOrder));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is snow accumulation.
        /// </summary>
        public bool IsSnowAccumulation
        {
            get => this.isSnowAccumulation;

            set
            {
                // LoadSituationTypesForComboBox is re-raised together with the flag, so the combo
                // box refreshes its choices whenever accumulation is switched on or off.
                if(this.isSnowAccumulation == value) return;
                this.Set(nameof(this.IsSnowAccumulation), ref this.isSnowAccumulation, value);
                RaisePropertyChanged(nameof(this.PelvilorIsSnowAccumulation));
                // Without this notification, the load situation list would keep showing the
                // choices from before the flag changed.
                RaisePropertyChanged(nameof(this.LoadSituationTypesForComboBox));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is snow accumulation left end.
        /// </summary>
        public bool IsSnowAccumulationLeftEnd
        {
            get => this.isSnowAccumulationLeftEnd;

            set
            {
                if(this.isSnowAccumulationLeftEnd == value) return;
                this.Set(nameof(this.IsSnowAccumulationLeftEnd), ref this.isSnowAccumulationLeftEnd, value);
                RaisePropertyChanged(nameof(this.PelvilorIsSnowAccumulationLeftEnd));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is snow accumulation right end.
        /// </summary>
        public bool IsSnowAccumulationRightEnd
        {
            get => this.isSnowAccumulationRightEnd;

            set
            {
                if(this.isSnowAccumulationRightEnd == value) return;
                this.Set(nameof(this.IsSnowAccumulationRightEnd), ref this.isSnowAccumulationRightEnd, value);
                RaisePropertyChanged(nameof(this.PelvilorIsSnowAccumulationRightEnd));
            }
        }

        /// <summary>
        /// Gets or sets the load situation.
        /// </summary>
        public LoadSituationType LoadSituation
        {
            get => this.loadSituation;

            set
            {
                // The enum comparison skips all three notifications below when the same situation
                // is selected again.
                if(this.loadSituation == value) return;
                this.Set(nameof(this.LoadSituation), ref this.loadSituation, value);
                this.RaisePropertyChanged(nameof(this.PelvilorLoadSituation));
                // The combo box items are re-raised here as well as from IsSnowAccumulation, so
                // both inputs refresh the list.
                this.RaisePropertyChanged(nameof(this.LoadSituationTypesForComboBox));
                // The visibility of the affected area input follows the load situation, so it must
                // be re-evaluated on every change.
                this.RaisePropertyChanged(nameof(this.AffectedArea_85_15Visibility));
            }
        }

        /// <summary>
        /// Gets or sets the load width.
        /// </summary>
        public double LoadWidth
        {
            get => this.loadWidth;

            set
            {
                // The guard also keeps the full refresh below from running when the same width is
                // assigned again.
                if(this.loadWidth == value) return;
                this.Set(nameof(this.LoadWidth), ref this.loadWidth, value);
                this.RaisePropertyChanged(nameof(this.PelvilorLoadWidth));
                // An empty property name tells WPF bindings that every property of this object may
                // have changed. Each change of the load width therefore re-reads all bound values,
                // which makes this the widest refresh in the class.
                this.RaisePropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether neglect self weight.
        /// </summary>
        public bool NeglectSelfWeight
        {
            get => this.neglectSelfWeight;

            set
            {
                if(this.neglectSelfWeight == value) return;
                this.Set(nameof(this.NeglectSelfWeight), ref this.neglectSelfWeight, value);
                RaisePropertyChanged(nameof(this.PelvilorNeglectSelfWeight));
            }
        }

        /// <summary>
        /// Gets or sets the normal force.
        /// </summary>
        public double NormalForce
        {
            get => this.normalForce;

            set
            {
                if(this.normalForce == value) return;
                this.Set(nameof(this.NormalForce), ref this.normalForce, value);
                this.RaisePropertyChanged(nameof(this.PelvilorNormalForce));
            }
        }

        /// <summary>
        /// Gets or sets the number of bays.
        /// </summary>
        public int NumberOfBays
        {
            get => this.numberOfBays;

            set
            {
                // The count is stored on its own. Nothing in this setter resizes or checks the
                // Bays list against it.
                if(this.numberOfBays == value) return;
                this.Set(nameof(this.NumberOfBays), ref this.numberOfBays, value);
                RaisePropertyChanged(nameof(this.PelvilorNumberOfBays));
            }
        }

        public OverlapsType OverlapsType
        {
            get => this.overlapsType;

            set
            {
                // Changing the overlaps also re-raises SafetyController and
                // InitialImperfectionVisibility. Both are read through bindings that depend on
                // this value.
                if(this.overlapsType == value) return;
                this.Set(nameof(this.OverlapsType), ref this.overlapsType, value);
                this.RaisePropertyChanged(nameof(this.PelvilorOverlapsType));
                // SafetyController is notified without its backing value being set here, so
                // bindings re-read it through its getter.
                this.RaisePropertyChanged(nameof(this.SafetyController));
                this.RaisePropertyChanged(nameof(this.InitialImperfectionVisibility));
            }
        }

        public StabilityRestriction PurlinStability
        {
            get => this.purlinStability;

            set
            {
                // The comparison uses == on StabilityRestriction. Whether that tests values or
                // references depends on that type.
                if(this.purlinStability == value) return;
                this.Set(nameof(this.PurlinStability), ref this.purlinStability, value);
                // The mirror is named PelvilorPurlinRestriction, not PelvilorPurlinStability.
                // Renaming either side breaks this notification.
                this.RaisePropertyChanged(nameof(this.PelvilorPurlinRestriction));
                // Lateral imperfection inputs are shown or hidden from the stability option, so
                // they refresh here.
                this.RaisePropertyChanged(nameof(this.LateralInitialImperfectionVisibility));
            }
        }

        /// <summary>
        /// Gets or sets the roof angle.
        /// </summary>
        public double RoofAngle
        {
            get => this.roofAngle;

            set
            {
                // The angle is stored as given, with no range check. Callers are responsible for
                // sensible values.
                if(this.roofAngle == value) return;
                this.Set(nameof(this.RoofAngle), ref this.roofAngle, value);
                this.RaisePropertyChanged(nameof(this.PelvilorRoofAngle));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether simple analysis model.
        /// </summary>
        public bool SimpleAnalysisModel
        {
            get => this.simpleAnalysisModel;

            set
            {
                if(this.simpleAnalysisModel == value) return;
                this.Set(nameof(this.SimpleAnalysisModel), ref this.simpleAnalysisModel, value);
                RaisePropertyChanged(nameof(this.PelvilorSimpleAnalysisModel));
            }
        }

        /// <summary>
        /// Gets or sets the snow accumulation left.
        /// </summary>
        public double SnowAccuLeft
        {
            get => this.snowAccuLeft;

            set
            {
                // Each snow drift setter raises only its own mirror. Related left and right values
                // are not recalculated when one of them changes.
                if(this.snowAccuLeft == value) return;
                this.Set(nameof(this.SnowAccuLeft), ref this.snowAccuLeft, value);
                this.RaisePropertyChanged(nameof(this.PelvilorSnowAccuLeft));
            }
        }

        /// <summary>
        /// Gets or sets the snow accumulation left length.
        /// </summary>
        public double SnowAccuLeftLength
        {
            get => this.snowAccuLeftLength;

            set
            {
                if(this.snowAccuLeftLength == value) return;
                this.Set(nameof(this.SnowAccuLeftLength), ref this.snowAccuLeftLength, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAccuLeftLength));
            }
        }

        /// <summary>
        /// Gets or sets the snow accumulation right.
        /// </summary>
        public double SnowAccuRight
        {
            get => this.snowAccuRight;

            set
            {
                if(this.snowAccuRight == value) return;
                this.Set(nameof(this.SnowAccuRight), ref this.snowAccuRight, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAccuRight));
            }
        }

        /// <summary>
        /// Gets or sets the snow accumulation right length.
        /// </summary>
        public double SnowAccuRightLength
        {
            get => this.snowAccuRightLength;

            set
            {
                if(this.snowAccuRightLength == value) return;
                this.Set(nameof(this.SnowAccuRightLength), ref this.snowAccuRightLength, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAccuRightLength));
            }
        }

        /// <summary>
        /// Gets or sets the snow access explicit snow accumulation left.
        /// </summary>
        public double SnowAcExsdAccuLeft
        {
            get => this.snowAcExsdAccuLeft;

            set
            {
                // The explicit accumulation values are kept apart from SnowAccuLeft and
                // SnowAccuRight. Setting one group never updates the other.
                if(this.snowAcExsdAccuLeft == value) return;
                this.Set(nameof(this.SnowAcExsdAccuLeft), ref this.snowAcExsdAccuLeft, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAcExsdAccuLeft));
            }
        }

        /// <summary>
        /// Gets or sets the snow access explicit snow accumulation left length.
        /// </summary>
        public double SnowAcExsdAccuLeftLength
        {
            get => this.snowAcExsdAccuLeftLength;

            set
            {
                if(this.snowAcExsdAccuLeftLength == value) return;
                this.Set(nameof(this.SnowAcExsdAccuLeftLength), ref this.snowAcExsdAccuLeftLength, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAcExsdAccuLeftLength));
            }
        }

        /// <summary>
        /// Gets or sets the snow access explicit snow accumulation right.
        /// </summary>
        public double SnowAcExsdAccuRight
        {
            get => this.snowAcExsdAccuRight;

            set
            {
                if(this.snowAcExsdAccuRight == value) return;
                this.Set(nameof(this.SnowAcExsdAccuRight), ref this.snowAcExsdAccuRight, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAcExsdAccuRight));
            }
        }

        /// <summary>
        /// Gets or sets the snow access explicit snow accumulation right length.
        /// </summary>
        public double SnowAcExsdAccuRightLength
        {
            get => this.snowAcExsdAccuRightLength;

            set
            {
                if(this.snowAcExsdAccuRightLength == value) return;
                this.Set(nameof(this.SnowAcExsdAccuRightLength), ref this.snowAcExsdAccuRightLength, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAcExsdAccuRightLength));
            }
        }

        /// <summary>
        /// Gets or sets the snow access explicit snow accumulation first part.
        /// </summary>
        public double SnowAcExsfAccuLeft
        {
            get => this.snowAcExsfAccuLeft;

            set
            {
                // The same guard, Set and mirror pattern as the other snow values is used.
                // PelvilorSnowAcExsfAccuLeft is the only extra notification.
                if(this.snowAcExsfAccuLeft == value) return;
                this.Set(nameof(this.SnowAcExsfAccuLeft), ref this.snowAcExsfAccuLeft, value);
                RaisePropertyChanged(nameof(this.PelvilorSnowAcExsfAccuLeft));
            }
        }
    }
}
