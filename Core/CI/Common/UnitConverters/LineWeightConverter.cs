namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a weight per length in kg/m.
    /// </summary>
    public class LineWeightConverter : UnitConverterBase
    {
        public static LineWeightConverter Instance { get; } = new LineWeightConverter();

        public LineWeightConverter() : base("kg/m", 1, 2)
        {
        }
    }
}
