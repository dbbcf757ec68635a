namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>How the stresses of a connection's welds are evaluated.</summary>
    public enum WeldEvaluation
    {
        ConMemberCriticalComponent,
        PureShear,
        PureTension,
        DirectionalMethod,
        FeResultingElement,
        MaxFeMisElement,
        ApplyPlasticWeldElements,
        Smart,
    }
}
