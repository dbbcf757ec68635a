/*
 * Declares a mutable set of intermediate values that anchor check calculations share. Every member
 * is a plain get/set property with no logic, so a value is only there if some earlier step wrote
 * it, and nothing here enforces an order of writes and reads. Members are grouped by the general,
 * CZ Annex C, IS, SNIP, AUS and CHN comments. Besides doubles, it carries flags, lists of anchor
 * ids, coefficient arrays, and references to detailing and result objects, so a single instance
 * can gather every value a check produces for one anchor evaluation.
 */
using CI.Connections.Data.Detailing;
using SyneLin.OpenModel;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Check.DTO;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes;

/// <summary>
/// Intermediate values for anchor checks across several design codes. Fields are grouped by code,
/// and fields for other codes stay unset.
/// </summary>
public interface IAnchorFormulasContext
{
	// GENERAL AnchorFormulasContext

	double PhiMsTension { get; set; }
	/// <summary>
	/// The tension and shear factors are separate properties, so a check can scale steel tension
	/// and steel shear differently. Writing one never changes the other.
	/// </summary>
	double PhiMsShear { get; set; }
	double PhiMc { get; set; }
	double PhiBoltTensionShear { get; set; }
	double PhiS { get; set; }
	double PhiC { get; set; }
	double Phi { get; set; }

	double ResFactorSteelTension { get; set; }
	double ResFactorSteelShear { get; set; }
	double ResFactorCrtStrength { get; set; }

	double PsiSn { get; set; }
	double PsiRen { get; set; }
	double PsiEcn { get; set; }
	/// <summary>
	/// PsiEcNx and PsiEcNy share their x and y suffixes with EccNx and EccNy below. The interface
	/// does not link them, so the code that writes them and the code that reads them must agree on
	/// which axis each one holds.
	/// </summary>
	double PsiEcNx { get; set; }
	double PsiEcNy { get; set; }
	double PsiEdn { get; set; }
	double PsiMN { get; set; }
	double PsiCmn { get; set; }
	double ModificationFactorForAnchorsInTension { get; set; }
	double ModificationFactorForAnchorsInShear { get; set; }
	double CoeffK1ConeBreakOut { get; set; }
	double CoeffK1PullOut { get; set; }
	double CoeffK5 { get; set; }
	double CoeffK9 { get; set; }
	double ReinforcementK { get; set; }
	/// <summary>
	/// Set when the cone breakout check in tension fails.
	/// </summary>
	bool ConcreteConeCheckInTensionFailed { get; set; }
	/// <summary>
	/// The unity check values are stored apart from the failure flags, such as
	/// ConcreteConeCheckInTensionFailed. Whoever sets a unity value must also set the matching
	/// flag, because nothing here derives one from the other.
	/// </summary>
	double UnityCheckShearRes { get; set; }
	double UnityCheckConeTensionRes { get; set; }
	double UnityCheckConcretePullOutRes { get; set; }
	double UnityCheckConcreteEdgefailureRes { get; set; }

	double CaMin { get; set; }
	double CaMax { get; set; }
	double EccN { get; set; }
	double EccNx { get; set; }
	double EccNy { get; set; }
	/// <summary>
	/// Acn/Acn0 and Anc/Anc0 are four independent properties despite their similar names. Setting
	/// one pair does not fill the other.
	/// </summary>
	double Acn0 { get; set; }
	double Acn { get; set; }
	double Anc0 { get; set; }
	double Anc { get; set; }
	double Fyf { get; set; }
	double Fuf { get; set; }
	double Futa { get; set; }
	double Nrkc0 { get; set; }
	double Hemb { get; set; }
	/// <summary>
	/// When IsHeffReduced is true, HeffReduction holds the reduction that was applied.
	/// </summary>
	bool IsHeffReduced { get; set; }
	double HeffReduction { get; set; }
	double Fc { get; set; }
	double ConcreteCubeStrength { get; set; }
	double ConnectorFy { get; set; }
	double ConnectorFu { get; set; }
	double ConnectorTensileArea { get; set; }
	double ConnectorGrossArea { get; set; }
	double ConnectorShearArea { get; set; }
	double ConnectorCoreArea { get; set; }
	double AnchorWasherPlateSize { get; set; }
	double ConnectorDiameter { get; set; }
	double ConnectorHeadDiameter { get; set; }
	double BoreHoleDiameter { get; set; }
	double ResultantCompressionForce { get; set; }
	double FtAnc { get; set; }
	double FtBlowOut { get; set; }
	double Ah { get; set; }
	double NblowOut { get; set; }
	double SblowOut { get; set; }
	double Acnb { get; set; }

