using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Common.Converters
{
    /// <summary>
    /// True when the bound flags enum value holds the parameter's flag; checking or unchecking sets
    /// or clears that flag in the value last shown, so each binding takes its own converter.
    /// </summary>
    public class FlagsEnumToBooleanValueConverter : IValueConverter
    {
        private long flags;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;
            flags = System.Convert.ToInt64(value, culture);
            long flag = System.Convert.ToInt64(parameter, culture);
            return (flags & flag) == flag;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long flag = System.Convert.ToInt64(parameter, culture);
            flags = value is bool isChecked && isChecked ? flags | flag : flags & ~flag;
            return Enum.ToObject(targetType, flags);
        }
    }
}
