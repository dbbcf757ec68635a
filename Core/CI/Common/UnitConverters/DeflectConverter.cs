namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a deflection in mm.
    /// </summary>
    public class DeflectConverter : UnitConverterBase
    {
        public static DeflectConverter Instance { get; } = new DeflectConverter();

        public DeflectConverter() : base("mm", 1e-3, 1)
        {
        }
    }
}
