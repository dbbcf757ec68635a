/*
 * One-way converter that tests whether a bound value appears in an array passed as the converter
 * parameter. It is exposed through a lazily created shared Instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Common.Converters
{
    [ValueConversion(typeof(Array), typeof(Boolean))]
    public class ArrayContainsToBoolConverter : IValueConverter 
    {
        private static IValueConverter instance;

        public static IValueConverter Instance => instance ?? (instance = new ArrayContainsToBoolConverter());
 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            var array = parameter as Array;
            if (array == null)
            {
                // A missing or non-array parameter gives null, not false.
                return null;
            }

            // IndexOf compares with Equals. For example, parameter {1, 2} and value 2 give true.
            return Array.IndexOf(array, value) != -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) 
        { 
            throw new NotImplementedException(); 
        }
    }
}
