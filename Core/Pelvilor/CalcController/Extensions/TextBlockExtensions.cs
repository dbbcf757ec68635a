using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace Pelvilor.CalcController.Extensions
{
    /// <summary>
    /// Helpers of the wind legends: runs appended to a text block, and a value shown through the
    /// converter of its column.
    /// </summary>
    public static class TextBlockExtensions
    {
        public static void AddText(this TextBlock textBlock, List<Run> runs)
        {
            foreach (Run run in runs)
                textBlock.Inlines.Add(run);
        }

        /// <summary>
        /// The value as the converter shows it for the given parameter; the value itself when there
        /// is no converter. With back set the converter's ConvertBack is used.
        /// </summary>
        public static object AsMultiBinding(this object value, IValueConverter converter, string parameter, bool back)
        {
            if (converter == null)
                return value;
            return back
                ? converter.ConvertBack(value, typeof(object), parameter, CultureInfo.CurrentCulture)
                : converter.Convert(value, typeof(string), parameter, CultureInfo.CurrentCulture);
        }
    }
}
