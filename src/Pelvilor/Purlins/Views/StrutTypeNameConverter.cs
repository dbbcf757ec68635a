/*
 * One-way WPF binding converter that maps a StrutsInputType value to the matching
 * InputTypeConvertor value, for showing the strut input type in views.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Pelvilor.DataModel.Purlins;


namespace Pelvilor.Purlins.Views
{
    public sealed class StrutTypeNameConverter : IValueConverter
    {
        static IValueConverter instance;

        public static IValueConverter Instance
        {
            get
            {
                // Created on first read and reused afterwards, so bindings share one converter.
                return instance ?? (instance = new StrutTypeNameConverter());
            }
        }

        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Unboxing cast: a null or a boxed value of another type throws here.
            switch ((StrutsInputType)value)
            {
                case StrutsInputType.K:
                    return InputTypeConvertor.K;

                case StrutsInputType.t:
                    return InputTypeConvertor.t;

                // Every other enum value maps to InputTypeConvertor.Fx.
                default:
                    return InputTypeConvertor.Fx;
            }
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Only one-way bindings work; writing a value back through this converter throws.
            throw new NotSupportedException();
        }
    }
}
