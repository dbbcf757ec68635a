namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a plate length (a dimension, distance or weld length) in mm.
    /// </summary>
    public class PLConverter : UnitConverterBase
    {
        public PLConverter() : base("mm", 1e-3, 1)
        {
        }
    }
}
