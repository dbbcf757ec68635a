namespace AnalysisModel
{
    /// <summary>
    /// The settings of a connection's analysis model (m, Pa) as the code bridges and the analysis model's
    /// creation read them.
    /// </summary>
    public interface IMeshSetup
    {
        double ServiceFactor_Mf { get; }

        /// <summary>The design code, as SyneLin.WsLibCssService.CodeType's number.</summary>
        int DesignCode { get; }

        bool AddBoreHoles { get; }

        bool ApplyBetapBoltShearResistance { get; }

        double FactorPreloadBolt { get; }

        double FrictionCoefficientPbolt { get; }

        double LimitStrain { get; }

        double LimitPlasticStrainForHighStrengthSteel { get; }
    }
}
