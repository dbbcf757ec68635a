namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a section modulus in mm³.
    /// </summary>
    public class PLLLConverter : UnitConverterBase
    {
        public PLLLConverter() : base("mm<sup>3</sup>", 1e-9, 0)
        {
        }
    }
}
