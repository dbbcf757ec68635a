/*
 * Backs the side-rails member tab: it holds the input properties, packs them into a SideRailsData2
 * through GetModel, and restores them through SetModel. OnCalculate runs SideRailsCalculation on
 * that model and stores the outcome in _results, which feeds the report, wind-load and export
 * commands. The OnPropertyChanged override clears _results whenever an input changes, so stale
 * results never outlive their inputs. Two flags suspend that reset while extended input is toggled
 * or a wind load is applied. Other handlers apply the wind dialog result to the extended rows,
 * edit fire-resistance data through a dialog, and write inputs and one bay's results into a
 * spreadsheet.
 */
using CI;
using CI.BasicTypes.Data.Member;
using PrideZa.Diagnostics;
using MyToolkit.Applications;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.ConnectionSides;
using Pelvilor.CalcController.Consumations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.SideRails;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Validation;
using Pelvilor.Common.Wind;
using Pelvilor.DataModel;
using Pelvilor.DataModel.FireResistance;
using Pelvilor.DataModel.Member;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Pelvilor.DataModel.Wind;
using Pelvilor.SideRails.Services;
using Syncfusion.XlsIO;
using Pelvilor.Common.Terminal;
using Pelvilor.DataModel.Consumations;
using Pelvilor.Resources.Menu;
using Pelvilor.Resources.Properties;
using PelvilorResources = Pelvilor.Resources.Properties.Resources;

namespace Pelvilor.SideRails.ViewModels
{
  class MemberModuleViewModel : AbstractSideRailsViewModel, ITabPageViewModel
  {
    /// <summary>
    /// Key of the entry read by FireResistanceVisible, whose value decides whether the
    /// fire-resistance controls are collapsed or visible.
    /// </summary>
    private const int FireResistanceVisibilityKey = 6;

    /// <summary>
    /// We need to skip Update of results in the OnPropertyChanged because we parse results in
    /// ExtendedInput OnWindLoad this manual skip hack is needed. Must be rediscused.
    /// </summary>
    private bool _extendedInputIsChanging;

    /// <summary>
    /// Skip setting results when extended input automatically adjust by wind move.
    /// </summary>
    private bool _windInfoIsChanging;

    /// <summary>
    /// Latest calculation outcome, exposed read-only through Results. It is null whenever an input
    /// changed after the last calculation, and the report and wind commands key off that.
    /// </summary>
    private ICheckResults _results;

    /// <summary>
    /// Backing field of FireResistanceData; the setter also refreshes FireResistanceInfo, which is
    /// derived from it.
    /// </summary>
    private FireResistanceData fireResistanceData;

    private int _bayCount;
    private double _bayLength;
    private double _centres;
    private WallCladdingType _claddingType;
    private double _claddingWeight;
    private double _deflectionLimit;
    private bool _isNormalForceEnabled;
    /// <summary>
    /// One slot per strut number 0 to 4. RefreshStruts sets a slot true for each strut count
    /// allowed by the current bay length.
    /// </summary>
    private bool[] _isStrutEnabled = new bool[5];
    private TalvedexSystem _talvedexSystem;
    private double _normalForce;
    private StabilityRestriction _outerFlangeStability;
    /// <summary>
    /// Layout model kept in step with BayLength and TalvedexSystem by the PropertyBinder created in
    /// the constructor.
    /// </summary>
    private ProfilesLayoutModel _profilesLayout = new ProfilesLayoutModel();
    private DelegateCommand _reportCommand;
    private Struts _struts;
    private DelegateCommand _windLoadCommand;

    public System.Windows.Input.ICommand FireResistanceCommand { get; }


    /// <summary>
    /// Wires the commands. Report and wind-load re-query CanExecute when Results (and, for report,
    /// IsExtendedInput) change, so they enable as soon as a calculation finishes.
    /// </summary>
    public MemberModuleViewModel(IProjectController projectController, IDialogService dialogService) :
      base(dialogService)
    {
      ProjectController = projectController;

      ExportResultsCommand = new Pelvilor.Common.DelegateCommand<BayType>(this.OnExportResults);
      ReportCommand =
        new DelegateCommand(OnReport, CanReport).ObservesProperty(() => Results).
          ObservesProperty(() => IsExtendedInput);
      WindLoadCommand =
        new DelegateCommand(OnWindLoad, CanWindLoad).
          ObservesProperty(() => Results);

      FireResistanceCommand = new Pelvilor.Common.DelegateCommand<string>(
            p => this.OnRunFireResistance(), CanRunFireResistance);


      // Mirrors this view model's BayLength and TalvedexSystem into ProfilesLayout under the same
      // property names.
      new PropertyBinder(this, ProfilesLayout, true).
        Bind("BayLength", "BayLength").
        Bind("TalvedexSystem", "TalvedexSystem");
    }

    private bool CanRunFireResistance(string p)
    {
      return true;
    }

    #region Properties

