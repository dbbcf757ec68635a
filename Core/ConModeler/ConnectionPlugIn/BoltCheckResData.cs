using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one bolt of a connection: its forces, resistances and unity checks.
    /// </summary>
    public class BoltCheckResData : BaseCheckResData
    {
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

        /// <summary>
        /// The projected area of the anchors' concrete cone in shear, and the ids of the anchors
        /// that share it (the anchor's group; empty when it has none).
        /// </summary>
        public double Anc { get; set; }

        public IList<int> ListOfAncAnchorIDs { get; set; } = new List<int>();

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

        public bool Anchor { get; set; }

        public double Angle { get; set; }

        public double BearingAreaPullOut { get; set; }

        public double BearingCoeff { get; set; }

        public double BearingCriticalDist { get; set; }

        public double BearingForce { get; set; }

        public double BearingPlateFu { get; set; }

        public double BearingPlateThickness { get; set; }

        public double BearingResistance_Bolt { get; set; }

        public double BearingResistance_ConParts { get; set; }

        public double BoltBearingForce { get; set; }

        public double BoltPreloadedForce { get; set; }

        public double BoltPunchingResistance { get; set; }

        public double BoltShearForce { get; set; }

        public double BoltShearResistance { get; set; }

        public double BoltShearResistanceAnchor { get; set; }

        public double BoltTensionResistance { get; set; }

        public double ConcreteEdgeFailureResistance { get; set; }

        public double ConcretePryOutfailureResistance { get; set; }

        public double ConeBreakoutResistance { get; set; }

        public double ConnectorDiameter { get; set; }

        public double ConnectorGrossArea { get; set; }

        public bool CrackedConcrete { get; set; }

        public double CriticalShearPreloaded { get; set; }

        public double CriticalTensionPreloaded { get; set; }

        public bool CrossThread { get; set; }

        public double Fc { get; set; }

        public double FillerPlatesPackTh { get; set; }

        public bool FireDesign { get; set; }

        public double Fnt { get; set; }

        public double Fnv { get; set; }

        public double Frv { get; set; }

        public CheckOutcome InteractionCheckOutcome { get; set; }

        public double InteractionTensionShearAnchor { get; set; }

        public bool IsFntTableValue { get; set; }

        public bool IsFnvTableValue { get; set; }

        public bool IsHorizontalTying { get; set; }

        public double PhiBearing { get; set; }

        public double PhiBoltTensionShear { get; set; }

        public double PhiTensileShearCombined { get; set; }

        public double PullOutResistance { get; set; }

        public double ResidualTensileResistance { get; set; }

        public bool ShearPlaneThread { get; set; }

        public double ShearReductionFactor { get; set; }

        public double SlipResistanceCoeff { get; set; }

        public bool StiffnessAnchorOK { get; set; }

        public double TearOutCoeff { get; set; }

        public double TensileStressInInteraction { get; set; }

        public double UnityCheckShear { get; set; }

        public double kbTheta { get; set; }

        public double vrkc { get; set; }
    }
}
