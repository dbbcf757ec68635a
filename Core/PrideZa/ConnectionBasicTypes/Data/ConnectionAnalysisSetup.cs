namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// A connection's setup of its analysis and checks (IConnectionSetup) for the code whose steel
    /// setup it is given; its values start at the common defaults and are set from the code setup
    /// item (its ToSM).
    /// </summary>
    public class ConnectionAnalysisSetup : IConnectionSetup
    {
        public ConnectionAnalysisSetup(object steelSetup)
        {
            SteelSetup = steelSetup;
        }

        public object SteelSetup { get; }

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
        public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }
        public bool StiffnessEvaluation { get; set; }
        public bool StiffnessFrameBraced { get; set; }
        public double DistanceDiameterBetween { get; set; }
        public bool CrackedConcrete { get; set; } = true;
        public bool DevelopedFillers { get; set; }
        public double DistanceDiameterBetweenBP { get; set; }
        public bool DeformationBoltHole { get; set; }
    }
}
