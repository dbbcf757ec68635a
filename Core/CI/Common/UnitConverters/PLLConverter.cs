namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of an area in mm².
    /// </summary>
    public class PLLConverter : UnitConverterBase
    {
        public PLLConverter() : base("mm<sup>2</sup>", 1e-6, 0)
        {
        }
    }
}
