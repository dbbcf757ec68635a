namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a force in kN.
    /// </summary>
    public class ForceConverter : UnitConverterBase
    {
        public static ForceConverter Instance { get; } = new ForceConverter();

        public ForceConverter() : base("kN", 1e3, 2)
        {
        }
    }
}
