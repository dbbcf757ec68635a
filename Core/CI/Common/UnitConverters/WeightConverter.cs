namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a weight in kg.
    /// </summary>
    public class WeightConverter : UnitConverterBase
    {
        public WeightConverter() : base("kg", 1, 1)
        {
        }
    }
}
