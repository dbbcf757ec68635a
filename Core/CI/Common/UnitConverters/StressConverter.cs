namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a stress in MPa.
    /// </summary>
    public class StressConverter : UnitConverterBase
    {
        public StressConverter() : base("MPa", 1e6, 1)
        {
        }
    }
}