    /// <summary>
    /// The minimum comes from GetBayCountMin, so it moves with TalvedexSystem; the TalvedexSystem
    /// setter re-raises this property for that reason.
    /// </summary>
    [Validation.ValidateDelegateMinBayCount("GetBayCountMin")]
    public int BayCount
    {
      get => _bayCount;
      set
      {
        if (_bayCount == value)
        {
          return;
        }

        // Each setter captures the old value before assigning and passes old and new to
        // OnPropertyChanged, which also clears the results.
        object before = BayCount;
        _bayCount = value;
        OnPropertyChanged("BayCount", before, BayCount);
      }
    }

    /// <summary>
    /// Derived from TalvedexSystem only; it is re-announced by the TalvedexSystem setter, not by
    /// BayCount.
    /// </summary>
    public double BayCountMinimum => GetBayCountMin();

    /// <summary>
    /// Range comes from GetBayLength: 0.2 to 14 for ICE, 3 to 14 otherwise, with 0.001 passed to
    /// the validator.
    /// </summary>
    [ValidateDelegateMinMax("GetBayLength", 0.001)]
    public double BayLength
    {
      get => _bayLength;
      set
      {
        if (_bayLength == value)
        {
          return;
        }

        object before = BayLength;
        // LimitDeflection depends on BayLength, so its old value is read before the field changes
        // and a change is raised for it too.
        object limitDeflection = LimitDeflection;
        _bayLength = value;
        // A BayLength change also reaches the BayLength case in OnPropertyChanged, which
        // recomputes the allowed struts and reapplies any stored wind data.
        OnPropertyChanged("LimitDeflection", limitDeflection, LimitDeflection);
        OnPropertyChanged("BayLength", before, BayLength);
      }
    }

    [ValidateMinMax(0.2, 4d)]
    public double Centres
    {
      get => _centres;
      set
      {
        if (_centres == value)
        {
          return;
        }

        object before = Centres;
        _centres = value;
        OnPropertyChanged("Centres", before, Centres);
      }
    }

    public WallCladdingType CladdingType
    {
      get => _claddingType;
      set
      {
        if (_claddingType == value)
        {
          return;
        }

        object before = CladdingType;
        _claddingType = value;
        OnPropertyChanged("CladdingType", before, CladdingType);
      }
    }

    [ValidateMin(0d)]
    public double CladdingWeight
    {
      get => _claddingWeight;
      set
      {
        if (_claddingWeight == value)
        {
          return;
        }

        object before = CladdingWeight;
        _claddingWeight = value;
        OnPropertyChanged("CladdingWeight", before, CladdingWeight);
      }
    }

    [ValidateMin(10d)]
    public double DeflectionLimit
    {
      get => _deflectionLimit;
      set
      {
        if (_deflectionLimit == value)
        {
          return;
        }

        object before = DeflectionLimit;
        // DeflectionLimit is the divisor of LimitDeflection, so the derived value is announced
        // here as well.
        object limitDeflection = LimitDeflection;
        _deflectionLimit = value;
        OnPropertyChanged("LimitDeflection", limitDeflection, LimitDeflection);
        OnPropertyChanged("DeflectionLimit", before, DeflectionLimit);
      }
    }

    public bool IsNormalForceEnabled
    {
      get => _isNormalForceEnabled;
      set
      {
        if (_isNormalForceEnabled == value)
        {
          return;
        }

        object before = IsNormalForceEnabled;
        _isNormalForceEnabled = value;
        OnPropertyChanged("IsNormalForceEnabled", before, IsNormalForceEnabled);
      }
    }

    /// <summary>
    /// Replaced as a whole array by RefreshStruts; the new array is compared element-wise there
    /// before it is assigned.
    /// </summary>
    public bool[] IsStrutEnabled
    {
      get => _isStrutEnabled;
      set => Set<bool[]>("IsStrutEnabled", ref _isStrutEnabled, value);
    }

    /// <summary>
    /// Span divided by the deflection ratio, for example 6 / 250 = 0.024. With DeflectionLimit at 0
    /// this divides by zero, which ValidateMin(10) on DeflectionLimit is meant to prevent.
    /// </summary>
    public double LimitDeflection => BayLength / DeflectionLimit;

    public TalvedexSystem TalvedexSystem
    {
      get => _talvedexSystem;
      set
      {
        if (_talvedexSystem == value)
        {
          return;
        }

        // The bay count minimum and the bay length range both depend on the system. The dependent
        // values are captured first so that they can be re-announced and revalidated after the
        // change, even when their values stay the same.
        object before = TalvedexSystem;
        object limitDeflection = LimitDeflection;
        object bayLength = BayLength;
        object bayCount = BayCount;
        object bayCountMinimum = BayCountMinimum;

        _talvedexSystem = value;

        OnPropertyChanged("BayCountMinimum", bayCountMinimum, BayCountMinimum);
        OnPropertyChanged("BayCount", bayCount, BayCount);
        OnPropertyChanged("BayLength", bayLength, BayLength);
        OnPropertyChanged("LimitDeflection", limitDeflection, LimitDeflection);
        // This notification reaches the TalvedexSystem case in OnPropertyChanged, which switches
        // extended input off and reloads the profiles.
        OnPropertyChanged("TalvedexSystem", before, TalvedexSystem);
      }
    }

