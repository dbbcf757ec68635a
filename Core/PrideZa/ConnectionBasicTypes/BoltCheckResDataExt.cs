using System.Collections.Generic;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Connections.Data.AutoDesign;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A bolt's check result in one load case: its forces, resistances and unity checks by its code's formulas, the values those formulas took, and its detailing checks.
    /// </summary>
    public class BoltCheckResDataExt : IBoltCheckResData, IBoltFormulasContext
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public bool LimitCheckStatus { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCase { get; set; }

        public double MaxUnityCheck { get; set; }

        public string Form { get; set; }

        public IDictionary<int, float[]> ForcesAllLoadCases { get; set; }

        public double BoltTensionResistance { get; set; }

        public double BoltPunchingResistance { get; set; }

        public double BoltShearResistance { get; set; }

        public double BoltBearingResistance { get; set; }

        public IDictionary<int, double> BoltBearingResistancesByPlateID { get; set; } = new Dictionary<int, double>();

        public double TearOutResistance { get; set; }

        public double UnityCheckTension { get; set; }

        public double UnityCheckShear { get; set; }

        public double UnityCheckShearMax { get; set; }

        public double InteractionTensionShear { get; set; }

        public string BoltAssemblyName { get; set; }

        public bool IsDetailingStatusOK { get; set; }

        public bool IsDetailingStatusForReportOK { get; set; }

        public bool IsBoltInBending { get; set; }

        public double BoltTensionForce { get; set; }

        public IList<double> BoltShearForces { get; set; } = new List<double>();

        public ShearForcesInShearPlanes ShearForcesInShearPlanes { get; set; }

        public double BoltShearForce { get; set; }

        public int NumberOfShearPlanes { get; set; }

        public double BearingCriticalDist { get; set; }

        public double BearingForce { get; set; }

        public double BearingPlateThickness { get; set; }

        public double BearingPlateFu { get; set; }

        public double BearingPlateFy { get; set; }

        public double BearingResistance_Bolt { get; set; }

        public double BearingResistance_ConParts { get; set; }

        public double Pt_HK { get; set; }

        public double Ps_HK { get; set; }

        public double Pbb_HK { get; set; }

        public double ConnectorTensileArea { get; set; }

        public double ConnectorFy { get; set; }

        public double ConnectorFu { get; set; }

        public double PhiBoltTensionShear { get; set; }

        public IList<double> BoltBearForces { get; set; } = new List<double>();

        public double ConnectorCoreArea { get; set; }

        public double ConnectorGrossArea { get; set; }

        public double ShearReductionFactor { get; set; }

        public double BoltBearingForce { get; set; }

        public double BearingForce_Bolt { get; set; }

        public double BearingForce_ConParts { get; set; }

        public double ConnectorDiameter { get; set; }

        public double BoreHoleDiameter { get; set; }

        public double ConnectorEffDiameter { get; set; }

        public double ConnectorGripLength { get; set; }

        public double FillerPlatesPackTh { get; set; }

        public double BoltMinEdgeDist { get; set; }

        public double BoltMinInterDist { get; set; }

        public double CriticalPlateThicknessTearOut { get; set; }

        public double CriticalPlateYieldStrength { get; set; }

        public double CriticalPlateYieldStrengthTearOut { get; set; }

        public double CriticalPlateTensileStrengthTearOut { get; set; }

        public double TearOutDistance { get; set; }

        public double PhiBearing { get; set; }

        public bool ShearPlaneThread { get; set; }

        public DetailingChecksBolt DetailingChecksBolt { get; set; }

        public List<ThinPlateValidity> ThinPlatesValidityEN { get; set; } = new List<ThinPlateValidity>();

        public bool IsAnyThinPlateInConnectedPlates { get; set; }

        public double Rbt_SNIP { get; set; }

        public double Rbs_SNIP { get; set; }

        public double Rbp_SNIP { get; set; }

        public double GammaB_ShearSNIP { get; set; }

        public double GammaB_BearingSNIP { get; set; }

        public double CriticalPlateThickness { get; set; }

        public DetailingChecksBolt BearingDetailingErrorsSNIP { get; set; }

        public double ConnectorShearArea { get; set; }

        public double ShearPlateThreadCoeff { get; set; }

        public IList<double> BoltShearForceAngles { get; set; } = new List<double>();

        public double TearOutForce { get; set; }

        public double ShearAreaTearOut { get; set; }

        public double CriticalPlateTensileStrength { get; set; }

        public double CriticalPlateBearingStrength { get; set; }

        public double CriticalBoltBearingStrength { get; set; }

        public double PhiU { get; set; }

        public IList<double> EdgeDistances { get; set; } = new List<double>();

        public IList<double> InterDistances { get; set; } = new List<double>();

        public bool IsHoleInDecisivePlateSlotted { get; set; }

        public BoltShearType BoltShearType { get; set; }

        public double UnityCheckShearCalc { get; set; }

        public double UnityCheckBearing { get; set; }

        public double UnityCheckBearing_Bolt { get; set; }

        public double UnityCheckBearing_ConParts { get; set; }

        public double UnityCheckTearOut { get; set; }

        public double TearOutCoeff { get; set; }

        public double BearingCoeff { get; set; }

        public double ResidualTensileResistance { get; set; }

        public bool IsFntTableValue { get; set; }

        public bool IsFnvTableValue { get; set; }

        public double PhiTensileShearCombined { get; set; }

        public double TensileStressInInteraction { get; set; }

        public CheckOutcome InteractionCheckOutcome { get; set; }

        public double Fnt { get; set; }

        public double Fnv { get; set; }

        public double Frv { get; set; }

        public double OmegaTensileShear { get; set; }

        public double OmegaTensileShearCombined { get; set; }

        public double OmegaBearing { get; set; }

        public double fbt_CHN { get; set; }

        public double fbv_CHN { get; set; }

        public double fbc_CHN { get; set; }

        public double Tnb_IS { get; set; }

        public double Vnsb_IS { get; set; }

        public double GammaMb_IS { get; set; }

        public double GammaM0_IS { get; set; }

        public double BetaLg_IS { get; set; }

        public double BetaPacking { get; set; }

        public double kb_IS { get; set; }

        public double Vnpb_IS { get; set; }

        public double BoltHoleBearResRedFactor { get; set; }

        public double CriticalPlateThickness_Bolt { get; set; }

        public double CriticalPlateThickness_ConParts { get; set; }

        public double CriticalPlateBearingStrength_ConParts { get; set; }

        public double Gamma_M2_EN { get; set; }

        public double GammaMfi { get; set; }

        public double Alpha_b_EN { get; set; }

        public double K1_EN { get; set; }

        public double Kt_EN { get; set; }

        public double Distance_e1_EN { get; set; }

        public double Distance_e2_EN { get; set; }

        public double Spacing_p1_EN { get; set; }

        public double Spacing_p2_EN { get; set; }

        public double PlateThicknessForPunching { get; set; }

        public double PlateFuForPunching { get; set; }

        public double BoltHeadOrNutDimension { get; set; }

        public double K2_EN { get; set; }

        public double Alpha_v_EN { get; set; }

        public double Beta_p_EN { get; set; }
    }
}
