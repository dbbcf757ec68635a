namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a second moment of area in mm⁴.
    /// </summary>
    public class PLLLLConverter : UnitConverterBase
    {
        public PLLLLConverter() : base("mm<sup>4</sup>", 1e-12, 0)
        {
        }
    }
}
