using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A plate's temperature in the fire, from its thickness and its exposure.
    /// </summary>
    public interface IFireTemperatureCalculator
    {
        FireTemperatureCalculationData GetFireTemperatureCalculationData(IPlate plate, IConnectionModel connectionModel);
    }
}
