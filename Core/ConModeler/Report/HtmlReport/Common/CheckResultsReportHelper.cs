using System;
using System.IO;
using System.Linq;
using System.Text;
using ConModeler.ConnectionPlugIn;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace ConModeler.Report.HtmlReport.Common
{
    /// <summary>
    /// The report's pictures of a connection's check results: for each load case of its plates'
    /// results, the connection's picture in that case, written as a PNG file beside the report.
    /// </summary>
    public static class CheckResultsReportHelper
    {
        public static void AddResultConnectionPictures(StringBuilder report, ConnItemReportModel model)
        {
            var loadCases = model.PlateResults.Select(p => p.LoadCaseId).Distinct().ToList();
            if (loadCases.Count == 0)
            {
                return;
            }

            string tableId = "ResPictures_" + Guid.NewGuid().ToString();
            report.Append(ProtocolHelpersCs.WriteChapterHeader(4, Properties.Resources.ResourceManager.GetString("ResultPictures", model.RequiredCulture), tableId, false, false, model.RequiredCulture));
            foreach (int loadCase in loadCases)
            {
                var scene = model.Editor.CheckResultsScene(new CheckSetupData { ActualIdLoadCase = loadCase }, new ConnectionDrawingSetup { ActualIdLoadCase = loadCase }, model.Results);
                string file = Path.Combine(model.OutputDir, tableId + loadCase + ".png");
                ConnReportHelper.CreatePNGFileFromScene2D(scene, 600, 400, file);
                report.AppendFormat("<img src=\"{0}\" alt=\"\" />\r\n", Path.GetFileName(file));
            }
        }
    }
}
