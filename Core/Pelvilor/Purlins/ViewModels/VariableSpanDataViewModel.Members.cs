using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Pelvilor.CalcController;
using Pelvilor.Common;
using Pelvilor.Common.Report;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Members of the variable-span view model that its pieces use and no piece holds: the change
    /// arguments its setters raise, the Pelvilor-prefixed mirrors of its inputs, and the screen's flags.
    /// </summary>
    public sealed partial class VariableSpanDataViewModel
    {
        /// <summary>The change arguments the setters raise, one per property they name.</summary>
        private static class PropertyChangeCache
        {
            internal static readonly PropertyChangedEventArgs CalculationSettingsChangedArgs = new PropertyChangedEventArgs("CalculationSettings");
            internal static readonly PropertyChangedEventArgs ChangedArgs7 = new PropertyChangedEventArgs("BayArea");
            internal static readonly PropertyChangedEventArgs CombinationsAndLoadCasesChangedArgs = new PropertyChangedEventArgs("CombinationsAndLoadCases");
            internal static readonly PropertyChangedEventArgs CombinationsAndLoadCasesDependentChangedArgs = new PropertyChangedEventArgs("CombinationsAndLoadCases");
            internal static readonly PropertyChangedEventArgs ConditionForSPChangedArgs = new PropertyChangedEventArgs("ConditionForSP");
            internal static readonly PropertyChangedEventArgs FireResistanceDataChangedArgs = new PropertyChangedEventArgs("FireResistanceData");
            internal static readonly PropertyChangedEventArgs IsLoadForcesChangedArgs = new PropertyChangedEventArgs("IsLoadForces");
            internal static readonly PropertyChangedEventArgs IsSnowDriftsAcc1LeftChangedArgs = new PropertyChangedEventArgs("IsSnowDriftsAcc1Left");
            internal static readonly PropertyChangedEventArgs IsSnowDriftsAcc1RightChangedArgs = new PropertyChangedEventArgs("IsSnowDriftsAcc1Right");
            internal static readonly PropertyChangedEventArgs IsSnowDriftsAcc2LeftChangedArgs = new PropertyChangedEventArgs("IsSnowDriftsAcc2Left");
            internal static readonly PropertyChangedEventArgs IsSnowDriftsAcc2RightChangedArgs = new PropertyChangedEventArgs("IsSnowDriftsAcc2Right");
            internal static readonly PropertyChangedEventArgs IsSnowDriftsLeftChangedArgs = new PropertyChangedEventArgs("IsSnowDriftsLeft");
            internal static readonly PropertyChangedEventArgs IsSnowDriftsRightChangedArgs = new PropertyChangedEventArgs("IsSnowDriftsRight");
            internal static readonly PropertyChangedEventArgs IsSnowLoadAcc1ChangedArgs = new PropertyChangedEventArgs("IsSnowLoadAcc1");
            internal static readonly PropertyChangedEventArgs IsSnowLoadAcc2ChangedArgs = new PropertyChangedEventArgs("IsSnowLoadAcc2");
            internal static readonly PropertyChangedEventArgs LoadForcesChangedArgs = new PropertyChangedEventArgs("LoadForces");
            internal static readonly PropertyChangedEventArgs NumberOfWindZonesPressureChangedArgs = new PropertyChangedEventArgs("NumberOfWindZonesPressure");
            internal static readonly PropertyChangedEventArgs NumberOfWindZonesUpliftChangedArgs = new PropertyChangedEventArgs("NumberOfWindZonesUplift");
            internal static readonly PropertyChangedEventArgs ProjectNoteChangedArgs = new PropertyChangedEventArgs("ProjectNote");
            internal static readonly PropertyChangedEventArgs SandwichPanelDataMWChangedArgs = new PropertyChangedEventArgs("SandwichPanelDataMW");
            internal static readonly PropertyChangedEventArgs SandwichPanelDataPURChangedArgs = new PropertyChangedEventArgs("SandwichPanelDataPUR");
            internal static readonly PropertyChangedEventArgs SnowAcExsfAccuLeftLengthChangedArgs = new PropertyChangedEventArgs("SnowAcExsfAccuLeftLength");
            internal static readonly PropertyChangedEventArgs SnowAcExsfAccuRightChangedArgs = new PropertyChangedEventArgs("SnowAcExsfAccuRight");
            internal static readonly PropertyChangedEventArgs SnowAcExsfAccuRightLengthChangedArgs = new PropertyChangedEventArgs("SnowAcExsfAccuRightLength");
            internal static readonly PropertyChangedEventArgs SnowDataChangedArgs = new PropertyChangedEventArgs("SnowData");
            internal static readonly PropertyChangedEventArgs SnowDataDependentChangedArgs1 = new PropertyChangedEventArgs("SnowData");
            internal static readonly PropertyChangedEventArgs SnowDataDependentChangedArgs2 = new PropertyChangedEventArgs("SnowData");
            internal static readonly PropertyChangedEventArgs SnowDataDependentChangedArgs3 = new PropertyChangedEventArgs("SnowData");
            internal static readonly PropertyChangedEventArgs SnowDependentChangedArgs1 = new PropertyChangedEventArgs("Snow");
            internal static readonly PropertyChangedEventArgs SnowDependentChangedArgs2 = new PropertyChangedEventArgs("Snow");
            internal static readonly PropertyChangedEventArgs SnowDriftsAcc1LeftChangedArgs = new PropertyChangedEventArgs("SnowDriftsAcc1Left");
            internal static readonly PropertyChangedEventArgs SnowDriftsAcc1RightChangedArgs = new PropertyChangedEventArgs("SnowDriftsAcc1Right");
            internal static readonly PropertyChangedEventArgs SnowDriftsAcc2LeftChangedArgs = new PropertyChangedEventArgs("SnowDriftsAcc2Left");
            internal static readonly PropertyChangedEventArgs SnowDriftsAcc2RightChangedArgs = new PropertyChangedEventArgs("SnowDriftsAcc2Right");
            internal static readonly PropertyChangedEventArgs SnowDriftsLeftChangedArgs = new PropertyChangedEventArgs("SnowDriftsLeft");
            internal static readonly PropertyChangedEventArgs SnowDriftsRightChangedArgs = new PropertyChangedEventArgs("SnowDriftsRight");
            internal static readonly PropertyChangedEventArgs SnowLoadAcExsfChangedArgs = new PropertyChangedEventArgs("SnowLoadAcExsf");
            internal static readonly PropertyChangedEventArgs SnowLoadAcc1ChangedArgs = new PropertyChangedEventArgs("SnowLoadAcc1");
            internal static readonly PropertyChangedEventArgs SnowLoadAcc2ChangedArgs = new PropertyChangedEventArgs("SnowLoadAcc2");
            internal static readonly PropertyChangedEventArgs SnowLoadChangedArgs = new PropertyChangedEventArgs("SnowLoad");
            internal static readonly PropertyChangedEventArgs StiffForDeflChangedArgs = new PropertyChangedEventArgs("StiffForDefl");
            internal static readonly PropertyChangedEventArgs StrutsInputChangedArgs = new PropertyChangedEventArgs("StrutsInput");
            internal static readonly PropertyChangedEventArgs StrutsInputDependentChangedArgs = new PropertyChangedEventArgs("StrutsInput");
            internal static readonly PropertyChangedEventArgs SupplementaryLoadChangedArgs = new PropertyChangedEventArgs("SupplementaryLoad");
            internal static readonly PropertyChangedEventArgs TestValuesChangedArgs = new PropertyChangedEventArgs("TestValues");
            internal static readonly PropertyChangedEventArgs WindPressureChangedArgs = new PropertyChangedEventArgs("WindPressure");
            internal static readonly PropertyChangedEventArgs WindUpliftChangedArgs = new PropertyChangedEventArgs("WindUplift");
            internal static readonly PropertyChangedEventArgs WindZonesPressureChangedArgs = new PropertyChangedEventArgs("WindZonesPressure");
            internal static readonly PropertyChangedEventArgs WindZonesUpliftChangedArgs = new PropertyChangedEventArgs("WindZonesUplift");
        }

        private void RaisePropertyChanged(PropertyChangedEventArgs args) => this.RaisePropertyChanged(args.PropertyName);

        public int PelvilorVersion => this.Version;
        public double PelvilorAltitude => this.Altitude;
        public List<VariableSpan> PelvilorBayList => this.Bays;
        public double PelvilorDeadLoad => this.DeadLoad;
        public double PelvilorDeflectionLimit => this.DeflectionLimit;
        public double PelvilorDeflectionLimit2 => this.DeflectionLimit2;
        public double PelvilorImposedLoad => this.ImposedLoad;
        public double PelvilorImposedLoad2 => this.ImposedLoad2;
        public bool PelvilorIsNormalForce => this.IsNormalForce;
        public bool PelvilorIsPointForce => this.IsPointForce;
        public bool PelvilorIsSecondOrder => this.IsSecondOrder;
        public bool PelvilorIsSnowAccumulation => this.IsSnowAccumulation;
        public bool PelvilorIsSnowAccumulationLeftEnd => this.IsSnowAccumulationLeftEnd;
        public bool PelvilorIsSnowAccumulationRightEnd => this.IsSnowAccumulationRightEnd;
        public LoadSituationType PelvilorLoadSituation => this.LoadSituation;
        public double PelvilorLoadWidth => this.LoadWidth;
        public bool PelvilorNeglectSelfWeight => this.NeglectSelfWeight;
        public double PelvilorNormalForce => this.NormalForce;
        public int PelvilorNumberOfBays => this.NumberOfBays;
        public OverlapsType PelvilorOverlapsType => this.OverlapsType;
        public StabilityRestriction PelvilorPurlinRestriction => this.PurlinStability;
        public double PelvilorRoofAngle => this.RoofAngle;
        public bool PelvilorSimpleAnalysisModel => this.SimpleAnalysisModel;
        public double PelvilorSnowAccuLeft => this.SnowAccuLeft;
        public double PelvilorSnowAccuLeftLength => this.SnowAccuLeftLength;
        public double PelvilorSnowAccuRight => this.SnowAccuRight;
        public double PelvilorSnowAccuRightLength => this.SnowAccuRightLength;
        public double PelvilorSnowAcExsdAccuLeft => this.SnowAcExsdAccuLeft;
        public double PelvilorSnowAcExsdAccuLeftLength => this.SnowAcExsdAccuLeftLength;
        public double PelvilorSnowAcExsdAccuRight => this.SnowAcExsdAccuRight;
        public double PelvilorSnowAcExsdAccuRightLength => this.SnowAcExsdAccuRightLength;
        public double PelvilorSnowAcExsfAccuLeft => this.SnowAcExsfAccuLeft;

        public ProgressViewModel CalculationProgress { get => this.Progress; set => this.Progress = value; }
        public ProgressViewModel ProgressViewModel => this.Progress;
        public ICheckResults CheckResults { get => this.checkResults; set => this.checkResults = value; }
        public OverlapsType Overlaps => this.OverlapsType;
        private string AdvancedAISCVersion => this.CountryCode.ToString();
        private StabilityRestriction StabilityRestrictions => this.PurlinStability;
        public bool ExtendedInput { get; set; }
        public bool IsSettingsExtended => this.ExtendedInput;
        public string NoteLine { get; set; }
        public double SlopeAroundX { get => this.RoofAngle; set => this.RoofAngle = value; }
        public double Data_SlopeAroundX => this.RoofAngle;
        public StabilityRestriction Data_StabilityRestriction => this.PurlinStability;
        public StabilityRestriction Design { get; set; }
        public bool IsBusy => this.Progress?.IsBusy ?? false;
        public bool IsCalculating { get => this.IsBusy; set => this.Progress.IsBusy = value; }
        public bool IsCalculated { get; set; }
        public bool IsOutputVisible => this.checkResults != null;
        public bool IsSupportingDataVisible => !string.IsNullOrEmpty(this.WeightOfBeam);
        public bool IsLoadSituationVisible { get; set; } = true;
        public bool SingleSpan { get; set; }
        public bool NumberOfBaysChanged { get; set; }
        public Visibility StrutsInputVisibility => this.StrutsInput == StrutsInputType.UserInput ? Visibility.Visible : Visibility.Collapsed;
        public Visibility AffectedArea_85_15Visibility { get; set; } = Visibility.Collapsed;
        public Visibility InitialImperfectionVisibility { get; set; } = Visibility.Collapsed;
        public Visibility LateralInitialImperfectionVisibility { get; set; } = Visibility.Collapsed;
        public object Loader { get; set; }
        public object SafetyController { get; set; }
        public string StrutsWarning { get; set; }
        public string Message { get; set; }
        public double? ResultLength { get; set; }
        public bool IncludeSnowLoadForAccidentalCases { get; set; }
        public string TrapezoidCode { get; set; } = string.Empty;
        /// <summary>The serviceability limit the screen starts with (270): the deflection limit's span divisor.</summary>
        public double SLSLimit { get => DeflectionLimit; set => DeflectionLimit = value; }
        public double YieldStrength { get; set; }
        public double BracingSpacing { get; set; }
        public double Eccentricity { get; set; }
        public bool EnableSandwichPanelNearEaves { get; set; }
        public bool EnableSandwichPanelBehindEaves { get; set; }
        public bool SandwichPanelUplift { get; set; }
        public bool SandwichPanelDownward { get; set; }
        public double LoadFactorGravity { get; set; }
        public double LoadFactorClimate { get; set; }
        public int BayNo { get; set; }
        public double FlangeBracing { get; set; }

        /// <summary>
        /// Whether the results show a flange-bending check under download (plus) or uplift (minus), for which the
        /// results control hides its summary rows. No check of this version's variable-span calculation is one,
        /// so the rows stay shown.
        /// </summary>
        public bool FlangeBendingPlus() => false;

        public bool FlangeBendingMinus() => false;
        public double CTo { get; set; }
        public double CToEnd { get; set; }
        public double CToInternal { get; set; }
        public double C1 { get; set; }
        public double C1Internal { get; set; }
        public double C2 { get; set; }
        public double C2Internal { get; set; }
        public double C3 { get; set; }
        public double C3Internal { get; set; }
        public double DistanceToBending { get; set; }
        public double MaxInternalSupport { get; set; }
        public double MaxExtensionOverEave { get; set; }
        public bool IsDefaultSandwichPanelDims { get; set; }
        public double[] SnowRoof { get; set; }
        public bool StabilityRestrictionAndPurlinHeightEquality { get; set; }
        public bool RoofStabilityRestriction { get; set; }
        public bool DimensionsAngleEquality { get; set; }
        public bool RoofSlopeRestriction { get; set; }
        public ValueLengthInput RightCellHeightLimit { get; } = new ValueLengthInput();
        public ValueLengthInput RightCellHeightLimitRoof { get; } = new ValueLengthInput();
        public ValueLengthInput AngleAB { get; } = new ValueLengthInput();
        public ValueLengthInput AngleABRoof { get; } = new ValueLengthInput();
        public bool SelfweightOfSheeting { get; set; }
        public bool SelfweightOfStraps { get; set; }
        public ValueLengthInput ModuleSheetingData { get; } = new ValueLengthInput();
        public ValueLengthInput ModuleStrapsData { get; } = new ValueLengthInput();
        public double BuildingLength => this.GetTotalBayLength();
        public double SnowAccumulationLengthSouth => this.SnowAccuLeftLength;
        public double SnowAccumulationLengthEave => this.SnowAccuRightLength;
        public ValueLengthInput SnowAccumulationLengthSouth1 { get; } = new ValueLengthInput();
        public ValueLengthInput SnowAccumulationLengthNorth1 { get; } = new ValueLengthInput();
        public ValueLengthInput SnowAccumulationLengthEave1 { get; } = new ValueLengthInput();
        public ValueLengthInput SnowAccumulationLengthRidge1 { get; } = new ValueLengthInput();
        public bool IsAcExsdSituation => this.LoadSituation == LoadSituationType.ACEXSD;
        public bool IsAcExsfSituation => this.LoadSituation == LoadSituationType.ACEXSF;
        public double Drifts_s1 { get; set; }
        public double DriftsHalfQ { get; set; }
        public bool IsDriftsChecked { get; set; }
        public bool IsDriftsHalfQChecked { get; set; }
        public double DriftsAcc11 { get; set; }
        public double DriftsAcc21 { get; set; }
        public bool IsDriftsAcc11Checked { get; set; }
        public bool IsDriftsAcc12Checked { get; set; }
        public bool IsDriftsAcc21Checked { get; set; }
        public bool IsDriftsAcc22Checked { get; set; }
        public ValueLengthInput Drifts_S21 { get; } = new ValueLengthInput();
        public ValueLengthInput Drifts_S22 { get; } = new ValueLengthInput();
        public ValueLengthInput DriftsAcc11Short { get; } = new ValueLengthInput();
        public ValueLengthInput DriftsAcc12Short { get; } = new ValueLengthInput();
        public ValueLengthInput DriftsAcc21Short { get; } = new ValueLengthInput();
        public ValueLengthInput DriftsAcc22Short { get; } = new ValueLengthInput();
        public bool IsSnowLoadAcc1 { get; set; }
        public bool IsSnowLoadAcc2 { get; set; }

        /// <summary>A value over a length (a drift peak and its extent, a limit and its span).</summary>
        public sealed class ValueLengthInput
        {
            public double Value { get; set; }
            public double Length { get; set; }
        }

        private static class StringUtils
        {
            internal const string Ellipsis = "...";
        }

        private static class MainToolbarConstants
        {
            internal const string EventActionCalculation = "Calculation";
        }

        public ICommand CalculateCommand { get; }
        public Func<bool> IsComplete { get => this.IsValid; set => this.IsValid = value; }
        public bool IsExtendedInputEnabled => this.ExtendedInput;
        public ICheckResults CalculationResult => this.checkResults;
        public IEnumerable<ListItemData> LoadSituationTypesForComboBox => this.LoadSituationItems;

        private void AfterCountrySwitched(CountryCode countryCode) => this.CountryCode = countryCode;

        private void OpenHelp() => Help.ShowHelp(HelpTopics.VariableSpanTopic);

        /// <summary>Reads a stored application setting by its name.</summary>
        private static class ApplicationSettings
        {
            internal static T GetSetting<T>(string name) =>
                (T)typeof(IApplicationSettings).GetProperty(name).GetValue(CommonServiceLocator.ServiceLocator.Current.GetInstance<IApplicationSettings>());
        }

        public WindSnowScene SnowDriftsScene => this.Scene2DSnowLeft;
        public WindSnowScene AccidentalSnowScene => this.Scene2DSnowRight;
        public IEnumerable<int> StrutResults => this.spanViewModels?.Select(x => x.Struts);

        protected override string Title => Pelvilor.Resources.Properties.Resources.Purlins;
        protected override string Subtitle => Pelvilor.Resources.Properties.Resources.TabTitle_VariableSpan;
        protected override string EventCategory => "Steel Purlins - Variable Span";

        /// <summary>The inputs are checked as a whole by VariableSpanDataTools.Validate when calculating.</summary>
        protected override PropertyError? ValidateProperty(string propertyName, int index = -1) => null;

        public override void InitializeViewModel(CountryCode countryCode)
        {
            this.CountryCode = countryCode;
            this.ApplyCountryDefaults(countryCode);
        }

        public override VariableSpanData GetModel() => new VariableSpanData
            {
                Version = this.Version,
                CountryCode = this.CountryCode,
                Altitude = this.Altitude,
                Bays = this.Bays,
                DeadLoad = this.DeadLoad,
                DeflectionLimit = this.DeflectionLimit,
                DeflectionLimit2 = this.DeflectionLimit2,
                ImposedLoad = this.ImposedLoad,
                ImposedLoad2 = this.ImposedLoad2,
                IsNormalForce = this.IsNormalForce,
                IsPointForce = this.IsPointForce,
                IsSecondOrder = this.IsSecondOrder,
                IsSnowAccumulation = this.IsSnowAccumulation,
                IsSnowAccumulationLeftEnd = this.IsSnowAccumulationLeftEnd,
                IsSnowAccumulationRightEnd = this.IsSnowAccumulationRightEnd,
                LoadSituation = this.LoadSituation,
                LoadWidth = this.LoadWidth,
                NeglectSelfWeight = this.NeglectSelfWeight,
                NormalForce = this.NormalForce,
                NumberOfBays = this.NumberOfBays,
                OverlapsType = this.OverlapsType,
                PurlinStability = this.PurlinStability,
                RoofAngle = this.RoofAngle,
                SimpleAnalysisModel = this.SimpleAnalysisModel,
                SnowAccuLeft = this.SnowAccuLeft,
                SnowAccuLeftLength = this.SnowAccuLeftLength,
                SnowAccuRight = this.SnowAccuRight,
                SnowAccuRightLength = this.SnowAccuRightLength,
                SnowAcExsdAccuLeft = this.SnowAcExsdAccuLeft,
                SnowAcExsdAccuLeftLength = this.SnowAcExsdAccuLeftLength,
                SnowAcExsdAccuRight = this.SnowAcExsdAccuRight,
                SnowAcExsdAccuRightLength = this.SnowAcExsdAccuRightLength,
                SnowAcExsfAccuLeft = this.SnowAcExsfAccuLeft,
                SnowAcExsfAccuLeftLength = this.SnowAcExsfAccuLeftLength,
                SnowAcExsfAccuRight = this.SnowAcExsfAccuRight,
                SnowAcExsfAccuRightLength = this.SnowAcExsfAccuRightLength,
                SnowLoad = this.SnowLoad,
                SnowLoadAcExsf = this.SnowLoadAcExsf,
                StiffForDefl = this.StiffForDefl,
                StrutsInput = this.StrutsInput,
                SupplementaryLoad = this.SupplementaryLoad,
                WindPressure = this.WindPressure,
                WindUplift = this.WindUplift,
                BayForcesExtremeCoeff = this.BayForcesExtremeCoeff,
                SandwichPanelDataPUR = this.SandwichPanelDataPUR,
                SandwichPanelDataMW = this.SandwichPanelDataMW,
                Condition_ForSP = this.Condition_ForSP,
                ProjectNote = this.ProjectNote,
                FireResistanceData = this.FireResistanceData,
                IsSnowDriftsLeft = this.IsSnowDriftsLeft,
                IsSnowDriftsRight = this.IsSnowDriftsRight,
                IsSnowDriftsAcc1Left = this.IsSnowDriftsAcc1Left,
                IsSnowDriftsAcc2Left = this.IsSnowDriftsAcc2Left,
                IsSnowDriftsAcc1Right = this.IsSnowDriftsAcc1Right,
                IsSnowDriftsAcc2Right = this.IsSnowDriftsAcc2Right,
                SnowDriftsLeft = this.SnowDriftsLeft,
                SnowDriftsRight = this.SnowDriftsRight,
                SnowData = this.SnowData,
                NumberOfWindZonesUplift = this.NumberOfWindZonesUplift,
                WindZonesUplift = this.WindZonesUplift,
                NumberOfWindZonesPressure = this.NumberOfWindZonesPressure,
                WindZonesPressure = this.WindZonesPressure,
                SnowLoadAcc1 = this.SnowLoadAcc1,
                SnowLoadAcc2 = this.SnowLoadAcc2,
                SnowDriftsAcc1Left = this.SnowDriftsAcc1Left,
                SnowDriftsAcc2Left = this.SnowDriftsAcc2Left,
                SnowDriftsAcc1Right = this.SnowDriftsAcc1Right,
                SnowDriftsAcc2Right = this.SnowDriftsAcc2Right,
                IsSnowLoadAcc_1 = this.IsSnowLoadAcc_1,
                IsSnowLoadAcc_2 = this.IsSnowLoadAcc_2,
                IsLoadForces = this.IsLoadForces,
                LoadForces = this.LoadForces,
                CombinationsAndLoadCases = this.CombinationsAndLoadCases,
                CalculationSettings = this.CalculationSettings,
                ProfileDepth = this.ProfileDepth,
                TestValues = this.TestValues,
            };

        public override void SetModel(VariableSpanData model)
        {
            this.CountryCode = model.CountryCode;
            this.Version = model.Version;
            this.Altitude = model.Altitude;
            this.Bays = model.Bays;
            this.DeadLoad = model.DeadLoad;
            this.DeflectionLimit = model.DeflectionLimit;
            this.DeflectionLimit2 = model.DeflectionLimit2;
            this.ImposedLoad = model.ImposedLoad;
            this.ImposedLoad2 = model.ImposedLoad2;
            this.IsNormalForce = model.IsNormalForce;
            this.IsPointForce = model.IsPointForce;
            this.IsSecondOrder = model.IsSecondOrder;
            this.IsSnowAccumulation = model.IsSnowAccumulation;
            this.IsSnowAccumulationLeftEnd = model.IsSnowAccumulationLeftEnd;
            this.IsSnowAccumulationRightEnd = model.IsSnowAccumulationRightEnd;
            this.LoadSituation = model.LoadSituation;
            this.LoadWidth = model.LoadWidth;
            this.NeglectSelfWeight = model.NeglectSelfWeight;
            this.NormalForce = model.NormalForce;
            this.NumberOfBays = model.NumberOfBays;
            this.OverlapsType = model.OverlapsType;
            this.PurlinStability = model.PurlinStability;
            this.RoofAngle = model.RoofAngle;
            this.SimpleAnalysisModel = model.SimpleAnalysisModel;
            this.SnowAccuLeft = model.SnowAccuLeft;
            this.SnowAccuLeftLength = model.SnowAccuLeftLength;
            this.SnowAccuRight = model.SnowAccuRight;
            this.SnowAccuRightLength = model.SnowAccuRightLength;
            this.SnowAcExsdAccuLeft = model.SnowAcExsdAccuLeft;
            this.SnowAcExsdAccuLeftLength = model.SnowAcExsdAccuLeftLength;
            this.SnowAcExsdAccuRight = model.SnowAcExsdAccuRight;
            this.SnowAcExsdAccuRightLength = model.SnowAcExsdAccuRightLength;
            this.SnowAcExsfAccuLeft = model.SnowAcExsfAccuLeft;
            this.SnowAcExsfAccuLeftLength = model.SnowAcExsfAccuLeftLength;
            this.SnowAcExsfAccuRight = model.SnowAcExsfAccuRight;
            this.SnowAcExsfAccuRightLength = model.SnowAcExsfAccuRightLength;
            this.SnowLoad = model.SnowLoad;
            this.SnowLoadAcExsf = model.SnowLoadAcExsf;
            this.StiffForDefl = model.StiffForDefl;
            this.StrutsInput = model.StrutsInput;
            this.SupplementaryLoad = model.SupplementaryLoad;
            this.WindPressure = model.WindPressure;
            this.WindUplift = model.WindUplift;
            this.BayForcesExtremeCoeff = model.BayForcesExtremeCoeff;
            this.SandwichPanelDataPUR = model.SandwichPanelDataPUR;
            this.SandwichPanelDataMW = model.SandwichPanelDataMW;
            this.Condition_ForSP = model.Condition_ForSP;
            this.ProjectNote = model.ProjectNote;
            this.FireResistanceData = model.FireResistanceData;
            this.IsSnowDriftsLeft = model.IsSnowDriftsLeft;
            this.IsSnowDriftsRight = model.IsSnowDriftsRight;
            this.IsSnowDriftsAcc1Left = model.IsSnowDriftsAcc1Left;
            this.IsSnowDriftsAcc2Left = model.IsSnowDriftsAcc2Left;
            this.IsSnowDriftsAcc1Right = model.IsSnowDriftsAcc1Right;
            this.IsSnowDriftsAcc2Right = model.IsSnowDriftsAcc2Right;
            this.SnowDriftsLeft = model.SnowDriftsLeft;
            this.SnowDriftsRight = model.SnowDriftsRight;
            this.SnowData = model.SnowData;
            this.NumberOfWindZonesUplift = model.NumberOfWindZonesUplift;
            this.WindZonesUplift = model.WindZonesUplift;
            this.NumberOfWindZonesPressure = model.NumberOfWindZonesPressure;
            this.WindZonesPressure = model.WindZonesPressure;
            this.SnowLoadAcc1 = model.SnowLoadAcc1;
            this.SnowLoadAcc2 = model.SnowLoadAcc2;
            this.SnowDriftsAcc1Left = model.SnowDriftsAcc1Left;
            this.SnowDriftsAcc2Left = model.SnowDriftsAcc2Left;
            this.SnowDriftsAcc1Right = model.SnowDriftsAcc1Right;
            this.SnowDriftsAcc2Right = model.SnowDriftsAcc2Right;
            this.IsSnowLoadAcc_1 = model.IsSnowLoadAcc_1;
            this.IsSnowLoadAcc_2 = model.IsSnowLoadAcc_2;
            this.IsLoadForces = model.IsLoadForces;
            this.LoadForces = model.LoadForces;
            this.CombinationsAndLoadCases = model.CombinationsAndLoadCases;
            this.CalculationSettings = model.CalculationSettings;
            this.ProfileDepth = model.ProfileDepth;
            this.TestValues = model.TestValues;
            this.UpdateSpans(model);
        }

        public WindSnowScene ClimaLoadsLayout => this.Scene2DSnowLeft;
        public WindSnowScene ExtendedClimaLoadsLayout => this.Scene2DSnowRight;
        public ResultMessage Results => this.ModelResult;
        public ResultMessage ModelResult { get; } = new ResultMessage();
        public object ViewModelResult { get; set; }
        public ScreenData Data { get; } = new ScreenData();
        public SnowLoad MeatModel => this.SnowData;
        public SnowDialogData ViewModelData => new SnowDialogData(this);
        private double ParameterSnowLoadGroundOrdinarySituationPermanent => this.SnowLoad;
        private double ParameterSnowLoadAccidental1 => this.SnowLoadAcc1;
        private double ParameterSnowLoadAccidental2 => this.SnowLoadAcc2;
        private double p1, p2, p3, p4;

        /// <summary>The largest snow value already entered, seeding the snow dialog.</summary>
        private double GetMaxSnowFromInputs() => System.Math.Max(this.SnowLoad, System.Math.Max(this.SnowLoadAcc1, this.SnowLoadAcc2));

        public sealed class ResultMessage
        {
            public string Message { get; set; }
        }

        /// <summary>The screen-level inputs whose changes the model listener follows.</summary>
        public sealed class ScreenData
        {
            public StabilityRestriction? StabilityRestriction { get; set; }
            public bool? ExtendedPurlin { get; set; }
            public object LoadSettings { get; set; }
            public object SurroundingConditions { get; set; }
            public double RoofSlope { get; set; }
        }

        /// <summary>What the snow dialog is opened with: the current snow model and its accidental flags.</summary>
        public sealed class SnowDialogData
        {
            private readonly VariableSpanDataViewModel owner;

            public SnowDialogData(VariableSpanDataViewModel owner) => this.owner = owner;

            public SnowLoad Span => this.owner.SnowData;
            public bool Roof => this.owner.IsSnowLoadAcc_1;
            public bool PurlinsMaterial => this.owner.IsSnowLoadAcc_2;
            public SnowLoad SnowLoad { get => this.owner.SnowData; set => this.owner.SnowData = value; }
        }

        private static class Translations
        {
            internal const string SnowDriftsA = nameof(SnowDriftsA);
            internal const string SnowDriftsB = nameof(SnowDriftsB);
            internal const string SnowDriftsC = nameof(SnowDriftsC);
            internal const string SnowDriftsD = nameof(SnowDriftsD);
            internal const string SnowDriftsE = nameof(SnowDriftsE);
            internal const string SnowDriftsF = nameof(SnowDriftsF);
        }

        private static class LogService
        {
            internal const string LOG_ACTION_PDFGENERATE = "PdfGenerate";
        }

        public LoadSituationType LoadSituationType { get => this.LoadSituation; set => this.LoadSituation = value; }
        public StrutsInputType StrutsInputType { get => this.StrutsInput; set => this.StrutsInput = value; }
        public StiffnessesType StiffnessesType { get => this.StiffForDefl; set => this.StiffForDefl = value; }
        public double Climate { get; set; }
        public double Wind { get; set; }
        public SandwichPanelData SlsSandwichPanel { get; set; }
        public SandwichPanelData FlsSandwichPanel { get; set; }
        /// <summary>The rows of the last results (ResultsViewModel); setting them tells the view a new result stands.</summary>
        public IList<SpanResultsViewModel> SpanResults
        {
            get => this.ResultsViewModel;
            set
            {
                this.ResultsViewModel = value;
                this.RaisePropertyChanged(nameof(this.CalculationResult));
            }
        }
        public IList<SpanResultsViewModel> SpanRes => this.ResultsViewModel;
        public bool ShowSpanRes => this.SpanResults != null;

        private VariableSpanCalculation VsController => new VariableSpanCalculation(this);

        private void PrepareNextErrorsValidation() => this.Errors.Clear();

        private void HandleReportAction(DateTime date, ReportBuilderBase.ReportActionType type, Action<string> action) =>
            action?.Invoke(this.GetProjectItem().FileName.GetValidFileName());

        /// <summary>The calculation that CalculateAsync runs: the screen's own run of VariableSpanController.</summary>
        private sealed class VariableSpanCalculation
        {
            private readonly VariableSpanDataViewModel owner;

            public VariableSpanCalculation(VariableSpanDataViewModel owner) => this.owner = owner;

            public ICheckResults Calculate(VariableSpanData data, string label, CalledFrom calledFrom) =>
                this.owner.RunCalculation(data, this.owner.cancellationSource?.Token ?? default, null, CultureInfo.CurrentUICulture);
        }

        private enum CalledFrom
        {
            SPLT_Program,
        }

        /// <summary>A licence refusal met while calculating; caught with the other calculation errors.</summary>
        public sealed class LicenseControllerException : Exception
        {
        }

        /// <summary>A message of the screen's error list, with its help page.</summary>
        public sealed class HelpMessage
        {
            public string Message { get; set; }
            public string Tooltip { get; set; }
            public string Topic { get; set; }
        }

        /// <summary>The defaults of another version's climate and wind inputs; nothing in this version holds them.</summary>
        private static class ModuleViewModel
        {
            internal static double GetDefaultLoad(CountryCode countryCode) => 0d;
            internal static double GetDefaultWindLoad(CountryCode countryCode) => 0d;
        }

        /// <summary>The marks ApplyCheckResults sets on a bay's results row; both SLS readings are the deflection's ratio to its limit.</summary>
        public partial class SpanResultsViewModel
        {
            public bool HasError { get; set; }
            public bool IsChecked { get; set; }
            public bool IsCritical { get; set; }
            public System.Windows.Media.Brush ReducedDeflectionForeground { get; set; }

            public static void SetHasError(SpanResultsViewModel row, bool value) => row.HasError = value;
            public static void SetFactor(SpanResultsViewModel row, double value) => row.RatioUls = value;
            public static void SetIsChecked(SpanResultsViewModel row, bool value) => row.IsChecked = value;
            public static void SetIsCritical(SpanResultsViewModel row, bool value) => row.IsCritical = value;
            public static double GetRefMIyAndRdMRationSls(SpanResultsViewModel row) => row.RatioSls;
            public static void SetFgSlsMoment(SpanResultsViewModel row, System.Windows.Media.Brush value) => row.RatioSlsForeground = value;
            public static void SetInfoMomentSls(SpanResultsViewModel row, string value) => row.TooltipSls = value;
            public static double GetRefWQZRElaRdWQZRElaRatio(SpanResultsViewModel row) => row.RatioSls;
            public static void SetFgReducedDeflection(SpanResultsViewModel row, System.Windows.Media.Brush value) => row.ReducedDeflectionForeground = value;
            public static void SetInfoLateral(SpanResultsViewModel row, string value) => row.TooltipUls = value;
        }

        /// <summary>
        /// A bay's results over the checked combinations: its factor is the largest ULS ratio of its
        /// sections, an error a factor above 1, and the critical bay the one with the largest factor.
        /// </summary>
        private static class ResultsHelpers
        {
            private static IEnumerable<ICheckResultsBay> Bays(int bay, ICheckResults results) =>
                (results as ICheckResultsVariableSpan)?.CombiResults.Where(c => bay < c.BaysResults.Count).Select(c => c.BaysResults[bay])
                ?? Enumerable.Empty<ICheckResultsBay>();

            private static double Factor(ICheckResultsBay bay) =>
                new[] { bay.LeftLap, bay.Span, bay.RightLap, bay.Support }.Where(s => s != null).Select(s => s.RatioUls).DefaultIfEmpty().Max();

            internal static double GetBayFactor(int bay, ICheckResults results) => Bays(bay, results).Select(Factor).DefaultIfEmpty().Max();

            internal static bool HasBayError(int bay, ICheckResults results, out string message, out string tip)
            {
                var factor = GetBayFactor(bay, results);
                message = factor > 1 ? $"{Pelvilor.Resources.Properties.Resources.VSR_Bay} {bay + 1}: {factor:0.00} > 1" : null;
                tip = message;
                return message != null;
            }

            internal static bool IsCriticalCombi(int bay, ICheckResults results, out bool isCritical)
            {
                var bays = (results as ICheckResultsVariableSpan)?.CombiResults.Select(c => c.BaysResults.Count).DefaultIfEmpty().Max() ?? 0;
                var factor = GetBayFactor(bay, results);
                isCritical = Enumerable.Range(0, bays).All(other => GetBayFactor(other, results) <= factor);
                return Bays(bay, results).Any();
            }

            internal static bool IsNegDeflExceeded(int bay, ICheckResults results) => Bays(bay, results).Any(b => b.NegativeDeflStatus == 1);
        }
    }
}

