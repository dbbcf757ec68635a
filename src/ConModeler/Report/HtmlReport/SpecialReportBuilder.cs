/*
 * Base for special protocol builders. Derived classes supply the columns, and this class writes a
 * results table, an explanation block and optional detailed formulas into the shared
 * StringBuilder. The three parts run in a fixed order because RegisterColumns, called while
 * building the main table, fills the ReportTableManager that the explanation step reads. Formula
 * output has weld-specific handling for special output and a generic path otherwise. Depending on
 * the report setup, explanations are either written in place or added to a report-wide table.
 */
using GALVENO.UI.Common.HtmlProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.Connections;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    ///Abstract class that should be derived from for all all new special protocol builders
    /// </summary>
    public abstract class SpecialReportBuilder : ReportBuilderBase
    {
        public SpecialReportBuilder(IEnumerable<ConModeler.ConnectionPlugIn.BaseCheckResData> baseCheckResults,
                                    System.Text.StringBuilder sb, ConnItemReportModel model,
                                    IList<ExplanationTableItem> explanationTable, bool explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType connOutputType) :
                                    base (baseCheckResults, sb, model, explanationTable, explanation, connOutputType) { }
        /// <summary>
        /// With no results, nothing is written, not even a heading.
        /// </summary>
        public override void AppendReportData()
        {
            
                if (results.Any())
                {
                    AddMainTable();
                    AddExplanations();
                    AddFormulas();
                }
        }


        public override void AddMainTable()
        {
            if (results.ToList().Count > 0)
            {
                // Columns must be registered before GetHeaderArray, so that the header and every
                // row share the same column set.
                RegisterColumns(); // register columns for reporting
                ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray()); //create and append table header 
                foreach (var res in results)
                {
                    // CollectRowData replaces the manager's row buffer each time, so each row is
                    // read out right after it is collected.
                    repTabMan.CollectRowData(res);
                    //table name and design rule, style row#
                    ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray());
                }
                sb.AppendLine("</table>");

            }
        }
        public override void AddFormulas()
        {
            // Detailed formulas appear only for the Full and ExtremeValue settings.
            if (model.Setup.Formulas == ConModeler.ConnectionPlugIn.ReportSetupData.eFormulas.Full 
                || model.Setup.Formulas == ConModeler.ConnectionPlugIn.ReportSetupData.eFormulas.ExtremeValue)
            {
                if (this.connOutputType == PrideZa.ConnectionBasicTypes.Data.ConnOutputType.SpecialOutput)
                {
                    IList<WeldCheckResDataAdapter> weldResults = new List<WeldCheckResDataAdapter>();

                    string tableHeader;
                    // Without an extreme weld result, only the first weld result is reported. With
                    // one, ExtremeValue reports just that result in a new adapter, and Full
                    // reports every weld result.
                    if (model.ExtremeWeldResult == null)
                    {
                        weldResults.Add(model.WeldResults.FirstOrDefault());
                    }
                    else if (model.Setup.Formulas == ConModeler.ConnectionPlugIn.ReportSetupData.eFormulas.ExtremeValue)
                    {
                        weldResults.Add(new WeldCheckResDataAdapter(model.ExtremeWeldResult, model.RequiredCulture));
                    }
                    else
                    {
                        weldResults = model.WeldResults;
                    }

                    foreach (WeldCheckResDataAdapter resData in weldResults)
                    {
                        //append table with detail results
                        tableHeader = "ResTable_WeldsDetail_" + Guid.NewGuid().GetHashCode().ToString();
                        int plateNumber = weldResults.IndexOf(resData);
          
                        // A named result uses its own entry and gets " - 1", or no suffix when it
                        // is the only result. An unnamed result borrows the previous entry's names
                        // and gets " - 2". For [A, unnamed, B], the titles are A … - 1, A … - 2
                        // and B … - 1.
                        string additionalString = " - 1";
                        if (string.IsNullOrEmpty(resData.Name))
                        {
                            plateNumber = weldResults.IndexOf(resData) - 1;
                            additionalString = " - 2";
                        }
                        else if (weldResults.Count() == 1) 
                        {
                            additionalString = string.Empty;
                        }
                       

                        // An unnamed first entry gives -1 and is skipped, because no earlier entry
                        // exists to name it.
                        if (plateNumber >= 0)
                        {
                            string objName = weldResults.ElementAt(plateNumber).Name + " / " + weldResults.ElementAt(plateNumber).JoinedItemName + additionalString.ToString();
                            string titleStr = string.Format(resources.GetString("DetailResultFor", cultureInfo), objName);
                            sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, titleStr, tableHeader, false, false, cultureInfo));
                            // A formulas generator for the model's code type and this output type
                            // is built for each result and renders that result's formulas.
                            var tableGen = new PrideZa.ConnectionPlugIn.CodeObjFactory(model.GetCodeType()).GetFormulasGenerator(connOutputType);
                            sb.Append(tableGen.GetFormulas(resData));
                        }
                    }
                }
                else
                {
                    IEnumerable<ConModeler.ConnectionPlugIn.BaseCheckResData> resultsToReport = GetResults();
                    // For other output types, ExtremeValue narrows the list to the single result
                    // from GetExtremeResults.
                    if (model.Setup.Formulas == ConModeler.ConnectionPlugIn.ReportSetupData.eFormulas.ExtremeValue)
                    {
                        resultsToReport = new List<ConModeler.ConnectionPlugIn.BaseCheckResData> { GetExtremeResults() };
                    }
                    foreach (var res in resultsToReport)
                    {
                        //append table with detail results
                        string tableHeader = "ResTable_" + Guid.NewGuid().GetHashCode().ToString();
                        string titleStr = string.Format(resources.GetString("DetailResultFor", this.model.RequiredCulture), res.Name);
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, titleStr, tableHeader, false, false, this.model.RequiredCulture));
                        var tableGen = new PrideZa.ConnectionPlugIn.CodeObjFactory(model.GetCodeType()).GetFormulasGenerator(connOutputType);
                        sb.Append(tableGen.GetFormulas(res));
                    }
                }
            }
        }

        public override void AddExplanations()
        {
            // in base class we don't know exactly what kind of connection we have
            // (so the explanation adapters has to be done/created in the derived classes)
            bool anyFilletWelds = false;
            bool anyFilletWeldsWithCont = false;
            // The flags are computed only when the first result is a weld adapter, and every
            // result is then cast on that basis. Corner, fillet and bolt-ring welds set the
            // contact or non-contact flag.
            if (results.Any() && results.FirstOrDefault() is WeldCheckResDataAdapter)
            {
                foreach (var res in results)
                {
                    if ((res as WeldCheckResDataAdapter).WeldWithContact)
                    {
                        if ((res as WeldCheckResDataAdapter).WeldType2 == SyneLin.Connections.Data.WeldTypeCode.Corner 
                            || (res as WeldCheckResDataAdapter).WeldType2 == SyneLin.Connections.Data.WeldTypeCode.Fillet
                            || (res as WeldCheckResDataAdapter).WeldType2 == SyneLin.Connections.Data.WeldTypeCode.BoltRing)
                        {
                            anyFilletWeldsWithCont = true;
                        }
                    }
                    if (!(res as WeldCheckResDataAdapter).WeldWithContact)
                    {
                        if ((res as WeldCheckResDataAdapter).WeldType2 == SyneLin.Connections.Data.WeldTypeCode.Corner
                            || (res as WeldCheckResDataAdapter).WeldType2 == SyneLin.Connections.Data.WeldTypeCode.Fillet
                            || (res as WeldCheckResDataAdapter).WeldType2 == SyneLin.Connections.Data.WeldTypeCode.BoltRing)
                        {
                            anyFilletWelds = true;
                        }
                    }
                }
            }

            // don't write chapter header if there is no table
            if (model.Setup.ExplanationTableType == ConModeler.ConnectionPlugIn.ReportSetupData.eExplanationTableType.EverySectionSeperate)
            {
                // Separate mode writes its own Explanation heading and table right after this
                // part's results.
                string chapterNameTag = "ChapterHeader" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", this.cultureInfo), chapterNameTag, false, false, this.cultureInfo));



                // Places all explanation in the table without additional checks - which means without any nogrids. 
                sb.AppendLine("<table class=\"nogrid\">");
                // This reads the columns that AddMainTable registered, and only value headers add
                // lines.
                repTabMan.AddSeparatedExplanations(sb);

                if (results.Any() && results.FirstOrDefault() is WeldCheckResDataAdapter)
                {
                    if (anyFilletWeldsWithCont)
                    {
                        // The fillet symbol lines follow the column lines, contact before
                        // non-contact.
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("◢⬇",""), ConModeler.Properties.Resources.ResourceManager.GetString("FilletWeldContact", model.RequiredCulture));
                    }
                    if (anyFilletWelds)
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("◢", ""), ConModeler.Properties.Resources.ResourceManager.GetString("FilletWeld", model.RequiredCulture));
                    }
                }
                 
                sb.AppendLine("</table>");

            }
            else if (model.Setup.ExplanationTableType == ConModeler.ConnectionPlugIn.ReportSetupData.eExplanationTableType.SummarizedAtTheEnd)
            {
                // Summarized mode writes nothing here but adds items to the shared
                // explanationTable. Column items go through AddSummaryExplanations, which skips
                // any already listed. Other explanation settings write nothing at all.
                if (results.Any() && results.FirstOrDefault() is WeldCheckResDataAdapter)
                {
                    if (anyFilletWeldsWithCont)
                    {
                        this.explanationTable.Add(ExplanationTableItem.FilletWeldContact);
                    }
                    if (anyFilletWelds)
                    {
                        this.explanationTable.Add(ExplanationTableItem.FilletWeld);
                    }
                }
                repTabMan.AddSummaryExplanations(this.explanationTable);
            }
        }
    }
}