    [ValidateMin(0d)]
    public double NormalForce
    {
      get => _normalForce;
      set
      {
        if (_normalForce == value)
        {
          return;
        }

        object before = NormalForce;
        _normalForce = value;
        OnPropertyChanged("NormalForce", before, NormalForce);
      }
    }

    public StabilityRestriction OuterFlangeStability
    {
      get => _outerFlangeStability;
      set
      {
        if (_outerFlangeStability == value)
        {
          return;
        }

        object before = OuterFlangeStability;
        _outerFlangeStability = value;
        OnPropertyChanged("OuterFlangeStability", before, OuterFlangeStability);
      }
    }

    public ProfilesLayoutModel ProfilesLayout
    {
      get => _profilesLayout;
      set => Set<ProfilesLayoutModel>("ProfilesLayout", ref _profilesLayout, value);
    }

    public DelegateCommand ReportCommand
    {
      get => _reportCommand;
      set => Set<DelegateCommand>("ReportCommand", ref _reportCommand, value);
    }

    public ICheckResults Results => _results;

    public Struts Struts
    {
      get => _struts;
      set
      {
        if (_struts == value)
        {
          return;
        }

        object before = Struts;
        _struts = value;
        OnPropertyChanged("Struts", before, Struts);
      }
    }

    public DelegateCommand WindLoadCommand
    {
      get => _windLoadCommand;
      set => Set<DelegateCommand>("WindLoadCommand", ref _windLoadCommand, value);
    }

    public DelegateCommand FireCommand { get; }

    #endregion properties

    protected override string EventCategory => "Side rails member";

    /// <summary>
    /// Tab subtitle taken from the localized resources.
    /// </summary>
    protected override string Subtitle => PelvilorResources.SR_Item;
        
    /// <summary>
    /// Command can be executed anytime when results exists (calc).
    /// </summary>
    public bool CanWindLoad()
    {
      // Mexico never gets the wind dialog. Elsewhere the dialog needs either extended input or a
      // finished calculation.
      return CountryCode != DataModel.CountryCode.Mexico && (IsExtendedInput || Results != null);
    }

    /// <summary>
    /// Snapshot used for calculation, report, export and saving; Version 3 is written into every
    /// model built here.
    /// </summary>
    public override SideRailsData2 GetModel()
    {
      return new SideRailsData2
      {
        Version = 3,
        CountryCode = CountryCode,
        BayLength = BayLength,
        BayCount = BayCount,
        Centres = Centres,
        CladdingType = CladdingType,
        CladdingWeight = CladdingWeight,
        DeflectionLimit = DeflectionLimit,
        IsExtendedInput = IsExtendedInput,
        IsNormalForceEnabled = IsNormalForceEnabled,
        IsStrutEnabled = IsStrutEnabled,
        TalvedexSystem = TalvedexSystem,
        NormalForce = NormalForce,
        OuterFlangeStability = OuterFlangeStability,
        Struts = Struts,
        WindData = WindData,
        WindPressure = WindPressure,
        WindUplift = WindUplift,
        CalculationSettings = CalculationSettings,
        ProjectNote = ProjectNote,
        ExtendedData = GetExtendedData(),
        FireResistanceData = FireResistanceData,
      };
    }

    public override ICheckResults GetResults()
    {
      return Results;
    }

    /// <summary>
    /// Installs results loaded from outside, such as a saved project, without running a
    /// calculation.
    /// </summary>
    public override void SetResults(ICheckResults results)
    {
      // just set default first profile type after the EVLATRA is loaded
      if (results is SameSpanResultsExtended ext)
      {
        IsExtendedInput = true; // results are for extended input , set up IsExtendedInput
        // Takes the first three characters of the first extended row's profile as the depth. This
        // needs at least one row and a profile of three or more characters.
        ProfileDepth = ExtendedData[0].Profile.Substring(0, 3);
      }
      // Assigned after IsExtendedInput is set. Setting that property goes through
      // OnPropertyChanged, which can clear _results, so the new results must be stored afterwards
      // to survive.
      _results = results;
      RaisePropertyChanged("Results");
      // CalculateCommand may depend on the presence of results, so its CanExecute is re-queried.
      CalculateCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Fills defaults for a new item. Country code comes first because the profile lists,
    /// deflection limit and fire-resistance defaults all depend on it.
    /// </summary>
    public override void InitializeViewModel(CountryCode countryCode)
    {
      InitializeProfiles(countryCode);

      CountryCode = countryCode;
      RaisePropertyChanged("FireResistanceVisible");
      InitProfiles(countryCode, TalvedexSystem);


      BayCount = talvedexUser ? 5 : 2;
      BayLength = 6d;
      Centres = 1d;
      CladdingWeight = 150d;
      // Country-dependent span ratio: 120 for Latin American countries, 200 for the United
      // Kingdom, 250 elsewhere.
      DeflectionLimit = countryCode.IsLatinAmer() ? 120 : (countryCode == CountryCode.UnitedKingdom ? 200 : 250);

      WindPressure = 800d;
      WindUplift = 800d;

      FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);

      // Copies the default 800 pressure and uplift into every extended row so both input modes
      // start from the same wind load.
      foreach (var ex in ExtendedData)
      {
        ex.WindPressure = WindPressure;
        ex.WindUplift = WindUplift;
      }
    }

