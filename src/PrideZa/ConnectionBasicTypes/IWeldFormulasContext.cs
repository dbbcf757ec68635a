using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using System.Linq;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Contains calculation context and data for connector calculators
    /// </summary>
    public interface IWeldFormulasContext
    {
		/// <summary>
		/// Gets or sets the yield strength of the weaker material in the joint
		/// </summary>
		public double Fuw { get; set; }

		/// <summary>
		/// Gets or sets the weld phi factor
		/// </summary>
		public double PhiW { get; set; }

		/// <summary>
		/// Gets or sets the weld omega factor
		/// </summary>
		public double OmegaW { get; set; }

		/// <summary>
		/// Gets or sets the weld resistance
		/// </summary>
		public double WeldResistance { get; set; }

		/// <summary>
		/// Gets or sets the base metal resistance
		/// </summary>
		public double BaseMetalResistance { get; set; }

		/// <summary>
		/// Gets or sets the normal stress resistance
		/// </summary>
		public double SigmaPerpendicularResistance { get; set; }

		/// <summary>
		/// Gets or sets the equivalent stress resistance
		/// </summary>
		public double EquivalentStressResistance { get; set; }

		/// <summary>
		/// Gets or sets the sigmaPerpendMax value in SNIPs base metal resistance
		/// </summary>
		public double MaxEquivalentStress { get; set; }

		/// <summary>
		/// Gets or sets the plasticCapacity value on SNIP
		/// </summary>
		public double PlasticCapacity { get; set; }

		/// <summary>
		/// Gets or sets the weld element area
		/// </summary>
		public double WeldElemArea { get; set; }

		/// <summary>
		/// Gets or sets the shortest distance between neutral axis and outer boundaries of weld area
		/// </summary>
		public double Xu { get; set; }

		/// <summary>
		/// Gets or sets the weld design strength angle
		/// </summary>
		public double ThetaWeld { get; set; }

		/// <summary>
		/// Gets or sets the flag if we use directional strength increase or not
		/// </summary>
		public bool UseDirectionalStrengthIncrease { get; set; }

		/// <summary>
		/// Gets or sets the similar value as thetaWeld though this variable has also positive and negative sign (for EC)
		/// </summary>
		public double Theta1Weld { get; set; }

		/// <summary>
		/// Gets or sets the similar value as thetaWeld though this variable has also positive and negative sign (for EC)
		/// </summary>
		public double Theta2Weld { get; set; }

		/// <summary>
		/// Gets or sets the Mw for IS
		/// </summary>
		public double Mw { get; set; }

		/// <summary>
		/// Gets or sets the FusionAreaElem for IS
		/// </summary>
		public double FusionAreaElem { get; set; }

		/// <summary>
		/// Gets or sets the Fu for IS
		/// </summary>
		public double FuBaseMetal { get; set; }

		/// <summary>
		/// Gets or sets the FnWeld for CHN
		/// </summary>
		public double FnWeld { get; set; }

		/// <summary>
		/// Gets or sets the LengthReduced for CHN
		/// </summary>
		public double LengthElemReduced { get; set; }

		/// <summary>
		/// Gets or sets the LengthReduced for CHN
		/// </summary>
		public double LengthReduced { get; set; }

		/// <summary>
		/// Gets or sets the Beta W factor for CHN
		/// </summary>
		public double BetaW { get; set; }

		/// <summary>
		/// Gets or sets GammaM0 factor for CHN
		/// </summary>
		public double GammaM0 { get; set; }

		/// <summary>
		/// Gets or sets GammaM2 factor for CHN
		/// </summary>
		public double GammaM2 { get; set; }

		/// <summary>
		/// Gets or sets BetaF_SNIP factor for SNIP
		/// </summary>
		public double BetaF_SNIP { get; set; }

		/// <summary>
		/// Gets or sets BetaZ_SNIP factor for SNIP
		/// </summary>
		public double BetaZ_SNIP { get; set; }

		/// <summary>
		/// Gets or sets Rwf_SNIP factor for SNIP
		/// </summary>
		public double Rwf_SNIP { get; set; }

		/// <summary>
		/// Gets or sets Rwz_SNIP factor for SNIP
		/// </summary>
		public double Rwz_SNIP { get; set; }

		/// <summary>
		/// Gets or sets GammaC factor for SNIP
		/// </summary>
		public double GammaC { get; set; }

		/// <summary>
		/// Gets or sets GammaWm_SNIP factor for SNIP
		/// </summary>
		public double GammaWm_SNIP { get; set; }

		/// <summary>
		/// Gets or sets Fe weld metal for SNIP
		/// </summary>
		public double Fexx { get; set; }
		
		/// <summary>
		/// Gets or sets Fn base metal for SNIP
		/// </summary>
		public double Fnbm { get; set; }

		/// <summary>
		/// Gets or sets Awe factor for SNIP
		/// </summary>
		public double Awe { get; set; }

		/// <summary>
		/// Gets or sets Abm factor for SNIP
		/// </summary>
		public double Abm { get; set; }

		/// <summary>
		/// Is lower than maximum allowed stress
		/// </summary>
		public bool BaseMetalCapacity { get; set; }

		/// <summary>
		/// Checks for Generail checks
		/// </summary>
		public DetailingChecksWeld ChecksNonconformities { get; }

        /// <summary>
        /// Gets or sets generall weld geometry checks
        /// </summary>
        public DetailingChecksWeld DetailingChecksWeld { get; set; }

		/// <summary>
		/// Gets or sets beta factor for CHN
		/// </summary>
		public double BetaF_CHN { get; set; }

		/// <summary>
		/// Gets or sets sigmaPerpendicular
		/// </summary>
		public double SigmaPerpendicular { get; set; }

		/// <summary>
		/// Gets or sets SigmaPerpendicularMax
		/// </summary>
		public double SigmaPerpendicularMax { get; set; }

		/// <summary>
		/// Gets or sets Txy
		/// </summary>
		public double Taux { get; set; }

		/// <summary>
		/// Gets or sets Tyz
		/// </summary>
		public double Tauy { get; set; }

		/// <summary>
		/// Gets or sets if it is butt weld
		/// </summary>
		public bool IsButtWeld { get; set; }

		/// <summary>
		/// Is it a butt weld that may fail
		/// </summary>
		public bool IsButtWeldThatMayFail { get; set; }
        
		/// <summary>
		/// Gets or sets partial factor for IS
		/// </summary>
		public double GammaMw_IS { get; set; }

		/// <summary>
		/// Gets or sets weld design strength angle for HK
		/// </summary>
		public double WeldTheta_HK { get; set; }

		/// <summary>
		/// Gets or sets the weld coefficient dependent on the weld design strength acc to HK
		/// </summary>
		public double WeldCoeffK_HK { get; set; }

		/// <summary>
		/// Get or set info if the result output was derived from table values
		/// </summary>
		public bool IsWeldDesignStrengthTableValue { get; set; }

		/// <summary>
		/// Get or set info if eccentricity of weld material and electrode
		/// </summary>
		public bool IsEcenWeldMaterialAndElectrode { get; set; }

		/// <summary>
		/// Factor Ue
		/// </summary>
		public double Ue { get; set; }

		/// <summary>
		/// Strength of weld consumable
		/// </summary>
		public double Us { get; set; }

		/// <summary>
		/// SNIP specific weld position
		/// </summary>
		public WeldPositionSNIP WeldPositionSNIP { get; set; }

		/// <summary>
		/// SNIP specific weld type
		/// </summary>
		public WeldingTypeSNIP WeldingTypeSNIP { get; set; }
	}
}
