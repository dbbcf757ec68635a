namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A bolt's strength reduction at temperature (kb,theta; 0 outside the standard's range).
    /// </summary>
    public interface IFireBolt
    {
        double GetBoltkbTheta(double temperature);

        /// <summary>The standard the reduction comes from.</summary>
        string GetBoltFireStandard();
    }
}
