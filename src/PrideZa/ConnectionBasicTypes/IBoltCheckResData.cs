using CI.Connections.Data.AutoDesign;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionBasicTypes;

/// <summary>
/// Bolt check result; the unity checks below compare the stored forces with the stored resistances.
/// </summary>
public interface IBoltCheckResData : IFastenerCheckResData
{
	double BoltTensionResistance { get; set; }
	double BoltPunchingResistance { get; set; }
	double BoltShearResistance { get; set; }
	double BoltBearingResistance { get; set; }
	// Bolt Bearing Resistance for individual plate (platetId, resistance)
	IDictionary<int, double> BoltBearingResistancesByPlateID { get; set; }
	/// <summary>
	/// Tear-out is kept apart from bearing so each can govern on its own.
	/// </summary>
	double TearOutResistance { get; set; }
	double UnityCheckTension { get; set; }
	double UnityCheckShear { get; set; }
	/// <summary>
	/// UnityCheckShearMax keeps the largest shear unity check across the shear forces, while
	/// UnityCheckShear holds the one for this bolt.
	/// </summary>
	double UnityCheckShearMax { get; set; }
	/// <summary>
	/// Combined use of tension and shear; it is checked in addition to the separate tension and
	/// shear checks.
	/// </summary>
	double InteractionTensionShear { get; set; }

	/// <summary>
	/// Bolt assembly name
	/// </summary>
	string BoltAssemblyName { get; set; }

	/// <summary>
	/// Detailing status, true - if detailing requirements are fulfilled, otherwise false
	/// </summary>
	bool IsDetailingStatusOK { get; set; }
	/// <summary>
	/// Detailing status for report, true - if detailing requirements
	/// are fulfilled, otherwise false
	/// Simplified condition is taking into account in this case
	/// </summary>
	bool IsDetailingStatusForReportOK { get; set; }
	/// <summary>
	/// True if bolt is in bending (eccentricity of tension force<br></br>
	/// is higher than 15% of bolt diameter), otherwise false
	/// </summary>
	bool IsBoltInBending { get; set; }

	/// <summary>
	/// Bolt tension force
	/// </summary>
	public double BoltTensionForce { get; set; }
	/// <summary>
	/// Forces in bolts and shear planes
	/// </summary>
	IList<double> BoltShearForces { get; set; }
	/// <summary>
	/// Bolt shear forces in individual shear planes
	/// </summary>
	public ShearForcesInShearPlanes ShearForcesInShearPlanes { get; set; }
	/// <summary>
	/// Shear force carried by this bolt
	/// </summary>
	public double BoltShearForce { get; set; }
	/// <summary>
	/// Number of shear planes
	/// </summary>
	public int NumberOfShearPlanes { get; set; }
	/// <summary>
	/// Bearing critical dist
	/// </summary>
	public double BearingCriticalDist { get; set; }
	/// <summary>
	/// Bearing force
	/// </summary>
	public double BearingForce { get; set; }
	// <summary>
	/// Bearing plate thickness
	/// </summary>
	public double BearingPlateThickness { get; set; }
	// <summary>
	/// The minimum from fu of all plates that are "clamped" by the bolt
	/// </summary>
	public double BearingPlateFu { get; set; }
	// <summary>
	/// The minimum from fy of all plates that are "clamped" by the bolt
	/// </summary>
	public double BearingPlateFy { get; set; }

	/// <summary>
	/// Bearing resistance on single bolt
	/// </summary>
	public double BearingResistance_Bolt { get; set; }
	/// <summary>
	/// Bearing resistance on connected parts
	/// </summary>
	public double BearingResistance_ConParts { get; set; }
	/// <summary>
	/// Values specific to the HK code, kept apart from the general resistances above.
	/// </summary>
	public double Pt_HK { get; set; }
	public double Ps_HK { get; set; }
	public double Pbb_HK { get; set; }
}
