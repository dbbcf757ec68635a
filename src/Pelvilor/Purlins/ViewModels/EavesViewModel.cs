/*
 * Holds the editable inputs of an eaves beam check as backing fields, each exposed through a
 * property whose setter returns early on an equal value and otherwise raises OnPropertyChanged
 * with the old and new value. The constructor creates an empty EavesData model, binds Prism
 * commands to their handlers and CanExecute predicates, registers error messages, builds a
 * Validator on this instance whose ErrorsChanged feeds OnErrorsChanged, and finally calls
 * AcceptChanges. Some setters also raise changes for the derived properties Centres1, BeamLength1
 * and BeamLength2, reading their old values before the field is written. Allowed input ranges are
 * declared by validation attributes on the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Prism.Events;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;
using Pelvilor.Purlins.Project;

namespace Pelvilor.Purlins.ViewModels
{
	public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
	{
		/// <summary>
		/// Static, so one brush is shared by every instance of this view model.
		/// </summary>
		protected static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(Color.FromRgb(0, 128, 176));

		/// <summary>
		/// Passed as the last argument to the length validation attributes below; what it changes
		/// is decided inside those attributes.
		/// </summary>
		private const double DeltaLength = 1E-3;

		private readonly Pelvilor.Common.Validation.Validator validator;
		private CancellationTokenSource cancellationTokenSource;
		private SideRailsOnlineLinkData linkData;
		private SubscriptionToken eventSubscription;
		private PropertyBinder propertyBinder;
		private bool isActive;
		private SideRailsEavesBeamProjectItem eavesBeamProjectItem;
		private IList<ListItemData> cachedListItems;

		private EventHandler<DataErrorsChangedEventArgs> errorsChangedHandler;
		private double centresValue;
		private double beamLengthValue;
		private double verticalDeflectionLimitValue;
		private double verticalDeflectionLimit2Value;
		private double gutterWidthValue;
		private double gutterHeightValue;
		private double eavesLiningHeightValue;
		private double windPressureValue;
		private double windUpliftValue;
		private double roofAngleValue;
		private double distanceToSideRailsValue;
		private double gutterSelfWeightValue;
		private DelegateCommand claddingEditorCommand;
		private WallCladdingType wallCladdingType;
		private double purlinSpacing;
		private double rafterSpan;
		private bool isLoadCaseVisible;
		private bool isResultsAvailable;
		private bool isCentresValid;
		private bool isExportEnabled;
		private TalvedexSystem talvedexSystem;
		private StabilityRestriction stabilityRestriction;
		private ProgressViewModel progressViewModel;
		private string reportTitle;
		private SameSpanData sameSpanData;
		private string importFileName;
		private WindLoad windLoad;
		private ICheckResults checkResults;
		private IEnumerable<ListItemData> roofTypeItems;
		private int selectedRoofTypeIndex;
		private IEnumerable<ListItemData> fixingTypeItems;
		private int selectedFixingTypeIndex;
		private Struts struts;
		private LoadViewModel loadViewModel;
		private CombinationsAndLoadCases combinationsAndLoadCases;
		private EavesCalculationSettings calculationSettings;
		private double eavesDepthValue;
		private double ceilingHeight;
		private SandwichPanelData roofPanelData;
		private SandwichPanelData sandwichPanelDataMw;
		private FireResistanceData fireResistanceData;
		private SnowLoad snowLoad;
		private bool isExtendedInput;
		private double snowFactor;
		private bool isDriftEnabled;
		private double driftHeight;
		private bool isLeftDriftEnabled;
		private bool isRightDriftEnabled;
		private SnowDrifts leftSnowDrifts;
		private bool isLeftDriftVisible;
		private SnowDrifts rightSnowDrifts;
		private bool isRightDriftVisible;
		private SnowDrifts centreSnowDrifts;
		private WindSnowScene leftScene;
		private WindSnowScene rightScene;
		private WindSnowScene centreScene;
		private SnowCombiDrawing snowCombiDrawing;
		/// <summary>
		/// Five flags, all false until set elsewhere.
		/// </summary>
		private bool[] commandEnabledFlags = new bool[5];
		private Visibility resultsVisibility = Visibility.Collapsed;
		private readonly ISelectedResultsProvider selectedResultsProvider = new SelectedResultsProvider();
		/// <summary>
		/// Starts at -1 rather than the default 0.
		/// </summary>
		private double cachedSnowBase = -1d;

		public ICommand ActionCommand { get; }
		public ICommand ApplyRoofWindZoneCommand { get; }
		public ICommand ApplyWallWindZoneCommand { get; }

		/// <summary>
		/// The base receives null, so the model is assigned at the first line of the body, before
		/// any setup code can reach it.
		/// </summary>
		public EavesViewModel()
			: base(null)
		{
			model = new EavesData();
			InitializePrintModule(new ProgressViewModel());
			// Each command is a typed Prism command; where a second delegate is given, it decides
			// whether the command can run for the given argument.
			ActionCommand = new Prism.Commands.DelegateCommand<ActionType>(ExecuteAction, CanExecuteAction);
			ApplyRoofWindZoneCommand = new Prism.Commands.DelegateCommand<EvlatraZoneResult>(HighlightWindZone);
			ApplyWallWindZoneCommand = new Prism.Commands.DelegateCommand<EvlatraZoneResult>(SetWallWindZone);
			ImportCommand = new Prism.Commands.DelegateCommand<Modules>(OnModuleChanged);
			ImportWindCommand = new Prism.Commands.DelegateCommand<ViewState?>(CalculateWindLoad, CanEditSnowLoad);
			ReferenceCommand = new Prism.Commands.DelegateCommand<Modules>(ResetWindState, IsModuleEnabled);
			SideRailsWallLinkCommand = new DelegateCommand(LinkOnlineModule, HasNonSandwichCladding);
			CladdingEditor = new DelegateCommand(OpenCladdingEditor);
			ExportResultsCommand = new DelegateCommand(ExportCalculationToExcel);
			// Runs before the validator is built, so the error messages are in place before the
			// validator starts raising ErrorsChanged.
			RegisterPropertyErrorMessage();

			validator = new Pelvilor.Common.Validation.Validator(this);
			validator.ErrorsChanged += OnErrorsChanged;
			// Called last, after the model, commands and validator exist, so the state built here
			// is the baseline that later edits are compared against.
			AcceptChanges();
		}

		/// <summary>
		/// Custom add and remove accessors replace the compiler's default field-backed event with
		/// an explicit lock-free update of errorsChangedHandler.
		/// </summary>
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			add
			{
				EventHandler<DataErrorsChangedEventArgs> preentry;
				EventHandler<DataErrorsChangedEventArgs> entry = errorsChangedHandler;

				// Interlocked for multi-thread case
				do
				{
					preentry = entry;
					// Delegate.Combine returns a new delegate and leaves preentry untouched.
					// CompareExchange stores it only if the field still holds preentry. If another
					// thread changed the field in between, entry comes back different and the loop
					// retries on the newer list.
					EventHandler<DataErrorsChangedEventArgs> handler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(preentry, value);
					entry = Interlocked.CompareExchange(ref errorsChangedHandler, handler, preentry);
				}
				while (!ReferenceEquals(entry, preentry));
			}
			remove
			{
				EventHandler<DataErrorsChangedEventArgs> preentry;
				EventHandler<DataErrorsChangedEventArgs> entry = errorsChangedHandler;

				// Interlocked for multi-thread case
				do
				{
					preentry = entry;
					// Delegate.Remove returns the list unchanged when value is not in it, and null
					// when value was the only handler, which empties the event.
					EventHandler<DataErrorsChangedEventArgs> handler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(preentry, value);
					entry = Interlocked.CompareExchange(ref errorsChangedHandler, handler, preentry);
				}
				while (!ReferenceEquals(entry, preentry));
			}
		}

		/// <summary>
		/// Valid range is 0.2 to 5.
		/// </summary>
		[ValidateMinMax(0.2, 5, DeltaLength)]
		public double Centres
		{
			get => centresValue;
			set
			{
				// Exact floating-point equality; assigning the same value raises no notification.
				if (centresValue == value)
					return;
				var old = centresValue;
				// The derived Centres1 is read before the field changes, so its notification
				// carries the true old value.
				var old1 = Centres1;
				centresValue = value;
				// The derived property is announced before Centres itself.
				OnPropertyChanged(nameof(Centres1), old1, Centres1);
				OnPropertyChanged(nameof(Centres), old, centresValue);
			}
		}

		public double BeamLength
		{
			get => beamLengthValue;
			set
			{
				if (beamLengthValue == value)
					return;
				var old = beamLengthValue;
				// BeamLength feeds both BeamLength1 and BeamLength2, so both old values are taken
				// before the write.
				var old2 = BeamLength2;
				var old1 = BeamLength1;
				beamLengthValue = value;
				OnPropertyChanged(nameof(BeamLength1), old1, BeamLength1);
				OnPropertyChanged(nameof(BeamLength2), old2, BeamLength2);
				OnPropertyChanged(nameof(BeamLength), old, beamLengthValue);
			}
		}

		[ValidateMin(10D, DeltaLength)]
		public double VerticalDeflectionLimit
		{
			get => verticalDeflectionLimitValue;
			set
			{
				if (verticalDeflectionLimitValue == value)
					return;
				var old = verticalDeflectionLimitValue;
				// This limit only affects BeamLength1; VerticalDeflectionLimit2 plays the same
				// part for BeamLength2.
				var old1 = BeamLength1;
				verticalDeflectionLimitValue = value;
				OnPropertyChanged(nameof(BeamLength1), old1, BeamLength1);
				OnPropertyChanged(nameof(VerticalDeflectionLimit), old, verticalDeflectionLimitValue);
			}
		}

		/// <summary>
		/// Same lower bound of 10 as VerticalDeflectionLimit.
		/// </summary>
		[ValidateMin(10D, DeltaLength)]
		public double VerticalDeflectionLimit2
		{
			get => verticalDeflectionLimit2Value;
			set
			{
				if (verticalDeflectionLimit2Value == value)
					return;
				var old = verticalDeflectionLimit2Value;
				var old2 = BeamLength2;
				verticalDeflectionLimit2Value = value;
				OnPropertyChanged(nameof(BeamLength2), old2, BeamLength2);
				OnPropertyChanged(nameof(VerticalDeflectionLimit2), old, verticalDeflectionLimit2Value);
			}
		}

		/// <summary>
		/// Width and height of the gutter share the range 0.05 to 0.5.
		/// </summary>
		[ValidateMinMax(0.05, 0.5, DeltaLength)]
		public double GutterWidth
		{
			get => gutterWidthValue;
			set
			{
				if (gutterWidthValue == value)
					return;
				var old = gutterWidthValue;
				gutterWidthValue = value;
				OnPropertyChanged(nameof(GutterWidth), old, gutterWidthValue);
			}
		}

		[ValidateMinMax(0.05, 0.5, DeltaLength)]
		public double GutterHeight
		{
			get => gutterHeightValue;
			set
			{
				if (gutterHeightValue == value)
					return;
				var old = gutterHeightValue;
				gutterHeightValue = value;
				OnPropertyChanged(nameof(GutterHeight), old, gutterHeightValue);
			}
		}

		/// <summary>
		/// Range 0 to 1, so a height of zero is valid.
		/// </summary>
		[ValidateMinMax(0, 1, DeltaLength)]
		public double EavesLiningHeight
		{
			get => eavesLiningHeightValue;
			set
			{
				if (eavesLiningHeightValue == value)
					return;
				var old = eavesLiningHeightValue;
				eavesLiningHeightValue = value;
				OnPropertyChanged(nameof(EavesLiningHeight), old, eavesLiningHeightValue);
			}
		}

		/// <summary>
		/// Any non-negative surface load is valid, with no upper bound.
		/// </summary>
		[ValidateSurfaceLoad(0, double.PositiveInfinity)]
		public double WindPressure
		{
			get => windPressureValue;
			set
			{
				if (windPressureValue == value)
					return;
				var old = windPressureValue;
				windPressureValue = value;
				OnPropertyChanged(nameof(WindPressure), old, windPressureValue);
			}
		}

		/// <summary>
		/// Same non-negative, unbounded rule as WindPressure.
		/// </summary>
		[ValidateSurfaceLoad(0, double.PositiveInfinity)]
		public double WindUplift
		{
			get => windUpliftValue;
			set
			{
				if (windUpliftValue == value)
					return;
				var old = windUpliftValue;
				windUpliftValue = value;
				OnPropertyChanged(nameof(WindUplift), old, windUpliftValue);
			}
		}

		/// <summary>
		/// Carries no validation attribute, so any angle is accepted here.
		/// </summary>
		public double RoofAngle
		{
			get => roofAngleValue;
			set
			{
				if (roofAngleValue == value)
					return;
				var old = roofAngleValue;
				roofAngleValue = value;
				OnPropertyChanged(nameof(RoofAngle), old, roofAngleValue);
			}
		}

		/// <summary>
		/// Lower bound 0.5 only, with no maximum.
		/// </summary>
		[ValidateMin(0.5, DeltaLength)]
		public double DistanceToSideRails
		{
			get => distanceToSideRailsValue;
			set
			{
				if (distanceToSideRailsValue == value)
					return;
				var old = distanceToSideRailsValue;
				distanceToSideRailsValue = value;
				OnPropertyChanged(nameof(DistanceToSideRails), old, distanceToSideRailsValue);
			}
		}

		/// <summary>
		/// Non-negative, unbounded surface load, like the wind values.
		/// </summary>
		[ValidateSurfaceLoad(0,double.PositiveInfinity)]
		public double GutterSelfWeight
		{
			get => gutterSelfWeightValue;
			set
			{
				if (gutterSelfWeightValue == value)
					return;
				var old = gutterSelfWeightValue;
				gutterSelfWeightValue = value;
				OnPropertyChanged(nameof(GutterSelfWeight), old, gutterSelfWeightValue);
			}
		}

		public DelegateCommand CladdingEditor
		{
			get => claddingEditorCommand;
			set
			{
				// Static object.Equals accepts null on either side, so clearing or setting the
				// command from null does not throw.
				if (Equals(claddingEditorCommand, value))
					return;
				var old = claddingEditorCommand;
				claddingEditorCommand = value;
				OnPropertyChanged(nameof(CladdingEditor), old, claddingEditorCommand);
			}
		}
	}
}
