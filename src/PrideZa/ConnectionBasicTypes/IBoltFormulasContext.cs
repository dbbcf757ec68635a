/*
 * Mutable store of inputs and intermediate results for a bolt check. It is read and written
 * through plain get/set properties with no logic, so any value stays as last assigned. Members for
 * several design codes are grouped by comments or by suffixes such as _SNIP, _IS, _CHN and _EN.
 * These sit beside shared values such as areas, strengths, distances and unity checks.
 */
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes;

public interface IBoltFormulasContext
{
	double ConnectorTensileArea { get; set; }
	double ConnectorFy { get; set; }
	double ConnectorFu { get; set; }
	double PhiBoltTensionShear { get; set; }
	/// <summary>
	/// Forces in either bolts, rows, or columns, depending on AssemblyBearingForces
	/// </summary>
	IList<double> BoltBearForces { get; set; }
	double ConnectorCoreArea { get; set; }
	double ConnectorGrossArea { get; set; }
	double ShearReductionFactor { get; set; }
	double BoltBearingForce { get; set; }
	/// <summary>
	/// BearingForce_Bolt and BearingForce_ConParts split bearing between the bolt and the connected
	/// parts. The same split recurs in UnityCheckBearing_Bolt/_ConParts and the
	/// CriticalPlate…_Bolt/_ConParts members. It matches BearingResistance_Bolt and
	/// BearingResistance_ConParts on IBoltCheckResData.
	/// </summary>
	double BearingForce_Bolt { get; set; }
	double BearingForce_ConParts { get; set; }
	double ConnectorDiameter { get; set; }
	double BoreHoleDiameter { get; set; }
	double ConnectorEffDiameter { get; set; }
	double ConnectorGripLength { get; set; }
	double FillerPlatesPackTh { get; set; }
	/// <summary>
	/// These single minimum distances sit beside the EdgeDistances and InterDistances lists, and
	/// the interface does not derive one from the other.
	/// </summary>
	double BoltMinEdgeDist { get; set; }
	double BoltMinInterDist { get; set; }
	double CriticalPlateThicknessTearOut { get; set; }
	double CriticalPlateYieldStrength { get; set; }
	double CriticalPlateYieldStrengthTearOut { get; set; }
	double CriticalPlateTensileStrengthTearOut { get; set; }
	double TearOutDistance { get; set; }

	double PhiBearing { get; set; }
	bool ShearPlaneThread { get; set; }
	/// <summary>
	/// Two members share the DetailingChecksBolt type. BearingDetailingErrorsSNIP is a separate
	/// value, not a view of this one.
	/// </summary>
	DetailingChecksBolt DetailingChecksBolt { get; set; }
	/// <summary>
	/// Declared as a concrete List, unlike the IList members. IsAnyThinPlateInConnectedPlates is
	/// its own settable flag, and the interface does not tie it to this list.
	/// </summary>
	List<ThinPlateValidity> ThinPlatesValidityEN { get; set; }
	bool IsAnyThinPlateInConnectedPlates { get; set; }
	double Rbt_SNIP { get; set; }
	double Rbs_SNIP { get; set; }
	double Rbp_SNIP { get; set; }
	double GammaB_ShearSNIP { get; set; }
	double GammaB_BearingSNIP { get; set; }
	double CriticalPlateThickness { get; set; }
	DetailingChecksBolt BearingDetailingErrorsSNIP { get; set; }
	double ConnectorShearArea { get; set; }
	double ShearPlateThreadCoeff { get; set; }

	IList<double> BoltShearForceAngles { get; set; }
	/// <summary>
	/// Horizontal tear out force
	/// </summary>
	double TearOutForce { get; set; }
	/// <summary>
	/// Shear area for tear out calculation
	/// </summary>
	double ShearAreaTearOut { get; set; }

	double CriticalPlateTensileStrength { get; set; }
	double CriticalPlateBearingStrength { get; set; }
	double CriticalBoltBearingStrength { get; set; }
	double PhiU { get; set; }

	IList<double> EdgeDistances { get; set; }
	IList<double> InterDistances { get; set; }
	bool IsHoleInDecisivePlateSlotted { get; set; }
	BoltShearType BoltShearType { get; set; }
	double UnityCheckShearCalc { get; set; }
	double UnityCheckBearing { get; set; }
	double UnityCheckBearing_Bolt { get; set; }
	double UnityCheckBearing_ConParts { get; set; }
	double UnityCheckTearOut { get; set; }
	double TearOutCoeff { get; set; }
	double BearingCoeff { get; set; }
	double ResidualTensileResistance { get; set; }
	/// <summary>
	/// IsFntTableValue and IsFnvTableValue pair by name with Fnt and Fnv below, but the flags and
	/// the values are stored independently.
	/// </summary>
	bool IsFntTableValue { get; set; }
	bool IsFnvTableValue { get; set; }
	double PhiTensileShearCombined { get; set; }
	double TensileStressInInteraction { get; set; }
	/// <summary>
	/// InteractionCheckOutcome holds a CheckOutcome value rather than a unity check number.
	/// </summary>
	CheckOutcome InteractionCheckOutcome { get; set; }

	double Fnt { get; set; }
	double Fnv { get; set; }
	double Frv { get; set; }

	//AUS
	double OmegaTensileShear { get; set; }
	double OmegaTensileShearCombined { get; set; }
	double OmegaBearing { get; set; }

	//CHN
	double fbt_CHN { get; set; }
	double fbv_CHN { get; set; }
	double fbc_CHN { get; set; }

	//IS
	double Tnb_IS { get; set; }
	double Vnsb_IS { get; set; }
	double GammaMb_IS { get; set; }
	double GammaM0_IS { get; set; }
	double BetaLg_IS { get; set; }
	double BetaPacking { get; set; }

	double kb_IS { get; set; }
	double Vnpb_IS { get; set; }
	double BoltHoleBearResRedFactor { get; set; }

	double CriticalPlateThickness_Bolt { get; set; }
	double CriticalPlateThickness_ConParts { get; set; }
	double CriticalPlateBearingStrength_ConParts { get; set; }


	// EN
	double Gamma_M2_EN { get; set; }
	double GammaMfi { get; set; }
	double Alpha_b_EN { get; set; }
	double K1_EN { get; set; }
	double Kt_EN { get; set; }
	double Distance_e1_EN { get; set; }
	double Distance_e2_EN { get; set; }
	double Spacing_p1_EN { get; set; }
	double Spacing_p2_EN { get; set; }
	double PlateThicknessForPunching { get; set; }
	double PlateFuForPunching { get; set; }
	double BoltHeadOrNutDimension { get; set; }
	double K2_EN { get; set; }
	double Alpha_v_EN { get; set; }
	double Beta_p_EN { get; set; }
}
