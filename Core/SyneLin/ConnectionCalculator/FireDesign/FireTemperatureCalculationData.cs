namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A plate's temperature in the fire (degrees Celsius).
    /// </summary>
    public class FireTemperatureCalculationData
    {
        public double FireTemperature { get; set; }
    }
}
