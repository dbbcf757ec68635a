namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// The reduction of bolts, welds and plates at elevated temperature by a code.
    /// </summary>
    public interface ISteelFireDesign
    {
        IFireBolt FireBolt { get; }

        IFireWeld FireWeld { get; }

        IFirePlate FirePlate { get; }
    }
}
