namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The setup of a connection's analysis and checks, as the connection item's persistence hands
    /// it to the checks, the analysis and the code setup items: the code's steel setup (its
    /// partial factors, of the code's own setup type) and the values the checks read.
    /// </summary>
    public interface IConnectionSetup
    {
        object SteelSetup { get; }

        double GammaM0 { get; set; }
        double GammaM1 { get; set; }
        double GammaM2 { get; set; }
        double GammaM3 { get; set; }
        double GammaC { get; set; }
        double GammaInst { get; set; }
        double AlphaCC { get; set; }

        bool AnalysisGNL { get; set; }
        bool LimitDeformationCheck { get; set; }
        double LimitDeformation { get; set; }
        double PlasticStrainLimit { get; set; }
        /// <summary>The limit plastic strain under the name the checks read it by.</summary>
        double LimitPlasticStrain => PlasticStrainLimit;
        double WarnPlasticStrain { get; set; }
        double WarnCheckLevel { get; set; }
        double OptimalCheckLevel { get; set; }
        WeldEvaluation WeldEvaluationData { get; set; }

        double EffectiveAreaStressCoeffAISC { get; set; }
        double FrictionCoefficient { get; set; }
        bool CheckDetailing { get; set; }
        ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }
        bool StiffnessEvaluation { get; set; }
        bool StiffnessFrameBraced { get; set; }
        double DistanceDiameterBetween { get; set; }
        bool CrackedConcrete { get; set; }
        bool DevelopedFillers { get; set; }
        double DistanceDiameterBetweenBP { get; set; }
        bool DeformationBoltHole { get; set; }
    }
}