    /// <summary>
    /// Restores a saved model. The order matters because setters trigger side effects through
    /// OnPropertyChanged.
    /// </summary>
    public override void SetModel(SideRailsData2 model)
    {
      CountryCode = model.CountryCode;
      RaisePropertyChanged("FireResistanceVisible");
      // Setting BayLength recomputes struts and may reset Struts. Struts is assigned later from
      // the model, so the saved value wins.
      BayLength = model.BayLength;
      BayCount = model.BayCount;
      Centres = model.Centres;
      CladdingType = model.CladdingType;
      CladdingWeight = model.CladdingWeight;
      DeflectionLimit = model.DeflectionLimit;
      IsNormalForceEnabled = model.IsNormalForceEnabled;
      IsStrutEnabled = model.IsStrutEnabled;
      // Changing TalvedexSystem forces IsExtendedInput to false, so the saved IsExtendedInput is
      // applied right after it.
      TalvedexSystem = model.TalvedexSystem;
      IsExtendedInput = model.IsExtendedInput;
      NormalForce = model.NormalForce;
      OuterFlangeStability = model.OuterFlangeStability;
      Struts = model.Struts;
      WindData = model.WindData;
      WindPressure = model.WindPressure;
      WindUplift = model.WindUplift;
      // Older models may lack calculation settings; the defaults are used in that case.
      CalculationSettings = model.CalculationSettings ?? SideRailsCalculationSettings.Default;
      ProjectNote = model.ProjectNote;
      SetExtendedData(model.ExtendedData);
      FireResistanceData = model.FireResistanceData;

    }

    protected override ProjectItemBase CreateProjectItem()
    {
      return new SideRailsProjectItem { Module = Modules.Member };
    }

    /// <summary>
    /// Runs the calculation synchronously on the current model and publishes the outcome through
    /// the Results notification.
    /// </summary>
    protected override void OnCalculate()
    {
      // A model with no strut option selected is rejected before any calculation is attempted.
      if (Struts == Struts.None)
      {
        ShowError(PelvilorResources.SR_InvalidStrutCount);
        return;
      }

      // The token is created here but never cancelled, so the calculation always runs to
      // completion.
      using (var cts = new CancellationTokenSource()) {
                  
                  CalcController.SideRails.SideRailsCalculation calculation = new CalcController.SideRails.SideRailsCalculation(cts.Token);
        
        using (calculation)
        {
          // GetModel is called once, so the calculation works on a fixed snapshot of the inputs.
          var results = calculation.Calculate(GetModel());

          // set output
          if (IsExtendedInput)
          {
            _results = results;
          }
          else
          {
            // when purlins are connected by results from 1 span purlins
            if (_results is ISameSpanResults origResults && results is ISameSpanResults sameSpanResults)
            {
              sameSpanResults.SelectedProfileType = origResults.SelectedProfileType;
            }

            _results = results;
          }
        }
      }

      
      // _results is assigned directly rather than through a property, so this explicit
      // notification is what updates bindings and command states.
      RaisePropertyChanged("Results");

      LogEventInformation("Calculate", TalvedexSystem.ToString());
    }

    /// <summary>
    /// Four countries never show fire resistance (Hidden keeps the layout space). Elsewhere a
    /// missing entry gives Hidden, a null or zero entry gives Collapsed, and any other value gives
    /// Visible.
    /// </summary>
    public Visibility FireResistanceVisible
    {
      get
      {
        if (CountryCode == CountryCode.Mexico ||
            CountryCode == CountryCode.Australia ||
            CountryCode == CountryCode.India ||
            CountryCode == CountryCode.Vietnam)
        {
          return Visibility.Hidden;
        }

        if (CI.Common.DE.Instance.Data.ContainsKey(FireResistanceVisibilityKey))
        {
          Object obj;
          CI.Common.DE.Instance.Data.TryGetValue(FireResistanceVisibilityKey, out obj);

          // The stored value is unboxed as uint, so the entry must hold a boxed uint.
          if (obj == null || (uint)obj == 0)
            return Visibility.Collapsed;
          else
            return Visibility.Visible;
        }
        else
        {
          return Visibility.Hidden;
        }
      }
    }


    /// <summary>
    /// Any edit inside an extended row invalidates the results, except while IsExtendedInput itself
    /// is being toggled.
    /// </summary>
    protected override void OnExtendedDataPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (!_extendedInputIsChanging)
      {
        _results = null;
        RaisePropertyChanged(nameof(Results));
      }
    }

    protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
    {
      ctx.HelpTopic = "prvek.html";
    }

