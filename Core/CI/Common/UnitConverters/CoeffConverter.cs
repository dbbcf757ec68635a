namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a dimensionless coefficient in no unit.
    /// </summary>
    public class CoeffConverter : UnitConverterBase
    {
        public CoeffConverter() : base("", 1, 2)
        {
        }
    }
}
