namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a angle in °.
    /// </summary>
    public class AngleConverter : UnitConverterBase
    {
        public AngleConverter() : base("°", 1, 1)
        {
        }
    }
}
