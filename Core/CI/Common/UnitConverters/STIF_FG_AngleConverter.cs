namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a rotational stiffness (moment per radian) in MNm/rad.
    /// </summary>
    public class STIF_FG_AngleConverter : UnitConverterBase
    {
        public STIF_FG_AngleConverter() : base("MNm/rad", 1e6, 1)
        {
        }
    }
}
