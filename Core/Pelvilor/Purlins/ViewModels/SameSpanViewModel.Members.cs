using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelvilor.CalcController.Common;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Members of the same-span view model that its pieces use and no piece holds: the screen's
    /// inputs and states as properties, in their smallest working form.
    /// </summary>
    public sealed partial class SameSpanViewModel
    {
        public TalvedexSystem TalvedexSystem => System;

        /// <summary>
        /// The roof loads under the names the screen's defaults and its snow dialog's load vector use
        /// (dead, supplementary and imposed load at the vector's places 1 to 3, as the cantilever's
        /// GetLoadsForSnowLoad), then wind pressure and uplift.
        /// </summary>
        public double WpZone1 { get => DeadLoad; set => DeadLoad = value; }

        public double WpZone2 { get => SupplementaryLoad; set => SupplementaryLoad = value; }

        public double WpZone3 { get => ImposedLoad; set => ImposedLoad = value; }

        public double WpZone2Uplift { get => WindPressure; set => WindPressure = value; }

        public double WpZone3Uplift { get => WindUplift; set => WindUplift = value; }

        public List<LoadForce> LoadCustom { get; set; }

        /// <summary>The overlap elongation in percent; raised to 10 when the screen opens.</summary>
        public double SelsalixElongation { get; set; }

        /// <summary>The largest snow load the screen shows: the snow load.</summary>
        public double SnowLoadMax => SnowLoad;

        /// <summary>Snow drift inputs that the screen raises to their minimums.</summary>
        public SnowDrifts DriftHeightInput { get; set; }

        public SnowDrifts DriftWidthInput { get; set; }

        public SnowDrifts ObstructionHeightInput { get; set; }

        public double MinimumDriftHeight { get; set; }

        public double MinimumDriftWidth { get; set; }

        public double MinimumObstructionHeight { get; set; }

        /// <summary>The uniform snow load each drift drawing falls to: permanent, first and second accidental.</summary>
        public double SnowS0S => SnowLoad;

        public double SnowAcc1S => SnowLoadAc;

        public double SnowAcc2S => SnowLoadAcc_2;

        /// <summary>Whether the wind zones are laid out symmetrically; a symmetric layout draws non-uniform zones.</summary>
        public bool IsSymmetrical { get; set; }

        public bool IsExtendedMode { get; set; }

        public bool IsExtended { get; set; }

        public bool Extend { get; set; }

        public int BaysCount_Uplift2 => NumberOfWindZonesUplift2;

        public int BaysCount_Pressure => NumberOfWindZonesPressure;

        public int BaysCount_Pressure2 => NumberOfWindZonesPressure2;

        public bool ResultsVisible => Results != null;

        public double Distance { get; set; }

        public bool IsDistance { get; set; }

        public WindLoad SelectedWindLoad { get; set; }

        public bool IsWindLoadDefined { get; set; }

        public bool IsWindLoadActive { get; set; }

        public bool IsWindLoadAvailable { get; set; }

        public bool IsWindLoadCurrent { get; set; }

        public bool IsResultValid { get; set; }

        public Visibility MsgBoxVisibility { get; set; }

        public Visibility ServiceAccess { get; set; }

        public bool IsProfileLocked { get; set; }

        public string ProfilePrefix { get; set; }

        public string FirstProfile { get; set; }

        public string SecondProfile { get; set; }

        public string ThirdProfile { get; set; }

        public bool IsSnowLoadEnabled { get; set; }

        public bool IsSnowLoadModified { get; set; }

        public bool IsStabilityModified { get; set; }

        public bool IsSpacingResetPending { get; set; }

        public bool IsRoofTypeEditable { get; set; }

        public bool IsLeftEndDefined { get; set; }

        public bool IsRightEndDefined { get; set; }

        public SnowDrifts SnowDriftsZoneA { get; set; }

        public SnowDrifts SnowDriftsZoneB { get; set; }

        public SnowLoad SnowLoadParameters { get; set; }

        public SnowLoad SnowLoadParameters2 { get; set; }

        /// <summary>The purlin spacing (LoadWidthOrigin and the snow results write it): the load width.</summary>
        public double OverlappingWidth { get => LoadWidth; set => LoadWidth = value; }

        public List<WindZone> WindZones { get; set; }

        public int WindZonesCountValue { get; set; }

        public int WindZonesSelectedIndexValue { get; set; }

        public bool IsSelfWeight { get; set; }

        public bool LogInitialization { get; set; }

        public bool IsWind { get; set; }

        public bool IsSnow { get; set; }

        public bool DisableF120F240Sheathing { get; set; }

        public bool IsAutomaticInput { get; set; }

        public bool IsAutomaticInputAcc1 { get; set; }

        public bool IsAutomaticInputAcc2 { get; set; }

        public double SnowLoadAcc1 { get; set; }

        public double SnowLoadAcc2 { get; set; }

        public bool IsSnowLoadAcc1Locked { get; set; }

        public bool IsSnowLoadAcc1Enabled { get; set; }

        public bool IsSnowLoadAcc2Locked { get; set; }

        /// <summary>The span the screen starts with: the bay length.</summary>
        public double SpanLength { get => BayLength; set => BayLength = value; }

        public double SecondSpanLength { get; set; }

        public double LeftInput { get; set; }

        public double RightInput { get; set; }

        public double SecondLeftInput { get; set; }

        public double SecondRightInput { get; set; }

        public bool UseProfileHeight { get; set; }

        public double ProjectSpacing { get; set; }

        public double GammaRoofHeightReduction { get; set; }

        public bool UseWindLoad { get; set; }

        public WindLoad ReportWindLoad { get; set; }

        public double MaxSuction { get; set; }

        public double MaxPressure { get; set; }

        public int MaxPressureCount { get; set; }

        public int MaxSuctionCount { get; set; }

        public bool WindLoadFromModuleValid { get; set; }

        public bool IsWindLoadFromModuleValid { get; set; }

        public bool IsWindZoneCalculationValid { get; set; }

        public bool IsWindActionMarksEnable { get; set; }

        public int WorkingDataZonesCombinedCount { get; set; }

        public int WorkingDataZonesCount { get; set; }

        public string LastChanged { get; set; }

        public bool[] EnabledStruts { get; set; }

        public bool ForcesWasChanged { get; set; }

        public string FilterText { get; set; }

        public string UpperBound { get; set; }

        public bool IsSnowSlats { get; set; }

        public bool IsClimaLoadsEnabled { get; set; }

        public bool PurlinHookedToTrapezoidSheeting { get; set; }

        /// <summary>
        /// The message of the sum check shown under the inputs; empty when the inputs pass.
        /// </summary>
        public string ErrorTextForErrorSum { get; set; }

        /// <summary>
        /// The number of struts chosen: the largest count Struts holds (each flag stands for a count).
        /// </summary>
        public int StrutsCount => DataTools.GetStrutsCount(Struts).DefaultIfEmpty().Max();

        public SandwichPanelData SelectedSandwichPanelStress { get; set; }

        public SandwichPanelData SelectedSandwichPanelSystem { get; set; }

        public IEnumerable<ListItemData> WindZonesForPresentation { get; set; }

        /// <summary>The kind of project item this screen edits.</summary>
        public ModelTypes ItemModelType { get; set; }

        /// <summary>The load of the service access, dropped when the combinations dialog hides the access.</summary>
        public double? ServiceAccessLoad { get; set; }

        /// <summary>The summary of the loads; a change of a load input drops it.</summary>
        public string LoadSummary { get; set; }

        /// <summary>The package chosen from the results; new results drop the choice.</summary>
        public object SelectedPackage { get; set; }

        /// <summary>The sheeting chosen for the roof; a roof angle change drops the choice.</summary>
        public ListItemData SelectedSheeting { get; set; }

        /// <summary>The restraints of the top and bottom flange in extended mode, one item per bay, the first reset to its default.</summary>
        public List<ListItemData> TopRestraints { get; } = new List<ListItemData> { new ListItemData { Value = DefaultTopRestraint } };

        public List<ListItemData> BottomRestraints { get; } = new List<ListItemData> { new ListItemData { Value = DefaultBottomRestraint } };

        /// <summary>The sheeting restrains the top flange; the bottom flange is free.</summary>
        private const StabilityRestriction DefaultTopRestraint = StabilityRestriction.Restrained;

        private const StabilityRestriction DefaultBottomRestraint = StabilityRestriction.NonRestrained;

        /// <summary>The inputs of the extended mode only: a change of one drops simple results.</summary>
        private static readonly string[] ExtendedFieldnames = { nameof(ProfileDepth), nameof(TopRestraints), nameof(BottomRestraints), nameof(DoubleProfile) };

        /// <summary>An input that only the extended mode shows.</summary>
        private static bool FieldnamesVisible(string propertyName) => ExtendedFieldnames.Contains(propertyName);

        /// <summary>An input that the extended mode hides: the struts, which its bays set one by one.</summary>
        private static bool FieldnamesInvisible(string propertyName) => propertyName == nameof(Struts) || propertyName == nameof(IsStrutEnabled);

        /// <summary>The profile depth in mm; the scene draws the member 1/30 of it wide, 1 when no depth is given.</summary>
        private double System_h => double.TryParse(ProfileDepth, out var depth) && depth > 0 ? depth : 30;

        /// <summary>The label item of a resource string, by the string's name.</summary>
        internal ListItemData GetItemByName(string name) => new ListItemData(name, Resources.Properties.Resources.ResourceManager.GetString(name) ?? name);

        /// <summary>The fewest bays of a system, as the side rails take it: CP65 2, CP100 5, every other system 1.</summary>
        private int GetMinBaysNum() => System == TalvedexSystem.CP65 ? 2 : System == TalvedexSystem.CP100 ? 5 : 1;

        /// <summary>The bays are recounted to the given count, or the current one, and raised to the system's fewest.</summary>
        private void RecalculateBaysCount(int? baysCount)
        {
            BaysCount = global::System.Math.Max(baysCount ?? BaysCount, GetMinBaysNum());
            RaisePropertyChanged(nameof(BaysCountMin));
        }

        /// <summary>The snow inputs that the eaves and cantilever screens take over: the altitude and the snow slats.</summary>
        public SnowLoad InputValues => SnowData;

        /// <summary>The two deflection limits (span divisors), handed on to the eaves and cantilever screens.</summary>
        public double[] DeflectionLimits => new[] { DeflectionLimit, DeflectionLimit2 };

        /// <summary>The eave inputs handed on to the eaves and cantilever screens, as the user set them.</summary>
        public double ZedEave { get; set; }

        public double GammaM1 { get; set; } = 1.0;

        public double GammaM1top { get; set; } = 1.0;

        public double MaterialProtectUnit { get; set; }

        public double MaterialEaveDefLimit { get; set; }

        public double LeftEave { get; set; }

        public double RightEave { get; set; }

        public double DistanceFromRightEave { get; set; }

        public double CoatingMaterial { get; set; }

        public double FormingMachineMaxLengthMm { get; set; }

        public bool FormingMachineIsExpandedMode { get; set; }

        public bool IsExpandFlangeToEave { get; set; }

        public bool IsUsedStabilityToRestricted_C { get; set; }

        public bool IsEaveDeflectionLimitationRequired { get; set; }

        public bool IsOverWriteStab_C { get; set; }

        public bool IsWriteStabilityInputsToPDF { get; set; }

        /// <summary>The steel grade (yield strength, Pa) the screen starts with.</summary>
        public double SteelGrade { get; set; }

        /// <summary>The alpha factor of the calculation settings.</summary>
        public double Alpha { get => CalculationSettings.AlphaZg; set => CalculationSettings.AlphaZg = value; }

        /// <summary>The bay profile inputs in screen order, end bay first.</summary>
        public List<ListItemData> Order { get; } = new List<ListItemData> { new ListItemData(nameof(Profile0), null), new ListItemData(nameof(Profile1), null), new ListItemData(nameof(Profile2), null) };

        /// <summary>The type of the same span: its purlin system's name; the extended results show its first three letters as the roof type.</summary>
        public string SameSpanType => System.ToString();

        public string RoofTypes { get; set; }

        /// <summary>The load factors handed to the eaves and cantilever screens: the screen's combinations and load cases.</summary>
        public CombinationsAndLoadCases LoadFactors => CombinationsAndLoadCases;

        /// <summary>The climate loads handed to the eaves screen: the screen's data, with its snow and wind data.</summary>
        public SameSpanData ClimaLoadSettings => Model;

        private sealed partial class ValidationContext
        {
            public SameSpanViewModel ViewModel;
            public string ValidationMessage;
            public bool HasError;
            public double MinAngleDegrees;
            public double MaxAngleDegrees;
            public ListItemData RoofAngleLabel;

            /// <summary>
            /// The bay-length bounds depend on the system, so a new system has the bay length checked again.
            /// </summary>
            internal void RaiseUpdatedProperties()
            {
                ViewModel.RaisePropertyChanged(nameof(BayLength));
            }

            internal void UpdateValidationState()
            {
                ValidationMessage = ViewModel.ValidateBayLength();
            }

            /// <summary>The purlin spacing (load width) lies in 0.2 to 5 m, as the cantilever screen's centres.</summary>
            internal void ValidateRange()
            {
                ValidationMessage = Validator.ValidateMinMaxValue(ViewModel.LoadWidth, 0.2, 5.0, DeltaLength);
            }

            /// <summary>The deflection limit divisor is at least 10, as the second one.</summary>
            internal void ValidateMinimum()
            {
                ValidationMessage = Validator.ValidateMinValue(ViewModel.DeflectionLimit, 10.0, DeltaLength);
                ViewModel.RaisePropertyChanged(() => ViewModel.LimitDeflection);
            }
        }

        private sealed partial class LengthUpdateContext
        {
            /// <summary>A zone length edited in the scene; as the value, a negative length is ignored.</summary>
            internal void SetLength(double length)
            {
                if (length >= 0.0)
                {
                    WindZone.Length = length;
                }
                ViewModel.RaisePropertiesChanged(PropertyName);
            }
        }
    }
}
