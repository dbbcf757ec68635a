namespace PrideZa.ConnectionBasicTypes.Results
{
    /// <summary>
    /// The fatigue evaluation's helper that FatigueCalculationData carries; no file reads a member
    /// of it.
    /// </summary>
    public class FatigueHelper
    {
    }
}
