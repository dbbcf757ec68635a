namespace GALVENO.Services.Steel.FireDesign
{
    /// <summary>
    /// The reduction of bolts, welds and plates at elevated temperature, each by its strategy.
    /// </summary>
    public interface ISteelFireDesign
    {
        IBoltStrategy FireBolt { get; }

        IWeldStrategy FireWeld { get; }

        IPlateStrategy FirePlate { get; }
    }
}