namespace Pelvilor.Purlins.ViewModels
{
    using System;
    using System.Collections.Generic;
    using Pelvilor.Common;

    internal static class FileNameExtensions
    {
        /// <summary>Adds a message to the screen's error list, under no property.</summary>
        public static void Insert(this IDictionary<string, List<PropertyError>> errors, VariableSpanDataViewModel.HelpMessage message)
        {
            if (!errors.TryGetValue(string.Empty, out var list))
            {
                errors.Add(string.Empty, list = new List<PropertyError>());
            }

            list.Add(new PropertyError { Error = message.Message });
        }

        /// <summary>Drops the results of the previous run before the next one fills the service again.</summary>
        public static void SaveBeforeCalculate(this Pelvilor.CalcController.Purlins.VariableSpanFemResultsService service, Pelvilor.DataModel.Purlins.VariableSpanData data, string workingDir) =>
            service.SetFemResults(null);

        /// <summary>The exception as a message of the error list.</summary>
        public static VariableSpanDataViewModel.HelpMessage GetTranslatedObj(this Exception exception) =>
            new VariableSpanDataViewModel.HelpMessage { Message = exception.Message, Topic = HelpTopics.VariableSpanTopic };

        /// <summary>The name with the characters a file name may not hold removed.</summary>
        public static string GetValidFileName(this string name) =>
            string.Concat(System.IO.Path.GetFileNameWithoutExtension(name).Split(System.IO.Path.GetInvalidFileNameChars()));
    }
}
