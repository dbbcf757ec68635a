namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a short time in s.
    /// </summary>
    public class ShortTimeConverter : UnitConverterBase
    {
        public ShortTimeConverter() : base("s", 1, 0)
        {
        }
    }
}
