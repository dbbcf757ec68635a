/*
 * Holds the inputs of a same-span purlin calculation as bindable properties, together with the
 * commands, progress, scene and results objects the screen uses. The constructor builds the
 * commands, creates the progress model, registers property error messages and calls AcceptChanges,
 * then binds BayLength and TalvedexSystem into the profiles layout and subscribes to its own and
 * the communication service's PropertyChanged events. Every property setter shown returns early
 * when the new value equals the stored field, and otherwise passes the field, the value and a
 * lambda naming the property to Set.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Prism.Events;
using Prism.Commands;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using PrideZa.Diagnostics;
using System.Threading;
using Pelvilor.DataModel.Wind;
using System.Reflection;
using Pelvilor.Common.Scene;
using System.Windows.Media;
using Pelvilor.CalcController;
using CommonServiceLocator;
using Pelvilor.CalcController.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Models;
using Pelvilor.CalcController.Results;
using System.Windows.Controls;
using Pelvilor.Common.FireResistance;
using System.Collections;
using System.ComponentModel;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Model for view of purlins
    /// </summary>
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        private int versionValue;
        private double bayLength;
        private int baysCount;
        private double deadLoad;
        private double deflectionLimit;
        private double deflectionLimit2;
        private bool doubleProfile;
        private bool doubleSpanArrangement;
        private double imposedLoad;
        private double imposedLoad2;
        private bool isExtendedInput;
        private double loadWidth;
        private bool isNormalForce;
        private double normalForce;
        private StabilityRestriction purlinStability;
        private double roofAngle;
        private RoofType roofType;
        private double snowLoad;
        private double snowLoadAcc2;
        private bool isSnowLoadAc;
        private bool isSnowLoadAcc1;
        private bool isSnowLoadAcc2;
        private double snowLoadAc;
        private Struts struts;
        private double stiffenerValue;
        private TalvedexSystem talvedexSystem;
        private double displayPressure;
        private double displaySuction;
        private string profileNameValue;
        private SameSpanDataExtended[] extendedData;
        private SameSpanDataCalculationSettings calculationSettings;
        private Pelvilor.DataModel.Wind.WindLoad windData;
        private Pelvilor.DataModel.Snow.SnowLoad snowData;
        private bool calculateWindLoad;
        private bool isValidWindCalculated;
        private Pelvilor.DataModel.SandwichPanelData sandwichPanelData1;
        private Pelvilor.DataModel.SandwichPanelData sandwichPanelData2;
        private string panelNote;
        private Pelvilor.DataModel.FireResistanceData fireResistanceData;
        private bool isFireFlag;
        private SnowDrifts snowDrifts;
        private bool isDriftFlagA;
        private SnowDrifts snowDrifts2;
        private bool isDriftFlagB;
        private SnowDrifts snowDrifts3;
        private int numberOfWindZonesUplift;
        private List<Pelvilor.DataModel.Purlins.WindZone> windZones1;
        private bool calculateWindLoad3;
        private bool calculateWindLoad2;
        private int numberOfWindZonesUplift2;
        private List<Pelvilor.DataModel.Purlins.WindZone> windZones2;
        private int numberOfWindZonesPressure;
        private List<Pelvilor.DataModel.Purlins.WindZone> windZones3;
        private int numberOfWindZonesPressure2;
        private List<Pelvilor.DataModel.Purlins.WindZone> windZones4;
        private bool isExtendedOptimization;
        private bool firstStartExtendedInput;
        private bool isLoadForces;
        private List<LoadForce> loadForces;
        private CombinationsAndLoadCases combinationsAndLoadCases;
        private Pelvilor.DataModel.Wind.WindLoad referencedWindData;
        private const double DeltaLength = 0.001;
        private IEnumerable<ListItemData> listItems;
        private ICheckResults checkResults;
        private Visibility resultsVisibility;
        private WindSnowScene windSnowScene1;
        private WindSnowScene windSnowScene2;
        private WindSnowScene windSnowScene3;
        private WindSnowScene windSnowScene4;
        private WindSnowScene windSnowScene5;
        private ProgressViewModel progressViewModel;
        private SnowCombiDrawing snowCombiDrawing;
        private ICommand actionCommand;
        private CancellationTokenSource cancellationSource;
        private IEnumerable<string> namesList;
        private ICollectionView collectionView;
        private IList<ListItemData> listItems2;
        private string errorAngle;

        /// <summary>
        /// A single static brush shared by every instance of the view model, built once from the
        /// RGB values 0, 128 and 176.
        /// </summary>
        private static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(Color.FromRgb(0, 128, 176));
        /// <summary>
        /// Lazy&lt;T&gt; builds the results service with its parameterless constructor only when
        /// Value is first read, so a view model that never asks for FEM results never creates one.
        /// </summary>
        private readonly Lazy<CalcController.Purlins.SameSpanFemResultsService> femResultsService = new Lazy<CalcController.Purlins.SameSpanFemResultsService>();
        /// <summary>
        /// Starts with five entries, all false; this initializer fixes the array length at five.
        /// </summary>
        private bool[] previousStruts = { false, false, false, false, false };
        /// <summary>
        /// Field initializers run before the constructor body, so this layout object already exists
        /// when profilesLayoutBinder is built in the constructor.
        /// </summary>
        private ProfilesLayoutModel profilesLayout = new ProfilesLayoutModel();
        /// <summary>
        /// Readonly and assigned only in the constructor, so the binder lives exactly as long as
        /// this view model.
        /// </summary>
        private readonly PropertyBinder profilesLayoutBinder;

        /// <summary>
        /// Starts at -1 rather than 0, so its initial value differs from every non-negative width.
        /// </summary>
        private double loadWidth2 = -1;

        /// <summary>
        /// Created once per view model and never replaced, since the field is readonly.
        /// </summary>
        private readonly CalcController.Results.ISelectedResultsProvider selectedResults =
            new CalcController.Results.SelectedResultsProvider();

        private string emptyText = string.Empty;

        /// <summary>
        /// Defaults to the Roof pick model until something assigns another value.
        /// </summary>
        private EvlatraPickModel pickModel = EvlatraPickModel.Roof;
        private bool isEnabledFlag = true;

        /// <summary>
        /// The base constructor receives null, so every piece of state the screen needs is created
        /// here or in the field initializers.
        /// </summary>
        public SameSpanViewModel()
            : base(null)
        {
            // CanAction gates ActionCommand, so the bound controls enable and disable with
            // it instead of each checking state on its own.
            ActionCommand = new DelegateCommand<ActionType>(OptionsAction, CanAction);
            // These three commands are built without a can-execute delegate, so Prism treats them
            // as always executable; each one maps its parameter type (BayType, EvlatraZoneResult
            // or string) straight to its handler.
            ExportResultsCommand = new DelegateCommand<BayType>(WriteSameSpanReport);
            ApplyRoofWindZoneCommand = new DelegateCommand<EvlatraZoneResult>(HighlightZone);
            BreakCommand = new DelegateCommand<string>(CancelOperation);
            Progress = new ProgressViewModel();
            RegisterPropertyErrorMessage();
            // Runs after the error messages are registered and before any handler is attached, so
            // the values present at this point form the accepted baseline.
            AcceptChanges();
            // The profiles layout shows the overlaps of the screen's bay length and system.
            profilesLayoutBinder = new PropertyBinder(this, (object)ProfilesLayout).Bind("BayLength", "BayLength").Bind("System", "TalvedexSystem");
            // Attached only after the binder and the baseline are in place, so property changes
            // raised by the steps above never reach OnSourcePropertyChanged2.
            PropertyChanged += OnSourcePropertyChanged2;
            // Subscribing to ComunicationService's event makes that service hold a reference to
            // this view model for as long as the handler stays attached.
            ComunicationService.PropertyChanged += OnSourcePropertyChanged;
        }

        /// <summary>
        /// Inside a static field initializer, GetCurrentMethod returns this type's static
        /// initializer, so the single logger shared by all instances is keyed to SameSpanViewModel.
        /// </summary>
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger(MethodBase.GetCurrentMethod());
        #region Properties

        /// <summary>
        /// The early return means that assigning the current value never reaches Set; only a real
        /// change goes through it.
        /// </summary>
        public int Version
        {
            get => versionValue;
            set
            {
                if (versionValue == value)
                    return;
                Set(() => Version, ref versionValue, value);
            }
        }

        /// <summary>
        /// BayLength is one of the two names passed to profilesLayoutBinder in the constructor,
        /// where it is paired with the layout's own BayLength property.
        /// </summary>
        public double BayLength
        {
            get => bayLength;
            set
            {
                if (bayLength == value)
                    return;
                Set(() => BayLength, ref bayLength, value);
            }
        }

        public int BaysCount
        {
            get => baysCount;
            set
            {
                if (baysCount == value)
                    return;
                Set(() => BaysCount, ref baysCount, value);
            }
        }

        /// <summary>
        /// Doubles are compared exactly, so a value that differs from the stored one only in its
        /// last bit still counts as a change and reaches Set.
        /// </summary>
        public double DeadLoad
        {
            get => deadLoad;
            set
            {
                if (deadLoad == value)
                    return;
                Set(() => DeadLoad, ref deadLoad, value);
            }
        }

        /// <summary>
        /// Because NaN never equals NaN, assigning NaN a second time passes the early return and
        /// reaches Set again, unlike any other repeated value.
        /// </summary>
        public double DeflectionLimit
        {
            get => deflectionLimit;
            set
            {
                if (deflectionLimit == value)
                    return;
                var retVal = Set(() => DeflectionLimit, ref deflectionLimit, value);
            }
        }

        public double DeflectionLimit2
        {
            get => deflectionLimit2;
            set
            {
                if (deflectionLimit2 == value)
                    return;
                var retVal = Set(() => DeflectionLimit2, ref deflectionLimit2, value);
            }
        }

        public bool DoubleProfile
        {
            get => doubleProfile;
            set
            {
                if (doubleProfile == value)
                    return;
                Set(() => DoubleProfile, ref doubleProfile, value);
            }
        }

        /// <summary>
        /// A bool setter only ever reaches Set when the flag actually flips.
        /// </summary>
        public bool DoubleSpanArrangement
        {
            get => doubleSpanArrangement;
            set
            {
                if (doubleSpanArrangement == value)
                    return;
                Set(() => DoubleSpanArrangement, ref doubleSpanArrangement, value);
            }
        }

        public double ImposedLoad
        {
            get => imposedLoad;
            set
            {
                if (imposedLoad == value)
                    return;
                Set(() => ImposedLoad, ref imposedLoad, value);
            }
        }

        public double ImposedLoad2
        {
            get => imposedLoad2;
            set
            {
                if (imposedLoad2 == value)
                    return;
                Set(() => ImposedLoad2, ref imposedLoad2, value);
            }
        }

        public bool IsExtendedInput
        {
            get => isExtendedInput;
            set
            {
                if (isExtendedInput == value)
                    return;
                Set(() => IsExtendedInput, ref isExtendedInput, value);
            }
        }

        /// <summary>
        /// This setter touches only loadWidth; the separate loadWidth2 field keeps its own value,
        /// starting at -1.
        /// </summary>
        public double LoadWidth
        {
            get => loadWidth;
            set
            {
                if (loadWidth == value)
                    return;
                Set(() => LoadWidth, ref loadWidth, value);
            }
        }

        public bool IsNormalForce
        {
            get => isNormalForce;

            set
            {
                if (isNormalForce == value)
                    return;
                Set(() => IsNormalForce, ref isNormalForce, value);
            }
        }
        public double NormalForce
        {
            get => normalForce;

            set
            {
                if (normalForce == value)
                    return;
                Set(() => NormalForce, ref normalForce, value);
            }
        }

        /// <summary>
        /// Enum values are compared by their underlying number, so the early return works the same
        /// way as it does for the numeric properties.
        /// </summary>
        public StabilityRestriction PurlinStability
        {
            get => purlinStability;
            set
            {
                if (purlinStability == value)
                    return;
                Set(() => PurlinStability, ref purlinStability, value);
            }
        }

        /// <summary>
        /// Exact double comparison applies here too, so an angle that is recomputed and lands a
        /// rounding step away from the stored one is treated as new.
        /// </summary>
        public double RoofAngle
        {
            get => roofAngle;
            set
            {

                if (roofAngle == value)
                    return;
                var retVal = Set(() => RoofAngle, ref roofAngle, value);
            }
        }

        /// <summary>
        /// RoofType names both the property and its enum type; inside the getter and setter the
        /// name resolves to the field roofType, which holds the current choice.
        /// </summary>
        public RoofType RoofType
        {
            get => roofType;
            set
            {
                if (roofType == value)
                    return;
                Set(() => RoofType, ref roofType, value);
            }
        }

        public double SnowLoad
        {
            get => snowLoad;
            set
            {
                if (snowLoad == value)
                    return;
                Set(() => SnowLoad, ref snowLoad, value);
            }
        }

        /// <summary>
        /// The lambda passes Set the property name SnowLoadAcc_2, not the field name snowLoadAcc2,
        /// so bindings and change listeners must use the underscored name.
        /// </summary>
        public double SnowLoadAcc_2
        {
            get => snowLoadAcc2;
            set
            {
                if (snowLoadAcc2 == value)
                    return;
                Set(() => SnowLoadAcc_2, ref snowLoadAcc2, value);
            }
        }

        public bool IsSnowLoadAc
        {
            get => isSnowLoadAc;
            set
            {
                if (isSnowLoadAc == value)
                    return;
                Set(() => IsSnowLoadAc, ref isSnowLoadAc, value);
            }
        }

        /// <summary>
        /// As with SnowLoadAcc_2, the name seen by Set and by bindings is IsSnowLoadAcc_1, with its
        /// underscore, while the backing field is isSnowLoadAcc1.
        /// </summary>
        public bool IsSnowLoadAcc_1
        {
            get => isSnowLoadAcc1;
            set
            {
                if (isSnowLoadAcc1 == value)
                    return;
                Set(() => IsSnowLoadAcc_1, ref isSnowLoadAcc1, value);
            }
        }

        public bool IsSnowLoadAcc_2
        {
            get => isSnowLoadAcc2;
            set
            {
                if (isSnowLoadAcc2 == value)
                    return;
                Set(() => IsSnowLoadAcc_2, ref isSnowLoadAcc2, value);
            }
        }

        /// <summary>
        /// SnowLoadAc pairs with the IsSnowLoadAc flag above, but the two setters are independent:
        /// changing one never changes the other here.
        /// </summary>
        public double SnowLoadAc
        {
            get => snowLoadAc;
            set
            {
                if (snowLoadAc == value)
                    return;
                Set(() => SnowLoadAc, ref snowLoadAc, value);
            }
        }

        #endregion
    }
}