	/// <summary>
	/// This block holds a second set of factors with a b suffix beside the unsuffixed ones above.
	/// ConeBreakoutCheckType records which set the values belong to.
	/// </summary>
	double PsiSnb { get; set; }
	double PsiGnb { get; set; }
	double PsiEcnb { get; set; }
	double PsiCn { get; set; }
	double PsiCp { get; set; }
	double PsiCv { get; set; }
	double Nrkcb0 { get; set; }
	/// <summary>
	/// Selects which cone breakout approach the values above belong to.
	/// </summary>
	ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }
	double UnityCheckConcreteShearBreakOutRes { get; set; }
	bool ConcreteConeCheckInShearFailed { get; set; }
	double Hc { get; set; }
	double EccNb { get; set; }
	double PsiRev { get; set; }
	double Acnb0 { get; set; }

	double CoeffAlpha { get; set; }

	double CoeffBeta { get; set; }

	double Lf { get; set; }
	/// <summary>
	/// PRca
	/// </summary>
	double ShearBreakOutForce { get; set; }

	/// <summary>
	/// ShearBreakOutForceFactor is stored separately from ShearBreakOutForce. Any scaling between
	/// them happens in the code that writes them, not here.
	/// </summary>
	double ShearBreakOutForceFactor { get; set; }
	/// <summary>
	/// PRc
	/// </summary>
	double CriticalSegmentShearConeBreakoutForce { get; set; }
	double Acv { get; set; }
	double Acv0 { get; set; }
	double Avc { get; set; }
	double Avc0 { get; set; }
	double EccV { get; set; }
	double SshearBreakout { get; set; }
	double CaReduction { get; set; }
	double PsiSv { get; set; }
	double PsiHv { get; set; }
	double PsiEcv { get; set; }
	double PsiAlphaV { get; set; }
	double Vrkc0 { get; set; }
	double CoeffK4 { get; set; }
	double C1 { get; set; }
	double C2 { get; set; }
	/// <summary>
	/// Index of the segment that governs shear breakout, among the segments used for Avc.
	/// </summary>
	int CriticalAvcSegmentIndex { get; set; }
	double AlphaV { get; set; }
	double CoeffK8 { get; set; }
	double NrkcDefault { get; set; }
	double C1blowOut { get; set; }
	double C2blowOut { get; set; }
	double UnityCheckPryOutfailureResistanceRes { get; set; }
	double LeverArm { get; set; }
	/// <summary>
	/// Ids of the anchors taking part in the tension cone, shear breakout and blow-out groups.
	/// </summary>
	IList<int> ListOfAncAnchorIDs { get; set; }
	/// <summary>
	/// These are IList&lt;int&gt; references with setters. A caller can replace a whole list or
	/// change it in place, and a change made through any shared reference shows up here. The
	/// interface also allows null, so readers cannot assume a list exists.
	/// </summary>
	IList<int> ListOfAvcAnchorIDs { get; set; }
	IList<int> ListOfBlowOutAnchorIDs { get; set; }
	double AlphaM { get; set; }
	double Wel { get; set; }
	double Mrks0 { get; set; }
	double Mrks { get; set; }
	double LeverArmShear { get; set; }
	/// <summary>
	/// IsMortarJoint and GroutTh are independent. The flag does not clear or require the thickness,
	/// so the code using them decides how they combine.
	/// </summary>
	bool IsMortarJoint { get; set; }
	double GroutTh { get; set; }
	double LeverArmA3 { get; set; }
	double LeverArmE1 { get; set; }

	double WasherThickness { get; set; }
	bool ShearPlaneThread { get; set; }
	bool CrackedConcrete { get; set; }
	/// <summary>
	/// These booleans are plain stored answers. Nothing here computes them from the anchor layout,
	/// so they reflect whatever the setting step decided.
	/// </summary>
	bool AreBasePlatesAnchorsOfSameType { get; set; }
	/// <summary>
	/// These flags mark interaction with anchors of another base plate, which changes the projected
	/// areas used above.
	/// </summary>
	bool IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate { get; set; }
	bool IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate { get; set; }
	bool AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces { get; set; }
	double HookLength { get; set; }
	double Abrg { get; set; }
	double ConnectorDiameterReducedByThread { get; set; }
	double Nbr { get; set; }
	double CoeffKc { get; set; }
	double lambdaA { get; set; }
	double Npr { get; set; }
	double SideFaceReduction { get; set; }

	double Nsbr { get; set; }
	double ShearBearingLength { get; set; }
	double SpacingShearBreakout { get; set; }
	double CaNorm { get; set; }
	double CaPerp { get; set; }
	double CaPerpMax { get; set; }
	double PsiEdv { get; set; }

	double Vbr { get; set; }
	double Ncp { get; set; }
	double CoeffKcp { get; set; }
	/// <summary>
	/// Detailing results for the anchor, kept next to the resistances.
	/// </summary>
	DetailingChecksAnchor DetailingChecksAnchor { get; set; }

	// CZ ANNEX_C AnchorFormulasContext

	double PhiShear { get; set; }
	/// <summary>
	/// PhiShear and PhiBearing belong to the CZ Annex C group. They are separate from the general
	/// Phi values, so a check must read the group that matches its code.
	/// </summary>
	double PhiBearing { get; set; }
	/// <summary>
	/// BoltBearForces is a settable IList&lt;double&gt;, so the same reference rules apply as for
	/// the anchor id lists.
	/// </summary>
	IList<double> BoltBearForces { get; set; }
	double AnchorAreaRedByThread { get; set; }
	double AnchorDiamRedByThread { get; set; }
	double S_AncMax { get; set; }
	double S_AncMin { get; set; }
	bool AreStandOffAnchors { get; set; }
	double Nb { get; set; }
	double Nsb { get; set; }
	double IntegralNormalForce { get; set; }
	double IntegralShearForce { get; set; }
	double ThreadReductionFactor { get; set; }
	double CoeffK2CountersunkAnchors { get; set; }
	double Nrks { get; set; }

	/// <summary>
	/// Values specific to one code carry suffixes such as _EN, _IS, _SNIP and _CHN. The same kind
	/// of factor can therefore appear once per code, as GammaMc_EN and GammaMc_IS do, and each
	/// code's check must read its own copy.
	/// </summary>
	double GammaMc_EN { get; set; }
	double GammaMsTension_EN { get; set; }
	double GammaMsShear_EN { get; set; }
	double GammaC_EN { get; set; }
	double Nrkc { get; set; }
	double Nrkp { get; set; }
	double CoeffK2PullOut { get; set; }
	double Nrkcb { get; set; }
	double CoeffK6 { get; set; }
	double CoeffK7 { get; set; }
	double Vrks0 { get; set; }
	double Vrks1 { get; set; }
	double Vrks2 { get; set; }
	double Vrks { get; set; }
	double Vrkc { get; set; }
	double Vrkcp { get; set; }
	double CoeffK2StandOff_EN { get; set; }
	double Gamma_M2_EN { get; set; }
	double StandOffNcr { get; set; }
	double StandOffLambda { get; set; }
	double StandOffChi { get; set; }
	double StandOffPhi { get; set; }
	double StandOffAlpha { get; set; }
	double StandOffCompressiveStress { get; set; }
	double StandOffBucklingStress { get; set; }
	double Wpl { get; set; }
	double BoltElongation { get; set; }
	/// <summary>
	/// ApplyConeBreakoutCheck is a stored switch. It is only honoured if the calculation reads it
	/// before doing the cone breakout work.
	/// </summary>
	bool ApplyConeBreakoutCheck { get; set; }
	double BearingCoeff_AlphaB0 { get; set; }
	double BearingCoeff_AlphaB1 { get; set; }
	double BearingCoeff_K1 { get; set; }
	double Distance_e1_EN { get; set; }
	double Distance_e2_EN { get; set; }
	double Spacing_p1_EN { get; set; }
	double Spacing_p2_EN { get; set; }
	double PunchingResistance { get; set; }
	double Alpha_b_EN { get; set; }
	double Alpha_b_Shear_EN { get; set; }
	double K1_EN { get; set; }

	/// <summary>
	/// The required, minimum and design anchorage lengths are kept apart from
	/// IsAnchorageLengthSufficient. The flag is set on its own and is not recomputed when the
	/// lengths change.
	/// </summary>
	double AnchorageLengthRequired { get; set; }
	double AnchorageLengthMinimum { get; set; }
	double AnchorageLengthDesign { get; set; }
	bool IsAnchorageLengthSufficient { get; set; }
	double ClearDistanceBetweenAnchors { get; set; }
	double ClearDistanceToConcreteBlockEdge { get; set; }
	double AxialTensileStrength5Quantile { get; set; }
	double DesignConcreteTensileStrength { get; set; }
	/// <summary>
	/// Holds a set of alpha coefficients used together for the design anchorage length.
	/// </summary>
	double[] CoefficientsAlphaForDesignAnchorageLength_EN { get; set; }
	/// <summary>
	/// Array-typed coefficient properties have no fixed length in this interface. Readers must rely
	/// on whatever length the writer supplied.
	/// </summary>
	double Coefficient_cd_EN { get; set; }
	double Coefficient_eta1_EN { get; set; }
	double Coefficient_eta2_EN { get; set; }
	double UltimateBondStress { get; set; }
	/// <summary>
	/// The general and reinforcement result sets are kept here so anchorage length and steel checks
	/// can reach them.
	/// </summary>
	GeneralAnchorCheckResData GeneralAnchorCheckResData { get; set; }
	ReinforcementAnchorCheckResData ReinforcementAnchorCheckResData { get; set; }

	//IS
	double Vnpb_IS { get; set; }
	/// <summary>
	/// This IS group holds its own gamma values next to the EN ones, so the two codes never
	/// overwrite each other's factors.
	/// </summary>
	double GammaMb_IS { get; set; }
	double GammaC_IS { get; set; }
	double GammaInst_IS { get; set; }

	double GammaMc_IS { get; set; }
	double GammaMsTension_IS { get; set; }
	double GammaMsShear_IS { get; set; }
	double BoltHoleBearResRedFactor { get; set; }
	double BoltMinEdgeDist { get; set; }
	double BoltMinInterDist { get; set; }

	double kb_IS { get; set; }
	double BoltBearingForce { get; set; }
	double CriticalPlateThickness { get; set; }
	double CriticalPlateBearingStrength { get; set; }
	double UnityCheckBearing { get; set; }
	double BearingResistance_Anchor { get; set; }
	double BearingResistance_ConParts { get; set; }
	/// <summary>
	/// Bearing values are split between the anchor itself and the connected parts, and each has its
	/// own governing plate thickness.
	/// </summary>
	double BearingForce_Anhor { get; set; }
	/// <summary>
	/// Each bearing side keeps its own force, critical plate thickness and strength values.
	/// Anchor-side and connected-part values can therefore differ without one replacing the other.
	/// </summary>
	double CriticalPlateThickness_Anchor { get; set; }
	double Pbb_HK { get; set; }
	double BearingForce_ConParts { get; set; }
	double CriticalPlateThickness_ConParts { get; set; }
	double CriticalPlateTensileStrength { get; set; }
	double CriticalPlateYieldStrength { get; set; }
	double CriticalPlateBearingStrength_ConParts { get; set; }
	/// <summary>
	/// BearingDetailingErrorsSNIP is typed DetailingChecksBolt, the bolt detailing type, rather
	/// than the DetailingChecksAnchor used in the general group.
	/// </summary>
	DetailingChecksBolt BearingDetailingErrorsSNIP { get; set; }

	//SNIP
	double Rbp_SNIP { get; set; }
	double GammaB_BearingSNIP { get; set; }
	double Rbt_SNIP { get; set; }
	double PhiNsSNIP { get; set; }
	double Nnp_SNIP { get; set; }
	double GammaNp_SNIP { get; set; }
	double GammaBt_SNIP { get; set; }
	double GammaNc_SNIP { get; set; }
	double GammaB_ShearSNIP { get; set; }
	double Rbs_SNIP { get; set; }
	double Mns0_SNIP { get; set; }
	double MnsSNIP { get; set; }
	double PhiB_SNIP { get; set; }
	double GammaVcpSNIP { get; set; }
	double Rba_SNIP { get; set; }
	double CoeffK0SNIP { get; set; }
	double EdgeDistanceCcrn { get; set; }
	double SpacingScrn { get; set; }
	double CoeffK3EdgeFailure_SNIP { get; set; }
	double GammaVc_SNIP { get; set; }
	double CoeffPryOutK_SNIP { get; set; }

	//AUS

	AnchorTensileCalculationAUS AnchorTensileCalculationAUS { get; set; }

	//CHN

	double GammaRsN_CHN { get; set; }
	/// <summary>
	/// This CHN group keeps its own gamma values, separate from those of the other codes.
	/// </summary>
	double GammaRsV_CHN { get; set; }
	double GammaRcN_CHN { get; set; }
	double GammaRcV_CHN { get; set; }
	double GammaRcp_CHN { get; set; }
	/// <summary>
	/// Holds a set of alpha coefficients used together for the stability factor.
	/// </summary>
	double[] CoefficientsAlphaForStabilityFactor_CHN { get; set; }
}
