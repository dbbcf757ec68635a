/*
 * Turns a nullable ExpandDirection into a new WPF Path whose geometry comes from a StaticResource
 * named "Arrow" plus "Up" or "Down", filled with a fixed opaque colour. One shared instance,
 * created on first use, serves bindings. Conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.Purlins.Views
{
    public class ArrowConverter : IValueConverter
    {
        private static IValueConverter instance;

        public ArrowConverter() { }

        public static IValueConverter Instance
        {
            get
            {
                // Created on the first read and reused for every later one.
                return instance ?? (instance = new ArrowConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is neither null nor a boxed ExpandDirection makes this cast throw
            // InvalidCastException.
            ExpandDirection? direction = (ExpandDirection?)value;

            string xamlDirection = string.Empty;
            // Null leaves the suffix empty, so the resource key is just "Arrow". Left and Right
            // reach the default branch and throw.
            if (direction.HasValue)
                switch (direction.Value)
                {
                    case ExpandDirection.Up:
                        xamlDirection = "Up";
                        break;
                    case ExpandDirection.Down:
                        xamlDirection = "Down";
                        break;
                    default:
                        throw new NotSupportedException();
                }
            // A fresh Path is parsed on each call, so every bound target gets its own element. For
            // example, Down builds the key ArrowDown.
            var iconImage = 
                XamlReader.Parse("<Path xmlns='http://schemas.microsoft.com/client/2007' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' Data='{StaticResource Arrow" + xamlDirection + "}'" +
                                 " Width='40' Height='40' />") as Path;
            iconImage.Fill = new SolidColorBrush(Color.FromArgb(255, 22, 139, 182));
            return iconImage;
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only view-to-source conversion is refused, so the converter suits one-way bindings
            // only.
            throw new NotSupportedException();
        }
    }
}
