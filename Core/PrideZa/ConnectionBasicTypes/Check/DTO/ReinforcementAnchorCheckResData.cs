namespace PrideZa.ConnectionBasicTypes.Check.DTO
{
    /// <summary>
    /// Results particular to a reinforcement bar anchor.
    /// </summary>
    public class ReinforcementAnchorCheckResData
    {
    }
}
