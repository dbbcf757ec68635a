namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// The rack roof drawings fit the roof's length and width into the drawing bounds through it.
    /// </summary>
    internal static class Extensions
    {
        internal static void CheckSizeMinMaxLimit(ref double width, ref double length) => WindCalcBase.EditcanvasInLoad(ref width, ref length);

        /// <summary>
        /// The value as the converter shows it with the given format parameter.
        /// </summary>
        internal static string ToString(this double value, System.Windows.Data.IValueConverter converter, string format)
            => converter.Convert(value, typeof(string), format, System.Globalization.CultureInfo.CurrentCulture)?.ToString();
    }
}
