/*
 * WPF converter between a LocalEffectPosition and a bool, where EndOfTopFlange maps to true and
 * every other position maps to false.
 */
using Pelvilor.DataModel.MezzanineFloors;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.MezzanineFloors.Views
{
    /// <summary>
    /// <see cref="LocalEffectPosition"/>  to bool converter.
    /// </summary>
    public class LoadEffectPositionToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unchecked cast throws when the value is null or not this enum.
            return (LocalEffectPosition)value == LocalEffectPosition.EndOfTopFlange;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value other than a true bool, null included, converts back to
            // StartOfBottomFlange.
            if( value is bool && (bool)value )
            {
                return LocalEffectPosition.EndOfTopFlange;
            }

            return LocalEffectPosition.StartOfBottomFlange;
        }
    }
}
