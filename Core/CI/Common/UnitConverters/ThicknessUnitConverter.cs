namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a thickness or a weld's size in mm.
    /// </summary>
    public class ThicknessUnitConverter : UnitConverterBase
    {
        public ThicknessUnitConverter() : base("mm", 1e-3, 1)
        {
        }
    }
}
