namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a surface load in kN/m<sup>2</sup>.
    /// </summary>
    public class SurfaceLoadConverter : UnitConverterBase
    {
        public static SurfaceLoadConverter Instance { get; } = new SurfaceLoadConverter();

        public SurfaceLoadConverter() : base("kN/m<sup>2</sup>", 1e3, 2)
        {
        }

        /// <summary>The SI value in the display unit, rounded to four places (the export sheet's cells).</summary>
        public double ConvertFromSi4(double value) => System.Math.Round(value / Factor, 4);
    }
}
