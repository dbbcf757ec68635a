/*
 * Two table kinds with implicit integer values 0 and 1.
 */
namespace ConModeler.Report.HtmlReport
{
    public enum TableType
    {
        MainTable,
        DesignData,
    }
}
