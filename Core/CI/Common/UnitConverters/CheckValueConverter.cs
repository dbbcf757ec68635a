namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a check value (utilisation) in %.
    /// </summary>
    public class CheckValueConverter : UnitConverterBase
    {
        public CheckValueConverter() : base("%", 1e-2, 1)
        {
        }
    }
}
