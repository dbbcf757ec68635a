using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using System.Linq;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Contains calculation context and data for connector calculators
    /// </summary>
    public interface IStandOffAnchorFormulasContext
    {
		/// <summary>
		/// Gets or sets the distance between 'S' and 'Z' neutral axis of anchors gorup
		/// </summary>
		public double S { get; set; }

		/// <summary>
		/// Gets or sets the distance of neutral axis of anchors gorup from edge
		/// </summary>
		public double Z { get; set; }

		/// <summary>
		/// Gets or sets the distance of extreme anchor of anchors group from edge
		/// </summary>
		public double Ze { get; set; }

		/// <summary>
		/// Gets or sets the thickness of nut and washer
		/// </summary>
		public double Aw { get; set; }

		/// <summary>
		/// Gets or sets the Alpha A factor
		/// </summary>
		public double FactorAlphaA { get; set; }

		/// <summary>
		/// Gets or sets the Ksi factor
		/// </summary>
		public double FactorKsi { get; set; } 

		/// <summary>
		/// Gets or sets the Alpha C factor
		/// </summary>
		public double FactorAlphaC { get; set; }

		/// <summary>
		/// Gets or sets the Ke factor
		/// </summary>
		public double FactorKe { get; set; }

		/// <summary>
		/// Gets or sets the Eta factor
		/// </summary>
		public double FactorEta { get; set; }

        /// <summary>
        /// Gets or sets the constant AlphaB
        /// </summary>
        public double ConstantAplhaB { get; set; }

        /// <summary>
        /// Gets or sets the coefficient Kf
        /// </summary>
        public double CoeffKf { get; set; }

		/// <summary>
		/// Gets or sets the lambda
		/// </summary>
		public double lambda { get; set; }

		/// <summary>
		/// Gets or sets the lambdaN
		/// </summary>
		public double lambdaN { get; set; }

		/// <summary>
		/// Gets or sets the ds (Diameter of circular hollow section)
		/// </summary>
		public double ds { get; set; }

		/// <summary>
		/// Gets or sets the I (Moment od inertia)
		/// </summary>
		public double Is { get; set; }

		/// <summary>
		/// Gets or sets the r (Radius of gyration)
		/// </summary>
		public double r { get; set; }

		/// <summary>
		/// Gets or sets the le (Effective length)
		/// </summary>
		public double le { get; set; }

		/// <summary>
		/// Gets or sets the Nc (Design buckling resistance of a compression member)
		/// </summary>
		public double Nc { get; set; }

		/// <summary>
		/// Gets or sets the Ns (Resistance of member in bending)
		/// </summary>
		public double Ns { get; set; }

		/// <summary>
		/// Gets or sets the Tension resistance value 'Nt'
		/// </summary>
		public double Nt { get; set; }

		/// <summary>
		/// Gets or sets the local ovality tolerance for CHS (Lgap)
		/// </summary>
		public double Lgap { get; set; }

		/// <summary>
		/// Gets or sets the BasePlateTh value
		/// </summary>
		public double BasePlateTh { get; set; }

		/// <summary>
		/// Gets or sets the values of CoeffN (omega k)
		/// </summary>
		public double CoeffN { get; set; }

		/// <summary>
		/// Gets or sets the elastic critical force for the relevant buckling mode (Fe)
		/// </summary>
		public double Fe { get; set; }

		/// <summary>
		/// Gets or sets the modulus of elasticity (E)
		/// </summary>
		public double E { get; set; }

		/// <summary>
		/// Gets or sets the non-dimensional slenderness for bending (LambdaSlenderness)
		/// </summary>
		public double LambdaSlenderness { get; set; }

		/// <summary>
		/// Gets or sets the yield strength (Fy)
		/// </summary>
		public double Fy { get; set; }

		/// <summary>
		/// Gets or sets the ultimate tensile strength (Fu)
		/// </summary>
		public double Fu { get; set; }

		/// <summary>
		/// Gets or sets the shear Area (Av)
		/// </summary>
		public double Av { get; set; }

		/// <summary>
		/// Gets or sets the common value of anchors type (grouted, non-grouted)
		/// </summary>
		public BasePlateContactType BasePlateContactType { get; set; }

		/// <summary>
		/// Gets or sets the phi factor for Design method (LRFD)
		/// </summary>
		public double PhiLRFD { get; set; }

		/// <summary>
		/// Gets or sets the omega factor for Design method (ASD)
		/// </summary>
		public double Omega { get; set; }

		/// <summary>
		/// Gets or sets the stand-off contact thickness value (ts)
		/// </summary>
		public double BasePlateContactTh { get; set; }

		/// <summary>
		/// Gets or sets the LcStandOff
		/// </summary>
		public double LcStandOff { get; set; }

		/// <summary>
		/// Gets or sets the modulus of elasticity of anchor material
		/// </summary>
		public double ConnectorE { get; set; }

		/// <summary>
		/// Gets or sets if stand-off is Fcr
		/// </summary>
		public bool FcrStandOffFstEq { get; set; }

		/// <summary>
		/// Gets or sets the Fcr value
		/// </summary>
		public double Fcr { get; set; }

		/// <summary>
		/// Gets or sets the plastic section modulus
		/// </summary>
		public double PlasticSectionModulus { get; set; }

		/// <summary>
		/// Gets or sets the elastic section modulus
		/// </summary>
		public double ElasticSectionModulus { get; set; }

		/// <summary>
		/// Gets or sets indicator for Resistance limit reached
		/// </summary>
		public bool BendingResistanceLimitReached { get; set; }
	}
}
