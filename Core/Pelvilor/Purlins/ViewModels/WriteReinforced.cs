using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// The reinforcement option from its flag and end position: none without reinforcement, full
    /// when it reaches the end of the span (position 1), partial otherwise.
    /// </summary>
    public class WriteReinforced : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(bool)values[0])
                return ReinforcementType.None;
            return CI.Extension.IsEqual((double)values[1], 1.0, Pelvilor.Common.GlobalConstants.Precision10) ? ReinforcementType.Full : ReinforcementType.Partial;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
