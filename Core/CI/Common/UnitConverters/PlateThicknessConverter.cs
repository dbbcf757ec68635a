namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a plate thickness in mm.
    /// </summary>
    public class PlateThicknessConverter : UnitConverterBase
    {
        public PlateThicknessConverter() : base("mm", 1e-3, 2)
        {
        }
    }
}
