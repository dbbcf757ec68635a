using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Expression = System.Linq.Expressions.Expression;
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Members of the eaves purlin view model that its pieces use and no piece holds: the screen's
    /// inputs and snow-diagram values as notifying properties over the pieces' fields, and the
    /// smallest helpers its lines call.
    /// </summary>
    public partial class EavesViewModel
    {
        /// <summary>One snow load of the eaves diagram: the drift value and the basic snow value.</summary>
        public class ZetLoad
        {
            public double SnowValue { get; set; }
            public double BasicSnowValue { get; set; }
            public double SelectedSI { get; set; }
        }

        private double selectedPS, selectedAccSI1, selectedAccSI2, distanceEavesToRidgeAxis, eavesHeight, pressure, sucction, alfa;
        private bool distanceEavesToRidgeAxisLock, selctedSI1Lock, selctedSI2Lock, hasPlacementErrors;
        private ZetLoad selectedZetLoad = new ZetLoad();
        private SnowDrifts fixingDistance, stabilityBracing, battening;
        private SnowDrifts selectedStep = new SnowDrifts(), selectedStepAcc1 = new SnowDrifts(), selectedStepAcc2 = new SnowDrifts();
        private WindSnowScene snowScene, basicSnowScene;
        private WindLoad referencedWindData;
        private IEnumerable<ListItemData> windZones, wallWindZones;

        /// <summary>Raises PropertyChanged for the name, handing the old and new values to OnPropertyChanged first.</summary>
        private void Notify(string propertyName, object oldValue = null, object newValue = null)
        {
            this.OnPropertyChanged(propertyName, oldValue, newValue);
            this.RaisePropertyChanged(propertyName);
        }

        /// <summary>Sets the property that the expression names (also a nested one) on the object it is read from.</summary>
        private void SetValue<T>(Expression<Func<T>> property, T value)
        {
            var member = (MemberExpression)property.Body;
            object target = Expression.Lambda(member.Expression).Compile().DynamicInvoke();
            ((PropertyInfo)member.Member).SetValue(target, value);
        }

        /// <summary>Sets this view model's property of the given name.</summary>
        private void SetValue(string propertyName, object value) => GetType().GetProperty(propertyName).SetValue(this, value);

        public double SelectedPS { get => selectedPS; set => Set(ref selectedPS, value); }
        public double SelectedAccSI_1 { get => selectedAccSI1; set => Set(ref selectedAccSI1, value); }
        public double SelectedAccSI_2 { get => selectedAccSI2; set => Set(ref selectedAccSI2, value); }
        public double DistanceEavesToRidgeAxis { get => distanceEavesToRidgeAxis; set => Set(ref distanceEavesToRidgeAxis, value); }
        public double EavesHeight { get => eavesHeight; set => Set(ref eavesHeight, value); }
        public double Pressure { get => pressure; set => Set(ref pressure, value); }
        public double Sucction { get => sucction; set => Set(ref sucction, value); }
        private double snowBase;
        public double SnowBase { get => snowBase; set => Set(ref snowBase, value); }
        public double Alfa { get => alfa; set => Set(ref alfa, value); }
        public bool DistanceEavesToRidgeAxisLock { get => distanceEavesToRidgeAxisLock; set => Set(ref distanceEavesToRidgeAxisLock, value); }
        public bool SelctedSI1Lock { get => selctedSI1Lock; set => Set(ref selctedSI1Lock, value); }
        public bool SelctedSI2Lock { get => selctedSI2Lock; set => Set(ref selctedSI2Lock, value); }
        public bool HasPlacementErrors { get => hasPlacementErrors; set => Set(ref hasPlacementErrors, value); }
        public ZetLoad SelectedZetLoad { get => selectedZetLoad; set => Set(ref selectedZetLoad, value); }
        /// <summary>The fixing distance and stability bracing: a value that the spans' limits raise; the battening spacing: one that its maximum caps.</summary>
        public SnowDrifts FixingDistance { get => fixingDistance; set => Set(ref fixingDistance, value); }
        public SnowDrifts StabilityBracing { get => stabilityBracing; set => Set(ref stabilityBracing, value); }
        public SnowDrifts BatteningSpacing { get => battening; set => Set(ref battening, value); }
        public SnowDrifts SelectedStep { get => selectedStep; set => Set(ref selectedStep, value); }
        public SnowDrifts SelectedStepAcc1 { get => selectedStepAcc1; set => Set(ref selectedStepAcc1, value); }
        public SnowDrifts SelectedStepAcc2 { get => selectedStepAcc2; set => Set(ref selectedStepAcc2, value); }
        public WindSnowScene SnowScene { get => snowScene; set => Set(ref snowScene, value); }
        public WindSnowScene BasicSnowScene { get => basicSnowScene; set => Set(ref basicSnowScene, value); }
        /// <summary>The roof loads: the same view model as LoadViewModel (InitializeViewModel creates it, SetModel refills it).</summary>
        public LoadViewModel RoofLoad { get => loadViewModel; set => Set(ref loadViewModel, value); }
        public WindLoad ReferencedWindData { get => referencedWindData; set => Set(ref referencedWindData, value); }
        public IEnumerable<ListItemData> WindZones { get => windZones; set => Set(ref windZones, value); }
        public IEnumerable<ListItemData> WallWindZones { get => wallWindZones; set => Set(ref wallWindZones, value); }

        public ProgressViewModel ProgressViewModel { get => progressViewModel; set => Set(ref progressViewModel, value); }
        public SnowLoad SnowLoad { get => snowLoad; set => Set(ref snowLoad, value); }
        public WindLoad WindLoad { get => windLoad; set => Set(ref windLoad, value); }
        public Struts Struts { get => struts; set => Set(ref struts, value); }
        public LoadViewModel LoadViewModel { get => loadViewModel; set => Set(ref loadViewModel, value); }
        /// <summary>
        /// The check results. Setting them hands the selected profile result on to the report and
        /// the export (GetDesignViewModel): this screen has no results view to pick one, so it is the
        /// results views' default pick, the lightest profile that passes, else the closest to passing.
        /// </summary>
        public ICheckResults CheckResults
        {
            get => checkResults;
            set
            {
                Set(ref checkResults, value);
                var profiles = (value as SameSpanResultsSleevedButt)?.ProfileResults;
                var selected = profiles?.Where(r => r.Status).MinByOrDefault(r => r.UnitWeight) ?? profiles?.MinByOrDefault(r => r.Check);
                selectedResultsProvider.GetBayResult = bay => selected;
            }
        }
        public EavesCalculationSettings CalculationSettings { get => calculationSettings; set => Set(ref calculationSettings, value); }
        public WallCladdingType WallCladdingType { get => wallCladdingType; set => Set(ref wallCladdingType, value); }
        private Visibility isSnowDriftsVisibilityMember;
        public Visibility IsSnowDriftsVisibility { get => isSnowDriftsVisibilityMember; set => Set(ref isSnowDriftsVisibilityMember, value); }
        private Visibility extendedInputVisibilityMember;
        public Visibility ExtendedInputVisibility { get => extendedInputVisibilityMember; set => Set(ref extendedInputVisibilityMember, value); }
        private Visibility accidentalSnowVisibilityMember;
        public Visibility AccidentalSnowVisibility { get => accidentalSnowVisibilityMember; set => Set(ref accidentalSnowVisibilityMember, value); }
        private Visibility systemizationMember;
        public Visibility Systemization { get => systemizationMember; set => Set(ref systemizationMember, value); }
        private Visibility briefReportVisibilityMember;
        public Visibility BriefReportVisibility { get => briefReportVisibilityMember; set => Set(ref briefReportVisibilityMember, value); }
        /// <summary>The results panel: shown after a calculation, hidden when an input changes.</summary>
        public Visibility ResultsVisibility { get => resultsVisibility; set => Set(ref resultsVisibility, value); }
        private double firstSpanMember;
        public double FirstSpan { get => firstSpanMember; set => Set(ref firstSpanMember, value); }
        private double secondSpanMember;
        public double SecondSpan { get => secondSpanMember; set => Set(ref secondSpanMember, value); }
        /// <summary>The deflections the two limits allow over the beam (its length over each span divisor).</summary>
        public double BeamLength1 => BeamLength / VerticalDeflectionLimit;
        public double BeamLength2 => BeamLength / VerticalDeflectionLimit2;
        private double centres1Member;
        public double Centres1 { get => centres1Member; set => Set(ref centres1Member, value); }
        private double loadHorizontalDistanceMember;
        public double LoadHorizontalDistance { get => loadHorizontalDistanceMember; set => Set(ref loadHorizontalDistanceMember, value); }
        private double panelsEavesDownwardLoadCharacteristicMember;
        public double PanelsEavesDownwardLoadCharacteristic { get => panelsEavesDownwardLoadCharacteristicMember; set => Set(ref panelsEavesDownwardLoadCharacteristicMember, value); }
        private double frameDownwardLoadCharacteristicMember;
        public double FrameDownwardLoadCharacteristic { get => frameDownwardLoadCharacteristicMember; set => Set(ref frameDownwardLoadCharacteristicMember, value); }
        private double deadEavesLeftMember;
        public double DeadEavesLeft { get => deadEavesLeftMember; set => Set(ref deadEavesLeftMember, value); }
        private double deadEavesRightMember;
        public double DeadEavesRight { get => deadEavesRightMember; set => Set(ref deadEavesRightMember, value); }
        private double stabilityBracingMinimalSpacingMember;
        public double StabilityBracingMinimalSpacing { get => stabilityBracingMinimalSpacingMember; set => Set(ref stabilityBracingMinimalSpacingMember, value); }
        private double maximalBattingDistanceMember;
        public double MaximalBattingDistance { get => maximalBattingDistanceMember; set => Set(ref maximalBattingDistanceMember, value); }
        private bool isSnowLoadInExtendedInputMember;
        public bool IsSnowLoadInExtendedInput { get => isSnowLoadInExtendedInputMember; set => Set(ref isSnowLoadInExtendedInputMember, value); }
        private bool isSnowDefinedMember;
        public bool IsSnowDefined { get => isSnowDefinedMember; set => Set(ref isSnowDefinedMember, value); }
        private bool isMultispanExclusiveMember;
        public bool IsMultispanExclusive { get => isMultispanExclusiveMember; set => Set(ref isMultispanExclusiveMember, value); }
        private bool[] isStrutCalculatedMember;
        public bool[] IsStrutCalculated { get => isStrutCalculatedMember; set => Set(ref isStrutCalculatedMember, value); }
        private SameSpanData referencedSameSpanMember;
        public SameSpanData ReferencedSameSpan { get => referencedSameSpanMember; set => Set(ref referencedSameSpanMember, value); }
        private string referencedSameSpanPathMember;
        public string ReferencedSameSpanPath { get => referencedSameSpanPathMember; set => Set(ref referencedSameSpanPathMember, value); }
        private string projectNoteMember;
        public string ProjectNote { get => projectNoteMember; set => Set(ref projectNoteMember, value); }
        private string snowButtonToolTipMember;
        public string SnowButtonToolTip { get => snowButtonToolTipMember; set => Set(ref snowButtonToolTipMember, value); }
        private string basicSnowButtonToolTipMember;
        public string BasicSnowButtonToolTip { get => basicSnowButtonToolTipMember; set => Set(ref basicSnowButtonToolTipMember, value); }
        private SnowDrifts snowCombiDrawing_SnowDriftDistRightMember;
        public SnowDrifts SnowCombiDrawing_SnowDriftDistRight { get => snowCombiDrawing_SnowDriftDistRightMember; set => Set(ref snowCombiDrawing_SnowDriftDistRightMember, value); }
        private SnowDrifts snowCombiDrawing_SnowDriftDistLeftDrawing_Acc2Member;
        public SnowDrifts SnowCombiDrawing_SnowDriftDistLeftDrawing_Acc2 { get => snowCombiDrawing_SnowDriftDistLeftDrawing_Acc2Member; set => Set(ref snowCombiDrawing_SnowDriftDistLeftDrawing_Acc2Member, value); }
        private double angleMember;
        public double Angle { get => angleMember; set => Set(ref angleMember, value); }
        private double accidentalSnowLoad_1Member;
        public double AccidentalSnowLoad_1 { get => accidentalSnowLoad_1Member; set => Set(ref accidentalSnowLoad_1Member, value); }
        private double accidentalSnowLoad_2Member;
        public double AccidentalSnowLoad_2 { get => accidentalSnowLoad_2Member; set => Set(ref accidentalSnowLoad_2Member, value); }
        private double spansMember;
        public double Spans { get => spansMember; set => Set(ref spansMember, value); }
        private double rafterMember;
        public double Rafter { get => rafterMember; set => Set(ref rafterMember, value); }
        private bool isPermanent_AccidentalMember;
        public bool IsPermanent_Accidental { get => isPermanent_AccidentalMember; set => Set(ref isPermanent_AccidentalMember, value); }
        private bool isPermanentWithAccidental_1_1Member;
        public bool IsPermanentWithAccidental_1_1 { get => isPermanentWithAccidental_1_1Member; set => Set(ref isPermanentWithAccidental_1_1Member, value); }
        private bool isPermanentWithAccidental_1_2Member;
        public bool IsPermanentWithAccidental_1_2 { get => isPermanentWithAccidental_1_2Member; set => Set(ref isPermanentWithAccidental_1_2Member, value); }
        private bool isVisible_SnowDrawingPermanent_SnowLoadShowAcc1Member;
        public bool IsVisible_SnowDrawingPermanent_SnowLoadShowAcc1 { get => isVisible_SnowDrawingPermanent_SnowLoadShowAcc1Member; set => Set(ref isVisible_SnowDrawingPermanent_SnowLoadShowAcc1Member, value); }
        private bool isVisible_SnowDrawingPermanent_SnowLoadShowAcc2Member;
        public bool IsVisible_SnowDrawingPermanent_SnowLoadShowAcc2 { get => isVisible_SnowDrawingPermanent_SnowLoadShowAcc2Member; set => Set(ref isVisible_SnowDrawingPermanent_SnowLoadShowAcc2Member, value); }
        private bool hasRoofSlopeChangedForAcc1Member;
        public bool HasRoofSlopeChangedForAcc1 { get => hasRoofSlopeChangedForAcc1Member; set => Set(ref hasRoofSlopeChangedForAcc1Member, value); }
        private bool isWindCalculatedMember;
        public bool IsWindCalculated { get => isWindCalculatedMember; set => Set(ref isWindCalculatedMember, value); }
        public IDictionary<ViewState, WindLoad> ViewStates { get; } = new Dictionary<ViewState, WindLoad>();
        private string sourceId;
        public string SourceId { get => sourceId; set => Set(ref sourceId, value); }
        public ICommand ImportCommand { get; private set; }
        public ICommand ReferenceCommand { get; private set; }
        public ICommand ImportWindCommand { get; private set; }
        public ICommand SideRailsWallLinkCommand { get; private set; }
        private double tiedHeightMember;
        public double TiedHeight { get => tiedHeightMember; set => Set(ref tiedHeightMember, value); }
        private double loadWidthMember;
        public double LoadWidth { get => loadWidthMember; set => Set(ref loadWidthMember, value); }
        private double panelsEavesDownwardLoadMember;
        public double PanelsEavesDownwardLoad { get => panelsEavesDownwardLoadMember; set => Set(ref panelsEavesDownwardLoadMember, value); }
        private double panelsDownwardLoadCharacteristicMember;
        public double PanelsDownwardLoadCharacteristic { get => panelsDownwardLoadCharacteristicMember; set => Set(ref panelsDownwardLoadCharacteristicMember, value); }
        private double wind_BoltRowDistanceMember;
        public double Wind_BoltRowDistance { get => wind_BoltRowDistanceMember; set => Set(ref wind_BoltRowDistanceMember, value); }
        private double wind_BoltColumnDistanceMember;
        public double Wind_BoltColumnDistance { get => wind_BoltColumnDistanceMember; set => Set(ref wind_BoltColumnDistanceMember, value); }
        private double uplift_BoltRowDistanceMember;
        public double Uplift_BoltRowDistance { get => uplift_BoltRowDistanceMember; set => Set(ref uplift_BoltRowDistanceMember, value); }
        private double uplift_BoltColumnDistanceMember;
        public double Uplift_BoltColumnDistance { get => uplift_BoltColumnDistanceMember; set => Set(ref uplift_BoltColumnDistanceMember, value); }
        private double swSteelThicknessMember;
        public double SwSteelThickness { get => swSteelThicknessMember; set => Set(ref swSteelThicknessMember, value); }
        private double swReductionMember;
        public double SwReduction { get => swReductionMember; set => Set(ref swReductionMember, value); }
        private double accidentalSnow_RuleMember;
        public double AccidentalSnow_Rule { get => accidentalSnow_RuleMember; set => Set(ref accidentalSnow_RuleMember, value); }
        private double localInternalTransitionMember;
        public double LocalInternalTransition { get => localInternalTransitionMember; set => Set(ref localInternalTransitionMember, value); }
        private bool isOpeningSnowDriftBottomMember;
        public bool IsOpeningSnowDriftBottom { get => isOpeningSnowDriftBottomMember; set => Set(ref isOpeningSnowDriftBottomMember, value); }
        private bool membraneActionMember;
        public bool MembraneAction { get => membraneActionMember; set => Set(ref membraneActionMember, value); }
        private string windUpliftStrutsHashMember;
        public string WindUpliftStrutsHash { get => windUpliftStrutsHashMember; set => Set(ref windUpliftStrutsHashMember, value); }
        private double lengthMember;
        public double Length { get => lengthMember; set => Set(ref lengthMember, value); }
        private double thicknessMember;
        public double Thickness { get => thicknessMember; set => Set(ref thicknessMember, value); }
        private int flexuralMembersMember;
        public int FlexuralMembers { get => flexuralMembersMember; set => Set(ref flexuralMembersMember, value); }
        /// <summary>Takes the progress view model the calculation reports to.</summary>
        private void InitializePrintModule(ProgressViewModel progress) => ProgressViewModel = progress;

        /// <summary>The results view's pick of a result per bay, read by the report and the export.</summary>
        private ISelectedResultsProvider GetDesignViewModel() => selectedResultsProvider;

        /// <summary>Keeps the wind data the wind dialog gave for the view, also as the data the eaves input references.</summary>
        private void UpdatePanelsEavesWindUplift(ViewState viewState, WindLoad wind)
        {
            ViewStates[viewState] = wind;
            ReferencedWindData = wind;
        }

        /// <summary>A value converter handed in by reference.</summary>
        private struct ConverterHolder
        {
            public System.Windows.Data.IValueConverter Converter;
        }

        /// <summary>
        /// The snow drawing being edited: its drift, its uniform (minimum) load, and the callbacks
        /// that write a dragged value back to the screen's input and redraw.
        /// </summary>
        private sealed class SnowDrawingState
        {
            public EavesViewModel Owner;
            public SnowDrifts Drifts;
            public string PropertyName;
            public double MinimumValue;

            public void SetDriftValue(double value) { Drifts.Value = value; Owner.RebuildSnowLoadCases(); }
            public void SetDriftLength(double value) { Drifts.Length = value; Owner.RebuildSnowLoadCases(); }
            public void SetDriftOffset(double value) { Owner.BeamLength = value; Owner.RebuildSnowLoadCases(); }
            public void ApplyWindwardSnowLoad(double value) { Owner.LoadViewModel.SnowLoad = value; Owner.RebuildSnowLoadCases(); }
            public void ApplyLeewardSnowLoad(double value) { Owner.AccidentalSnowLoad_1 = value; Owner.RebuildSnowLoadCases(); }
            public void ApplyRoofSnowLoad(double value) { Owner.AccidentalSnowLoad_2 = value; Owner.RebuildSnowLoadCases(); }
        }

        // The same-span screen's hand-over (SameSpanViewModel.OpenEavesTab) sets the eaves inputs below.

        /// <summary>The eaves beam spans the same-span screen's bay.</summary>
        public void ChangeModuleInputData(double bayLength) => BeamLength = bayLength;

        public double CriticalBucklingFactor { get; private set; }

        public void UpdateCriticalBucklingFactor(double factor) => CriticalBucklingFactor = factor;

        /// <summary>The two vertical deflection limits (span divisors), in that order.</summary>
        public void UpdateDeflectionLimits(double[] limits)
        {
            VerticalDeflectionLimit = limits[0];
            VerticalDeflectionLimit2 = limits[1];
        }

        /// <summary>The load cases with their factors, and the combinations over them.</summary>
        public void UpdateLoadFactors(CombinationsAndLoadCases loadFactors) => CombinationsAndLoadCases = loadFactors;

        public void UpdateStabilityRestriction(StabilityRestriction stability) => PurlinStability = stability;

        public bool IsUsedStabilityToRestricted { get; private set; }

        public void UpdateUsedStabilityToRestricted(bool value) => IsUsedStabilityToRestricted = value;

        public bool IsEaveDeflectionLimitationRequired { get; private set; }

        public void UpdateEaveDeflectionLimitation(bool value) => IsEaveDeflectionLimitationRequired = value;

        public void UpdateFromFfireResistanceData(FireResistanceData data) => FireResistanceData = data;

        /// <summary>The snow and wind of the same-span screen's climate loads.</summary>
        public void UpdateClimaLoads(SameSpanData climaLoads)
        {
            SnowData = climaLoads.SnowData;
            WindLoad = climaLoads.WindData;
        }

        /// <summary>Keeps the climate loads' wind data for the view state.</summary>
        public void UpdateViewState(ViewState viewState, SameSpanData climaLoads) => ViewStates[viewState] = climaLoads.WindData;

        // InitializeViewModel sets these inputs with the same defaults, in the same order, under
        // the names it gives them.
        public void UpdateVariableLoadFactor(double value) => TiedHeight = value;
        public void UpdateMaxEavesBeamLength(double value) => Length = value;
        public void UpdateMaxStrutsCount(int value) => FlexuralMembers = value;
        public void UpdateMaxStrutSpacing(double value) => Thickness = value;
        public void UpdateUseDefaultSheeting(bool value) => MembraneAction = value;
        public void UpdateSheetingLoad(double value) => SwReduction = value;
        public void UpdateServiceLoad(double value) => SwSteelThickness = value;
        public void UpdateSupportWidth(double value) => Wind_BoltRowDistance = value;
        public void UpdateSnowSlatsLoad(double value) => Wind_BoltColumnDistance = value;
        public void UpdateEdgeDistance(double value) => Uplift_BoltRowDistance = value;
        public void UpdateCleatHeight(double value) => Uplift_BoltColumnDistance = value;

        public void UpdateSlope(double roofAngle) => RoofAngle = roofAngle;

        public bool IsExpandFlangeToEave { get; private set; }

        public void UpdateIsExpandFlangeToEave(bool value) => IsExpandFlangeToEave = value;

        public double FormingMachineMaxLengthMm { get; set; }

        public bool FormingMachineIsExpandedMode { get; set; }

        /// <summary>The eave inputs the same-span screen hands on.</summary>
        public EavesInputData InputData { get; } = new EavesInputData();

        /// <summary>The snow input (altitude and region).</summary>
        public SnowLoad InputValues => SnowData;

        public class EavesInputData
        {
            public double ZedEave { get; set; }
            public double GammaM1 { get; set; }
            public double GammaM1Top { get; set; }
            public double MaterialProtectUnit { get; set; }
            public double MaterialEaveDefLimit { get; set; }
            public double SupportDepth { get; set; }
            public double ContinuousDepth { get; set; }
        }
    }
}
