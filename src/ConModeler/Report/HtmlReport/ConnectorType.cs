/*
 * Three connector kinds with implicit integer values 0, 1 and 2.
 */
namespace ConModeler.Report.HtmlReport
{
    public enum ConnectorType
    {
        Bolt,
        Anchor,
        Weld,
    }
}
