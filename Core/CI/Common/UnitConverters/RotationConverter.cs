namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a rotation, kept in rad, in mrad.
    /// </summary>
    public class RotationConverter : UnitConverterBase
    {
        public RotationConverter() : base("mrad", 1e-3, 2)
        {
        }
    }
}
