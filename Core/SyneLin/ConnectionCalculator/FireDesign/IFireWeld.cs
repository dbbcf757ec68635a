namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A weld's strength reduction at temperature (kw,theta; 0 outside the standard's range).
    /// </summary>
    public interface IFireWeld
    {
        double GetWeldkwTheta(double temperature);

        /// <summary>The standard the reduction comes from.</summary>
        string GetWeldFireStandard();
    }
}
