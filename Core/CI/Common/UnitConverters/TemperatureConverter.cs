namespace CI.Common.UnitConverters
{
    public class TemperatureConverter : UnitConverterBase
    {
        public TemperatureConverter() : base("°C", 1.0, 1)
        {
        }
    }
}
