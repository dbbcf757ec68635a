/*
 * Declares the settable state of a report plug-in: its export and enable flags, its list of report
 * providers, and a call to refresh its UI.
 */
using System.Collections.Generic;
using SyneLin.Common;

namespace SyneLin.WsBase.ReportPlugIn
{
    public interface IReportPlugIn
    {
        bool IsEnabledExport { get; set;}
        bool DisabledExportbyStudent { get; set;}
        bool IsEnabled { get; set; }
        IList<IReportProvider> ListProviders { get; set; }
        bool CanEnterRegenerate { get; set; }
        void RefreshUI();
    }
}
