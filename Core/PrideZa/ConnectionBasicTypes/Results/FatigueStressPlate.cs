namespace PrideZa.ConnectionBasicTypes.Results
{
    /// <summary>
    /// The fatigue stresses of a plate's node (reference or actual), as FatigueCalculationData keeps
    /// them by node; no file reads a member of it.
    /// </summary>
    public class FatigueStressPlate
    {
    }
}
