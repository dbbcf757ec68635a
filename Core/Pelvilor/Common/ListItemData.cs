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
    }
}
