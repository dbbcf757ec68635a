/*
 * Describes a column value: the property to read, a WPF value converter, a style, and whether zero
 * is allowed.
 */
using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
    public interface IColumnValue
    {
        IValueConverter ValueConverter { get; set; }

        string PropertyName { get; set; }

        string Style { get; set; }

        bool CanBeZero { get; set; }
    }
}
