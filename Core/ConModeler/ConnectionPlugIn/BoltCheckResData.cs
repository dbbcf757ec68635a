using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one bolt of a connection: its forces, resistances and unity checks.
    /// </summary>
    public class BoltCheckResData
    {
        public string Name { get; set; }

        public string BoltAssemblyName { get; set; }

        public double BoltTensionForce { get; set; }

        /// <summary>
        /// The shear force in each shear plane.
        /// </summary>
        public IList<double> BoltShearForces { get; set; } = new List<double>();

        public double BoltBearingResistance { get; set; }

        public double UnityCheckTension { get; set; }

        public double UnityCheckShearMax { get; set; }

        public double UnityCheckBearing { get; set; }

        public double InteractionTensionShear { get; set; }

        public double MaxUnityCheck { get; set; }

        public bool CheckStatus { get; set; }

        // The values of the code's formulas the report shows beside the check.
        public double Fub { get; set; }

        public double A_ftrd { get; set; }

        public double A_fvrd { get; set; }

        public double K2 { get; set; }

        public double Alfa_v { get; set; }

        public double GammaM2 { get; set; }

        public double GammaMfi { get; set; }

        public double DecreaseFtrd { get; set; }

        public double Betap { get; set; }

        public double Fu_Bprd { get; set; }

        public double Tp_Bprd { get; set; }

        public double Dm_Bprd { get; set; }

        public double D_fbrd { get; set; }

        public double BoreHoleDiameter { get; set; }

        public double Th_fbrd { get; set; }

        public double K1 { get; set; }

        public double Alpha_b { get; set; }

        public double Fu_bearing { get; set; }

        public double Kt { get; set; }

        public double BearingEdgeDist_e1_EN { get; set; }

        public double BearingEdgeDist_e2_EN { get; set; }

        public double BearingInterDist_p1_EN { get; set; }

        public double BearingInterDist_p2_EN { get; set; }

        public double Fpc { get; set; }

        public double GammaM3 { get; set; }

        public double Ny { get; set; }

        public double Acn { get; set; }

        public double Ac0 { get; set; }

        public double N0rkc { get; set; }

        public double Psis { get; set; }

        public double GammaC { get; set; }

        public double GammaInstN { get; set; }

        public double Nrkc0 { get; set; }

        public double Heff { get; set; }

        public double Vrks { get; set; }

        public double Vrks_k { get; set; }

        public double Vrks_as { get; set; }

        public double Vrks_fuk { get; set; }

        public double Vrks_gammaMs { get; set; }

        public double Vrks_Mrks { get; set; }

        public double Vrks_alfaM { get; set; }

        public double Vrks_l { get; set; }

        public double GammaInstV { get; set; }

        public double Vrk_gammaMc { get; set; }

        public double Interaction_BetaN { get; set; }

        public double Interaction_BetaV { get; set; }

        public double Interaction_Alfa { get; set; }

        public double v0rkc { get; set; }

        public double acv { get; set; }

        public double a0cv { get; set; }

        public double psisv { get; set; }

        public double psihv { get; set; }

        public double psievc { get; set; }

        public double psiav { get; set; }

        public double vrkcp { get; set; }

        public double Nrkc_cp { get; set; }

        public bool SlottedHole { get; set; }

        public bool ApplyBearingCheck { get; set; }

        public bool Grouting { get; set; }

        public bool AnchorShear { get; set; }
    }
}
