using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes;

/// <summary>
/// Result of the concrete bearing check under a base plate.
/// </summary>
public interface IConcreteBlockCheckResData
{
	/// <summary>
	/// Concrete stress [MPa]
	/// </summary>
	double AverageStress { get; set; }
	/// <summary>
	/// Compressive force [kN]
	/// </summary>
	double Nsd { get; set; }
	/// <summary>
	/// Effective area [cm^2]
	/// </summary>
	double Aeff { get; set; }

	/// <summary>
	/// Second effective area, kept next to Aeff so both are available where a code uses two areas.
	/// </summary>
	double Aeff2 { get; set; }
	/// <summary>
	/// Effective area considering the interaction of multiple anchors [cm^2]
	/// </summary>
	double AeffNet { get; set; }
	/// <summary>
	/// Unity check for stresses
	/// </summary>
	double UnityCheckStress { get; set; }
	/// <summary>
	/// Characteristic cylinder compressive strength
	/// </summary>
	double Fck { get; set; }
	/// <summary>
	/// Characteristic cylinder compressive strength factored
	/// </summary>
	double FckFactored { get; set; }
	/// <summary>
	/// Concrete compressive strength
	/// </summary>
	double Fc { get; set; }
	/// <summary>
	/// Concrete safety factor
	/// </summary>
	double PhiC { get; set; }
	/// <summary>
	/// Factor accounting for ratio of concrete compressive zone length (sp)
	/// to widht (cp): 𝜓 = 1 + 0.3*cpsp ≤ 1.5
	/// </summary>
	double Psi_SNIP { get; set; }
	/// <summary>
	/// Factor accounting for foundation geometry: 𝜓 = 𝜓1 𝜓L 
	/// </summary>
	double PhiB_SNIP { get; set; }
	/// <summary>
	/// Safety factor
	/// </summary>
	double GammaB_SNIP { get; set; }
	/// <summary>
	/// Flag that indicates that code check of concrete block is based on the approach for reinforced concrete block
	/// </summary>
	bool ReinforcedConcretePad { get; set; }
	/// <summary>
	/// Concrete grade. For example C24/30
	/// </summary>
	string ConcreteGrade { get; set; }
	/// <summary>
	/// If Winkler model is used (AnalysisSettings.AnchorsProperties.AnchorsInWinklerInteraction), this parameter
	/// indicates that anchors are in interaction on the concrete block level
	/// </summary>
	bool AreAnchorsInWinklerInteraction { get; set; }
}
