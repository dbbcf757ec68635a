namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a density in kg/m³.
    /// </summary>
    public class MassToVolumeConverter : UnitConverterBase
    {
        public MassToVolumeConverter() : base("kg/m<sup>3</sup>", 1, 0)
        {
        }
    }
}
