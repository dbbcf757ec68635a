using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Converters
{
    /// <summary>
    /// A check's status: with the "Report" parameter the report's coloured OK / NOT OK span,
    /// otherwise the plain text.
    /// </summary>
    public class StatusValueConverter : IValueConverter
    {
        public static StatusValueConverter Instance { get; } = new StatusValueConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool status = value is bool b && b;
            if (parameter as string == "Report")
                return status ? "<span class=\"ok\">OK</span>" : "<span class=\"notok\">NOT OK</span>";
            return status ? "OK" : "NOT OK";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
