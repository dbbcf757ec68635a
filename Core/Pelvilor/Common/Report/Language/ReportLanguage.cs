using System.Collections.Generic;
using System.Globalization;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Common.Report.Language
{
    /// <summary>
    /// Names that make up a report file's name.
    /// </summary>
    public enum Prefix
    {
        Wind,
        Styles
    }

    /// <summary>
    /// The wind report in the report culture (Holders.WindLoadReportBuilder); the screen's formula
    /// values are handed on to the builder's columns.
    /// </summary>
    public class ReportLanguage
    {
        private readonly string outputFileName;
        private readonly CultureInfo culture;

        public ReportLanguage(string outputFileName, CultureInfo culture)
        {
            this.outputFileName = outputFileName;
            this.culture = culture;
        }

        public Dictionary<string, object> Formulas { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Builds the report and returns the path of the written file.
        /// </summary>
        public string GetReportPath(WindLoad model, IUserInfo userInfo, ProjectInfo projectInfo, IProject project)
        {
            var builder = new Holders.WindLoadReportBuilder(outputFileName, culture);
            foreach (var formula in Formulas)
                builder.Columns[formula.Key] = formula.Value;
            return builder.BuildReport(model, userInfo, projectInfo, project);
        }
    }
}
