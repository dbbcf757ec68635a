/*
 * Appends detailed, one-page and code setup sections into a caller-owned StringBuilder; only the
 * setup method also receives the whole connection model and a Unity container to resolve
 * dependencies from.
 */
using System.Collections.Generic;
using System.Text;
using Unity;

namespace ConModeler.Report.HtmlReport
{
    public interface ICodeDependentReport
    {
        void CreateDetailedReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable);

        void CreateOnePageReport(StringBuilder report, ConnItemReportModel model);

        void AddCodeSetup(StringBuilder report, ConnReportModel model, IUnityContainer container, ConnItemReportModel itemModel);
    }
}
