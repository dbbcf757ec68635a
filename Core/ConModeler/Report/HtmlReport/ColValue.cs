using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// A report table's column value: the result's property it shows, the converter that writes it,
    /// its cell's attributes and whether zero is a result (else zero shows as not calculated).
    /// </summary>
    public class ColValue : IColumnValue
    {
        public ColValue(string propertyName, IValueConverter valueConverter = null, bool canBeZero = false, string style = null)
        {
            PropertyName = propertyName;
            ValueConverter = valueConverter;
            CanBeZero = canBeZero;
            Style = style;
        }

        public IValueConverter ValueConverter { get; set; }

        public string PropertyName { get; set; }

        public string Style { get; set; }

        public bool CanBeZero { get; set; }
    }
}
