using System.Globalization;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// What the report of a project of connections writes beside each connection's tables: the
    /// project's data (its code setup), the item being reported and the culture.
    /// </summary>
    public class ConnReportModel
    {
        public ConnReportModel(ConDataContract data, IConnEditorItem editor, CultureInfo requiredCulture)
        {
            Data = data;
            Editor = editor;
            RequiredCulture = requiredCulture;
        }

        public ConDataContract Data { get; }

        public IConnEditorItem Editor { get; }

        public CultureInfo RequiredCulture { get; }
    }
}
