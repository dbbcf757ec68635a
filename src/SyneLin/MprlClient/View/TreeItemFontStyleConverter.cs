/*
 * Turns a bool read-only flag into a font style so that read-only items render in italics.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SyneLin.MprlClient.View;

[ValueConversion(typeof(bool), typeof(FontStyle))]
public class TreeItemFontStyleConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (targetType != typeof(FontStyle))
            throw new System.InvalidOperationException("The target must be a FontStyle");
        // A null or non-bool value throws here, because unboxing needs an actual bool.
        bool isReadOnly = (bool)value;
        return isReadOnly ? FontStyles.Italic : FontStyles.Normal;

    }

    /// <summary>
    /// Only one-way bindings work; a two-way binding throws when it pushes a value back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new System.NotSupportedException();
    }
}
