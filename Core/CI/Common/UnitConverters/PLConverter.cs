namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a line load in kN/m.
    /// </summary>
    public class PLConverter : UnitConverterBase
    {
        public PLConverter() : base("kN/m", 1e3, 2)
        {
        }
    }
}
