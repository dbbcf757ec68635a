/*
 * Holds the inputs of the cantilever purlin screen as change-notifying properties and runs the
 * calculation, report, snow, sandwich-panel, options and combination dialogs from them. SetModel
 * loads a CantileverData object into the backing fields, and GetModel writes the properties back
 * onto that same object, which the calculation, report and dialogs then read. ValidateProperty
 * runs one registered check per changed property. OnPropertyChanged, subscribed once the defaults
 * are in place, rebuilds the profile lists, raises strut counts to the span's minimum and drops
 * Results for most input changes. OnCalculate takes the model on the UI thread, runs
 * CantileverController on a background task with progress and a cancellation source stored on
 * Progress, then publishes the results. The lazily created FEM results service is shared by the
 * calculation, SetResults and the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using Instances;

using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Report;
using Pelvilor.Common.SandwichPanel;
using Pelvilor.Common.Tabs;
using static Pelvilor.Common.UnitConverters;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.Purlins.Project;
using Pelvilor.Purlins.Views.Cantilever;
using Pelvilor.Resources.Properties;
using Prism.Commands;

using static System.Math;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class CantileverViewModel : ModuleViewModel<CantileverData>
    {
	/// <summary>
	/// Passed as the tolerance to the length range checks in ValidateProperty and to IsGreater for
	/// the force maxima, so every length and force bound in this class uses the same tolerance.
	/// </summary>
	private const double DeltaLength = 0.001;

	/// <summary>
	/// The backing fields match the CantileverData fields one to one. SetModel writes them
	/// directly, skipping the setters, and GetModel reads them back through the properties, so a
	/// field added here must be added to both methods or it is lost when data is saved or loaded.
	/// </summary>
	private TalvedexSystem _PurlinSystem;
	private string _Profile;
	private double _Lspan;
	private double _Lcant;
	private int _BaysCount;
	private bool _IsReinforcement;
	private double _ReinforcementEndPosition;
	private double _Centres;
	private double _Slope;
	private double _SpanDeflectionLimit;
	private double _SpanDeflectionLimit2;
	private double _CantDeflectionLimit;
	private double _CantDeflectionLimit2;
	private int _StrutsSecondBay;
	private int _StrutsFirstBay;
	private int _StrutsCant;
	private CantileverStabilityRestriction _CantStabilityRestriction;
	private double _Altitude;
	private double _NormalForce;
	private double _DeadLoad;
	private double _ImposedLoad;
	private double _ImposedLoad2;
	private double _SupplementaryLoad;
	private double _SnowLoad;
	private SnowLoad _SnowData;
	private bool _IsSnowExtended;
	private double _SnowAccu;
	private double _SnowAccuLength;
	private double _SnowAcExsdAccu;
	private double _SnowAcExsdAccuLength;
	private double _SnowAcExsf;
	private double _SnowAcExsfAccu;
	private double _SnowAcExsfAccuLength;
	private bool _IsSnowLoadAccidental;
	private double _SnowLoadAccidental;
	private double _SnowLoadAccidentalEnd;
	private double _SnowAccidentalLength;
	private bool _IsSnowLoadAccidental2;
	private double _SnowLoadAccidental2;
	private double _SnowLoadAccidentalEnd2;
	private double _SnowAccidentalLength2;
	private bool _IsWindExtended;
	private double _WindPressure;
	private double _WindPressureEnd;
	private double _WindPressureEndLength;
	private double _WindUplift;
	private double _WindUpliftEnd;
	private double _WindUpliftEndLength;
	private string _ProjectNote;
	private CantileverCalculationSettings _CalculationSettings;
	private StabilityRestriction _PurlinStability;
	private SandwichPanelData _SandwichPanelDataPUR;
	private SandwichPanelData _SandwichPanelDataMW;
	private bool _IsNormalForce;
	private bool _IsPointForce;
	private double _PointForce;
	private string _ReferenceHeight;
	private CombinationsAndLoadCases _CombinationsAndLoadCases;

	/// <summary>
	/// Lazily built views for the profile and reference-height pickers. OnPropertyChanged sets them
	/// back to null, so the next read of Profiles or ReferenceHeights rebuilds them for the current
	/// height or system.
	/// </summary>
	private ICollectionView _Profiles;
	private ICollectionView _ReferenceHeights;
	private ProgressViewModel _Progress;
	/// <summary>
	/// Null until a calculation finishes or SetResults is called. Most input changes set it back to
	/// null at the end of OnPropertyChanged, and the BriefReport action is enabled only while it is
	/// set.
	/// </summary>
	private ICheckResults _Results;
	private Visibility _ResultsVisibility;
	/// <summary>
	/// Cache for StrutsSpans. OnPropertyChanged clears it when Lspan changes so that the enabled
	/// flags follow the new span.
	/// </summary>
	private IList<ListItemData> _StrutsSpans;
	/// <summary>
	/// Created on the first read of Value by BeginCalculate, SetResults or OnReport. That one
	/// instance is then handed to all three, so a report reads the FEM results stored by the last
	/// calculation or SetResults.
	/// </summary>
	private Lazy<CantileverFemResultsService> _FemResults = new Lazy<CantileverFemResultsService>();

	/// <summary>
	/// The base receives a null dialog service, and this class fetches IDialogService from
	/// ServiceLocator when it needs one. Defaults are applied for CR before Progress exists, so the
	/// null-conditional call in InitializeViewModel drops any profile-initialization message raised
	/// during construction.
	/// </summary>
	public CantileverViewModel() : base(default(IDialogService))
	{
	    InitializeViewModel(CountryCode.CR);
	    Progress = new ProgressViewModel();
	    ResultsVisibility = Visibility.Collapsed;
	    // CanOnAction decides per ActionType whether the command is enabled, and OnAction carries
	    // it out.
	    ActionCommand = new DelegateCommand<ActionType>(OnAction, CanOnAction);
	    ExportResultsCommand = new DelegateCommand<BayType>(OnExportResults);

	    RegisterPropertyErrorMessage();
	    AcceptChanges();
	    // Subscribing last keeps the default assignments above out of OnPropertyChanged, so they
	    // neither drop results nor raise strut counts. From here on, every notified change passes
	    // through the handler.
	    PropertyChanged += OnPropertyChanged;
	}

	/// <summary>
	/// Each setter in this class follows the same pattern: an equal value returns at once, so Set
	/// receives only a different value. For double properties the == test is exact, and NaN never
	/// equals itself, so assigning NaN always reaches Set. A change of PurlinSystem makes
	/// OnPropertyChanged rebuild the reference heights and adjust the reinforcement.
	/// </summary>
	public TalvedexSystem PurlinSystem
	{
	    get => _PurlinSystem;
	    set
	    {
		if (_PurlinSystem == value) return;
		Set(nameof(PurlinSystem), ref _PurlinSystem, value);
	    }
	}

	/// <summary>
	/// Compared ordinally, so names that differ only in letter case count as different. When the
	/// current profile is not in the filtered list, the Profiles getter overwrites the backing
	/// field directly, without passing through this setter.
	/// </summary>
	public string Profile
	{
	    get => _Profile;
	    set
	    {
		if (string.Equals(_Profile, value, StringComparison.Ordinal)) return;
		Set(nameof(Profile), ref _Profile, value);
	    }
	}

	/// <summary>
	/// Checked by SameSpanViewModel.ValidateBayLength for the current PurlinSystem. It sets the
	/// strut minimum, SpanLimitDeflection, the upper bound for Lcant, and together with Lcant the
	/// cap on drift and extended-wind lengths.
	/// </summary>
	public double Lspan
	{
	    get => _Lspan;
	    set
	    {
		if (_Lspan == value) return;
		Set(nameof(Lspan), ref _Lspan, value);
	    }
	}

	/// <summary>
	/// Checked against 0.6 to 0.6 × Lspan unless the no-standard-validation flag is set. It also
	/// feeds CantLimitDeflection and the total length, Lspan + Lcant, that caps the drift lengths.
	/// </summary>
	public double Lcant
	{
	    get => _Lcant;
	    set
	    {
		if (_Lcant == value) return;
		Set(nameof(Lcant), ref _Lcant, value);
	    }
	}

	/// <summary>
	/// In the code shown, BaysCount is only copied to and from the model. No check or dependent
	/// property reads it.
	/// </summary>
	public int BaysCount
	{
	    get => _BaysCount;
	    set
	    {
		if (_BaysCount == value) return;
		Set(nameof(BaysCount), ref _BaysCount, value);
	    }
	}

	/// <summary>
	/// When PurlinSystem changes to anything but Butt while this is on, OnPropertyChanged pins
	/// ReinforcementEndPosition to one third.
	/// </summary>
	public bool IsReinforcement
	{
	    get => _IsReinforcement;
	    set
	    {
		if (_IsReinforcement == value) return;
		Set(nameof(IsReinforcement), ref _IsReinforcement, value);
	    }
	}

	/// <summary>
	/// Defaults to 1.0. It is forced to 1/3 for systems other than Butt while reinforcement is on,
	/// and the comparison uses a 1e-10 tolerance, so a value already at 1/3 is left alone.
	/// </summary>
	public double ReinforcementEndPosition
	{
	    get => _ReinforcementEndPosition;
	    set
	    {
		if (_ReinforcementEndPosition == value) return;
		Set(nameof(ReinforcementEndPosition), ref _ReinforcementEndPosition, value);
	    }
	}

	/// <summary>
	/// Checked against 0.2 to 5 unless the no-standard-validation flag is set.
	/// </summary>
	public double Centres
	{
	    get => _Centres;
	    set
	    {
		if (_Centres == value) return;
		Set(nameof(Centres), ref _Centres, value);
	    }
	}

	/// <summary>
	/// Stored in radians and checked against ±25 degrees after conversion.
	/// </summary>
	public double Slope
	{
	    get => _Slope;
	    set
	    {
		if (_Slope == value) return;
		Set(nameof(Slope), ref _Slope, value);
	    }
	}

	/// <summary>
	/// Divisor of SpanLimitDeflection. Validation requires at least 10, and a change raises
	/// SpanLimitDeflection so the view reads the new ratio.
	/// </summary>
	public double SpanDeflectionLimit
	{
	    get => _SpanDeflectionLimit;
	    set
	    {
		if (_SpanDeflectionLimit == value) return;
		Set(nameof(SpanDeflectionLimit), ref _SpanDeflectionLimit, value);
	    }
	}

	/// <summary>
	/// Checked for a minimum of 10, and raised to 10 in OnOpened when the stored value is lower.
	/// </summary>
	public double SpanDeflectionLimit2
	{
	    get => _SpanDeflectionLimit2;
	    set
	    {
		if (_SpanDeflectionLimit2 == value) return;
		Set(nameof(SpanDeflectionLimit2), ref _SpanDeflectionLimit2, value);
	    }
	}

	/// <summary>
	/// Divisor of CantLimitDeflection, with the same minimum of 10 as the span limit.
	/// </summary>
	public double CantDeflectionLimit
	{
	    get => _CantDeflectionLimit;
	    set
	    {
		if (_CantDeflectionLimit == value) return;
		Set(nameof(CantDeflectionLimit), ref _CantDeflectionLimit, value);
	    }
	}

	public double CantDeflectionLimit2
	{
	    get => _CantDeflectionLimit2;
	    set
	    {
		if (_CantDeflectionLimit2 == value) return;
		Set(nameof(CantDeflectionLimit2), ref _CantDeflectionLimit2, value);
	    }
	}

	/// <summary>
	/// Allowed 0 to 4. When Lspan grows past a threshold, OnPropertyChanged raises it to the new
	/// minimum.
	/// </summary>
	public int StrutsSecondBay
	{
	    get => _StrutsSecondBay;
	    set
	    {
		if (_StrutsSecondBay == value) return;
		Set(nameof(StrutsSecondBay), ref _StrutsSecondBay, value);
	    }
	}

	/// <summary>
	/// Same rules as StrutsSecondBay: allowed 0 to 4, and raised to the span's strut minimum.
	/// </summary>
	public int StrutsFirstBay
	{
	    get => _StrutsFirstBay;
	    set
	    {
		if (_StrutsFirstBay == value) return;
		Set(nameof(StrutsFirstBay), ref _StrutsFirstBay, value);
	    }
	}

	/// <summary>
	/// Allowed 0 to 2. Unlike the bay struts, it is not tied to the span minimum.
	/// </summary>
	public int StrutsCant
	{
	    get => _StrutsCant;
	    set
	    {
		if (_StrutsCant == value) return;
		Set(nameof(StrutsCant), ref _StrutsCant, value);
	    }
	}

	/// <summary>
	/// In the code shown, it is only copied to and from the model.
	/// </summary>
	public CantileverStabilityRestriction CantStabilityRestriction
	{
	    get => _CantStabilityRestriction;
	    set
	    {
		if (_CantStabilityRestriction == value) return;
		Set(nameof(CantStabilityRestriction), ref _CantStabilityRestriction, value);
	    }
	}

	/// <summary>
	/// Only copied to and from the model here. The altitude used by the combination dialog and the
	/// load case synopsis is SnowData.Altitude.
	/// </summary>
	public double Altitude
	{
	    get => _Altitude;
	    set
	    {
		if (_Altitude == value) return;
		Set(nameof(Altitude), ref _Altitude, value);
	    }
	}

	/// <summary>
	/// Allowed 0 to 50000. IsNormalForce defaults to false for each country.
	/// </summary>
	public double NormalForce
	{
	    get => _NormalForce;
	    set
	    {
		if (_NormalForce == value) return;
		Set(nameof(NormalForce), ref _NormalForce, value);
	    }
	}

	/// <summary>
	/// Must be at least 50, with no upper bound. It defaults to 270.
	/// </summary>
	public double DeadLoad
	{
	    get => _DeadLoad;
	    set
	    {
		if (_DeadLoad == value) return;
		Set(nameof(DeadLoad), ref _DeadLoad, value);
	    }
	}

	public double ImposedLoad
	{
	    get => _ImposedLoad;
	    set
	    {
		if (_ImposedLoad == value) return;
		Set(nameof(ImposedLoad), ref _ImposedLoad, value);
	    }
	}

	/// <summary>
	/// Shown only for FI, through IsVisisbleImposedLoad2. ValidateProperty has no check registered
	/// for it.
	/// </summary>
	public double ImposedLoad2
	{
	    get => _ImposedLoad2;
	    set
	    {
		if (_ImposedLoad2 == value) return;
		Set(nameof(ImposedLoad2), ref _ImposedLoad2, value);
	    }
	}

	public double SupplementaryLoad
	{
	    get => _SupplementaryLoad;
	    set
	    {
		if (_SupplementaryLoad == value) return;
		Set(nameof(SupplementaryLoad), ref _SupplementaryLoad, value);
	    }
	}

	/// <summary>
	/// Set from the snow dialog rounded to whole units. OnSnowLoadAction also subtracts gKrit ×
	/// SnowLoad from the combination maximum, so this value must be current before the dialog
	/// opens.
	/// </summary>
	public double SnowLoad
	{
	    get => _SnowLoad;
	    set
	    {
		if (_SnowLoad == value) return;
		Set(nameof(SnowLoad), ref _SnowLoad, value);
	    }
	}

	/// <summary>
	/// The static Equals compares references unless SnowLoad overrides Equals. Changes made through
	/// SnowData's own members, as in InitializeViewModel and CombinationSettings, do not pass
	/// through this setter.
	/// </summary>
	public SnowLoad SnowData
	{
	    get => _SnowData;
	    set
	    {
		if (Equals(_SnowData, value)) return;
		Set(nameof(SnowData), ref _SnowData, value);
	    }
	}

	/// <summary>
	/// Turning this on makes SnowAccuLength subject to its range check, and ValidateProperty raises
	/// SnowAccuLength so that the check runs again.
	/// </summary>
	public bool IsSnowExtended
	{
	    get => _IsSnowExtended;
	    set
	    {
		if (_IsSnowExtended == value) return;
		Set(nameof(IsSnowExtended), ref _IsSnowExtended, value);
	    }
	}

	/// <summary>
	/// Drift end value, which must not be negative. The snow dialog sets it from Drifts_s2.
	/// </summary>
	public double SnowAccu
	{
	    get => _SnowAccu;
	    set
	    {
		if (_SnowAccu == value) return;
		Set(nameof(SnowAccu), ref _SnowAccu, value);
	    }
	}

	/// <summary>
	/// Checked against 0 to Lspan + Lcant only while IsSnowExtended is on.
	/// </summary>
	public double SnowAccuLength
	{
	    get => _SnowAccuLength;
	    set
	    {
		if (_SnowAccuLength == value) return;
		Set(nameof(SnowAccuLength), ref _SnowAccuLength, value);
	    }
	}

	/// <summary>
	/// The SnowAcExsd and SnowAcExsf values are only copied to and from the model here.
	/// IsExsdVisible is true for At and CZ, and IsExsfVisible for At and DE.
	/// </summary>
	public double SnowAcExsdAccu
	{
	    get => _SnowAcExsdAccu;
	    set
	    {
		if (_SnowAcExsdAccu == value) return;
		Set(nameof(SnowAcExsdAccu), ref _SnowAcExsdAccu, value);
	    }
	}

	public double SnowAcExsdAccuLength
	{
	    get => _SnowAcExsdAccuLength;
	    set
	    {
		if (_SnowAcExsdAccuLength == value) return;
		Set(nameof(SnowAcExsdAccuLength), ref _SnowAcExsdAccuLength, value);
	    }
	}

	public double SnowAcExsf
	{
	    get => _SnowAcExsf;
	    set
	    {
		if (_SnowAcExsf == value) return;
		Set(nameof(SnowAcExsf), ref _SnowAcExsf, value);
	    }
	}

	public double SnowAcExsfAccu
	{
	    get => _SnowAcExsfAccu;
	    set
	    {
		if (_SnowAcExsfAccu == value) return;
		Set(nameof(SnowAcExsfAccu), ref _SnowAcExsfAccu, value);
	    }
	}

	public double SnowAcExsfAccuLength
	{
	    get => _SnowAcExsfAccuLength;
	    set
	    {
		if (_SnowAcExsfAccuLength == value) return;
		Set(nameof(SnowAcExsfAccuLength), ref _SnowAcExsfAccuLength, value);
	    }
	}

	/// <summary>
	/// Defaults to true for At. The snow dialog turns it off after a one-slope result and on after
	/// a drift result.
	/// </summary>
	public bool IsSnowLoadAccidental
	{
	    get => _IsSnowLoadAccidental;
	    set
	    {
		if (_IsSnowLoadAccidental == value) return;
		Set(nameof(IsSnowLoadAccidental), ref _IsSnowLoadAccidental, value);
	    }
	}

	public double SnowLoadAccidental
	{
	    get => _SnowLoadAccidental;
	    set
	    {
		if (_SnowLoadAccidental == value) return;
		Set(nameof(SnowLoadAccidental), ref _SnowLoadAccidental, value);
	    }
	}

	public double SnowLoadAccidentalEnd
	{
	    get => _SnowLoadAccidentalEnd;
	    set
	    {
		if (_SnowLoadAccidentalEnd == value) return;
		Set(nameof(SnowLoadAccidentalEnd), ref _SnowLoadAccidentalEnd, value);
	    }
	}

	/// <summary>
	/// Checked against 0 to Lspan + Lcant with the DeltaLength tolerance.
	/// </summary>
	public double SnowAccidentalLength
	{
	    get => _SnowAccidentalLength;
	    set
	    {
		if (_SnowAccidentalLength == value) return;
		Set(nameof(SnowAccidentalLength), ref _SnowAccidentalLength, value);
	    }
	}

	/// <summary>
	/// Defaults to true for At. LC12 is listed in the synopsis only for At.
	/// </summary>
	public bool IsSnowLoadAccidental2
	{
	    get => _IsSnowLoadAccidental2;
	    set
	    {
		if (_IsSnowLoadAccidental2 == value) return;
		Set(nameof(IsSnowLoadAccidental2), ref _IsSnowLoadAccidental2, value);
	    }
	}

	public double SnowLoadAccidental2
	{
	    get => _SnowLoadAccidental2;
	    set
	    {
		if (_SnowLoadAccidental2 == value) return;
		Set(nameof(SnowLoadAccidental2), ref _SnowLoadAccidental2, value);
	    }
	}

	public double SnowLoadAccidentalEnd2
	{
	    get => _SnowLoadAccidentalEnd2;
	    set
	    {
		if (_SnowLoadAccidentalEnd2 == value) return;
		Set(nameof(SnowLoadAccidentalEnd2), ref _SnowLoadAccidentalEnd2, value);
	    }
	}

	public double SnowAccidentalLength2
	{
	    get => _SnowAccidentalLength2;
	    set
	    {
		if (_SnowAccidentalLength2 == value) return;
		Set(nameof(SnowAccidentalLength2), ref _SnowAccidentalLength2, value);
	    }
	}

	/// <summary>
	/// Turning this on makes the two end lengths subject to their range checks. ValidateProperty
	/// raises both so that the checks run again.
	/// </summary>
	public bool IsWindExtended
	{
	    get => _IsWindExtended;
	    set
	    {
		if (_IsWindExtended == value) return;
		Set(nameof(IsWindExtended), ref _IsWindExtended, value);
	    }
	}

	public double WindPressure
	{
	    get => _WindPressure;
	    set
	    {
		if (_WindPressure == value) return;
		Set(nameof(WindPressure), ref _WindPressure, value);
	    }
	}

	public double WindPressureEnd
	{
	    get => _WindPressureEnd;
	    set
	    {
		if (_WindPressureEnd == value) return;
		Set(nameof(WindPressureEnd), ref _WindPressureEnd, value);
	    }
	}

	/// <summary>
	/// Checked against 0 to Lspan + Lcant only while IsWindExtended is on.
	/// </summary>
	public double WindPressureEndLength
	{
	    get => _WindPressureEndLength;
	    set
	    {
		if (_WindPressureEndLength == value) return;
		Set(nameof(WindPressureEndLength), ref _WindPressureEndLength, value);
	    }
	}

	public double WindUplift
	{
	    get => _WindUplift;
	    set
	    {
		if (_WindUplift == value) return;
		Set(nameof(WindUplift), ref _WindUplift, value);
	    }
	}

	public double WindUpliftEnd
	{
	    get => _WindUpliftEnd;
	    set
	    {
		if (_WindUpliftEnd == value) return;
		Set(nameof(WindUpliftEnd), ref _WindUpliftEnd, value);
	    }
	}

	/// <summary>
	/// Checked against 0 to Lspan + Lcant only while IsWindExtended is on.
	/// </summary>
	public double WindUpliftEndLength
	{
	    get => _WindUpliftEndLength;
	    set
	    {
		if (_WindUpliftEndLength == value) return;
		Set(nameof(WindUpliftEndLength), ref _WindUpliftEndLength, value);
	    }
	}

	/// <summary>
	/// Changing the note never drops results, because OnPropertyChanged returns early for it.
	/// </summary>
	public string ProjectNote
	{
	    get => _ProjectNote;
	    set
	    {
		if (string.Equals(_ProjectNote, value, StringComparison.Ordinal)) return;
		Set(nameof(ProjectNote), ref _ProjectNote, value);
	    }
	}

	/// <summary>
	/// Any property name that starts with CalculationSettings skips result clearing in
	/// OnPropertyChanged, which is why Options drops the results itself.
	/// </summary>
	public CantileverCalculationSettings CalculationSettings
	{
	    get => _CalculationSettings;
	    set
	    {
		if (Equals(_CalculationSettings, value)) return;
		Set(nameof(CalculationSettings), ref _CalculationSettings, value);
	    }
	}

	/// <summary>
	/// A change sets CalculationSettings.Distorsion and decides whether the SandwichPanel action is
	/// enabled.
	/// </summary>
	public StabilityRestriction PurlinStability
	{
	    get => _PurlinStability;
	    set
	    {
		if (_PurlinStability == value) return;
		Set(nameof(PurlinStability), ref _PurlinStability, value);
	    }
	}

	/// <summary>
	/// Edited through the sandwich panel dialog while PurlinStability is PanelsPUR_PIR.
	/// SandwichPanelDataMW is edited for every other stability value.
	/// </summary>
	public SandwichPanelData SandwichPanelDataPUR
	{
	    get => _SandwichPanelDataPUR;
	    set
	    {
		if (Equals(_SandwichPanelDataPUR, value)) return;
		Set(nameof(SandwichPanelDataPUR), ref _SandwichPanelDataPUR, value);
	    }
	}

	public SandwichPanelData SandwichPanelDataMW
	{
	    get => _SandwichPanelDataMW;
	    set
	    {
		if (Equals(_SandwichPanelDataMW, value)) return;
		Set(nameof(SandwichPanelDataMW), ref _SandwichPanelDataMW, value);
	    }
	}

	public bool IsNormalForce
	{
	    get => _IsNormalForce;
	    set
	    {
		if (_IsNormalForce == value) return;
		Set(nameof(IsNormalForce), ref _IsNormalForce, value);
	    }
	}

	/// <summary>
	/// For internal users, LC22 is listed in the synopsis only while this is on.
	/// </summary>
	public bool IsPointForce
	{
	    get => _IsPointForce;
	    set
	    {
		if (_IsPointForce == value) return;
		Set(nameof(IsPointForce), ref _IsPointForce, value);
	    }
	}

	/// <summary>
	/// Allowed 0 to 20000.
	/// </summary>
	public double PointForce
	{
	    get => _PointForce;
	    set
	    {
		if (_PointForce == value) return;
		Set(nameof(PointForce), ref _PointForce, value);
	    }
	}

	/// <summary>
	/// A three-character prefix that filters Profiles. A change clears the cached profile view and
	/// raises Profiles and Profile.
	/// </summary>
	public string ReferenceHeight
	{
	    get => _ReferenceHeight;
	    set
	    {
		if (string.Equals(_ReferenceHeight, value, StringComparison.Ordinal)) return;
		Set(nameof(ReferenceHeight), ref _ReferenceHeight, value);
	    }
	}

	/// <summary>
	/// The same object is handed to GetModel, GetCombinationData and the combination dialog, so
	/// changes made through any of them are seen by all.
	/// </summary>
	public CombinationsAndLoadCases CombinationsAndLoadCases
	{
	    get => _CombinationsAndLoadCases;
	    set
	    {
		if (Equals(_CombinationsAndLoadCases, value)) return;
		Set(nameof(CombinationsAndLoadCases), ref _CombinationsAndLoadCases, value);
	    }
	}

	/// <summary>
	/// Throws ArgumentNullException on a null model.
	/// </summary>
	public override void SetModel(CantileverData model)
	{
	    if (model == null)
		throw new ArgumentNullException(nameof(model));

	    // The instance is kept, and GetModel later writes into this same object, so the caller's
	    // object is updated in place.
	    this.model = model;

	    // Writing the backing fields directly means no per-field change reaches OnPropertyChanged
	    // during loading, so results are not dropped, strut counts are not raised and lists are
	    // not rebuilt field by field.
	    _PurlinSystem = model.PurlinSystem;
	    _Profile = model.Profile;
	    _Lspan = model.Lspan;
	    _Lcant = model.Lcant;
	    _BaysCount = model.BaysCount;
	    _IsReinforcement = model.IsReinforcement;
	    _ReinforcementEndPosition = model.ReinforcementEndPosition;
	    _Centres = model.Centres;
	    _Slope = model.Slope;
	    _SpanDeflectionLimit = model.SpanDeflectionLimit;
	    _SpanDeflectionLimit2 = model.SpanDeflectionLimit2;
	    _CantDeflectionLimit = model.CantDeflectionLimit;
	    _CantDeflectionLimit2 = model.CantDeflectionLimit2;
	    _StrutsSecondBay = model.StrutsSecondBay;
	    _StrutsFirstBay = model.StrutsFirstBay;
	    _StrutsCant = model.StrutsCant;
	    _CantStabilityRestriction = model.CantStabilityRestriction;
	    _Altitude = model.Altitude;
	    _NormalForce = model.NormalForce;
	    _DeadLoad = model.DeadLoad;
	    _ImposedLoad = model.ImposedLoad;
	    _ImposedLoad2 = model.ImposedLoad2;
	    _SupplementaryLoad = model.SupplementaryLoad;
	    _SnowLoad = model.SnowLoad;
	    _SnowData = model.SnowData;
	    _IsSnowExtended = model.IsSnowExtended;
	    _SnowAccu = model.SnowAccu;
	    _SnowAccuLength = model.SnowAccuLength;
	    _SnowAcExsdAccu = model.SnowAcExsdAccu;
	    _SnowAcExsdAccuLength = model.SnowAcExsdAccuLength;
	    _SnowAcExsf = model.SnowAcExsf;
	    _SnowAcExsfAccu = model.SnowAcExsfAccu;
	    _SnowAcExsfAccuLength = model.SnowAcExsfAccuLength;
	    _IsSnowLoadAccidental = model.IsSnowLoadAccidental;
	    _SnowLoadAccidental = model.SnowLoadAccidental;
	    _SnowLoadAccidentalEnd = model.SnowLoadAccidentalEnd;
	    _SnowAccidentalLength = model.SnowAccidentalLength;
	    _IsSnowLoadAccidental2 = model.IsSnowLoadAccidental2;
	    _SnowLoadAccidental2 = model.SnowLoadAccidental2;
	    _SnowLoadAccidentalEnd2 = model.SnowLoadAccidentalEnd2;
	    _SnowAccidentalLength2 = model.SnowAccidentalLength2;
	    _IsWindExtended = model.IsWindExtended;
	    _WindPressure = model.WindPressure;
	    _WindPressureEnd = model.WindPressureEnd;
	    _WindPressureEndLength = model.WindPressureEndLength;
	    _WindUplift = model.WindUplift;
	    _WindUpliftEnd = model.WindUpliftEnd;
	    _WindUpliftEndLength = model.WindUpliftEndLength;
	    _ProjectNote = model.ProjectNote;
	    _CalculationSettings = model.CalculationSettings;
	    _PurlinStability = model.PurlinStability;
	    _SandwichPanelDataPUR = model.SandwichPanelDataPUR;
	    _SandwichPanelDataMW = model.SandwichPanelDataMW;
	    _IsNormalForce = model.IsNormalForce;
	    _IsPointForce = model.IsPointForce;
	    _PointForce = model.PointForce;
	    _ReferenceHeight = model.ReferenceHeight;
	    _CombinationsAndLoadCases = model.CombinationsAndLoadCases;
	    // The country is applied after the fields are set. RaiseAllPropertiesChanged then
	    // refreshes everything once, from a complete set of values.
	    SetCountryCode(model.CountryCode);

	    RaiseAllPropertiesChanged();
	}

	public override CantileverData GetModel()
	{
	    // When SetModel was never called, a new object is created and kept, so later calls return
	    // that same instance.
	    if (model == null)
		model = new CantileverData();

	    // The version written here matches ProjectVersion in CreateProjectItem.
	    model.Version = 1;
	    model.PurlinSystem = PurlinSystem;
	    model.Profile = Profile;
	    model.Lspan = Lspan;
	    model.Lcant = Lcant;
	    model.BaysCount = BaysCount;
	    model.IsReinforcement = IsReinforcement;
	    model.ReinforcementEndPosition = ReinforcementEndPosition;
	    model.Centres = Centres;
	    model.Slope = Slope;
	    model.SpanDeflectionLimit = SpanDeflectionLimit;
	    model.SpanDeflectionLimit2 = SpanDeflectionLimit2;
	    model.CantDeflectionLimit = CantDeflectionLimit;
	    model.CantDeflectionLimit2 = CantDeflectionLimit2;
	    model.StrutsSecondBay = StrutsSecondBay;
	    model.StrutsFirstBay = StrutsFirstBay;
	    model.StrutsCant = StrutsCant;
	    model.CantStabilityRestriction = CantStabilityRestriction;
	    model.Altitude = Altitude;
	    model.NormalForce = NormalForce;
	    model.DeadLoad = DeadLoad;
	    model.ImposedLoad = ImposedLoad;
	    model.ImposedLoad2 = ImposedLoad2;
	    model.SupplementaryLoad = SupplementaryLoad;
	    model.SnowLoad = SnowLoad;
	    model.SnowData = SnowData;
	    model.IsSnowExtended = IsSnowExtended;
	    model.SnowAccu = SnowAccu;
	    model.SnowAccuLength = SnowAccuLength;
	    model.SnowAcExsdAccu = SnowAcExsdAccu;
	    model.SnowAcExsdAccuLength = SnowAcExsdAccuLength;
	    model.SnowAcExsf = SnowAcExsf;
	    model.SnowAcExsfAccu = SnowAcExsfAccu;
	    model.SnowAcExsfAccuLength = SnowAcExsfAccuLength;
	    model.IsSnowLoadAccidental = IsSnowLoadAccidental;
	    model.SnowLoadAccidental = SnowLoadAccidental;
	    model.SnowLoadAccidentalEnd = SnowLoadAccidentalEnd;
	    model.SnowAccidentalLength = SnowAccidentalLength;
	    model.IsSnowLoadAccidental2 = IsSnowLoadAccidental2;
	    model.SnowLoadAccidental2 = SnowLoadAccidental2;
	    model.SnowLoadAccidentalEnd2 = SnowLoadAccidentalEnd2;
	    model.SnowAccidentalLength2 = SnowAccidentalLength2;
	    model.IsWindExtended = IsWindExtended;
	    model.WindPressure = WindPressure;
	    model.WindPressureEnd = WindPressureEnd;
	    model.WindPressureEndLength = WindPressureEndLength;
	    model.WindUplift = WindUplift;
	    model.WindUpliftEnd = WindUpliftEnd;
	    model.WindUpliftEndLength = WindUpliftEndLength;
	    model.ProjectNote = ProjectNote;
	    model.CalculationSettings = CalculationSettings;
	    model.PurlinStability = PurlinStability;
	    model.SandwichPanelDataPUR = SandwichPanelDataPUR;
	    model.SandwichPanelDataMW = SandwichPanelDataMW;
	    model.IsNormalForce = IsNormalForce;
	    model.IsPointForce = IsPointForce;
	    model.PointForce = PointForce;
	    model.ReferenceHeight = ReferenceHeight;
	    model.CombinationsAndLoadCases = CombinationsAndLoadCases;
	    // The country is read from the base class, not from a field of this class.
	    model.CountryCode = GetCountryCode();

	    return model;
	}

	public ICommand ExportResultsCommand { get; }

	/// <summary>
	/// Sets every input to its country default, first the profile table and profile, then geometry,
	/// loads, snow, struts, settings and combinations. The constructor calls it before
	/// OnPropertyChanged is subscribed.
	/// </summary>
	public override void InitializeViewModel(CountryCode countryCode)
	{
	    // The country's profile table is initialized before any profile is looked up below. A
	    // non-empty message is shown through Progress, if Progress exists yet.
	    var message = ProfilesHelper.InitializeProfiles(ProfilesZ.GetInstance(countryCode), 
							    DataModel.Profiles.ProfileType.Z);
	    if (!string.IsNullOrEmpty(message))
	    {
		Progress?.SetEndProgress(message);
	    }

	    // Set first, because the defaults and the Profiles view below are looked up by country.
	    CountryCode = countryCode; 
	    PurlinSystem = TalvedexSystem.Butt;

	    // The out value of IsMyDain is discarded. Only the returned bool chooses between picking a
	    // key from the profile table and the fixed default name.
	    if (ProfilesHelper.IsMyDain(out _))
	    {
		var profiles = ProfilesZ.GetInstance(countryCode);
		// Falls back to the first available profile when none starts with the default prefix. This
		// throws if the country has no profiles at all.
		string firstProfile = profiles.Keys.FirstOrDefault(v => v.StartsWith("Z22025")) ?? profiles.First().Key;
		Profile = firstProfile;
	    }
	    else
		Profile = "Z22025";

	    // The first three characters of the profile name form the reference height used to filter
	    // profiles. Profile names are assumed to be at least three characters long.
	    ReferenceHeight = Profile.Substring(0, 3);
	    // Each stability type gets its own default panel data. OnSandwich later edits the one that
	    // matches PurlinStability.
	    SandwichPanelDataPUR = SandwichPanelViewModel.GetDefault(StabilityRestriction.PanelsPUR_PIR);
	    SandwichPanelDataMW = SandwichPanelViewModel.GetDefault(StabilityRestriction.PanelsMW);
	    // Default geometry passes validation: a 1.5 cantilever on a 6 span lies inside 0.6 to 3.6.
	    Lspan = 6;
	    Lcant = 1.5;
	    Centres = 1;
	    // The span and the cantilever start with the same country default limits.
	    SpanDeflectionLimit = Common.InitializeHelper.DefaultDeflectionLimit(countryCode);
	    SpanDeflectionLimit2 = Common.InitializeHelper.DefaultDeflectionLimit2(countryCode);
	    CantDeflectionLimit = Common.InitializeHelper.DefaultDeflectionLimit(countryCode);
	    CantDeflectionLimit2 = Common.InitializeHelper.DefaultDeflectionLimit2(countryCode);
	    // 270 is above the validator minimum of 50.
	    DeadLoad = 270;
	    // Slope is stored in radians, here 15 degrees.
	    Slope = PI * 15 / 180;
	    // The country's load defaults are read from a fresh LoadViewModel.
	    var loadViewModel = LoadViewModel.CreateForCountry(countryCode);
	    IsNormalForce = false;
	    ImposedLoad = loadViewModel.ImposedLoad;
	    ImposedLoad2 = loadViewModel.ImposedLoad2;
	    SupplementaryLoad = loadViewModel.SupplementaryLoad;
	    SnowLoad = loadViewModel.SnowLoad;
	    WindPressure = loadViewModel.WindPressure;
	    WindUplift = loadViewModel.WindUplift;
	    // For At, both accidental snow cases start switched on, both in SnowData and in the flags
	    // of this view model.
	    if (countryCode == CountryCode.At)
	    {
		SnowData = new SnowLoad();
		SnowData.IsSnowLoadAcc2 = true;
		SnowData.IsSnowLoadAcc1 = true;
		IsSnowLoadAccidental = true;
		IsSnowLoadAccidental2 = true;
	    }
	    else 
	    {
		SnowData = new SnowLoad();
	    }
	    // Region defaults are applied to the SnowLoad object created just above, for either
	    // country branch.
	    new SnowRegionProvider(CountryCode).SetDefault(SnowData);
	    IsWindExtended = false;
	    ReinforcementEndPosition = 1.0;
	    // Strut counts start at 0, which the 6 m default span allows, since spans up to 8 need no
	    // strut.
	    StrutsCant = 0;
	    StrutsFirstBay = 0;
	    StrutsSecondBay = 0;
	    // The settings come from the country's cantilever defaults, and OnPropertyChanged later
	    // sets Distorsion on this object.
	    CalculationSettings = CantileverCalculationSettings.DefaultCantilever(countryCode);
	    // Only the Roof combination structure is used in this class.
	    CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Roof);
	    // The seismic accidental combinations are removed from the freshly generated set before
	    // first use.
	    GenerateCombinations(CombinationsAndLoadCases);
	}

	/// <summary>
	/// Builds a table of per-property checks and runs only the one registered for propertyName.
	/// Each check writes into the captured error variable, and some also raise dependent properties
	/// so that those are checked or re-read. The result is null when the name has no check or the
	/// check leaves error empty.
	/// </summary>
	protected override PropertyError ValidateProperty(string propertyName, int index = -1)
	{
	    var error = string.Empty;

	    Validator.GetEmpty()
		.AddAction(() => Centres, () =>
		{
		    // The command-line flag turns off the standard range checks for Centres and Lcant
		    // only.
		    if (!CommandLineArgs.Contains("--no-standard-validation"))
		    {
			// Allowed range 0.2 to 5, with the DeltaLength tolerance.
			error = Validator.ValidateMinMaxValue(Centres, 0.2, 5, DeltaLength);
		    }
		})
		.AddAction(() => Lspan, () =>
		{
		    // The span and the cantilever are validated again together, because the cantilever
		    // limit depends on the span.
		    error = SameSpanViewModel.ValidateBayLength(PurlinSystem, Lspan);
		    // SpanLimitDeflection depends on Lspan, so the view reads it again.
		    RaisePropertyChanged(nameof(SpanLimitDeflection));
		    RaisePropertyChanged(nameof(Lcant));
		})
		.AddAction(() => Lcant, () =>
		{
		    // With standard validation on, the cantilever may be at most 0.6 times the span. For
		    // example, a 6 m span allows 0.6 to 3.6 m. With the flag set, no error is produced at
		    // all, so the ratio assigned here goes unused.
		    var upperLimitMultiplier = 0.6;
		    // Both flag checks read the command-line arguments afresh each time this runs.
		    if (CommandLineArgs.Contains("--no-standard-validation"))
			upperLimitMultiplier = CalculationSettings.CantileverLengthLimitRatio;

		    if (!CommandLineArgs.Contains("--no-standard-validation"))
		    {
			error = Validator.ValidateMinMaxValue(Lcant, 0.6, upperLimitMultiplier * Lspan, DeltaLength);
		    }
		    RaisePropertyChanged(nameof(CantLimitDeflection));
		})
		.AddAction(() => Slope, () =>
		{
		    // For example, 25 degrees is about 0.4363 rad. The 1e-6 tolerance is applied in
		    // radians.
		    double minSlope = -25;
		    double maxSlope = 25;
		    // Bounds are given in degrees for the message, while Slope is compared in radians.
		    if (CI.Extension.IsLesser(Slope, minSlope * PI / 180.0, 1e-6) || CI.Extension.IsGreater(Slope, maxSlope * PI / 180.0, 1e-6))
		    {
			// The bounds in the message are given in degrees.
			error = string.Format(Resources.Properties.Resources.ErrMsgValueOutOfRange, minSlope, maxSlope);
		    }
		})
		.AddAction(() => SpanDeflectionLimit, () =>
		{
		    // For example, 200 passes and 5 fails. SpanLimitDeflection is raised so that the ratio
		    // shown follows the new limit.
		    error = Validator.ValidateMinValue(SpanDeflectionLimit, 10, DeltaLength);
		    RaisePropertyChanged(nameof(SpanLimitDeflection));
		})
		.AddAction(nameof(SpanDeflectionLimit2), () =>
		{
		    error = Validator.ValidateMinValue(SpanDeflectionLimit2, 10, DeltaLength);
		})
		.AddAction(() => CantDeflectionLimit, () =>
		{
		    // Same minimum as the span limit. CantLimitDeflection is raised afterwards.
		    error = Validator.ValidateMinValue(CantDeflectionLimit, 10, DeltaLength);
		    RaisePropertyChanged(nameof(CantLimitDeflection));
		})
		.AddAction(nameof(CantDeflectionLimit2), () =>
		{
		    error = Validator.ValidateMinValue(CantDeflectionLimit2, 10, DeltaLength);
		})
		.AddAction(() => DeadLoad, () =>
		{
		    // The dead load needs at least 50, while the other surface loads below allow 0.
		    error = Validator.ValidateSurfaceLoad(DeadLoad, 50d, double.PositiveInfinity);
		})
		.AddAction(() => SupplementaryLoad, () =>
		{
		    error = Validator.ValidateSurfaceLoad(SupplementaryLoad, 0, double.PositiveInfinity);
		})
		.AddAction(() => ImposedLoad, () =>
		{
		    error = Validator.ValidateSurfaceLoad(ImposedLoad, 0, double.PositiveInfinity);
		})
		.AddAction(() => SnowLoad, () =>
		{
		    error = Validator.ValidateSurfaceLoad(SnowLoad, 0, double.PositiveInfinity);
		})
		.AddAction(() => SnowAccu, () =>
		{
		    error = Validator.ValidateSurfaceLoad(SnowAccu, 0, double.PositiveInfinity);
		})
		.AddAction(() => SnowLoadAccidental, () =>
		{
		    error = Validator.ValidateSurfaceLoad(SnowLoadAccidental, 0, double.PositiveInfinity);
		})
		.AddAction(() => SnowLoadAccidentalEnd, () =>
		{
		    error = Validator.ValidateSurfaceLoad(SnowLoadAccidentalEnd, 0, double.PositiveInfinity);
		})
		.AddAction(() => SnowAccidentalLength, () =>
		{
		    // Accidental drift lengths must lie within the total length, span plus cantilever.
		    error = Validator.ValidateMinMaxValue(SnowAccidentalLength, 0, Lspan + Lcant, DeltaLength);
		})
		.AddAction(() => WindUplift, () =>
		{
		    error = Validator.ValidateSurfaceLoad(WindUplift, 0, double.PositiveInfinity);
		})
		.AddAction(() => WindPressure, () =>
		{
		    error = Validator.ValidateSurfaceLoad(WindPressure, 0, double.PositiveInfinity);
		})
		.AddAction(() => WindUpliftEnd, () =>
		{
		    error = Validator.ValidateSurfaceLoad(WindUpliftEnd, 0, double.PositiveInfinity);
		})
		.AddAction(() => WindPressureEnd, () =>
		{
		    error = Validator.ValidateSurfaceLoad(WindPressureEnd, 0, double.PositiveInfinity);
		})
		.AddAction(() => NormalForce, () =>
		{
		    // For example, -0.0001 fails, while a value within DeltaLength above 50000 passes the
		    // IsGreater test.
		    var min = 0d;
		    var max = 50000d;
		    // Negative forces are always rejected. Only the upper bound gets a tolerance.
		    if ((NormalForce < 0) || CI.Extension.IsGreater(NormalForce, max, DeltaLength))
		    {
			// The maximum is formatted with one decimal through ForceConverter in the UI culture.
			// The minimum goes into the message as a raw number.
			object maxF = ForceConverter.Convert(max, typeof(string), "f1", System.Globalization.CultureInfo.CurrentUICulture);
			error = string.Format(Resources.Properties.Resources.ErrMsgValueOutOfRange, min, maxF);
		    }
		})
		.AddAction(() => PointForce, () =>
		{
		    var min = 0d;
		    var max = 20000d;
		    if ((PointForce < 0) || CI.Extension.IsGreater(PointForce, max, DeltaLength))
		    {
			object maxF = ForceConverter.Convert(max, typeof(string), "f1", System.Globalization.CultureInfo.CurrentUICulture);
			error = string.Format(Resources.Properties.Resources.ErrMsgValueOutOfRange, min, maxF);
		    }
		})
		.AddAction(() => StrutsCant, () =>
		{
		    // The cantilever takes at most 2 struts and each bay at most 4. The bay maximum
		    // matches maxStruts in CheckLengthLimit.
		    error = Validator.ValidateMinMaxValue(StrutsCant, 0, 2);
		})
		.AddAction(() => StrutsFirstBay, () =>
		{
		    error = Validator.ValidateMinMaxValue(StrutsFirstBay, 0, 4);
		})
		.AddAction(() => StrutsSecondBay, () =>
		{
		    error = Validator.ValidateMinMaxValue(StrutsSecondBay, 0, 4);
		})
		.AddAction(() => IsSnowExtended, () =>
		{
		    // Raising SnowAccuLength runs its check again, so an error shown while extended clears
		    // once the extension is switched off.
		    RaisePropertyChanged(nameof(SnowAccuLength));
		})
		.AddAction(() => SnowAccuLength, () =>
		{
		    // Drift and extended-wind lengths are checked only while their extension is on. The
		    // toggles above raise these properties again so that they are revalidated.
		    if (IsSnowExtended)
		    {
			error = Validator.ValidateMinMaxValue(SnowAccuLength, 0, Lspan + Lcant, DeltaLength);
		    }
		})
		.AddAction(() => IsWindExtended, () =>
		{
		    RaisePropertiesChanged(nameof(WindPressureEndLength), nameof(WindUpliftEndLength));
		})
		.AddAction(() => WindPressureEndLength, () =>
		{
		    if (IsWindExtended)
		    {
			// Same cap of span plus cantilever as the drift lengths.
			error = Validator.ValidateMinMaxValue(WindPressureEndLength, 0, Lspan + Lcant, DeltaLength);
		    }
		})
		.AddAction(() => WindUpliftEndLength, () =>
		{
		    if (IsWindExtended)
		    {
			error = Validator.ValidateMinMaxValue(WindUpliftEndLength, 0, Lspan + Lcant, DeltaLength);
		    }
		})
		.TriggerActionOnProperty(propertyName);

	    if (!string.IsNullOrEmpty(error))
	    {
		// PresentInList is false for every error returned here.
		return new PropertyError { PropertyName = propertyName, Error = error, PresentInList = false };
	    }

	    return null;
	}

	private string ValidateCALoadLimitSituation()
	{
	    return string.Empty;
	}

	protected override string Title => Resources.Properties.Resources.Purlins;
	protected override string Subtitle => Resources.Properties.Resources.TabTitle_Cantilever;
	protected override string EventCategory => "Cantilever";

	/// <summary>
	/// Set once in the constructor. The view passes the ActionType as the command parameter.
	/// </summary>
	public ICommand ActionCommand { get; private set; }

	/// <summary>
	/// For example, Lcant 1.5 with limit 150 gives 0.02. The factor 2 is applied to the cantilever
	/// only.
	/// </summary>
	public double CantLimitDeflection => 2 * Lcant / CantDeflectionLimit;

	/// <summary>
	/// Hidden, unlike Collapsed, keeps the layout slot, so nearby controls do not move when the
	/// system changes. OnPropertyChanged raises this when PurlinSystem changes.
	/// </summary>
	public Visibility SecondSpanVisibility
	{
	    get
	    {
		if (PurlinSystem == TalvedexSystem.Butt)
		    return Visibility.Hidden;

		return Visibility.Visible;
	    }
	}

	/// <summary>
	/// FI only. The same country test adds LC8 to the load case synopsis.
	/// </summary>
	public bool IsVisisbleImposedLoad2
	{
	    get
	    {
		return CountryCode == CountryCode.FI;
	    }
	}
	/// <summary>
	/// Shown for every country except FI. SnowLoadInputVisibility applies the same rule.
	/// </summary>
	public bool IsSnowVisible
	{
	    get
	    {
		return CountryCode != CountryCode.FI;
	    }
	}

	/// <summary>
	/// At only, the same country for which both accidental snow cases start switched on.
	/// </summary>
	public bool IsSnow2Visible
	{
	    get 
	    {
		return CountryCode == CountryCode.At;
	    }
	}

	/// <summary>
	/// GB hides the drift inputs, and every other country shows them.
	/// </summary>
	public Visibility SnowDriftsVisibility
	{
	    get
	    {
		if (CountryCode == CountryCode.GB)
		    return Visibility.Hidden;

		return Visibility.Visible;
	    }
	}

	public bool IsExsdVisible
	{
	    get
	    {
		return CountryCode == CountryCode.At || CountryCode == CountryCode.CZ;
	    }
	}

	public bool IsExsfVisible
	{
	    get
	    {
		return CountryCode == CountryCode.At || CountryCode == CountryCode.DE;
	    }
	}

	public ViewState OwnerModule { get; set; }

	/// <summary>
	/// Built on first read from the profile keys whose first three characters equal
	/// ReferenceHeight, then cached until ReferenceHeight or PurlinSystem handling clears it.
	/// </summary>
	public ICollectionView Profiles
	{
	    get
	    {
		if (_Profiles == null)
		{
		    var profiles = ProfilesZ.GetInstance(CountryCode);
		    IEnumerable<string> items = profiles.Keys.Where(Profiles_Predicate);

		    // The view wraps the filtered query, and the fallback below reads the same query
		    // again.
		    _Profiles = CollectionViewSource.GetDefaultView(items);
		    // When the current profile is not in the filtered list, the first match is written to
		    // the backing field directly, without raising a change. If nothing matches, Profile
		    // becomes null.
		    if (!_Profiles.Contains(Profile))
			_Profile = items.FirstOrDefault();
		}

		return _Profiles;
	    }
	}
	/// <summary>
	/// Built on first read from GetReferenceHeights, with each entry passed through CreateViewItem
	/// for display, and cached until PurlinSystem changes.
	/// </summary>
	public ICollectionView ReferenceHeights
	{
	    get
	    {
		if (_ReferenceHeights == null)
		{
		    var items = GetReferenceHeights();

		    _ReferenceHeights = CollectionViewSource.GetDefaultView(
			items.Select(ReferenceHeightViewHelper.CreateViewItem)
		    );
		}

		return _ReferenceHeights;
	    }
	}

	/// <summary>
	/// Used both to build the picker and, in OnPropertyChanged, to test whether the previous
	/// reference height is still offered after a change of system.
	/// </summary>
	private IList<string> GetReferenceHeights()
	{
	    var lstrf = new List<string>();

	    foreach (var item in ProfilesZ.GetInstance(CountryCode))
	    {
		// Each profile key goes through CreateViewItem, and its Category is the string collected.
		var viewitem = ReferenceHeightViewHelper.CreateViewItem(item.Key);
		// Duplicate check against the categories already collected, so each category appears only
		// once.
		if (Enumerable.Contains<object>(lstrf, viewitem.Item))
		    continue;

		// For PurlinSpan2 and PurlinSpan3, the roof-apex and side-wall categories are left out.
		if ((Model.PurlinSystem == TalvedexSystem.Sleeved || Model.PurlinSystem == TalvedexSystem.Heb) &&
		    (viewitem.Category == Pelvilor.Resources.Properties.Resources.RoofApex ||
		     viewitem.Category == Pelvilor.Resources.Properties.Resources.SideWall))
		    continue;

		// The order follows the enumeration order of the profile table.
		lstrf.Add(viewitem.Category);
	    }

	    return lstrf;
	}

	/// <summary>
	/// Assigned in the constructor. CreateCancellationTokenSource stores each new cancellation
	/// source on it.
	/// </summary>
	public ProgressViewModel Progress
	{
	    get => _Progress;
	    set
	    {
		if (Equals(_Progress, value)) return;
		Set(nameof(Progress), ref _Progress, value);
	    }
	}

	public ICheckResults Results
	{
	    get => _Results;
	    set
	    {
		if (Equals(_Results, value)) return;
		// Set through an expression overload of Set, unlike the input properties, which pass the
		// name.
		Set(() => Results, ref _Results, value);
	    }
	}

	public Visibility ResultsVisibility
	{
	    get => _ResultsVisibility;
	    // Private, so only results handling in this class shows or hides the results panel.
	    private set
	    {
		if (_ResultsVisibility == value) return;
		Set(() => ResultsVisibility, ref _ResultsVisibility, value);
	    }
	}

	/// <summary>
	/// True only when both flags are on. OnPropertyChanged raises it when IsSnowExtended or either
	/// accidental flag changes.
	/// </summary>
	public bool IsSnowLoadAccidentalIsSnowExtended
	{
	    get
	    {
		if (IsSnowLoadAccidental)
		{
		    if (IsSnowExtended)
			return true;
		}
		return false;
	    }
	}

	public bool IsSnowLoadAccidental2IsSnowExtended
	{
	    get
	    {
		if (IsSnowLoadAccidental2)
		{
		    if (IsSnowExtended)
			return true;
		}
		return false;
	    }
	}

	/// <summary>
	/// Same rule as IsSnowVisible: false for FI only.
	/// </summary>
	public bool SnowLoadInputVisibility
	{
	    get
	    {
		if (CountryCode == CountryCode.FI)
		    return false;
		return true;
	    }
	}

	/// <summary>
	/// Built on first read and rebuilt after each Lspan change, because OnPropertyChanged clears
	/// the cache.
	/// </summary>
	public IEnumerable<ListItemData> StrutsSpans
	{
	    get
	    {
		if (_StrutsSpans == null)
		    GenerateStrutsSpans();
		return _StrutsSpans;
	    }
	}

	private void GenerateStrutsSpans()
	{
	    _StrutsSpans = new List<ListItemData>();

	    // Recomputed on every rebuild from the current Lspan, so the enabled flags always match
	    // the span. Spans up to 8 allow 0 struts, up to 13 require at least 1, longer spans
	    // require 2. Only the first three entries are ever disabled, and the last two stay enabled
	    // because minStruts never exceeds 2.
	    CheckLengthLimit(Lspan, out var minStruts, out _);

	    // For example, Lspan 10 gives minStruts 1, so only the Value 0 entry is disabled, while
	    // Lspan 14 disables Values 0 and 1.
	    _StrutsSpans.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.MaximumStruts, Value = 0, IsEnabled = minStruts <= 0 });
	    _StrutsSpans.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.SecondStrut, Value = 1, IsEnabled = minStruts <= 1 });
	    _StrutsSpans.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.ThirdStrut, Value = 2, IsEnabled = minStruts <= 2 });
	    _StrutsSpans.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.FourthStrut, Value = 3 });
	    _StrutsSpans.Add(new ListItemData { DisplayValue = Resources.Properties.Resources.FifthStrut, Value = 4 });
	}

	/// <summary>
	/// For example, Lspan 6 with limit 200 gives 0.03.
	/// </summary>
	public double SpanLimitDeflection => Lspan / SpanDeflectionLimit;

	/// <summary>
	/// OnReport reads the End bay result from here.
	/// </summary>
	public ISelectedResultsProvider SelectedResults { get; } = new SelectedResultsProvider();

	/// <summary>
	/// A new list is built on every read. Full reinforcement is offered only for Butt, and
	/// OnPropertyChanged raises this on a change of system.
	/// </summary>
	public IList<ListItemData> Reinforcements
	{
	    get
	    {
		List<ListItemData> reinforcements = new List<ListItemData>
		{
		    new ListItemData(ReinforcementType.None, Resources.Properties.Resources.CA_ReinforcementNone),
		    new ListItemData(ReinforcementType.Partial, Resources.Properties.Resources.CA_ReinforcementThird),
		};

		if (PurlinSystem == TalvedexSystem.Butt)
		{
		    reinforcements.Add(new ListItemData(ReinforcementType.Full, Resources.Properties.Resources.CA_ReinforcementFull));
		}

		return reinforcements;
	    }
	}

	public override bool CanOptions()
	{
	    return true;
	}

	/// <summary>
	/// Runs the base handling first, then applies the minimum of 10 to the stored second deflection
	/// limits.
	/// </summary>
	protected override void OnOpened()
	{
	    base.OnOpened();

	    // Older or blank data may carry second deflection limits below the validator minimum of
	    // 10, so they are raised to it on open.
	    if (CantDeflectionLimit2 < 10)
		CantDeflectionLimit2 = 10;
	    if (SpanDeflectionLimit2 < 10)
		SpanDeflectionLimit2 = 10;
	}

	/// <summary>
	/// The dialog edits a settings view model seeded from CalculationSettings, with Fy taken from
	/// the country's profile table. Because OnPropertyChanged returns early for
	/// CalculationSettings, this method clears the results itself on OK.
	/// </summary>
	public override void Options()
	{
	    base.Options();

	    CantileverSettingsViewModel vm = new CantileverSettingsViewModel(CalculationSettings);
	    vm.Fy = ProfilesZ.GetInstance(CountryCode).Fy;

	    DialogWindow dialog = new DialogWindow(true, false)
	    {
		Title = Resources.Properties.Resources.MenuOptions.Replace("...", string.Empty),
		Button = MessageBoxButton.OKCancel,
		Content = new CantileverOptionsView() { DataContext = vm },
	    };

	    // ShowDialog returns a nullable bool. GetValueOrDefault treats a null result like cancel,
	    // so nothing is applied.
	    var dialogResult = dialog.ShowDialog();
	    if (dialogResult.GetValueOrDefault())
	    {
		// The settings object is replaced before the cast below. The cast assumes the returned
		// settings derive from SameSpanDataCalculationSettings.
		CalculationSettings = vm.ApplyToSettings();

		// Only Fy comes from the dialog, and the table's existing Fu is passed back unchanged.
		ProfilesZ profiles = ProfilesZ.GetInstance(CountryCode);
		// The profile material is changed on the shared per-country profile instance, so the
		// change reaches every user of that instance.
		profiles.SetMaterial(vm.Fy, profiles.Fu);
                // Set on the new settings object after the assignment, so it is part of what
                // GetModel copies.
                CalculationSettings.SelsalixElongation = vm.GetSelsalixElongation();

		// The new settings invalidate any earlier results.
		Results = null;
		ResultsVisibility = Visibility.Collapsed;
	    }
	}

	public override ICheckResults GetResults()
	{
	    return Results;
	}

	/// <summary>
	/// The results panel becomes visible for any argument, even when the results are not
	/// CantileverResults.
	/// </summary>
	public override void SetResults(ICheckResults results)
	{
	    Results = results;

	    if (results is CantileverResults cantileverResults)
	    {
		// The FEM results are kept in the lazily created service that later calculations and
		// reports reuse.
		_FemResults.Value.SetFemResults(cantileverResults.FemResults);
	    }
	    ResultsVisibility = Visibility.Visible;
	}

	/// <summary>
	/// The version written here matches the Version that GetModel writes.
	/// </summary>
	protected override ProjectItemBase CreateProjectItem()
	{
	    var projectItem = new PurlinsProjectItem(Modules.Cantilever)
	    {
		Info = new ProjectInfo
		{
		    Module = Modules.Cantilever.ToString(),
		    ProjectVersion = 1
		}
	    };

	    return projectItem;
	}

	/// <summary>
	/// Runs on the background task started by OnCalculate. Each call creates a new cancellation
	/// source, and the controller is disposed when Calculate returns or throws.
	/// </summary>
	private ICheckResults BeginCalculate(object parameters, IProgress<ProgressChangedEventArgs> progress)
	{
	    var ptIt = GetProjectItem();
	    // The calculation runs on a worker thread and reads only the model snapshot taken before
	    // the task started.
	    using (CalculationController cc = new CantileverController(CreateCancellationTokenSource().Token, progress, ptIt.WorkingDir))
	    {
		// The shared FEM results service receives the new FEM results, and the fourth service is
		// passed as null.
		cc.SetServices(new CantileverStructuralModelBuilder(),
			    new FemService(),
			    _FemResults.Value,
			    null);

		return cc.Calculate(parameters);
	    }
	}

	/// <summary>
	/// Action types without a case here, including SnowLoad itself, are disabled. The snow dialog
	/// is reached through SnowLoadBasic.
	/// </summary>
	private bool CanOnAction(ActionType type)
	{
	    switch (type)
	    {
		case ActionType.Calculate:
		    // HasError comes from the base class, so Calculate stays disabled while any property
		    // error stands.
		    return !HasError;
		case ActionType.BriefReport:
		    return Results != null;
		case ActionType.SandwichPanel:
		    // Panel data applies only to restricted or protected purlins.
		    if (PurlinStability == StabilityRestriction.PartiallyRestricted || PurlinStability == StabilityRestriction.NonRestrained)
			return false;
		    return true;
		case ActionType.SnowLoadBasic:
		    return true;
	    }

	    return false;
	}

	/// <summary>
	/// Report exceptions are shown in an error dialog here. Calculation errors are caught inside
	/// OnCalculate.
	/// </summary>
	private void OnAction(ActionType type)
	{
	    switch (type)
	    {
		case ActionType.Calculate:
		    OnCalculate();
		    break;
		case ActionType.BriefReport:
		    try
		    {
			OnReport();
		    }
		    catch (Exception ex)
		    {
			// If ServiceLocator or the dialog service is null, the exception is dropped without a
			// message.
			ServiceLocator?.GetInstance<IDialogService>()?.ShowError(ex.Message, "Report Failed");
		    }
		    break;
		case ActionType.SandwichPanel:
		    OnSandwich();
		    break;
		case ActionType.SnowLoadBasic:
		    OnSnowLoadAction(ActionType.SnowLoad);
		    break;
	    }
	}

	/// <summary>
	/// Finds the roof UDP combination with the largest evaluated load, takes that load without its
	/// snow share, opens the snow dialog with it, and then copies the returned drift and accidental
	/// values into the snow properties, capping lengths at Lspan + Lcant.
	/// </summary>
	private void OnSnowLoadAction(ActionType type)
	{
	    var combiProvider = CombiProvider.GetRoofCombiProvider(CountryCode);
	    // The combinations are requested with a psi0 of 1.
	    float psi0 = 1;
	    var combiSettings = new CombiProvider.CombiSettings
	    {
		LoadSituation = LoadSituationType.UDP,
		Psi0 = psi0
	    };
	    // The loads come from GetModel, so they reflect the current inputs.
	    var z = CantileverCombiTools.GetLoadsForSnowLoad(GetModel());

	    var snow = combiProvider.GetSpecialUdpCombinations(combiSettings);
	    if (snow == null)
		return;

	    // Only the first three special combinations are compared. Index 5 of a combination is read
	    // as the critical snow factor, so each entry is assumed to have at least six factors.
	    var si = snow[0];
	    // For example, if snow[0] evaluates to 1200 and snow[1] to 1500, lcaseMax becomes 1500 and
	    // gKrit comes from snow[1]. The test is strict, so a tie keeps the earlier combination.
	    double lcaseMax = CombiProvider.Evaluate(z, si);
	    var gKrit = si[5];
	    if (snow.Count > 1)
	    {
		si = snow[1];
		if (lcaseMax < CombiProvider.Evaluate(z, si))
		{
		    lcaseMax = CombiProvider.Evaluate(z, si);
		    gKrit = si[5];
		}
		if (snow.Count > 2)
		{
		    si = snow[2];
		    if (lcaseMax < CombiProvider.Evaluate(z, si))
		    {
			lcaseMax = CombiProvider.Evaluate(z, si);
			gKrit = si[5];
		    }
		}
	    }

	    // The winning combination's snow contribution is taken off so the snow dialog gets the
	    // load level without snow. For example, lcaseMax 1500 with gKrit 1.5 and SnowLoad 600
	    // gives 1500 - 900 = 600.
	    lcaseMax = lcaseMax - gKrit * SnowLoad;

	    // The dialog receives the current SnowData, the load level without snow and gKrit. A null
	    // return means cancel, and no property is changed.
	    var newSnowData = ServiceLocator.GetInstance<IDialogService>().ShowSnowModuleDialog(ViewState.Cantilever, 1, CountryCode, 1.0, SnowData, false, false, lcaseMax, gKrit, false);

	    if (newSnowData != null)
	    {
		// Round with 0 digits uses banker's rounding, so 612.5 becomes 612 and 613.5 becomes 614.
		SnowLoad = Round(newSnowData.SnowLoadResults.Drifts_s1, 0);
		// The whole SnowData object is replaced by the dialog's result.
		SnowData = newSnowData;
		if (newSnowData.SnowTypeLoading == SnowTypeLoading.OneSlope)
		{
		    if (newSnowData.IsSnowLoadAcc1)
		    {
			SnowLoadAccidental = newSnowData.SnowLoadResultsAcc_1.Drifts_s1;
			// On a one-slope result the accidental values are copied in but the flags are switched
			// off. On a drift result they are switched on.
			IsSnowLoadAccidental = false;
		    }
		    if (newSnowData.IsSnowLoadAcc2)
		    {
			SnowLoadAccidental2 = newSnowData.SnowLoadResultsAcc_2.Drifts_s1;
			IsSnowLoadAccidental2 = false;
		    }
		}
		else
		{
		    // A drift result switches the extension on and takes the end value and length from the
		    // dialog.
		    SnowAccu = newSnowData.SnowLoadResults.Drifts_s2;
		    IsSnowExtended = true;
		    SnowAccuLength = newSnowData.SnowLoadResults.Drifts_Lc;

		    // A drift longer than the modelled length (span plus cantilever) is cut to that
		    // length. The start load is then interpolated linearly so the cut drift still ends at
		    // SnowAccu. For example, a start of 1000 and an end of 400 over Lc 10, cut to 7.5,
		    // gives 550 at the start.
		    if (SnowAccuLength > Lspan + Lcant)
		    {
			// For example, with Lspan 6 and Lcant 1.5, a drift length of 10 is cut to 7.5.
			SnowAccuLength = Lspan + Lcant;
			// SnowLoad is already rounded to whole units here, and the interpolation reads that
			// rounded value.
			SnowLoad = MathHelper.Interpolate(0, SnowAccu, newSnowData.SnowLoadResults.Drifts_Lc, SnowLoad, Lspan + Lcant);
		    }

		    // The first accidental drift follows the same pattern: copy the values, switch the
		    // flag on, then cap and interpolate the start load.
		    if (newSnowData.IsSnowLoadAcc1)
		    {
			SnowLoadAccidental = newSnowData.SnowLoadResultsAcc_1.Drifts_s1;
			SnowAccidentalLength = newSnowData.SnowLoadResultsAcc_1.Drifts_Lc;
			SnowLoadAccidentalEnd = newSnowData.SnowLoadResultsAcc_1.Drifts_s2;
			IsSnowLoadAccidental = true;

			if (SnowAccidentalLength > Lspan + Lcant)
			{
			    SnowAccidentalLength = Lspan + Lcant;
			    // The interpolation uses the uncapped Drifts_Lc as its far end, so the start load
			    // is the value at the capped length.
			    SnowLoadAccidental = MathHelper.Interpolate(0, SnowLoadAccidentalEnd, newSnowData.SnowLoadResultsAcc_1.Drifts_Lc, SnowLoadAccidental, Lspan + Lcant);
			}
		    }

		    if (newSnowData.IsSnowLoadAcc2)
		    {
			SnowLoadAccidental2 = newSnowData.SnowLoadResultsAcc_2.Drifts_s1;
			SnowLoadAccidentalEnd2 = newSnowData.SnowLoadResultsAcc_2.Drifts_s2;
			SnowAccidentalLength2 = newSnowData.SnowLoadResultsAcc_2.Drifts_Lc;
			IsSnowLoadAccidental2 = true;

			if (SnowAccidentalLength2 > Lspan + Lcant)
			{
			    SnowAccidentalLength2 = Lspan + Lcant;
			    // Same cap and interpolation for the second accidental drift.
			    SnowLoadAccidental2 = MathHelper.Interpolate(0, SnowLoadAccidentalEnd2, newSnowData.SnowLoadResultsAcc_2.Drifts_Lc, SnowLoadAccidental2, Lspan + Lcant);
			}
		    }
		}
	    }
	}

	private void OnSandwich()
	{
	    var dialogService = ServiceLocator.GetInstance<IDialogService>();

	    // Validation is paused while the dialog is open and is resumed afterwards whether or not
	    // the user confirmed.
	    DisableErrorsValidation();

	    // Restricted stability uses the PUR panel data, and every other stability uses the MW
	    // data.
	    var current = PurlinStability == StabilityRestriction.PanelsPUR_PIR ? SandwichPanelDataPUR : SandwichPanelDataMW;
	    // A null result means cancel, and neither panel data set changes.
	    var spd = dialogService.ShowSandwichPanelDialog(current);
	    if (spd != null)
	    {
		// The event is logged only when the dialog returns data.
		var eventLabel = new CLogEventInformation
		{
		    EventAction = "Click on Sandwich panel button (Cantilever)", 
		    EventLabel = PurlinSystem.ToString(), 
		    StabilityRestriction = PurlinStability,
		};
		LogEventInformationC(eventLabel);

		// The returned data goes back to the set that was shown, chosen by the same
		// PurlinStability test.
		if (PurlinStability == StabilityRestriction.PanelsPUR_PIR)
		    SandwichPanelDataPUR = spd;
		else
		    SandwichPanelDataMW = spd;
	    }
	    // Resumed on both confirm and cancel.
	    EnableErrorsValidation();
	}

	/// <summary>
	/// Builds the report into a Report folder under the project's working directory, logs the
	/// action, then shows the report with a callback that rebuilds it after comments, combination
	/// settings or date changes.
	/// </summary>
	private void OnReport()
	{
	    var workingDir = Path.Combine(GetProjectItem().WorkingDir, "Report");
	    var reportBuilder = new CantileverReportBuilder(workingDir, GetReportCulture());
	    // Only the End bay result is passed to the report. The as cast yields null if the selected
	    // result is another type.
	    var beamResults = SelectedResults.GetBayResult(BayType.End) as CantileverBeamResults;
	    var projectItem = GetProjectItem();
	    var model = GetModel();
	    var userInfo = ProjectItemExtensions.GetUserInfo(projectItem);
	    var project = ProjectItemExtensions.GetProjectInfo(projectItem, ProjectController);
	    // The critical combinations are computed once, from the model as it was when the report
	    // opened.
	    var criticalCombinations = CantileverController.GetCriticalCombinations(model);
	    // True requests the internal-user synopsis, so optional load cases are listed only when
	    // they are in use.
	    var loadTypes = GetLoadCasesSynopsis(true, model);
	    var reportPath = reportBuilder.BuildReport(model, loadTypes, criticalCombinations, userInfo, projectItem.Info, project, Results, beamResults, _FemResults.Value);

	    var eventLabel = new CLogEventInformation
	    {
		EventAction = "Report",
		EventLabel = PurlinSystem.ToString()
	    };
	    LogEventInformationC(eventLabel);

	    // Each report action rebuilds the report from a fresh model. The critical combinations and
	    // load types stay as they were taken when the report was first opened.
	    Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> onReportAction = (dateTime, actionType, update) =>
	    {
		// The lambda assigns to model, userInfo, project and reportPath, which are captured
		// variables, so each later call sees the values left by the one before.
		if (actionType == ReportBuilderBase.ReportActionType.Comment)
		    OnProjectNote();
		else if (actionType == ReportBuilderBase.ReportActionType.CombinationType)
		    OnCombinationReportSettings(model.CombinationsAndLoadCases, true, false, true);
		else
		    userInfo = UpdateInfo(dateTime, projectItem, userInfo);

		// The project info is fetched again only if it was missing at the first build.
		if (project == null)
		    project = ProjectItemExtensions.GetProjectInfo(projectItem, ProjectController);

		// The model is read again so that a new project note or combination setting reaches the
		// rebuilt report.
		model = GetModel();
		var builder = new CantileverReportBuilder(workingDir, GetReportCulture());
		reportPath = builder.BuildReport(model, loadTypes, criticalCombinations, userInfo, projectItem.Info, project, Results, beamResults, _FemResults.Value);
		update(reportPath);
	    };

	    // The report date is derived from the project item, user info and project info.
	    DateTime date = GetDateTimeForProject(projectItem, userInfo, project);
	    ShowReport(reportPath, date, onReportAction);
	}

	/// <summary>
	/// Async void, so every failure has to be caught here. The finally block ends the progress on
	/// success, cancellation, error and the early return.
	/// </summary>
	private async void OnCalculate()
	{
	    string endMessage = null;
	    try
	    {
		// Progress starts before validation, so the early return below still ends through the
		// finally block, with a null message.
		Progress.SetStartProgress();
		var error = ValidateCALoadLimitSituation();
		if (!string.IsNullOrEmpty(error))
		{
		    Pelvilor.Common.MessageBox.Show(error, "", MessageBoxButton.OK, MessageBoxImage.Error);
		    return;
		}

		// The model is captured on the UI thread so that edits made during the run do not reach
		// the calculation.
		var parameters = GetModel();
		// Created on the UI thread, so Progress<T> posts each OnProgressChanged call back to that
		// thread.
		var progress = new Progress<ProgressChangedEventArgs>(OnProgressChanged);

		// After the await, the method continues on the UI context, so Results and
		// ResultsVisibility are set there.
		var results = await Task.Factory.StartNew(() =>
		    BeginCalculate(parameters, progress)
		);

		// Logged from parameters, so the log records the inputs the calculation actually used.
		var combinationLogInformation = CombinationHelper.GetCLogEventInformationCombination(parameters.CountryCode, parameters.CombinationsAndLoadCases);
		var eventLabel = new CLogEventInformation
		{
		    EventAction = "Calculate Cantilever module",
		    EventLabel = parameters.PurlinSystem.ToString(),
		    StabilityRestriction = parameters.PurlinStability,
		    CLogEventInformationCombination = combinationLogInformation
		};
		LogEventInformationC(eventLabel);
		(results as CantileverResults).SelectedProfileResults = -1;

		// Setting Results makes the BriefReport action possible, since CanOnAction checks Results
		// for null.
		Results = results;
		ResultsVisibility = Visibility.Visible;

		// Forces the Report command to re-evaluate now that Results is set.
		CommandManager.InvalidateRequerySuggested();
	    }
	    catch (OperationCanceledException)
	    {
		// Cancellation through the source on Progress ends here with the interrupted message.
		endMessage = Resources.Properties.Resources.CalculationInterrupted;
	    }
	    catch (Exception ex)
	    {
		// The message is the exception type name, a blank line, then the exception message.
		endMessage = $"{ex.GetType().Name}:\n\n{ex.Message}";
	    }
	    finally
	    {
		// Runs on both success and failure. A null message ends the progress without an error.
		Progress.SetEndProgress(endMessage);
	    }
	}

	/// <summary>
	/// Runs on the UI thread through the Progress&lt;T&gt; created in OnCalculate.
	/// </summary>
	private void OnProgressChanged(ProgressChangedEventArgs e)
	{
	    if (e.UserState != null)
	    {
		// A UserState that is not a string sets Message to null through the as cast.
		Progress.Message = e.UserState as string;
	    }
	    // Negative percentages leave the progress bar indeterminate.
	    if (e.ProgressPercentage >= 0)
	    {
		Progress.IsIndeterminate = false;
		Progress.Value = e.ProgressPercentage;
	    }
	}

	/// <summary>
	/// Handles every notified change in order: reference-height refresh, system change, span
	/// change, the early return for settings and note, the IsChanged filter, visibility and
	/// settings updates, and finally dropping results. Changes made inside this handler can
	/// re-enter it.
	/// </summary>
	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
	    if (e.PropertyName == nameof(ReferenceHeight))
	    {
		// The profile list is filtered by ReferenceHeight, so it is rebuilt whenever the height
		// changes.
		_Profiles = null;
		// Profile is raised as well, because rebuilding the view may have replaced the profile in
		// its backing field.
		RaisePropertyChanged(nameof(Profiles));
		RaisePropertyChanged(nameof(Profile));
	    }

	    if (e.PropertyName == nameof(PurlinSystem))
	    {
		RaisePropertyChanged(nameof(SecondSpanVisibility));
		// Both depend on PurlinSystem, so the view reads them again.
		RaisePropertyChanged(nameof(Reinforcements));

		_ReferenceHeights = null;

		// The height is read before the new list is published, so it can be restored if the new
		// system still offers it.
		var rf = ReferenceHeight;
		RaisePropertyChanged(nameof(ReferenceHeights));
		// The previous reference height is kept if the new system still offers it. Otherwise it
		// falls back to the default profile prefix.
		if (GetReferenceHeights().Contains(rf))
		{
		    ReferenceHeight = rf;
		}
		else if (ProfilesHelper.IsMyDain(out _))
		{
		    var profiles = ProfilesZ.GetInstance(CountryCode);
		    // The same fallback as in InitializeViewModel, here reduced to its three-character
		    // prefix. First throws if the country's profile table is empty.
		    ReferenceHeight = (profiles.Keys.FirstOrDefault(v => v.StartsWith("Z22025")) ?? profiles.Keys.First()).Substring(0, 3);
		}
		else
		{
		    // The first three characters of the fixed default profile name used in
		    // InitializeViewModel.
		    ReferenceHeight = "Z22";
		}

		// For systems other than PurlinSpan1 the full reinforcement option is not offered, so an
		// active reinforcement is pinned to one third of the span.
		if (PurlinSystem != TalvedexSystem.Butt)
		{
		    if (IsReinforcement && !CI.Extension.IsEqual(ReinforcementEndPosition, 1.0 / 3.0, 1e-10))
		    {
			// Set through the setter, then raised again for the view.
			ReinforcementEndPosition = 1.0 / 3.0;
			RaisePropertyChanged(nameof(ReinforcementEndPosition));
		    }
		}

		// Lspan is raised because its bay-length check depends on PurlinSystem.
		RaisePropertyChanged(nameof(IsReinforcement));
		RaisePropertyChanged(nameof(Lspan));
	    }

	    if (e.PropertyName == nameof(Lspan))
	    {
		// Raising the strut minimum for a longer span bumps existing bay choices up to it. Lower
		// choices are never reduced.
		CheckLengthLimit(Lspan, out var minStruts, out _);

		// For example, a span of 10 gives minStruts 1, so a StrutsFirstBay of 0 becomes 1 while a
		// 3 stays 3.
		if (StrutsFirstBay < minStruts)
		    StrutsFirstBay = minStruts;
		if (StrutsSecondBay < minStruts)
		    StrutsSecondBay = minStruts;

		// Clearing the cache makes StrutsSpans rebuild its enabled flags for the new span on the
		// next read.
		_StrutsSpans = null;

		// The bay struts are raised as well, so the view reflects values changed above and the
		// rebuilt enabled flags.
		RaisePropertyChanged(nameof(StrutsSpans));
		RaisePropertyChanged(nameof(StrutsFirstBay));
		RaisePropertyChanged(nameof(StrutsSecondBay));
	    }

	    // Changes to settings and to the project note stop here. They never clear existing results
	    // and never reach the visibility updates below.
	    if (e.PropertyName.StartsWith(nameof(CalculationSettings)) || e.PropertyName == nameof(ProjectNote))
	    {
		return;
	    }

	    // An IsChanged event clears the results only when the view model has just become changed,
	    // not when changes are accepted.
	    if (e.PropertyName == nameof(IsChanged))
	    {
		// When IsChanged is true, the event falls through to the code below, including dropping
		// the results.
		if (!IsChanged)
		    return;
	    }

	    if (e.PropertyName == nameof(CountryCode))
	    {
		RaisePropertyChanged(nameof(IsSnowVisible));
		RaisePropertyChanged(nameof(IsSnow2Visible));
		RaisePropertyChanged(nameof(SnowDriftsVisibility));
	    }
	    else if (e.PropertyName == nameof(IsSnowExtended))
	    {
		RaisePropertyChanged(nameof(IsSnowLoadAccidentalIsSnowExtended));
		RaisePropertyChanged(nameof(IsSnowLoadAccidental2IsSnowExtended));
	    }
	    else if (e.PropertyName == nameof(IsSnowLoadAccidental) || e.PropertyName == nameof(IsSnowLoadAccidental2))
	    {
		RaisePropertyChanged(nameof(IsSnowLoadAccidentalIsSnowExtended));
		RaisePropertyChanged(nameof(IsSnowLoadAccidental2IsSnowExtended));
	    }
	    else if (e.PropertyName == nameof(PurlinStability))
	    {
		// Distorsion is on only for PartiallyRestricted. It is written straight onto the shared
		// settings object, not through the CalculationSettings setter.
		if (PurlinStability == StabilityRestriction.PartiallyRestricted)
		{
                    CalculationSettings.Distorsion = true;
		}
		else
		{
                    CalculationSettings.Distorsion = false;
		}
	    }

	    // Every other property change that reaches this point makes the shown results stale, so
	    // they are hidden and dropped.
	    ResultsVisibility = Visibility.Collapsed;
	    // Set after ResultsVisibility, so the panel is already hidden when Results becomes null.
	    Results = null;
	}

	/// <summary>
	/// For example, 8 gives 0, 8.01 gives 1, 13 gives 1 and 13.5 gives 2. maxStruts is 4 for every
	/// length, the same bound the bay validators use.
	/// </summary>
	private static void CheckLengthLimit(double length, out int minStruts, out int maxStruts)
	{
	    maxStruts = 4;
	    if (length <= 8)
	    {
		minStruts = 0;
	    }
	    else if (length <= 13)
	    {
		minStruts = 1;
	    }
	    else
	    {
		minStruts = 2;
	    }
	}

	protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
	{
	    // The help topic is fixed for this tab.
	    ctx.HelpTopic = "v3_02085.htm";
	}

	/// <summary>
	/// Returns the live object, not a copy, so callers that edit it change this view model's
	/// combinations.
	/// </summary>
	public override CombinationsAndLoadCases GetCombinationData() 
	{
	    return CombinationsAndLoadCases;
	}

	/// <summary>
	/// Opens the combination dialog for the Roof set together with the load-case settings. On OK it
	/// drops the results and writes the altitude and the two flags back.
	/// </summary>
	public override void CombinationSettings()
	{
	    var model = GetModel();
	    var combiStructDict = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
	    var dialogService = ServiceLocator.GetInstance<IDialogService>();
	    // Only the Roof structure is offered.
	    combiStructDict.Add(CombinationStructure.Roof, CombinationsAndLoadCases);
	    var settings = new LoadCaseSettings()
	    {
		Altitude = model.SnowData.Altitude,
		OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
		Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,
		DeflectionDirection = DeflectionDirection.LoadInDirectionsOfAxes,
		CombinationStructure = CombinationStructure.Roof
	    };
	    // False requests the full synopsis, which lists every optional load case.
	    var synopsis = GetLoadCasesSynopsis(false, model);
	    // The settings are passed by ref, so the dialog may return a different object, and the
	    // values written back below are read from it. The callback runs on each combination set
	    // the dialog generates.
	    if (dialogService.ShowCombinationDialog(model.CountryCode, "Cantilever", ref settings, synopsis, combiStructDict,
		 CombinationStructure.Roof, (combis) =>
		 {
		     // Seismic cases are removed from every combination set the dialog regenerates.
		     GenerateCombinations(combis);
		 }))
	    {
		// Results are dropped on OK even when nothing was edited.
		ResultsVisibility = Visibility.Collapsed;
		Results = null;

		// Altitude is written back to the snow data, and the two flags to the model's combination
		// set, which GetModel shares with this view model.
		SnowData.Altitude = settings.Altitude;
		model.CombinationsAndLoadCases.OneRoofBuilding_SK = settings.OneRoofBuilding_SK;
		model.CombinationsAndLoadCases.Psi1AndPsi2_SK = settings.Psi1AndPsi2_SK;

		// The name is a string literal, so renaming UserCombinationUsed requires changing it here
		// too.
		RaisePropertyChanged("UserCombinationUsed");
	    }
	}

	public string UserCombinationUsed
	{
	    get
	    {
		// An empty string when there is no combination set or user combinations are off.
		if (CombinationsAndLoadCases == null)
		    return string.Empty;
		if (CombinationsAndLoadCases.UserCombinations)
		    return Pelvilor.Resources.Properties.Resources.COMBI_UserCombinationUsed;
		return string.Empty;
	    }
	}

	/// <summary>
	/// For example, a non-FI list for anyone but an internal user is LC1, LC2, LC4, LC5, LC9, LC10,
	/// LC11, then LC12 if the country is At, then LC13, LC15 and LC22. For an internal user in FI,
	/// with no accidental snow and no point force, it is LC1, LC2, LC4, LC8, LC5, LC13 and LC15.
	/// </summary>
	private static IList<TypeOfLoadCase> GetLoadCasesSynopsis(bool isIntUser, CantileverData model)
	{
	    List<TypeOfLoadCase> synopsis = new List<TypeOfLoadCase>();

	    synopsis.Add(TypeOfLoadCase.LC1);
	    synopsis.Add(TypeOfLoadCase.LC2);
	    synopsis.Add(TypeOfLoadCase.LC4);
	    if (model.CountryCode == CountryCode.FI)
	    {
		synopsis.Add(TypeOfLoadCase.LC8);
	    }
	    synopsis.Add(TypeOfLoadCase.LC5);
	    if (model.CountryCode != CountryCode.FI)
	    {
		if (isIntUser)
		{
		    // For internal users only one snow case is listed, chosen by altitude: below 1000 one
		    // case, otherwise the other. For anyone else both are listed.
		    if (model.SnowData.Altitude < 1000)
		    {
			// For example, an altitude of 999 gives LC9 and 1000 gives LC10.
			synopsis.Add(TypeOfLoadCase.LC9);
		    }
		    else
		    {
			synopsis.Add(TypeOfLoadCase.LC10);
		    }
		}
		else
		{
		    synopsis.Add(TypeOfLoadCase.LC9);
		    synopsis.Add(TypeOfLoadCase.LC10);
		}
	    }
	    // When not for an internal user, optional cases are always listed. LC12 is listed only for
	    // AT.
	    if (model.IsSnowLoadAccidental || !isIntUser)
	    {
		synopsis.Add(TypeOfLoadCase.LC11);
	    }
	    if (model.IsSnowLoadAccidental2 || !isIntUser)
	    {
		if (model.CountryCode == CountryCode.At)
		    synopsis.Add(TypeOfLoadCase.LC12);
	    }
	    // LC13 and LC15 are listed for every country and user.
	    synopsis.Add(TypeOfLoadCase.LC13);
	    synopsis.Add(TypeOfLoadCase.LC15);
	    if (model.IsPointForce || !isIntUser)
	    {
		synopsis.Add(TypeOfLoadCase.LC22);
	    }

	    return synopsis;
	}

	/// <summary>
	/// Removes seismic accidental combinations
	/// </summary>
	/// <param name="cl">Combinations and load cases</param>
	private static void GenerateCombinations(CombinationsAndLoadCases cl)
	{
	    // Works in place on the set passed in, which is the shared combination set when called
	    // from InitializeViewModel. A second run on the same set finds nothing left to remove.
	    var toRemove = new List<DataModel.Combination>();
	    // Matches are collected first, because removing items while enumerating the same
	    // collection would throw.
	    foreach (var item in cl.CombinationsAccidental.Combinations.Where(c => c.LoadSituation == LoadSituationType.Seism ||
										 c.LoadSituation == LoadSituationType.Seism2))
	    {
		// Only the accidental combinations are filtered, and other load situations stay.
		toRemove.Add(item);
	    }

	    foreach (var item in toRemove)
	    {
		cl.CombinationsAccidental.Combinations.Remove(item);
	    }
	}

	/// <summary>
	/// Each calculation replaces the source stored on Progress with a new one, so cancelling always
	/// targets the current run.
	/// </summary>
	private CancellationTokenSource CreateCancellationTokenSource()
	{
	    // The progress view's Break button cancels the source handed to it.
	    return Progress.CancellationTokenSource = new CancellationTokenSource();
	}

	private void OnExportResults(BayType bayType)
	{
	    // No spreadsheet test template exists for the cantilever (the same-span and trimmer
	    // screens export into theirs), so there is nothing to export.
	}

	/// <summary>
	/// For example, with ReferenceHeight "Z22", a key passes only if its first three characters are
	/// "Z22". The == test on strings is ordinal and case-sensitive.
	/// </summary>
	private bool Profiles_Predicate(string c)
	{
	    // Assumes every profile key has at least three characters.
	    return c.Substring(0, 3) == ReferenceHeight;
	}
    }
}
