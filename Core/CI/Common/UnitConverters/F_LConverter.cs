namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a force per length in kN/m.
    /// </summary>
    public class F_LConverter : UnitConverterBase
    {
        public F_LConverter() : base("kN/m", 1e3, 2)
        {
        }
    }
}
