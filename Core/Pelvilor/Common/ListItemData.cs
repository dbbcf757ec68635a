using System.Windows.Media;

namespace Pelvilor.Common
{
    /// <summary>
    /// One entry of a select box: the value it stands for, the text shown and its tool tip.
    /// </summary>
    public class ListItemData
    {
        public ListItemData()
        {
        }

        public ListItemData(object value, object displayValue)
        {
            Value = value;
            DisplayValue = displayValue;
        }

        public object Value { get; set; }

        public object DisplayValue { get; set; }

        public object ToolTip { get; set; }

        /// <summary>
        /// A disabled entry stays in the list, shown but not selectable.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Colours of the entry; the view marks the selected zone with them.
        /// </summary>
        public Brush BackgroundColor { get; set; }

        public Brush ForegroundColor { get; set; }
    }
}
