namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a bending moment in kNm.
    /// </summary>
    public class BendMomentConverter : UnitConverterBase
    {
        public BendMomentConverter() : base("kNm", 1e3, 2)
        {
        }
    }
}
