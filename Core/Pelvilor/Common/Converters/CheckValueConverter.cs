namespace Pelvilor.Common.Converters
{
    /// <summary>
    /// The check value (utilisation) display shared by the reports, one instance for all.
    /// </summary>
    public class CheckValueConverter : CI.Common.UnitConverters.CheckValueConverter
    {
        public static CheckValueConverter Instance { get; } = new CheckValueConverter();
    }
}
