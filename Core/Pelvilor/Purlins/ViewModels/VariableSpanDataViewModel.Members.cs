using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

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
    }
}