    /// <summary>
    /// Central hook for every tracked property change: it invalidates results, runs dependent
    /// updates, then raises the change.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName, object before, object after)
    {
      if (propertyName == nameof(IsExtendedInput))
      {
        // The flag stays set until the end of this method. It also covers nested changes triggered
        // from here, so toggling input mode by itself never clears results.
        _extendedInputIsChanging = true;

        // Toggling of input type (From extended input to normal input coud create wrong data in the _results
        // because results for SameSpanResultsExtended was reused for Checkbox calculation.
        if (!IsExtendedInput && _results is SameSpanResultsExtended)
        {
          _results = null;
        }

        RaisePropertyChanged(nameof(Results));
      }

      base.OnPropertyChanged(propertyName, before, after);

      // Any input change clears results, except Results itself, the mode toggle and the project
      // note, and except while a wind load is being applied.
      if (!_extendedInputIsChanging && !_windInfoIsChanging)
      {
        if (!propertyName.Equals(nameof(Results)) &&
            !propertyName.Equals(nameof(IsExtendedInput)) &&
            !propertyName.Equals(nameof(ProjectNote)))
        {
          _results = null;
          RaisePropertyChanged(nameof(Results));
        }
      }

      switch (propertyName)
      {
        case "BayLength":
          // Bay length bounds the allowed strut counts. Wind loads are recomputed from the stored
          // wind data because they depend on the span.
          RefreshStruts();

          if (WindData != null)
          {
            SetWindLoadResults(WindData);
          }

          break;

        case "TalvedexSystem":
          // Switches back to normal input so that no template is loaded for a system that did not
          // exist before. This set re-enters this method through the IsExtendedInput branch.
          IsExtendedInput = false; // aby se tam jen nenačetl templát z předtím neexistujícího System
          InitProfiles(CountryCode, TalvedexSystem);
          break;
      }

      if (propertyName == nameof(CountryCode))
      {
        RaisePropertyChanged("FireResistanceVisible");
      }

      // Raised last, after results and dependent values are updated, so bindings see a consistent
      // state.
      base.RaisePropertyChanged(propertyName);

      if (propertyName == nameof(IsExtendedInput))
      {
        // Cleared only after the notification, which keeps results from being reset by anything
        // raised during the toggle.
        _extendedInputIsChanging = false;
      }
    }

    protected override PropertyError ValidateProperty(string propertyName, int index = -1)
    {
      return new PropertyError();
    }

    private bool CanReport()
    {
      return Results != null;
    }

    private double GetBayCountMin()
    {
      return BayCountMin(TalvedexSystem);
    }

    /// <summary>
    /// Bay length bounds used by the BayLength validation attribute: 0.2 to 14 for ICE, 3 to 14 for
    /// any other system.
    /// </summary>
    private void GetBayLength(out double min, out double max)
    {
      max = 14d;
      if (TalvedexSystem == TalvedexSystem.ICE)
      {
        min = 0.2;
      }
      else
      {
        min = 3d;
      }
    }

    /// <summary>
    /// Builds the report in a Report folder under the project's working directory, then opens it.
    /// Any failure is shown as a message box instead of propagating.
    /// </summary>
    private void OnReport()
    {
      try
      {
        var provider = new MemberReportProvider(Path.Combine(GetProjectItem().WorkingDir, "Report"), GetReportCulture());                
        var projectItem = this.GetProjectItem();
        var reportFilePath = provider.CreateReport(projectItem.GetUserInfo(), 
                                                   projectItem.Info,
                                                   ProjectController.Project, 
                                                   this.GetModel(), 
                                                   this.Results, 
                                                   SelectedResults);

        LogEventInformation("Report", TalvedexSystem.ToString());

        DialogService.ShowReport(reportFilePath);
      }
      catch (Exception ex)
      {
        DialogService.ShowMessageBox(ex.Message);
      }

    }

    /// <summary>
    /// Text derived from FireResistanceData. Its setter raises a change for this value too.
    /// </summary>
    public string FireResistanceInfo => FireResistanceHelper.FireResistanceInfo(FireResistanceData);

    public FireResistanceData FireResistanceData
    {
      get
      {
        return this.fireResistanceData;
      }
      set
      {
        // The Equals check skips work when the dialog returns data equal to the current data.
        if (Equals(this.fireResistanceData, value))
        {
          return;
        }

        var before = this.FireResistanceData;
        // The old info text is captured before the field changes so that the before and after
        // values can be reported.
        var frInfo = this.FireResistanceInfo;

        this.Set(nameof(this.FireResistanceData), ref this.fireResistanceData, value);

        this.OnPropertyChanged(nameof(this.FireResistanceInfo), frInfo, this.FireResistanceInfo);
        this.OnPropertyChanged(nameof(this.FireResistanceData), before, this.FireResistanceData);
      }
    }

    /// <summary>
    /// Opens the fire-resistance dialog with error validation paused. A null result means the
    /// dialog was cancelled, and the previous data is kept.
    /// </summary>
    private void OnRunFireResistance()
    {
      LogEventInformation("Fire resistance", "SideRails");

      DisableErrorsValidation();

      FireResistanceData before = FireResistanceData;
      FireResistanceData after = DialogService.ShowFireResistanceDialog(before, StabilityRestriction.Unknown, CountryCode, false);

      if (after != null)
      {
        FireResistanceData = after;
      }
      EnableErrorsValidation();
    }

