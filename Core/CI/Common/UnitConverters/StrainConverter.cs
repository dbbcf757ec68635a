namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a strain in ‰.
    /// </summary>
    public class StrainConverter : UnitConverterBase
    {
        public StrainConverter() : base("‰", 1e-3, 2)
        {
        }
    }
}
