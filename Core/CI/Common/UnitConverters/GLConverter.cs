namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a geometry length in m.
    /// </summary>
    public class GLConverter : UnitConverterBase
    {
        public static GLConverter Instance { get; } = new GLConverter();

        public GLConverter() : base("m", 1, 3)
        {
        }
    }
}
