using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Contains calculation context and data for pin calculators
	/// </summary>
	public interface IPinFormulasContext
	{
		/// <summary>
		/// Gets sets pin cross-sectional area
		/// </summary>
		public double PinCrossSectionalArea { get; set; }

		/// <summary>
		/// Gets or sets pin section modulus
		/// </summary>
		public double PinSectionModulus { get; set; }

		/// <summary>
		/// Gets or sets pin diameter
		/// </summary>
		public double PinDiameter { get; set; }

		/// <summary>
		/// Gets or sets pin hole diameter
		/// </summary>
		public double PinHoleDiameter { get; set; }

		/// <summary>
		/// Gets or sets ultimate tensile strength of pin
		/// </summary>
		public double PinUltimateTensileStrength { get; set; }

		/// <summary>
		/// Gets or sets value of pin yield strength
		/// </summary>
		public double PinYieldStrength { get; set; }

		/// <summary>
		/// Gets or sets connected part yield strength (pin bearing connected part joint)
		/// </summary>
		public double ConnectedPartYieldStrength { get; set; }

		/// <summary>
		/// Gets or sets thickness o the connected part (pin bearing connected part joint)
		/// </summary>
		public double ConnectedPartThicknessForBearing { get; set; }

		/// <summary>
		/// Gets or sets decisive yield strength pin or connected part in the bearing joint Fy
		/// </summary>
		public double DecisiveYieldStrengthForBearing { get; set; }

		/// <summary>
		/// Gets or sets the modulus of elasticity of connected part (pin contact bearing connected part joint)
		/// </summary>
		public double ModulusOfElasticityForContactBearing { get; set; }

		/// <summary>
		/// Gets or sets the yield strength of connected part (pin contact bearing connected part joint)
		/// </summary>
		public double YieldStrengthForContactBearing { get; set; }

		/// <summary>
		/// Gets or sets the thickness of connected part (pin contact bearing connected part joint)
		/// </summary>
		public double ConnectedPartThicknessForContactBearing { get; set; }

		/// <summary>
		/// Gets or sets the pin bearing force (pin contact bearing connected part joint)
		/// </summary>
		public double PinBearingForceForContactBearing { get; set; }

		/// <summary>
		/// Gets or sets partial factor gammaM0 
		/// </summary>
		public double GammaM0 { get; set; }

		/// <summary>
		/// Gets or sets partial factor gammaM2 
		/// </summary>
		public double GammaM2 { get; set; }

		/// <summary>
		/// Gets or sets partial factor gammaM6ser
		/// </summary>
		public double GammaM6ser { get; set; }

		/// <summary>
		/// Gets or sets partial factor gammaMfi
		/// </summary>
		public double GammaMfi { get; set; }

		/// <summary>
		/// Gets or sets detailing check for pin
		/// </summary>
		public DetailingChecksPin DetailingChecksPin { get; set; }
	}
}
