using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Pelvilor.Common;

namespace Pelvilor.MezzanineFloors.Report
{
    /// <summary>
    /// A bolt's shear forces, one per shear plane, each through the force converter and joined
    /// by " / ".
    /// </summary>
    public class ShearForcesValueConverter : IValueConverter
    {
        public static ShearForcesValueConverter Instance { get; } = new ShearForcesValueConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var forces = value as IEnumerable<double> ?? Enumerable.Empty<double>();
            return string.Join(" / ", forces.Select(f => UnitConverters.ForceConverter.Convert(f, typeof(string), parameter ?? "default", culture)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
