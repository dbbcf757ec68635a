/*
 * A header that reports its table kind and renders its text, with the unit appended by default.
 */
namespace ConModeler.Report.HtmlReport
{
    public interface IColumnHeader
    {
        TableType TableType { get; set; }

        string GetString(bool appendUnit = true);
    }
}
