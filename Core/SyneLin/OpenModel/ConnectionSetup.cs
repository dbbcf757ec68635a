using PrideZa.ConnectionBasicTypes.Data;

namespace SyneLin.OpenModel
{
    /// <summary>
    /// The open model's setup of a connection's analysis and checks, which the code setup items
    /// copy their values to and from (ToIOM, FromIOM): the code's steel setup and the values common
    /// to the codes or of one code.
    /// </summary>
    public class ConnectionSetup
    {
        /// <summary>The code's steel setup (for the AISC code a SteelSetupAISC).</summary>
        public object SteelSetup { get; set; }

        public double GammaM0 { get; set; } = 1.0;
        public double GammaM1 { get; set; } = 1.0;
        public double GammaM2 { get; set; } = 1.25;
        public double GammaM3 { get; set; } = 1.25;
        public double GammaC { get; set; } = 1.5;
        public double GammaInst { get; set; } = 1.2;
        public double AlphaCC { get; set; } = 1.0;

        public bool AnalysisGNL { get; set; } = true;
        public bool LimitDeformationCheck { get; set; }
        public double LimitDeformation { get; set; } = 0.03;
        public double PlasticStrainLimit { get; set; } = 0.05;
        public double WarnPlasticStrain { get; set; } = 0.03;
        public double WarnCheckLevel { get; set; } = 0.95;
        public double OptimalCheckLevel { get; set; } = 0.6;
        public WeldEvaluation WeldEvaluationData { get; set; }

        public double EffectiveAreaStressCoeffAISC { get; set; } = 0.1;
        public double FrictionCoefficient { get; set; }
        public bool CheckDetailing { get; set; }
        public bool BracedSystem { get; set; }
        public double DistanceDiameterBetweenBP { get; set; }
        public bool CrackedConcrete { get; set; } = true;
        public bool DevelopedFillers { get; set; }
        public bool DeformationBoltHole { get; set; }
        public double DistanceBetweenBolts { get; set; }
        public double DistanceBetweenBoltsEdge { get; set; }
        public ConeBreakoutCheckType ApplyConeBreakoutCheck { get; set; }
    }
}
