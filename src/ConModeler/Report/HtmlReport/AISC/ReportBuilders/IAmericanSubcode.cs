/*
 * Exposes one read-write property holding the American subcode.
 */
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.AISC.ReportBuilders
{
    public interface IAmericanSubcode
    {
        AmericanSubcode subcode { get; set; }
    }
}