    /// <summary>
    /// Shows the wind dialog. On confirmation it spreads the wind results over the extended rows
    /// and stores the wind data for later bay length changes.
    /// </summary>
    private void OnWindLoad()
    {
      try
      {
        var windLoad = DialogService.ShowWindModuleDialog(ViewState.TalvedexUser, CountryCode, WindData, 5);

        if (windLoad != null)
        {
          // Set before the property changes below so that switching to extended input and
          // replacing WindData do not clear the current results; finally always clears it.
          _windInfoIsChanging = true;
          IsExtendedInput = true; // if don't set, IsExtendedInput changes in which causes reset of results. Research it.
          SetWindLoadResults(windLoad);
          WindData = windLoad;
        }
      }
      catch (Exception)
      {
        DialogService.ShowMessageBox(
          "An error occurred in wind module. Wind load was not apllied correctly.");
        // On failure the view falls back to normal input, because the extended rows may hold
        // partly applied wind values.
        IsExtendedInput = false;
      }
      finally
      {
        _windInfoIsChanging = false;
      }
    }

    /// <summary>
    /// Recomputes the strut counts allowed for the current bay length, then brings the strut flags,
    /// the selection and the extended rows back within that range.
    /// </summary>
    private void RefreshStruts()
    {
      SideRailsHelpers.GetStrutsNumberRange(BayLength, out var min, out var max);

      StrutsCountMin = min;
      StrutsCountMax = max;

      foreach (var ed in ExtendedData)
      {
        ed.OnStrutsRefreshed();
      }

      Struts ss = Struts.None;
      bool[] isStrutEnabled = new bool[5];

      // Builds the allowed flags and slots. For example, min 1 and max 3 give S1|S2|S3 and slots 1
      // to 3 set to true. Each count must have a matching S member and be at most 4.
      for (int i = min; i <= max; i++)
      {
        ss |= (Struts)Enum.Parse(typeof(Struts), "S" + i);

        isStrutEnabled[i] = true;
      }

      // Only a change in the allowed set touches the selection. The selection is replaced only
      // when it holds a count outside the new range.
      if (!isStrutEnabled.SequenceEqual(IsStrutEnabled))
      {
        IsStrutEnabled = isStrutEnabled;

        IList<int> targetStrutsCount = CalcController.Common.DataTools.GetStrutsCount(Struts);
        IList<int> computedStrutsCount = CalcController.Common.DataTools.GetStrutsCount(ss);

        // Check for strut count prevent errors when part of strut number is supported by EVLATRA (baylength)
        //ex: target S2 , computed S1 was wrong but now correct
        if (!targetStrutsCount.IsSubsetOf(computedStrutsCount))
        {
          Struts = ss;
        }
      }

      if (IsExtendedInput)
      {
        foreach (var ed in ExtendedData)
        {
          // Extended rows whose strut count left the range are reset to the minimum, and each
          // reset row is notified.
          if (ed.StrutsCount < min || ed.StrutsCount > max)
          {
            ed.StrutsCount = min;

            ed.OnStrutsRefreshed();
          }
        }
      }
    }

    /// <summary>
    /// Converts the picked wind zone results into one pressure and uplift pair per extended row.
    /// </summary>
    private void SetWindLoad(IList<EvlatraZoneResult> windResults, RadioButtonsRoofType roofType)
    {
      IList<(double pressure, double uplift)> wind = SameSpanWindHelper.GetWindLoad(ViewState.TalvedexUser,
                                                                                   windResults,
                                                                                   roofType,
                                                                                   TalvedexSystem,
                                                                                   CountryCode,
                                                                                   BayLength);

      // Rows beyond the computed pairs are zeroed. For example, 2 pairs over 3 rows fill rows 0
      // and 1 and set row 2 to 0 and 0.
      int i = 0;
      for (; i < Math.Min(wind.Count, ExtendedData.Length); i++)
      {
        this.ExtendedData[i].WindPressure = wind[i].pressure;
        this.ExtendedData[i].WindUplift = wind[i].uplift;
      }

      for (; i < ExtendedData.Length; i++)
      {
        this.ExtendedData[i].WindPressure = 0d;
        this.ExtendedData[i].WindUplift = 0d;
      }

      RaisePropertyChanged("ExtendedData");
    }

    /// <summary>
    /// Picks the zone results for the wall chosen in the wind data. Any pick other than
    /// longitudinal or cross wall throws NotImplementedException.
    /// </summary>
    private void SetWindLoadResults(WindLoad windLoad)
    {
      IList<EvlatraZoneResult> windResults;

      switch (windLoad.Evlatra.EvlatraPick)
      {
        case EvlatraPickModel.LongitudinalWall:
          windResults = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
          break;
        case EvlatraPickModel.CrossWall:
          windResults = windLoad.Evlatra.CrossWallWind.AsReadOnly();
          break;
        default:
          throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
      }

      SetWindLoad(windResults, windLoad.RoofType);
    }


    #region Export to XLS

    /// <summary>
    /// Takes the bay type whose results are exported.
    /// </summary>
    public ICommand ExportResultsCommand { get; }

