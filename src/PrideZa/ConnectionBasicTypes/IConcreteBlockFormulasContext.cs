/*
 * Mutable context of intermediate values for a concrete block check, held as plain get/set
 * properties with no logic.
 */
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes;

public interface IConcreteBlockFormulasContext
{
	double PhiCrt { get; set; }
	double OmegaCrt { get; set; }
	double FckExt1 { get; set; }
	double FckExt2 { get; set; }
	double FckExt { get; set; }
	double CrtBearingStrength { get; set; }
	double Fc { get; set; }
	double BetaC_CHN { get; set; }
	double BetaL_CHN { get; set; }
	double OmegaFactor { get; set; }
	/// <summary>
	/// CrtCompCheckIS is the only member not of type double.
	/// </summary>
	CrtCompCheckIS CrtCompCheckIS { get; set; }
	double GammaM0_IS { get; set; }
	double BasePlateThickness { get; set; }
	double BasePlateFy { get; set; }
	double EffAreaOffset { get; set; }
	double Fjd { get; set; }
	double Kj { get; set; }
	double GammaC { get; set; }
	double Betaj { get; set; }
	double AlphaCC { get; set; }
	double AddBearingWidth { get; set; }
}
