namespace PrideZa.ConnectionBasicTypes.Results
{
    /// <summary>
    /// A section line of a plate where fatigue is evaluated, as FatigueCalculationData keeps them by
    /// plate; no file reads a member of it.
    /// </summary>
    public class FatigueSectionLine
    {
    }
}