    /// <summary>
    /// Export input and output of side rail results to XLS.
    /// </summary>
    private void OnExportResults(BayType bayType)
    {
      try
      {
        // The export does nothing unless the workbook at AppSettings.SideRailsExcelTestFile
        // exists. Values are written into fixed (row, column) cells of that workbook's input
        // sheet.
        if (File.Exists(AppSettings.SideRailsExcelTestFile))
        {
          var excel = new ExcelEngine();
          string file = AppSettings.SideRailsExcelTestFile;
          var websites = excel.Excel.Workbooks.Open(file, ExcelOpenType.Automatic, ExcelParseOptions.Default);
          var voletym = ExcelHelper.GetWorkSheet(websites, "Základní zadání", Path.GetFileName(file), false);

          voletym.SetValue(1, 1, "Ahoj Tester");

          SideRailsData2 m = GetModel();
          var surfaceLoadConverter = UnitConverters.SurfaceLoadConverter;
          // Surface loads go through the UI unit converter, so the sheet receives them in display
          // units.
          double surfaceLoadConv(double value) => (double)surfaceLoadConverter.Convert(value, typeof(double), "double", null);

          // Základní zadání
          voletym.SetNumber(5, 4, (int)m.CountryCode); // Umístění budovy - H5 (int)
          voletym.SetValue(6, 4, m.TalvedexSystem.ToString().ToUpper());  //Talvedex system - H6 (string)    ICE, LITE
          voletym.SetNumber(7, 4, (int)bayType); // Klasifikace pole - H7 (int)
          voletym.SetNumber(9, 4, m.DeflectionLimit); // Průhybový limit distanční vzpěry - H9 (double)
          voletym.SetNumber(10, 4, m.CladdingType == WallCladdingType.Insulated ? 0 : 1); // Podélné zakrytí - H10  (int)
          voletym.SetNumber(14, 5, m.Centres); // Vzdálenost postranic - E14 (double)
          voletym.SetNumber(15, 5, m.BayLength); // Délka pole - E15 (double)
          voletym.SetNumber(21, 5, surfaceLoadConv(m.CladdingWeight)); // Zatížení od konstrukčního pokrytí  - E21 (double)
          voletym.SetNumber(23, 5, surfaceLoadConv(m.WindPressure)); // Zatížení větrem (tlak) - E23 (double)
          voletym.SetNumber(24, 5, surfaceLoadConv(m.WindUplift)); // Zatížení větrem (sání) - E24 (double)

          var profiles = ProfilesZ.GetInstance(m.CountryCode);
          // Yield strength is divided by 1e6; for example, 355000000 is written as 355.
          voletym.SetNumber(11, 4, profiles.Fy / 1e6); // explicitně model.countryCode.data["fy0"]; - H11 (double)

          // nastavení defaultní hdoonty OuterFlangeStability = 
          voletym.SetNumber(12, 4, 0); // OuterFlangeStability.Prevented (= 0) - H12 0 (int))

          // Defaults to 0; for steel and steel-concrete fire resistance the fire normal force
          // divided by 1000 replaces it.
          voletym.SetNumber(22, 10, 0); // asi pro Extended data E22

          // local analyzis
          if (m.FireResistanceData != null && m.FireResistanceData.FireResistanceType != FireResistanceType.None)
          {
            switch (m.FireResistanceData.FireResistanceType)
            {
              case FireResistanceType.Steel:            // Warn, Local analysis
                voletym.SetNumber(12, 4, 1);

                voletym.SetNumber(22, 10, m.FireResistanceData.NormalForce / 1000);
                break;
              case FireResistanceType.SteelConcrete:
                voletym.SetNumber(12, 4, 2);
                voletym.SetNumber(22, 10, m.FireResistanceData.NormalForce / 1000);
                break;
              default:
                break;
            }
          }        
          // end of local analyzis


          // Normálová síla NEd 
          voletym.SetNumber(21, 10, m.IsNormalForceEnabled ? (double)UnitConverters.ForceConverter.Convert(m.NormalForce, typeof(double), "double", null) : 0d);


          // Navazující pole
          voletym.Range[7, 16, 9, 23].Clear(); // Vnitřní pole 
          voletym.Range[7, 27, 14, 40].Clear(); // První krajní pole 
          voletym.Range[18, 27, 25, 41].Clear(); // Druhé pole 
          voletym.Range[31, 27, 38, 40].Clear(); // Poslední krajní pole 
          voletym.Range[42, 27, 49, 41].Clear(); // Předposlední pole 

          // Analýza 
          ISelectedResultsProvider res = SelectedResults;


          // Results are read only for same-span results that hold a ProfileResult for the chosen
          // bay. In every other case a fixed text is written at row 1, column 26.
          if (Results is ISameSpanResults) // hack , tam je to v tabulce dva krat ( v pripade slouceni ) tak to musim castovat
          {
            if (res?.GetBayResult(bayType) is ProfileResult profileResult)
            {
              voletym.SetValue(4, 4, profileResult.Profile);                         // Profil - E1
              voletym.SetNumber(8, 4, profileResult.StrutsCount);                   // Počet vzpěr - strutsCount

              // Normalove napeti od ohybu k rovine steny - popsano jako H 16,17,18,19,20 
              // Down 
              voletym.SetNumber(12, 16, profileResult.C1D);
              voletym.SetNumber(12, 17, profileResult.C2D);
              voletym.SetNumber(12, 18, profileResult.C3D);
              voletym.SetNumber(12, 19, profileResult.C4D);
              // Deflection utilisation as an absolute ratio; for example, a deflection of -12
              // against a limit of 24 gives 0.5.
              voletym.SetNumber(12, 20, Math.Abs(profileResult.DeflectionD / profileResult.LimitDeflectionD));    // Vyuziti deformace/Deformace
                                                                                                                  // Uplift 
              voletym.SetNumber(17, 16, profileResult.C1U);
              voletym.SetNumber(17, 17, profileResult.C2U);
              voletym.SetNumber(17, 18, profileResult.C3U);
              voletym.SetNumber(17, 19, profileResult.C4U);
              voletym.SetNumber(17, 20, Math.Abs(profileResult.DeflectionU / profileResult.LimitDeflectionU));    // Vyuziti deformace/Deformace


              if (profileResult.FireResistance != null)
              {
                // The effective method writes C1, C2 and C4 plus temperatures and times in rows 23
                // and 28. Any other method writes C1 to C4 in rows 34 and 39.
                if (m.FireResistanceData.FireResistanceMethod == FireResistanceMethod.Effective)
                {
                  voletym.SetNumber(23, 16, profileResult.FireResistance.ProfileResult.C1D); // Normalove napeti od ohybu k rovine steny – 
                  voletym.SetNumber(23, 17, profileResult.FireResistance.ProfileResult.C2D); // Normalove napeti od ohybu k rovine stěny – 
                  voletym.SetNumber(23, 18, profileResult.FireResistance.ProfileResult.C4D);  // Normalove napeti od ohybu k rovine stěny – 

                  voletym.SetNumber(23, 19, profileResult.FireResistance.θ_critDownLoad);  // Požární odolnost [min] - 
                  voletym.SetNumber(23, 20, profileResult.FireResistance.θ_m);             // Teplota [°C] - 
                  // The stored time is divided by 60; for example, 1800 becomes 30.
                  voletym.SetNumber(23, 21, profileResult.FireResistance.FR_timeDownLoad / 60.0); // Požární odolnost [min] - 

                  voletym.SetNumber(28, 16, profileResult.FireResistance.ProfileResult.C1U); // Normalove napeti od ohybu k rovine stěny – 
                  voletym.SetNumber(28, 17, profileResult.FireResistance.ProfileResult.C2U); // Normalove napeti od ohybu k rovine stěny – 
                  voletym.SetNumber(28, 18, profileResult.FireResistance.ProfileResult.C4U);  // Normalove napeti od ohybu k rovine stěny –

                  voletym.SetNumber(28, 19, profileResult.FireResistance.θ_critUplift);    // Teplota [°C] - Downrev
                  voletym.SetNumber(28, 20, profileResult.FireResistance.θ_m);             // Teplota [°C] - 
                  voletym.SetNumber(28, 21, profileResult.FireResistance.FR_timeUplift / 60.0); // Požární odolnost [min] - 
                }
                else
                {
                  voletym.SetNumber(34, 16, profileResult.FireResistance.ProfileResult.C1D); // Normalove napeti od ohybu k rovine stěny – 
                  voletym.SetNumber(34, 17, profileResult.FireResistance.ProfileResult.C2D); // Normalove napeti od ohybu k rovine stěny – 
                  voletym.SetNumber(34, 18, profileResult.FireResistance.ProfileResult.C3D); // Normalove napeti od ohybu k rovine stěny – 
                  voletym.SetNumber(34, 19, profileResult.FireResistance.ProfileResult.C4D); // Normalove napeti od ohybu k rovine stěny – 

                  voletym.SetNumber(39, 16, profileResult.FireResistance.ProfileResult.C1U); // Normalove napeti od ohybu k rovine stěny –
                  voletym.SetNumber(39, 17, profileResult.FireResistance.ProfileResult.C2U); // Normalove napeti od ohybu k rovine stěny –  
                  voletym.SetNumber(39, 18, profileResult.FireResistance.ProfileResult.C3U); // Normalove napeti od ohybu k rovine stěny –  
                  voletym.SetNumber(39, 19, profileResult.FireResistance.ProfileResult.C4U); // Normalove napeti od ohybu k rovine stěny – 
                }
              }
            }
            else
            {
              voletym.SetValue(1, 26, "Nenašel jsem žádné výsledky. Je příklad spočítaný?");
            }
          }
          else
          {
            voletym.SetValue(1, 26, "Nenašel jsem žádné výsledky. Je příklad spočítaný?");
          }

          // Saves into the same file, closes it and opens it with the shell's associated program.
          // Any exception along the way is shown in a message box.
          websites.Save();
          websites.Close();

          System.Diagnostics.Process.Start(file);
        }
      }
      catch (Exception ex)
      {
        Pelvilor.Common.MessageBox.Show(ex.Message, "Export to XLS");
      }
    }

    #endregion
  }
}
