namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of an axial stiffness (force per length) in MN/m.
    /// </summary>
    public class STIF_F_GConverter : UnitConverterBase
    {
        public STIF_F_GConverter() : base("MN/m", 1e6, 1)
        {
        }
    }
}
