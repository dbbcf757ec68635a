using System.Collections.Generic;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Check.DTO;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Connections.Data.AutoDesign;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// An anchor's check result in one load case: its forces, every resistance and unity check its code's formulas give, and the values those formulas took (which the report shows).
    /// </summary>
    public class AnchorCheckResDataExt : IAnchorCheckResData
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

        public double PhiMsTension { get; set; }

        public double PhiMsShear { get; set; }

        public double PhiMc { get; set; }

        public double PhiBoltTensionShear { get; set; }

        public double PhiS { get; set; }

        public double PhiC { get; set; }

        public double Phi { get; set; }

        public double ResFactorSteelTension { get; set; }

        public double ResFactorSteelShear { get; set; }

        public double ResFactorCrtStrength { get; set; }

        public double PsiSn { get; set; }

        public double PsiRen { get; set; }

        public double PsiEcn { get; set; }

        public double PsiEcNx { get; set; }

        public double PsiEcNy { get; set; }

        public double PsiEdn { get; set; }

        public double PsiMN { get; set; }

        public double PsiCmn { get; set; }

        public double ModificationFactorForAnchorsInTension { get; set; }

        public double ModificationFactorForAnchorsInShear { get; set; }

        public double CoeffK1ConeBreakOut { get; set; }

        public double CoeffK1PullOut { get; set; }

        public double CoeffK5 { get; set; }

        public double CoeffK9 { get; set; }

        public double ReinforcementK { get; set; }

        public bool ConcreteConeCheckInTensionFailed { get; set; }

        public double UnityCheckShearRes { get; set; }

        public double UnityCheckConeTensionRes { get; set; }

        public double UnityCheckConcretePullOutRes { get; set; }

        public double UnityCheckConcreteEdgefailureRes { get; set; }

        public double CaMin { get; set; }

        public double CaMax { get; set; }

        public double EccN { get; set; }

        public double EccNx { get; set; }

        public double EccNy { get; set; }

        public double Acn0 { get; set; }

        public double Acn { get; set; }

        public double Anc0 { get; set; }

        public double Anc { get; set; }

        public double Fyf { get; set; }

        public double Fuf { get; set; }

        public double Futa { get; set; }

        public double Nrkc0 { get; set; }

        public double Hemb { get; set; }

        public bool IsHeffReduced { get; set; }

        public double HeffReduction { get; set; }

        public double Fc { get; set; }

        public double ConcreteCubeStrength { get; set; }

        public double ConnectorFy { get; set; }

        public double ConnectorFu { get; set; }

        public double ConnectorTensileArea { get; set; }

        public double ConnectorGrossArea { get; set; }

        public double ConnectorShearArea { get; set; }

        public double ConnectorCoreArea { get; set; }

        public double AnchorWasherPlateSize { get; set; }

        public double ConnectorDiameter { get; set; }

        public double ConnectorHeadDiameter { get; set; }

        public double BoreHoleDiameter { get; set; }

        public double ResultantCompressionForce { get; set; }

        public double FtAnc { get; set; }

        public double FtBlowOut { get; set; }

        public double Ah { get; set; }

        public double NblowOut { get; set; }

        public double SblowOut { get; set; }

        public double Acnb { get; set; }

        public double PsiSnb { get; set; }

        public double PsiGnb { get; set; }

        public double PsiEcnb { get; set; }

        public double PsiCn { get; set; }

        public double PsiCp { get; set; }

        public double PsiCv { get; set; }

        public double Nrkcb0 { get; set; }

        public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

        public double UnityCheckConcreteShearBreakOutRes { get; set; }

        public bool ConcreteConeCheckInShearFailed { get; set; }

        public double Hc { get; set; }

        public double EccNb { get; set; }

        public double PsiRev { get; set; }

        public double Acnb0 { get; set; }

        public double CoeffAlpha { get; set; }

        public double CoeffBeta { get; set; }

        public double Lf { get; set; }

        public double ShearBreakOutForce { get; set; }

        public double ShearBreakOutForceFactor { get; set; }

        public double CriticalSegmentShearConeBreakoutForce { get; set; }

        public double Acv { get; set; }

        public double Acv0 { get; set; }

        public double Avc { get; set; }

        public double Avc0 { get; set; }

        public double EccV { get; set; }

        public double SshearBreakout { get; set; }

        public double CaReduction { get; set; }

        public double PsiSv { get; set; }

        public double PsiHv { get; set; }

        public double PsiEcv { get; set; }

        public double PsiAlphaV { get; set; }

        public double Vrkc0 { get; set; }

        public double CoeffK4 { get; set; }

        public double C1 { get; set; }

        public double C2 { get; set; }

        public int CriticalAvcSegmentIndex { get; set; }

        public double AlphaV { get; set; }

        public double CoeffK8 { get; set; }

        public double NrkcDefault { get; set; }

        public double C1blowOut { get; set; }

        public double C2blowOut { get; set; }

        public double UnityCheckPryOutfailureResistanceRes { get; set; }

        public double LeverArm { get; set; }

        public IList<int> ListOfAncAnchorIDs { get; set; } = new List<int>();

        public IList<int> ListOfAvcAnchorIDs { get; set; } = new List<int>();

        public IList<int> ListOfBlowOutAnchorIDs { get; set; } = new List<int>();

        public double AlphaM { get; set; }

        public double Wel { get; set; }

        public double Mrks0 { get; set; }

        public double Mrks { get; set; }

        public double LeverArmShear { get; set; }

        public bool IsMortarJoint { get; set; }

        public double GroutTh { get; set; }

        public double LeverArmA3 { get; set; }

        public double LeverArmE1 { get; set; }

        public double WasherThickness { get; set; }

        public bool ShearPlaneThread { get; set; }

        public bool CrackedConcrete { get; set; }

        public bool AreBasePlatesAnchorsOfSameType { get; set; }

        public bool IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate { get; set; }

        public bool IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate { get; set; }

        public bool AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces { get; set; }

        public double HookLength { get; set; }

        public double Abrg { get; set; }

        public double ConnectorDiameterReducedByThread { get; set; }

        public double Nbr { get; set; }

        public double CoeffKc { get; set; }

        public double lambdaA { get; set; }

        public double Npr { get; set; }

        public double SideFaceReduction { get; set; }

        public double Nsbr { get; set; }

        public double ShearBearingLength { get; set; }

        public double SpacingShearBreakout { get; set; }

        public double CaNorm { get; set; }

        public double CaPerp { get; set; }

        public double CaPerpMax { get; set; }

        public double PsiEdv { get; set; }

        public double Vbr { get; set; }

        public double Ncp { get; set; }

        public double CoeffKcp { get; set; }

        public DetailingChecksAnchor DetailingChecksAnchor { get; set; }

        public double PhiShear { get; set; }

        public double PhiBearing { get; set; }

        public IList<double> BoltBearForces { get; set; } = new List<double>();

        public double AnchorAreaRedByThread { get; set; }

        public double AnchorDiamRedByThread { get; set; }

        public double S_AncMax { get; set; }

        public double S_AncMin { get; set; }

        public bool AreStandOffAnchors { get; set; }

        public double Nb { get; set; }

        public double Nsb { get; set; }

        public double IntegralNormalForce { get; set; }

        public double IntegralShearForce { get; set; }

        public double ThreadReductionFactor { get; set; }

        public double CoeffK2CountersunkAnchors { get; set; }

        public double Nrks { get; set; }

        public double GammaMc_EN { get; set; }

        public double GammaMsTension_EN { get; set; }

        public double GammaMsShear_EN { get; set; }

        public double GammaC_EN { get; set; }

        public double Nrkc { get; set; }

        public double Nrkp { get; set; }

        public double CoeffK2PullOut { get; set; }

        public double Nrkcb { get; set; }

        public double CoeffK6 { get; set; }

        public double CoeffK7 { get; set; }

        public double Vrks0 { get; set; }

        public double Vrks1 { get; set; }

        public double Vrks2 { get; set; }

        public double Vrks { get; set; }

        public double Vrkc { get; set; }

        public double Vrkcp { get; set; }

        public double CoeffK2StandOff_EN { get; set; }

        public double Gamma_M2_EN { get; set; }

        public double StandOffNcr { get; set; }

        public double StandOffLambda { get; set; }

        public double StandOffChi { get; set; }

        public double StandOffPhi { get; set; }

        public double StandOffAlpha { get; set; }

        public double StandOffCompressiveStress { get; set; }

        public double StandOffBucklingStress { get; set; }

        public double Wpl { get; set; }

        public double BoltElongation { get; set; }

        public bool ApplyConeBreakoutCheck { get; set; }

        public double BearingCoeff_AlphaB0 { get; set; }

        public double BearingCoeff_AlphaB1 { get; set; }

        public double BearingCoeff_K1 { get; set; }

        public double Distance_e1_EN { get; set; }

        public double Distance_e2_EN { get; set; }

        public double Spacing_p1_EN { get; set; }

        public double Spacing_p2_EN { get; set; }

        public double PunchingResistance { get; set; }

        public double Alpha_b_EN { get; set; }

        public double Alpha_b_Shear_EN { get; set; }

        public double K1_EN { get; set; }

        public double AnchorageLengthRequired { get; set; }

        public double AnchorageLengthMinimum { get; set; }

        public double AnchorageLengthDesign { get; set; }

        public bool IsAnchorageLengthSufficient { get; set; }

        public double ClearDistanceBetweenAnchors { get; set; }

        public double ClearDistanceToConcreteBlockEdge { get; set; }

        public double AxialTensileStrength5Quantile { get; set; }

        public double DesignConcreteTensileStrength { get; set; }

        public double[] CoefficientsAlphaForDesignAnchorageLength_EN { get; set; }

        public double Coefficient_cd_EN { get; set; }

        public double Coefficient_eta1_EN { get; set; }

        public double Coefficient_eta2_EN { get; set; }

        public double UltimateBondStress { get; set; }

        public GeneralAnchorCheckResData GeneralAnchorCheckResData { get; set; }

        public ReinforcementAnchorCheckResData ReinforcementAnchorCheckResData { get; set; }

        public double Vnpb_IS { get; set; }

        public double GammaMb_IS { get; set; }

        public double GammaC_IS { get; set; }

        public double GammaInst_IS { get; set; }

        public double GammaMc_IS { get; set; }

        public double GammaMsTension_IS { get; set; }

        public double GammaMsShear_IS { get; set; }

        public double BoltHoleBearResRedFactor { get; set; }

        public double BoltMinEdgeDist { get; set; }

        public double BoltMinInterDist { get; set; }

        public double kb_IS { get; set; }

        public double BoltBearingForce { get; set; }

        public double CriticalPlateThickness { get; set; }

        public double CriticalPlateBearingStrength { get; set; }

        public double UnityCheckBearing { get; set; }

        public double BearingResistance_Anchor { get; set; }

        public double BearingForce_Anhor { get; set; }

        public double CriticalPlateThickness_Anchor { get; set; }

        public double BearingForce_ConParts { get; set; }

        public double CriticalPlateThickness_ConParts { get; set; }

        public double CriticalPlateTensileStrength { get; set; }

        public double CriticalPlateYieldStrength { get; set; }

        public double CriticalPlateBearingStrength_ConParts { get; set; }

        public DetailingChecksBolt BearingDetailingErrorsSNIP { get; set; }

        public double Rbp_SNIP { get; set; }

        public double GammaB_BearingSNIP { get; set; }

        public double Rbt_SNIP { get; set; }

        public double PhiNsSNIP { get; set; }

        public double Nnp_SNIP { get; set; }

        public double GammaNp_SNIP { get; set; }

        public double GammaBt_SNIP { get; set; }

        public double GammaNc_SNIP { get; set; }

        public double GammaB_ShearSNIP { get; set; }

        public double Rbs_SNIP { get; set; }

        public double Mns0_SNIP { get; set; }

        public double MnsSNIP { get; set; }

        public double PhiB_SNIP { get; set; }

        public double GammaVcpSNIP { get; set; }

        public double Rba_SNIP { get; set; }

        public double CoeffK0SNIP { get; set; }

        public double EdgeDistanceCcrn { get; set; }

        public double SpacingScrn { get; set; }

        public double CoeffK3EdgeFailure_SNIP { get; set; }

        public double GammaVc_SNIP { get; set; }

        public double CoeffPryOutK_SNIP { get; set; }

        public AnchorTensileCalculationAUS AnchorTensileCalculationAUS { get; set; }

        public double GammaRsN_CHN { get; set; }

        public double GammaRsV_CHN { get; set; }

        public double GammaRcN_CHN { get; set; }

        public double GammaRcV_CHN { get; set; }

        public double GammaRcp_CHN { get; set; }

        public double[] CoefficientsAlphaForStabilityFactor_CHN { get; set; }

        public double S { get; set; }

        public double Z { get; set; }

        public double Ze { get; set; }

        public double Aw { get; set; }

        public double FactorAlphaA { get; set; }

        public double FactorKsi { get; set; }

        public double FactorAlphaC { get; set; }

        public double FactorKe { get; set; }

        public double FactorEta { get; set; }

        public double ConstantAplhaB { get; set; }

        public double CoeffKf { get; set; }

        public double lambda { get; set; }

        public double lambdaN { get; set; }

        public double ds { get; set; }

        public double Is { get; set; }

        public double r { get; set; }

        public double le { get; set; }

        public double Nc { get; set; }

        public double Ns { get; set; }

        public double Nt { get; set; }

        public double Lgap { get; set; }

        public double BasePlateTh { get; set; }

        public double CoeffN { get; set; }

        public double Fe { get; set; }

        public double E { get; set; }

        public double LambdaSlenderness { get; set; }

        public double Fy { get; set; }

        public double Fu { get; set; }

        public double Av { get; set; }

        public BasePlateContactType BasePlateContactType { get; set; }

        public double PhiLRFD { get; set; }

        public double Omega { get; set; }

        public double BasePlateContactTh { get; set; }

        public double LcStandOff { get; set; }

        public double ConnectorE { get; set; }

        public bool FcrStandOffFstEq { get; set; }

        public double Fcr { get; set; }

        public double PlasticSectionModulus { get; set; }

        public double ElasticSectionModulus { get; set; }

        public bool BendingResistanceLimitReached { get; set; }

        public bool Anchor { get; set; }

        public double BearingResistance { get; set; }

        public AnchorType AnchorType { get; set; }

        public double BoltMomentForce { get; set; }

        public IList<double> BoltMomentForces { get; set; } = new List<double>();

        public double BoltShearResistanceAnchor { get; set; }

        public double BoltShearResistanceAnchorLeverArm { get; set; }

        public double CompressionResistance { get; set; }

        public double ConcreteEdgeFailureResistance { get; set; }

        public double ConcretePryOutfailureResistance { get; set; }

        public double ConcretePullOutResistance { get; set; }

        public double ConcreteShearBreakOutResistance { get; set; }

        public double ConeBreakoutResistance { get; set; }

        public double Dnom { get; set; }

        public double Heff { get; set; }

        public double InteractionTensionShearConcrete { get; set; }

        public double InteractionTensionShearSteel { get; set; }

        public double InteractionTensionShearSteelBasic { get; set; }

        public bool IsCa1ReducedInAvcCalculation { get; set; }

        public double MomentResistance { get; set; }

        public ShearForceTransferMethods ShearForceTransfer { get; set; }

        public double StandOffGap { get; set; }

        public double UnityCheckBending { get; set; }

        public double UnityCheckCompression { get; set; }

        public double UnityCheckTensionMax { get; set; }
    }
}
