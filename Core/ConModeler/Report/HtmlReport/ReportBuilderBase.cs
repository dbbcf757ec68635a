using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// A builder of one result table of the connection report (bolts, welds, concrete blocks ...):
    /// it registers its columns (RegisterColumns) in its table manager, then writes the table of
    /// its results, the explanation of its columns and the formulas of its checks. The converters
    /// and unit signs are the ones the columns write their values with.
    /// </summary>
    public abstract class ReportBuilderBase : IReportBuilder
    {
        protected readonly IEnumerable<BaseCheckResData> results;
        protected readonly StringBuilder sb;
        protected readonly ConnItemReportModel model;
        protected readonly IList<ExplanationTableItem> explanationTable;
        protected readonly bool explanation;
        protected readonly ConnOutputType connOutputType;
        protected readonly ReportTableManager repTabMan;
        protected readonly CultureInfo cultureInfo;
        protected readonly ResourceManager resources = Properties.Resources.ResourceManager;

        protected readonly string rclass = "class=\"right\" ";
        protected readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
        protected readonly ForceConverter fc = new ForceConverter();
        protected readonly StressConverter sc = new StressConverter();
        protected readonly CheckValueConverter chc = new CheckValueConverter();
        protected readonly CoeffConverter cc = new CoeffConverter();
        protected readonly ThicknessUnitConverter plc = new ThicknessUnitConverter();
        protected readonly PLLConverter pllc = new PLLConverter();
        protected readonly F_LConverter flc = new F_LConverter();
        protected readonly AngleConverter an = new AngleConverter();
        protected readonly TemperatureConverter temp = new TemperatureConverter();
        protected readonly CheckStatusConverter csc = new CheckStatusConverter();
        protected readonly BooleanToYesNoStringConverter bYNc = new BooleanToYesNoStringConverter();

        protected readonly string fcSign;
        protected readonly string scSign;
        protected readonly string chcSign;
        protected readonly string thcSign;
        protected readonly string plcSign;
        protected readonly string pllcSign;
        protected readonly string flcSign;
        protected readonly string angleSign;
        protected readonly string tempSign;

        protected ReportBuilderBase(IEnumerable<BaseCheckResData> results, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType connOutputType)
        {
            this.results = results ?? Enumerable.Empty<BaseCheckResData>();
            this.sb = sb;
            this.model = model;
            this.explanationTable = explanationTable;
            this.explanation = explanation;
            this.connOutputType = connOutputType;
            cultureInfo = model.RequiredCulture;
            repTabMan = new ReportTableManager(cultureInfo);
            fcSign = Sign(fc);
            scSign = Sign(sc);
            chcSign = Sign(chc);
            thcSign = Sign(plc);
            plcSign = thcSign;
            pllcSign = Sign(pllc);
            flcSign = Sign(flc);
            angleSign = Sign(an);
            tempSign = Sign(temp);
        }

        /// <summary>
        /// Whether the table shows the detailing column: the code setup checks detailing.
        /// </summary>
        protected bool isDetailing => model.Detailing;

        /// <summary>
        /// Whether the shear columns of the bolts are shown: some bolt is in shear.
        /// </summary>
        protected bool isBoltShear => results.Any(r => ShearForce(r) > 0);

        /// <summary>
        /// Whether the bolt grade column is shown: the results hold more than one grade.
        /// </summary>
        protected bool showBAName => results.OfType<BoltCheckResData>().Select(b => b.BoltAssemblyName).Distinct().Count() > 1;

        /// <summary>
        /// Registers the table's columns in repTabMan.
        /// </summary>
        public abstract void RegisterColumns();

        public virtual void AppendReportData()
        {
            if (results.Any())
            {
                AddMainTable();
                AddExplanations();
                AddFormulas();
            }
        }

        /// <summary>
        /// The results' table, then its design data table where columns are registered for it.
        /// </summary>
        public virtual void AddMainTable()
        {
            RegisterColumns();
            GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray());
            foreach (var res in results)
            {
                repTabMan.CollectRowData(res);
                ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray());
            }

            sb.AppendLine("</table>");
            if (repTabMan.IsAnyDesignTableData())
            {
                string tableId = "ResTable_DesignData_" + Guid.NewGuid().ToString();
                sb.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("DesignData", cultureInfo), tableId, false, false, cultureInfo));
                IEnumerable<BaseCheckResData> rows = results.GroupBy(DesignDataKey).Select(g => g.First());
                sb.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSimpleTable(new Pelvilor.Common.Html.SimpleTable(rows, repTabMan.GetDesignDataTableColumnDefinitions()) { UseAlternatingRowBackground = false }, cultureInfo).ToHtmlString());
            }
        }

        /// <summary>
        /// The explanation of the columns: a table after this one, or items of the report's
        /// explanation table at its end, as the report setup asks.
        /// </summary>
        public virtual void AddExplanations()
        {
            if (!explanation)
            {
                return;
            }

            if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.EverySectionSeperate)
            {
                sb.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", cultureInfo), "ChapterHeader" + Guid.NewGuid().ToString(), false, false, cultureInfo));
                sb.AppendLine("<table class=\"nogrid\">");
                repTabMan.AddSeparatedExplanations(sb);
                sb.AppendLine("</table>");
            }
            else
            {
                repTabMan.AddSummaryExplanations(explanationTable);
            }
        }

        /// <summary>
        /// The formulas of the checks by the code's formulas generator: of each result, or of the
        /// one with the largest unity check, as the report setup asks.
        /// </summary>
        public virtual void AddFormulas()
        {
            if (model.Setup.Formulas == ReportSetupData.eFormulas.None)
            {
                return;
            }

            var generator = new PrideZa.ConnectionPlugIn.CodeObjFactory(model.GetCodeType()).GetFormulasGenerator(connOutputType);
            if (generator == null)
            {
                return;
            }

            IEnumerable<BaseCheckResData> resultsToReport = model.Setup.Formulas == ReportSetupData.eFormulas.ExtremeValue ? new[] { GetExtremeResults() } : GetResults();
            foreach (var res in resultsToReport)
            {
                string titleStr = string.Format(resources.GetString("DetailResultFor", cultureInfo), res.Name);
                sb.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteChapterHeader(4, titleStr, "ResTable_" + Guid.NewGuid().GetHashCode().ToString(), false, false, cultureInfo));
                sb.Append(generator.GetFormulas(res));
            }
        }

        /// <summary>
        /// The formulas of the checks by EN, the given equations of CheckEquationsFactory in their
        /// order: of each result, or of the one with the largest unity check, as the report setup
        /// asks. The EN tables write these in place of a formulas generator's.
        /// </summary>
        protected void AddFormulasEN(params CheckEquationsFactory.EqEN[] equations)
        {
            if (model.Setup.Formulas == ReportSetupData.eFormulas.None)
            {
                return;
            }

            IEnumerable<BaseCheckResData> resultsToReport = model.Setup.Formulas == ReportSetupData.eFormulas.ExtremeValue ? new[] { GetExtremeResults() } : GetResults();
            foreach (var res in resultsToReport)
            {
                sb.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteChapterHeader(4, string.Format(resources.GetString("DetailResultFor", cultureInfo), res.Name), "ResTable_" + Guid.NewGuid().ToString(), false, false, cultureInfo));
                foreach (var equation in equations)
                {
                    sb.Append(CheckEquationsFactory.Equation(equation, res, explanation));
                }
            }
        }

        /// <summary>
        /// The table's title: the resource text of its kind of output.
        /// </summary>
        protected virtual string GetTableHeader()
        {
            return resources.GetString(connOutputType.ToString(), cultureInfo) ?? connOutputType.ToString();
        }

        /// <summary>
        /// The results whose formulas are written: each item once, in its governing load case.
        /// </summary>
        protected virtual IEnumerable<BaseCheckResData> GetResults()
        {
            return results.GroupBy(r => r.Name).Select(g => g.OrderByDescending(r => r.MaxUnityCheck).First());
        }

        /// <summary>
        /// The result with the largest unity check.
        /// </summary>
        protected virtual BaseCheckResData GetExtremeResults()
        {
            return results.OrderByDescending(r => r.MaxUnityCheck).First();
        }

        private static object DesignDataKey(BaseCheckResData result)
        {
            return result is BoltCheckResData bolt ? bolt.BoltAssemblyName : result.Name;
        }

        private static double ShearForce(BaseCheckResData result)
        {
            switch (result)
            {
                case BoltCheckResData bolt:
                    return Math.Abs(bolt.BoltShearForce);
                default:
                    return 0;
            }
        }

        private string Sign(System.Windows.Data.IValueConverter converter)
        {
            return converter.Convert(1.0, typeof(string), "signOnly", cultureInfo)?.ToString();
        }
    }
}
