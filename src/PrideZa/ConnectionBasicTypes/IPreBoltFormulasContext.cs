using System.Linq;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Class containing PreBolt properties
    /// </summary>
    public interface IPreBoltFormulasContext
    {
		/// <summary>
		/// dsi factor
		/// </summary>
		public double SlipCoeff { get; set; }

		/// <summary>
		/// ni shear plane factor
		/// </summary>
        public double Nti { get; set; }

		/// <summary>
		/// Kh factor
		/// </summary>
        public double CoeffKh { get; set; }

		/// <summary>
		/// parameterPhi for bolt in tension/shear
		/// </summary>
        public double PhiBoltTensionShear { get; set; }

		/// <summary>
		/// PhiPreloadedBolt slip factor Cs
		/// </summary>
        public double SlipFactorCs { get; set; }

		/// <summary>
		/// Coefficient Ks
		/// </summary>
        public double SlipCoeffKs { get; set; }

        /// <summary>
        /// Detailing checks for preloaded bolts
        /// </summary>
        public DetailingChecksBolt DetailingChecksBolt { get; set; }

		/// <summary>
		/// Context Bolt tensile stress area Ac
		/// </summary>
        public double ConnectorTensileArea { get; set; }

		/// <summary>
		/// Context Bolt nominal gross area Ag
		/// </summary>
        public double ConnectorGrossArea { get; set; }

		/// <summary>
		/// Context Ultimate strength of the bolt Fu
		/// </summary>
        public double ConnectorFu { get; set; }

		/// <summary>
		/// Context Yield strength of the bolt Fy
		/// </summary>
        public double ConnectorFy { get; set; }

		/// <summary>
		/// Context Bore hole diameter
		/// </summary>
        public double ConnectorBoreHole { get; set; }

		/// <summary>
		/// Context Bolt diameter
		/// </summary>
        public double ConnectorDiameter { get; set; }

		/// <summary>
		/// Is any bore hole slotted
		/// </summary>
        public bool IsAnyHoleSlotted { get; set; }

		/// <summary>
		/// Gamma H
		/// </summary>
        public double SlipGammaH_SNIP { get; set; }

		/// <summary>
		/// Gamma B
		/// </summary>
        public double SlipGammaB_SNIP { get; set; }

		/// <summary>
		/// Gamma Btens
		/// </summary>
        public double SlipGammaBtens_SNIP { get; set; }

		/// <summary>
		/// Design preloaded strength Pbi
		/// </summary>
        public double DesignPreloadStrength { get; set; }

		/// <summary>
		/// Qbh
		/// </summary>
        public double Qbh { get; set; }

		/// <summary>
		/// Preload >>> 0,65*Fub*As*(phi) <<<
		/// </summary>
        public double BoltPreloadedForce { get; set; }

		/// <summary>
		/// Proof stress used for preload force calculation
		/// </summary>
        public double PreloadingForceProofStress { get; set; }

		/// <summary>
		/// Slip resistance factor "Phi" [-]
		/// </summary>
        public double BoltSlipRes_Phi { get; set; }

		/// <summary>
		/// Tension resistance Fnt
		/// </summary>
        public double Fnt { get; set; }

		/// <summary>
		/// Is Fnt from table value
		/// </summary>
        public bool IsFntTableValue { get; set; }

		/// <summary>
		/// Maximum bolt tension force
		/// </summary>
        public double Tb { get; set; }

		/// <summary>
		/// Const Du corrects wronghole shape influence
		/// </summary>
        public double ConstDu { get; set; }

		/// <summary>
		/// Corrects slip factor Premium - Hf value
		/// </summary>
        public double FillersFactorHf { get; set; }

		/// <summary>
		/// Ksc factor (decisive for slip resistance calculation)
		/// </summary>
        public double CoeffKsc { get; set; }

		/// <summary>
		/// Gets or sets type of bolt shear plane condition
		/// </summary>
        public BoltShearType BoltShearType { get; set; }

		/// <summary>
		/// Omega M2 for tension and shear
		/// </summary>
        public double OmegaTensileShear { get; set; }

		/// <summary>
		/// Omega M2,ser Slip resistance [-]
		/// </summary>
        public double OmegaSlipRes { get; set; }

		/// <summary>
		/// k1 or in serviceability limit state k1,ser
		/// </summary>
        public double PreBoltHoleFactor { get; set; }

		/// <summary>
		/// Is preloaded force from table value
		/// </summary>
        public bool IsPreloadedForceTableValue { get; set; }

		/// <summary>
		/// Partial factor gammaMf
		/// </summary>
        public double GammaMf_IS { get; set; }

		/// <summary>
		/// Partial factor gammaM0
		/// </summary>
        public double GammaM0_IS { get; set; }

		/// <summary>
		/// Hole factor ks
		/// </summary>
        public double Vnsf_IS { get; set; }

		/// <summary>
		/// Maximum tension component force
		/// </summary>
        public double Tnf_IS { get; set; }

		/// <summary>
		/// Partial factor gammaM2
		/// </summary>
        public double Gamma_M2_EN { get; set; }

		/// <summary>
		/// Coefficient K2
		/// </summary>
        public double K2_EN { get; set; }

		/// <summary>
		/// Plate Thickness for Punching Check tp
		/// </summary>
        public double PlateThicknessForPunching { get; set; }

		/// <summary>
		/// Plate Fu for Punching Check (fdp)
		/// </summary>
        public double PlateFuForPunching { get; set; }

		/// <summary>
		/// Bolt head or nut dimension for Punching Check (dm)
		/// </summary>
        public double BoltHeadOrNutDimension { get; set; }

		/// <summary>
		/// Bolt Preloading Force Fp,C
		/// </summary>
        public double BoltPreloadingForce { get; set; }

		/// <summary>
		/// Ks hole factor
		/// </summary>
        public double Ks_EN { get; set; }

		/// <summary>
		/// Gamma_M3 when using max normal tension at limit state
		/// </summary>
        public double Gamma_M3_EN { get; set; }

        /// <summary>
        /// Number of slip planes
        /// </summary>
        public int NumberOfFrictionSurfaces { get; set; }
}
}
