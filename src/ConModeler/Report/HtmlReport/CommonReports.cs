/*
 * Builds the HTML sections of a connection's check report. Each public Add… method reads one
 * result list from a ConnItemReportModel and appends a chapter header and a table to the shared
 * StringBuilder. The stiffness and total-capacity sections also render one PNG chart per row into
 * model.OutputDir and link it with an img tag. Column layouts come from private …ColDef helpers,
 * each pairing a property path with a caption and a display converter; several of them switch
 * columns and captions on the design code and the analysis check type. Symbol explanations are
 * either written inline after a section or, in the summarized mode, collected into the caller's
 * explanationTable list. The methods only append, so the order in which the caller invokes them is
 * the order of the sections in the report.
 */
namespace ConModeler.Report.HtmlReport
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Threading;

    using ConModeler.ConnectionPlugIn;
    using ConModeler.ConnectionPlugIn.Tasks;
    using ConModeler.ConnectionPlugIn.Tasks._04_Check;
    using ConModeler.Properties;

    using CI.Common.UnitConverters;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.Converters;
    using GALVENO.UI.Common.HtmlProtocol;
    using Pelvilor.Common.Html;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;

    using SyneLin.Controls.CartesianChart.Model;
    using SyneLin.Controls.Tools;
    using SyneLin.WsBase.Converters;
    using SyneLin.WsLibCssService;

    using PrideZa.ReportTools;

    /// <summary>
    /// Holds no state. Every method works only on its arguments; the only effects beyond the
    /// StringBuilder and the explanation list are PNG files written into model.OutputDir.
    /// </summary>
    internal static class CommonReports
    {
        /// <summary>
        /// Writes the total-capacity section only when model.TotalCapacity has rows. The section is
        /// a table of load cases with their applied load percentage, followed by one 600 x 400
        /// capacity diagram and caption per row.
        /// </summary>
        public static void AddResTableTotalCapacity(StringBuilder sb, ConnItemReportModel model)
        {
            IList<AnalysisCheckResData> data = model.TotalCapacity;
            if (data.Any())
            {
                ResourceManager resman = Properties.Resources.ResourceManager;
                // The Guid suffix gives each call its own anchor id. The same id is reused as the
                // prefix of the chart file names below, so charts from separate calls get distinct
                // file names.
                string tableId = "ResTable_TotalCapacity_" + Guid.NewGuid().ToString();
                string header = resman.GetString("AnalysisType_TotalCapacity", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
                // Alternating row backgrounds are switched off here, as for most tables in this
                // class. The columns come from GetTotalCapacityResultsTableColDef and the rows are
                // the same list tested above.
                string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(data, GetTotalCapacityResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                sb.Append(colDefTable);
                // pridani grafu
                int i = 1;
                // Iterates the same list that fed the table, so image i belongs to table row i.
                // The counter starts at 1, giving file names such as
                // ResTable_TotalCapacity_<guid>1.png, then …2.png.
                foreach (var stiffData in model.TotalCapacity)
                {
                    var fn = Path.Combine(model.OutputDir, tableId + i.ToString() + ".png");
                    // WPF controls must be created on the UI thread, so chart drawing runs through
                    // the application's dispatcher. Invoke blocks until the delegate has finished,
                    // so the PNG is written before the loop moves on. Application.Current must be
                    // set for this to run.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                              delegate
                                              {
                                                  SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter presenter = new SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter();


                                                  // The factory may return null for a row. In that
                                                  // case no chart is created and no file is written
                                                  // for that index.
                                                  CartesianChartModel cModel = StiffnessChartModelFactory.CreateCapacityDiagram(string.Empty, stiffData);
                                                  if (cModel != null)
                                                  {
                                                      presenter.CreateChart(cModel);
                                                      // The chart viewport is rendered at a fixed 600 x
                                                      // 400 pixels into the file fn.
                                                      DrawControlIntoPNGCommand.Execute(new DrawControlIntoPNGCommandArg { FileName = fn, Control = presenter.GetViewport(), Height = 400, Width = 600 });
                                                  }
                                              }));

                    // The img tag is appended whether or not a PNG was written. Its src holds only
                    // the file name, so it resolves only when the HTML page is read from
                    // OutputDir.
                    sb.Append(String.Format("<img src=\"{0}\" alt=\"\" />\r\n", Path.GetFileName(fn)));
                    // The AnalysisType_TotalCapacity resource is used as a format string with the
                    // localized header as argument, then a comma and the row's load case are
                    // added. This lookup goes through the Resources property, not through
                    // model.RequiredCulture like the header above.
                    sb.AppendFormat("<br /><span>{0}</span> <br/>", (string.Format(Properties.Resources.AnalysisType_TotalCapacity, header) + ", " + stiffData.LoadCase));
                    i++;
                }
            }
        }

        /// <summary>
        /// Produces two columns. The load case name is escaped by SpecialCharactersConverter, and
        /// AppliedLoadPercentage is shown through CheckValueConverter under the Resistance caption.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetTotalCapacityResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            CheckStatusConverter cellStatusConverter = new CheckStatusConverter();
            CheckValueConverter passedCheckConverter = new CheckValueConverter();

            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
            // AppliedLoadPercentage uses CheckValueConverter, the same converter used for other
            // pass/fail values such as εPl in the plate table.
            lst.Add(new TableColumnDefinition("AppliedLoadPercentage", resources.GetString("Resistance", cultureInfo), passedCheckConverter));
            return lst;
        }

        /// <summary>
        /// Writes the summary section with no emptiness check, unlike the other sections. An empty
        /// model.Summary still produces the header and whatever WriteSimpleTable emits for no rows.
        /// </summary>
        public static void AddResTableSummary(StringBuilder sb, ConnItemReportModel model)
        {
            ResourceManager resource = Properties.Resources.ResourceManager;
            string tableId = "ResTable_CB_" + Guid.NewGuid().ToString();
            string header = resource.GetString("Summary", model.RequiredCulture);
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
            // The rows come straight from model.Summary; column paths are given by
            // GetSummaryResultsTableColDef.
            string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(model.Summary, GetSummaryResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
            sb.Append(colDefTable);
        }

        /// <summary>
        /// The Name and UnityCheckMessage columns are both escaped by SpecialCharactersConverter,
        /// and the message column is captioned Value.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetSummaryResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            CheckStatusConverter statusConverter = new CheckStatusConverter();

            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("UnityCheckMessage", resources.GetString("Value", cultureInfo), specialCharactersConverter));
            // CheckStatus has a null converter, so its value reaches WriteSimpleTable unconverted.
            lst.Add(new TableColumnDefinition("CheckStatus", resources.GetString("CheckStatus", cultureInfo), null));
            return lst;
        }

        /// <summary>
        /// Writes the local-deformation section only when model.PlateDeformationResults is
        /// non-empty, optionally followed by an inline symbol table. This method adds nothing to
        /// explanationTable, unlike AddResTablePlate and AddResTableStiffness.
        /// </summary>
        public static void AddResTableDeformationPlate(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            IList<PlateCheckLocalDeformation> deformationResults = model.PlateDeformationResults;
            if (deformationResults.Count > 0)
            {
                ResourceManager resman = Properties.Resources.ResourceManager;
                string tableId = "ResTable_PlateDef_" + Guid.NewGuid().ToString();
                string header = resman.GetString("LocDeformation", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
                string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(deformationResults, GetPlateDeformationResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                sb.Append(colDefTable);

                // The inline explanation appears only when explanations are enabled and the setup
                // asks for one per section. The summarized mode produces nothing for this section.
                if(model.Setup.Explanation && model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.EverySectionSeperate)
                {
                    string headerId = "ChapterHeader" + Guid.NewGuid().ToString();
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resman.GetString("Explanation", model.RequiredCulture), headerId, false, false, model.RequiredCulture));

                    sb.AppendLine("<table class=\"nogrid\">");
                    // Writes three symbol rows, d0, δ and δlim, matching the captions set in
                    // GetPlateDeformationResultsTableColDef.
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("d",
                        "0"), resman.GetString("CssSize", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, "δ", resman.GetString("Sdef", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("δ",
                        "lim"), resman.GetString("AllDef", model.RequiredCulture));
                    
                    sb.AppendLine("</table>");
                }
            }
        }

        /// <summary>
        /// Writes the plate section in three parts. First comes the results table for every plate
        /// row. For most codes a design-data table follows, with one row per distinct material.
        /// Last comes the symbol explanation, either written inline or added as entries to
        /// explanationTable.
        /// </summary>
        public static void AddResTablePlate(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            IList<PlateCheckResData> plateResults = model.PlateResults;
            if (plateResults.Count > 0)
            {
                // Each tuple pairs a representative plate row for one material with the strain
                // limit shown in the design-data table. Every entry gets 0.05.
                List<Tuple<PlateCheckResData, double>> tables = new List<Tuple<PlateCheckResData, double>>();
                foreach (var row in plateResults)
                {
                    if (tables.Count == 0)
                    {
                        // The first row seeds the list. On an empty list the Any test below would
                        // also be false, so both branches add in that case.
                        tables.Add(new Tuple<PlateCheckResData, double>(row, 0.05));
                    }
                    else
                    {
                        // A row counts as a new material unless an existing entry has the same
                        // MaterialName and a yield strength whose absolute value differs by less
                        // than 0.001. For example, rows (S355, 355.0), (S355, 355.0004) and (S235,
                        // 235.0) give two entries: the second row matches the first, while the
                        // third differs in name and strength.
                        if (!(tables.Any(x => System.Math.Abs(System.Math.Abs(x.Item1.MaterialFy) - System.Math.Abs(row.MaterialFy)) < 0.001 && x.Item1.MaterialName == row.MaterialName)))
                            tables.Add(new Tuple<PlateCheckResData, double>(row, 0.05));
                    }
                }


                ResourceManager resman = Properties.Resources.ResourceManager;
                string tableId = "ResTable_Plate_" + Guid.NewGuid().ToString();
                string header = resman.GetString("Plates", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
                // tables.Count is passed as the material count. The results table therefore gets a
                // material column once two or more distinct materials were found, and always for
                // EN1993AnnexK.
                string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(plateResults, GetPlateResultsTableColDef(model, tables.Count)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                sb.Append(colDefTable);

                // The design-data table is skipped for EN1993AnnexA, EN1993AnnexK and
                // EN1993AnnexJ, and for fire analysis. model.Editor must implement
                // IConnectionDataRepository here and in the later checks, because the cast result
                // is dereferenced directly.
                if (model.GetCodeType() != CodeType.EN1993AnnexA && model.GetCodeType() != CodeType.EN1993AnnexK && model.GetCodeType() != CodeType.EN1993AnnexJ
                    && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.FIRE)
                {
                    tableId = "ResTable_Plate2_" + Guid.NewGuid().ToString();
                    header = resman.GetString("DesignData", model.RequiredCulture);
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, header, tableId, false, false, model.RequiredCulture));
                    // The rows are the material tuples, so every column path in
                    // GetPlateDesignDataTableColDef starts with Item1 or Item2.
                    colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(tables, GetPlateDesignDataTableColDef(model.RequiredCulture, model)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                    sb.Append(colDefTable);
                }

                // The explanation output depends on the setup. EverySectionSeperate writes an HTML
                // symbol table now, while SummarizedAtTheEnd only registers symbols in
                // explanationTable for the caller to print later.
                if (model.Setup.Explanation)
                {
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.EverySectionSeperate)
                    {
                        string id = "ChapterHeader" + Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resman.GetString("Explanation", model.RequiredCulture), id, false, false, model.RequiredCulture));

                        sb.AppendLine("<table class=\"nogrid\">");

                        // The overstrength-factor row is written only for CBFE checks with a code
                        // other than EN1993AnnexA and EN1993AnnexK. Its symbol comes from
                        // StringSeismicOV, the same caption used for the Gammaov design-data
                        // column.
                        if (!model.GetCodeType().Equals(CodeType.EN1993AnnexA))
                        {
                            if (!model.GetCodeType().Equals(CodeType.EN1993AnnexK)
                                && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                            {
                                ConnReportHelper.AppendTableLine(
                                    sb,
                                    StringSeismicOV(model.GetCodeType()),
                                    resman.GetString("DissMatOverstrengthFactor", model.RequiredCulture));
                            }
                           
                        }
                       
                        // ASIFCEC3 keeps the εPl symbol but pairs it with the MaxStrain text. All
                        // other codes use MaxStrainPlastic.
                        if (model.GetCodeType().Equals(CodeType.ASIFCEC3))
                        {
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("ε", "Pl"),
                                resman.GetString("MaxStrain", model.RequiredCulture));
                        }
                        else
                        {
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("ε", "Pl"),
                                resman.GetString("MaxStrainPlastic", model.RequiredCulture));
                        }

                        // The stress and yield rows follow the code. ASIFCEC3 gets σ and Ry;
                        // EN1993AnnexA gets σ and f; EN1993AnnexJ gets σ, f and σc,Ed;
                        // EN1993AnnexK gets σ, fyd and σc,Ed. Any other code gets σc,Ed, σEd and
                        // the symbol from GetYieldStrengthShortCut. These match the captions
                        // GetPlateResultsTableColDef uses for the same codes.
                        if (model.GetCodeType().Equals(CodeType.ASIFCEC3))
                        {
                            ConnReportHelper.AppendTableLine(
                                sb,
                                "σ",
                                resman.GetString("MaxElementStress", model.RequiredCulture));

                            ConnReportHelper.AppendTableLine(
                                sb,
                                GetYieldStrengthShortCut(model.GetCodeType()),
                                resman.GetString("Fy", model.RequiredCulture));
                        }
                        else if (model.GetCodeType().Equals(CodeType.EN1993AnnexA))
                        {
                            // EN1993AnnexA explains plain f, the caption its results table uses
                            // for the yield column.
                            ConnReportHelper.AppendTableLine(
                                sb,
                                "σ",
                                resman.GetString("MaxEquivalentStress", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                "f",
                                resman.GetString("FyDesign", model.RequiredCulture));
                        }
                        else if(model.GetCodeType().Equals(CodeType.EN1993AnnexJ))
                        {
                            ConnReportHelper.AppendTableLine(
                                sb,
                                "σ",
                                resman.GetString("MaxEquivalentStress", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                "f",
                                resman.GetString("FyDesign", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("σ", "c,Ed"),
                                resman.GetString("ContactStress", model.RequiredCulture));
                        }
                        else if (model.GetCodeType().Equals(CodeType.EN1993AnnexK))
                        {
                            // EN1993AnnexK explains fyd, the caption its results table uses
                            // whether it binds MaterialFyGammaOv or MaterialDesignFy.
                            ConnReportHelper.AppendTableLine(
                                sb,
                                "σ",
                                resman.GetString("MaxEquivalentStress", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("f", "yd"),
                                resman.GetString("FyDesign", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("σ", "c,Ed"),
                                resman.GetString("ContactStress", model.RequiredCulture));
                        }
                        else
                        {
                            // For the remaining codes, contact stress is listed before the element
                            // stress, and the yield symbol is looked up per code.
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("σ", "c,Ed"),
                                resman.GetString("ContactStress", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("σ", "Ed"),
                                resman.GetString("MaxStress", model.RequiredCulture));
                            ConnReportHelper.AppendTableLine(
                                sb,
                                GetYieldStrengthShortCut(model.GetCodeType()),
                                resman.GetString("Fy", model.RequiredCulture));
                        }

                        // Fy,FEM is explained only for EN1993AnnexE under CBFE, matching the
                        // Fy,FEM column GetPlateDesignDataTableColDef adds under the same
                        // condition.
                        if (model.GetCodeType().Equals(CodeType.EN1993AnnexE) && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                        {
                            // dissipativni casti pouze u FE
                            ConnReportHelper.AppendTableLine(
                                sb,
                                ProtocolHelpersCs.WriteSubscriptValue("F", "y,FEM"),
                                resman.GetString("FyFEM", model.RequiredCulture));
                        }

                        // The SigmaLim text is paired with the εlim symbol, the same caption as
                        // the last design-data column. It is omitted for EN1993AnnexA and
                        // EN1993AnnexK.
                        if (!model.GetCodeType().Equals(CodeType.EN1993AnnexA) && !model.GetCodeType().Equals(CodeType.EN1993AnnexK))
                        {
                            ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("ε", "lim"), resman.GetString("SigmaLim", model.RequiredCulture));
                        }

                        // Under CBFE, the strain-hardening symbol from StringSeismicSH and a '*'
                        // marker row for dissipative items are written last.
                        if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                        {
                            // dissipativni casti pouze u FE
                            ConnReportHelper.AppendTableLine(
                                sb,
                                StringSeismicSH(model.GetCodeType()),
                                resman.GetString("Diss_StrainHardeningFactor", model.RequiredCulture));

                            ConnReportHelper.AppendTableLine(sb, "*", resman.GetString("DissItem", model.RequiredCulture));
                        }

                        sb.AppendLine("</table>");
                    }

                    // In summarized mode, each item guarded by a Contains check is added at most
                    // once. Plate sections and the stiffness section can share one list, and the
                    // list keeps the order of first addition.
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.SummarizedAtTheEnd)
                    {
                        // The overstrength symbol depends on the code: γov for ASIFCEC3, Φom for
                        // AISC16, and Ry for EN1993AnnexE and ANSI. Other codes add nothing here.
                        if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                        {
                            // dissipativni casti pouze u FE
                            if (model.GetCodeType().Equals(CodeType.ASIFCEC3))
                            {
                                if (!explanationTable.Contains(ExplanationTableItem.γov))
                                    explanationTable.Add(ExplanationTableItem.γov);
                            }
                            else if (model.GetCodeType().Equals(CodeType.AISC16))
                            {
                                if (!explanationTable.Contains(ExplanationTableItem.Φom))
                                    explanationTable.Add(ExplanationTableItem.Φom);
                            }
                            else if (model.GetCodeType().Equals(CodeType.EN1993AnnexE) || model.GetCodeType().Equals(CodeType.ANSI))
                            {
                                if (!explanationTable.Contains(ExplanationTableItem.MatOverstrengthFactor_Ry))
                                    explanationTable.Add(ExplanationTableItem.MatOverstrengthFactor_Ry);
                            }
                        }

                        // symbols table
                        if (!explanationTable.Contains(ExplanationTableItem.EpsPl))
                            explanationTable.Add(ExplanationTableItem.EpsPl);

                        // Applies to ASIFCEC3 and EN1993AnnexJ. SigmaPlate is added when Sigma is
                        // absent. When Sigma is already present, SigmaEd is added instead if it is
                        // missing.
                        if (model.GetCodeType().Equals(CodeType.ASIFCEC3) || model.GetCodeType().Equals(CodeType.EN1993AnnexJ))
                        {
                            if (!explanationTable.Contains(ExplanationTableItem.Sigma))
                                explanationTable.Add(ExplanationTableItem.SigmaPlate);
                            else if(!explanationTable.Contains(ExplanationTableItem.SigmaEd))
                                explanationTable.Add(ExplanationTableItem.SigmaEd);
                        }


                        // The yield-strength symbol is Ry for ASIFCEC3, FyDesign for EN1993
                        // annexes A, K and J, and Fy for every other code.
                        if (model.GetCodeType().Equals(CodeType.ASIFCEC3))
                        {
                            if (!explanationTable.Contains(ExplanationTableItem.Ry))
                                explanationTable.Add(ExplanationTableItem.Ry);
                        }
                        else if (model.GetCodeType().Equals(CodeType.EN1993AnnexA) || model.GetCodeType().Equals(CodeType.EN1993AnnexK) || model.GetCodeType().Equals(CodeType.EN1993AnnexJ))
                        {
                            if (!explanationTable.Contains(ExplanationTableItem.FyDesign))
                                explanationTable.Add(ExplanationTableItem.FyDesign);
                        }
                        else
                        {
                            if (!explanationTable.Contains(ExplanationTableItem.Fy))
                                explanationTable.Add(ExplanationTableItem.Fy);
                        }

                        // SigmaLim is registered for every code in this mode, whereas the inline
                        // table drops εlim for EN1993AnnexA and EN1993AnnexK.
                        if (!explanationTable.Contains(ExplanationTableItem.SigmaLim))
                            explanationTable.Add(ExplanationTableItem.SigmaLim);

                        // As in the inline table, γsh and the dissipative-item marker are
                        // registered only for CBFE.
                        if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                        {
                            if (!explanationTable.Contains(ExplanationTableItem.Gammash))
                                explanationTable.Add(ExplanationTableItem.Gammash);

                            if (!explanationTable.Contains(ExplanationTableItem.DissItem))
                                explanationTable.Add(ExplanationTableItem.DissItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defines the columns for the per-material design-data table, whose rows are
        /// Tuple&lt;PlateCheckResData, double&gt;. Paths starting with Item1 read the
        /// representative plate row, and Item2 is the strain limit. For example, EN1993AnnexE under
        /// CBFE gives grade, resistance-factor symbol, overstrength symbol, Fy, Fy,FEM, Cpr and
        /// εlim. ANSI without CBFE gives only material, Fy and εlim.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetPlateDesignDataTableColDef(CultureInfo cultureInfo, ConnItemReportModel model)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;
            StressConverter stressConverter = new StressConverter();
            StrainConverter strainConverter = new StrainConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            PLConverter plConverter = new PLConverter();
            CheckStatusConverter cellStatusConverter = new CheckStatusConverter();
            CheckValueConverter passedCheckConverter = new CheckValueConverter();
            CoeffConverter coefConverter = new CoeffConverter();

            IList<TableColumnDefinition> list = new List<TableColumnDefinition>();

            // EN1993AnnexE combined with CBFE captions the material column as a grade. Every other
            // case uses the material caption.
            if (model.GetCodeType() == CodeType.EN1993AnnexE && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
            {
                list.Add(new TableColumnDefinition("Item1.MaterialName", resources.GetString("GradeCaption", cultureInfo), specialCharactersConverter));
            }
            else
            {
                list.Add(new TableColumnDefinition("Item1.MaterialName", resources.GetString("MaterialCaption", cultureInfo), specialCharactersConverter));
            }

            // For EN1993AnnexE under CBFE, both factor captions come from the American sub-code: Φ
            // or Ω, and Ry or Ry/αs. Other CBFE cases get only the overstrength column, captioned
            // by StringSeismicOV. Non-CBFE checks get neither.
            if (model.GetCodeType() == CodeType.EN1993AnnexE && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
            {
                string baseMaterialReliabilityFactorString = StringAmericanSubcodeSf(model.GetAmericanSubcode());
                list.Add(new TableColumnDefinition("Item1.ResSafetyFactor", baseMaterialReliabilityFactorString, coefConverter));
                string dissipativeMaterialReliabilityFactorString = StringAmericanSubcodeSeismicOV(model.GetAmericanSubcode());
                list.Add(new TableColumnDefinition("Item1.Gammaov", dissipativeMaterialReliabilityFactorString, coefConverter));
            }
            else if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
            {
                // dissipative parts only for full FEA
                string gammaOvString = StringSeismicOV(model.GetCodeType());
                list.Add(new TableColumnDefinition("Item1.Gammaov", gammaOvString, coefConverter));
            }

            // The yield-strength column is always present and is captioned per code by
            // GetYieldStrengthShortCut, e.g. Fy for ANSI or fyd for EN1993AnnexK.
            list.Add(new TableColumnDefinition("Item1.MaterialFy", GetYieldStrengthShortCut(model.GetCodeType()), stressConverter));

            // MaterialFyGammaOv, captioned Fy,FEM, is shown only for EN1993AnnexE under CBFE.
            if (model.GetCodeType() == CodeType.EN1993AnnexE && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
            {
                // dissipative parts only for full FEM
                string fyKappaStr = ProtocolHelpers.WriteSubscriptValue("F", "y,FEM");
                list.Add(new TableColumnDefinition("Item1.MaterialFyGammaOv", fyKappaStr, stressConverter));
            }

            // The strain-hardening column appears for any code under CBFE, captioned by
            // StringSeismicSH, e.g. Cpr for EN1993AnnexE and γsh for ASIFCEC3.
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
            {
                // dissipative bolts only for FE
                string gammaShString = StringSeismicSH(model.GetCodeType());
                list.Add(new TableColumnDefinition("Item1.Gammash", gammaShString, coefConverter));
            }

            // Item2 is the constant 0.05 set in AddResTablePlate, shown through
            // CheckValueConverter under εlim.
            list.Add(new TableColumnDefinition("Item2", ProtocolHelpersCs.WriteSubscriptValue("ε", "lim"), passedCheckConverter));


            return list;
        }



        /// <summary>
        /// Maps a code to the yield-strength symbol: Ry for ASIFCEC3; Fy for EN1993AnnexE, ANSI and
        /// AISC16; plain f for EN1993AnnexA and J; fyd for EN1993AnnexK; fy for any other code.
        /// </summary>
        private static string GetYieldStrengthShortCut(CodeType code)
        {
            switch (code)
            {
                case CodeType.ASIFCEC3:
                    return ProtocolHelpers.WriteSubscriptValue("R", "y");
                case CodeType.EN1993AnnexE:
                case CodeType.ANSI:
                case CodeType.AISC16:
                    return ProtocolHelpers.WriteSubscriptValue("F", "y");
                case CodeType.EN1993AnnexA:
                case CodeType.EN1993AnnexJ:
                    return "f";
                case CodeType.EN1993AnnexK:
                    return ProtocolHelpers.WriteSubscriptValue("f", "yd");
                default:
                    return ProtocolHelpers.WriteSubscriptValue("f", "y");
            }
        }

        /// <summary>
        /// Maps a code to the strain-hardening factor symbol. ASIFCEC3 and every unlisted code
        /// share γsh.
        /// </summary>
        private static string StringSeismicSH(CodeType currentCode)
        {
            switch (currentCode)
            {
                case CodeType.EN1993AnnexE:
                    // Only EN1993AnnexE uses subscript markup here; the other symbols are returned
                    // as plain text.
                    return ProtocolHelpers.WriteSubscriptValue("C", "pr");

                case CodeType.ANSI:
                    return "Cpf";

                case CodeType.AISC16:
                    return "Φos";

                case CodeType.ASIFCEC3:
                    return "γsh";

                default:
                    return "γsh";
            }
        }

        /// <summary>
        /// Maps a code to the material overstrength symbol. EN1993AnnexE and ANSI both show Ry, the
        /// former with subscript markup. ASIFCEC3 and every unlisted code share γov.
        /// </summary>
        private static string StringSeismicOV(CodeType currentCode)
        {
            switch (currentCode)
            {
                case CodeType.EN1993AnnexE:
                    return ProtocolHelpers.WriteSubscriptValue("R", "y");

                case CodeType.ANSI:
                    return "Ry";

                case CodeType.AISC16:
                    return "Φom";

                case CodeType.ASIFCEC3:
                    return "γov";

                default:
                    return "γov";
            }
        }

        /// <summary>
        /// Returns html-string of resistance factor regarding problem's EN1993AnnexE American sub-code.
        /// </summary>
        /// <param name="currentSubCode">Current EN1993AnnexE American sub-code.</param>
        /// <returns>The problem's resistance factor.</returns>
        private static string StringAmericanSubcodeSf(AmericanSubcode currentSubCode)
        {
            // LRFD sub-codes give Φ, ASD sub-codes give Ω, and any other sub-code gives a dash.
            switch (currentSubCode)
            {
                case AmericanSubcode.ANSI360LRFD:
                    return "Φ";
                case AmericanSubcode.ANSI360ASD:
                    return "Ω";
                case AmericanSubcode.AISC14LRFD:
                    return "Φ";
                case AmericanSubcode.AISC14ASD:
                    return "Ω";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Returns html-string of a overstrength factor regarding problem's EN1993AnnexE American sub-code.
        /// </summary>
        /// <param name="currentSubCode">Current EN1993AnnexE American sub-code.</param>
        /// <returns>The problem's overstrength factor.</returns>
        private static string StringAmericanSubcodeSeismicOV(AmericanSubcode currentSubCode)
        {
            // LRFD sub-codes show the subscripted Ry alone. ASD sub-codes show Ry and αs joined by
            // a slash. Any other sub-code gives a dash.
            switch (currentSubCode)
            {
                case AmericanSubcode.ANSI360LRFD:
                case AmericanSubcode.AISC14LRFD:
                    string gammaOVHtml = ProtocolHelpers.WriteSubscriptValue("R", "y");
                    return $"{gammaOVHtml}";
                case AmericanSubcode.ANSI360ASD:
                case AmericanSubcode.AISC14ASD:
                    string phiOVHtml = ProtocolHelpers.WriteSubscriptValue("R", "y");
                    string separator = "/";
                    string phiSHtml = ProtocolHelpers.WriteSubscriptValue("α", "s");
                    return $"{phiOVHtml}{separator}{phiSHtml}";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Defines the columns for the plate results table. Fire analysis gets a fixed set that
        /// includes the fire temperature. Other checks get the name, an optional material column, a
        /// yield column chosen by code and check type, thickness and load case, then stress,
        /// strain, contact stress, an elastic-limit column for FE only, and check status. For
        /// example, EN1993AnnexE under CBFE with one material yields Name, Thickness, Loads, σEd,
        /// εPl, σc,Ed and CheckStatus.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetPlateResultsTableColDef(ConnItemReportModel model, int materialCount)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;
            StressConverter stressConverter = new StressConverter();
            StrainConverter strainConverter = new StrainConverter();
            PLConverter plConverter = new PLConverter();
            ThicknessUnitConverter thicknessConverter = new ThicknessUnitConverter();
            CheckStatusConverter cellStatusConverter = new CheckStatusConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            IList<TableColumnDefinition> list = new List<TableColumnDefinition>();

            CheckValueConverter passedCheckConverter = new CheckValueConverter();
            CoeffConverter coefConverter = new CoeffConverter();
            TemperatureConverter temperatureConverter = new TemperatureConverter();

            CultureInfo cultureInfo = model.RequiredCulture;

            BooleanToOkWarningStringConverter booleanConv = new BooleanToOkWarningStringConverter();

            list.Add(new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), specialCharactersConverter));

            // In fire analysis materialCount is ignored, the material column is always shown, and
            // no check-status column is added.
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FIRE)
            {

                list.Add(new TableColumnDefinition("MaterialName", resources.GetString("MaterialCaption", cultureInfo), specialCharactersConverter));

                list.Add(new TableColumnDefinition("Thickness", resources.GetString("ThicknessCaption", cultureInfo), thicknessConverter));

                // The fire layout adds FireTemperature through TemperatureConverter and always
                // shows MaterialFy with the per-code yield symbol.
                list.Add(new TableColumnDefinition("FireTemperature", "θ", temperatureConverter));
                list.Add(new TableColumnDefinition("MaterialFy", GetYieldStrengthShortCut(model.GetCodeType()), stressConverter));
                list.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
                list.Add(new TableColumnDefinition("MaxStress", "σ", stressConverter));
                list.Add(new TableColumnDefinition("MaxStrain", ProtocolHelpersCs.WriteSubscriptValue("ε", "Pl"), passedCheckConverter));
                list.Add(new TableColumnDefinition("ContactStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "c,Ed"), stressConverter));

            }
            else
            {
                // The material column appears once plates use more than one distinct material, and
                // always for EN1993AnnexK.
                if (materialCount > 1 || model.GetCodeType() == CodeType.EN1993AnnexK)
                {
                    list.Add(new TableColumnDefinition("MaterialName", resources.GetString("MaterialCaption", cultureInfo), specialCharactersConverter));
                }

                // ASIFCEC3 shows MaterialFy under the Ry symbol returned by
                // GetYieldStrengthShortCut.
                if (model.GetCodeType() == CodeType.ASIFCEC3)
                {
                    list.Add(new TableColumnDefinition("MaterialFy", GetYieldStrengthShortCut(model.GetCodeType()), stressConverter));
                }
                else if (model.GetCodeType() == CodeType.EN1993AnnexA)
                {
                    // EN1993AnnexA under CBFE shows the MaterialFyGammaOv value under f plus a γsh
                    // column. Otherwise it shows the plain MaterialFy under f.
                    if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                    {
                        list.Add(new TableColumnDefinition("MaterialFyGammaOv", "f", stressConverter));
                        list.Add(new TableColumnDefinition("Gammash", ProtocolHelpersCs.WriteSubscriptValue("γ", "sh"), coefConverter));
                    }
                    else
                    {
                        list.Add(new TableColumnDefinition("MaterialFy", "f", stressConverter));
                    }
                }
                else if (model.GetCodeType() == CodeType.EN1993AnnexK)
                {
                    // EN1993AnnexK uses the fyd caption in both cases. It binds MaterialFyGammaOv
                    // plus γsh under CBFE, and MaterialDesignFy otherwise.
                    if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE)
                    {
                        list.Add(new TableColumnDefinition("MaterialFyGammaOv", ProtocolHelpersCs.WriteSubscriptValue("f", "yd"), stressConverter));
                        list.Add(new TableColumnDefinition("Gammash", ProtocolHelpersCs.WriteSubscriptValue("γ", "sh"), coefConverter));
                    }
                    else
                    {
                        list.Add(new TableColumnDefinition("MaterialDesignFy", ProtocolHelpersCs.WriteSubscriptValue("f", "yd"), stressConverter));
                    }
                }
                else if (model.GetCodeType() == CodeType.EN1993AnnexJ)
                {
                    // not taking into account the EC3 spec - always using normal fy
                    list.Add(new TableColumnDefinition("MaterialFy", "f", stressConverter));
                }
                else if (!((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CBFE && model.GetCodeType() == CodeType.EN1993AnnexE))
                {
                    // Reached for any remaining code. EN1993AnnexE under CBFE gets no yield column
                    // here, while its yield values appear in the design-data table as Fy and
                    // Fy,FEM.
                    list.Add(new TableColumnDefinition("MaterialFy", GetYieldStrengthShortCut(model.GetCodeType()), stressConverter));
                }

                // Thickness and load case follow the yield column in every non-fire layout.
                list.Add(new TableColumnDefinition("Thickness", resources.GetString("ThicknessCaption", cultureInfo), thicknessConverter));
                list.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));

                // tableColumnDefinitionCollection refers to the same list object, so adding item
                // to it appends to list right after LoadCase.
                IList<TableColumnDefinition> tableColumnDefinitionCollection = list;
                TableColumnDefinition item;

                // The four codes with a plain σ caption (ASIFCEC3 and EN1993 annexes A, K and J)
                // match the inline explanation in AddResTablePlate. Every other code gets σEd.
                if (!model.GetCodeType().Equals(CodeType.ASIFCEC3)
                    && !model.GetCodeType().Equals(CodeType.EN1993AnnexA)
                    && !model.GetCodeType().Equals(CodeType.EN1993AnnexK)
                    && !model.GetCodeType().Equals(CodeType.EN1993AnnexJ))
                {
                    item = new TableColumnDefinition(
                        "MaxStress",
                        ProtocolHelpersCs.WriteSubscriptValue("σ", "Ed"),
                        stressConverter);
                }
                else
                {
                    item = new TableColumnDefinition("MaxStress", "σ", stressConverter);
                }

                tableColumnDefinitionCollection.Add(item);

                list.Add(new TableColumnDefinition("MaxStrain", ProtocolHelpersCs.WriteSubscriptValue("ε", "Pl"), passedCheckConverter));
                list.Add(new TableColumnDefinition("ContactStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "c,Ed"), stressConverter));

                // The null-conditional operator makes an editor that is not a repository compare
                // unequal to FE, so the column is simply left out. The ElasticCaption column shows
                // LimitCheckStatus through the OK/warning converter.
                if ((model.Editor as IConnectionDataRepository)?.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FE)
                {
                    list.Add(new TableColumnDefinition("LimitCheckStatus", resources.GetString("ElasticCaption", cultureInfo), booleanConv));
                }

                // Check status is the last column in every non-fire layout.
                list.Add(new TableColumnDefinition("CheckStatus", resources.GetString("CheckStatus", cultureInfo), cellStatusConverter));
            }

            return list;
        }

        /// <summary>
        /// Defines the columns for the local-deformation table: name, d0, load case, δ, δlim, the
        /// ratio δ/d0, and check status.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetPlateDeformationResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            CheckValueConverter passedCheckConverter = new CheckValueConverter();
            PLConverter plConverter = new PLConverter();
            ThicknessUnitConverter thicknessConverter = new ThicknessUnitConverter();
            CheckStatusConverter cellStatusConverter = new CheckStatusConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();


            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), specialCharactersConverter));
            // Csize, MaxDeformation and LimitDeformation pass through the same PLConverter
            // instance.
            lst.Add(new TableColumnDefinition("Csize", ProtocolHelpersCs.WriteSubscriptValue("d", "0"), plConverter));
            lst.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("MaxDeformation", "δ", plConverter));
            lst.Add(new TableColumnDefinition("LimitDeformation", ProtocolHelpersCs.WriteSubscriptValue("δ", "lim"), plConverter));
            // The ratio is shown through CheckValueConverter, as other pass/fail values are,
            // rather than as a length.
            lst.Add(new TableColumnDefinition("MaxDeformationRatio", ProtocolHelpersCs.WriteSubscriptValue("δ/d", "0"), passedCheckConverter));
            lst.Add(new TableColumnDefinition("CheckStatus", resources.GetString("CheckStatus", cultureInfo), cellStatusConverter));
            return lst;
        }

        /// <summary>
        /// Writes the buckling section only for the RC analysis check. In that case the header is
        /// always written, followed by a table or, when there are no buckling results, a bold note.
        /// </summary>
        public static void AddResTableBuckling(StringBuilder sb, ConnItemReportModel model)
        {
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.RC)
            {
                IList<BucklingCheckData> bucklings = model.Bucklings;
                ResourceManager resman = Properties.Resources.ResourceManager;
                string tableId = "ResTable_Buckling_" + Guid.NewGuid().ToString();
                string header = resman.GetString("Buckling", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
                if (bucklings.Any())
                {
                    // Unlike the other tables in this class, UseAlternatingRowBackground is left
                    // unset here.
                    string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(bucklings, GetBucklingResultsTableColDef(model.RequiredCulture)), model.RequiredCulture).ToHtmlString();
                    sb.Append(colDefTable);
                }
                else
                {
                    // The note is the localized BucklingNotCalculated string wrapped in div and
                    // strong tags.
                    sb.AppendLine(string.Format("<div><strong>{0}</strong></div>", resman.GetString("BucklingNotCalculated", model.RequiredCulture)));
                }
            }
        }

        /// <summary>
        /// ShapeInx has no converter and is passed unconverted. BuckligLoadCoefficient goes through
        /// CoeffConverter under the Factor caption.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetBucklingResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            StraightConverter straightConverter = new StraightConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            CoeffConverter coeffConverter = new CoeffConverter();

            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("ShapeInx", resources.GetString("ShapeCaption", cultureInfo), null));
            lst.Add(new TableColumnDefinition("BuckligLoadCoefficient", resources.GetString("Factor", cultureInfo), coeffConverter));
            return lst;
        }


        /// <summary>
        /// Writes the bending-stiffness section when model.StiffnesessBending has rows. It contains
        /// a main table, a secant-stiffness table built from the same rows, the symbol explanation
        /// in the chosen mode, and one moment-stiffness diagram per row.
        /// </summary>
        public static void AddResTableStiffness(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            IList<StiffnessChekData> StiffnesessBending = model.StiffnesessBending;
            if (StiffnesessBending.Any())
            {
                ResourceManager resman = Properties.Resources.ResourceManager;
                string tableId = "ResTable_StiffnessBending_" + Guid.NewGuid().ToString();
                string header = resman.GetString("StiffnesBending", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
                string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(StiffnesessBending, GetStiffnessBendingResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                sb.Append(colDefTable);
                // Both tables take the same StiffnessChekData rows; only the column set differs,
                // with GetSecantStiffnessBendingResultsTableColDef supplying the secant columns.
                string secantTableId = "ResTable_SecantStiffnessBending_" + Guid.NewGuid().ToString();
                string secantHeader = resman.GetString("Sjs", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, secantHeader, secantTableId, false, false, model.RequiredCulture));
                string secantTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(StiffnesessBending, GetSecantStiffnessBendingResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                sb.Append(secantTable);

                // Inline mode lists Mj,Rd, Sj,ini, Sj,s, Φ, Φc, Sj,R and Sj,P, the symbols used as
                // captions in the two tables above.
                if(model.Setup.Explanation && model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.EverySectionSeperate)
                {
                    string headerId = "ChapterHeader" + Guid.NewGuid().ToString();
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resman.GetString("Explanation", model.RequiredCulture), headerId, false, false, model.RequiredCulture));

                    sb.AppendLine("<table class=\"nogrid\">");
                    ConnReportHelper.AppendTableLine(sb,
                        ProtocolHelpersCs.WriteSubscriptValue("M", "j,Rd"),
                        resman.GetString("MjRd", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S",
                        "j,ini"), resman.GetString("Sjini", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S",
                        "j,s"), resman.GetString("Sjs", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Φ",
                        ""), resman.GetString("Rotdef", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Φc",
                        ""), resman.GetString("Fic", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S",
                        "j,R"), resman.GetString("Sjr", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S",
                        "j,P"), resman.GetString("Sjp", model.RequiredCulture));
                    sb.AppendLine("</table>");
                }

                // Summarized mode skips registration when explanationTable is null. Otherwise the
                // seven stiffness symbols are each added at most once.
                if (model.Setup.Explanation && model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.SummarizedAtTheEnd && explanationTable != null)
                {
                    if (!explanationTable.Contains(ExplanationTableItem.Mjrd))
                        explanationTable.Add(ExplanationTableItem.Mjrd);
                    if (!explanationTable.Contains(ExplanationTableItem.Sjini))
                        explanationTable.Add(ExplanationTableItem.Sjini);
                    if (!explanationTable.Contains(ExplanationTableItem.Sjs))
                        explanationTable.Add(ExplanationTableItem.Sjs);
                    if (!explanationTable.Contains(ExplanationTableItem.Fi))
                        explanationTable.Add(ExplanationTableItem.Fi);
                    if (!explanationTable.Contains(ExplanationTableItem.Sjr))
                        explanationTable.Add(ExplanationTableItem.Sjr);
                    if (!explanationTable.Contains(ExplanationTableItem.Sjp))
                        explanationTable.Add(ExplanationTableItem.Sjp);
                    if (!explanationTable.Contains(ExplanationTableItem.Fic))
                        explanationTable.Add(ExplanationTableItem.Fic);

                }
                // Diagram files reuse the main table's id, e.g.
                // ResTable_StiffnessBending_<guid>1.png for the first row.
                int i = 1;
                foreach (var stiffData in model.StiffnesessBending)
                {
                    var fn = Path.Combine(model.OutputDir, tableId + i.ToString() + ".png");
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                              delegate
                                              {

                                                  SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter presenter = new SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter();
                                                  CartesianChartModel cModel = null;

                                                  // Only the My and Mz components get a chart. For
                                                  // these, the delegate also overwrites the captured
                                                  // header, so the caption below names the component,
                                                  // e.g. "My - ϕy". The caption line sees that value
                                                  // because Dispatcher.Invoke is synchronous.
                                                  switch (stiffData.ComponentId)
                                                  {
                                                      case StiffnessChekData.LoadComponent.My:
                                                          header = "My - ϕy";
                                                          cModel = StiffnessChartModelFactory.CreateMomentStiffnessDiagram("", stiffData);
                                                          break;
                                                      case StiffnessChekData.LoadComponent.Mz:
                                                          header = "Mz - ϕz";
                                                          cModel = StiffnessChartModelFactory.CreateMomentStiffnessDiagram("", stiffData);
                                                          break;
                                                      // For any other component cModel stays null, no PNG
                                                      // is drawn, and header keeps its previous value.
                                                      // That value is the chapter title for the first row,
                                                      // or the last component label set.
                                                      default:
                                                          break;
                                                  }

                                                  if (cModel != null)
                                                  {
                                                      presenter.CreateChart(cModel);
                                                      DrawControlIntoPNGCommand.Execute(new DrawControlIntoPNGCommandArg { FileName = fn, Control = presenter.GetViewport(), Height = 400, Width = 600 });
                                                  }


                                              }));

                    // The img tag and caption are written for every row, whether or not a chart
                    // was drawn.
                    sb.Append(String.Format("<img src=\"{0}\" alt=\"\" />\r\n", Path.GetFileName(fn)));
                    // The StiffnessDiagram resource is formatted with the current header, then a
                    // comma and the row's load case are added.
                    sb.AppendFormat("<br /><span>{0}</span> <br/>", (string.Format(Properties.Resources.StiffnessDiagram, header) + ", " + stiffData.LoadCase));
                    i++;
                }
            }

        }

        /// <summary>
        /// Defines the main bending-table columns: name, component, load case, Mj,Rd, Sj,ini, Φc,
        /// length L, the limits Sj,R and Sj,P, and the classification. The stiffness values share
        /// one STIF_FG_AngleConverter instance.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetStiffnessBendingResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            BendMomentConverter bendMomentConverter = new BendMomentConverter();
            RotationConverter rotationConverter = new RotationConverter();
            STIF_FG_AngleConverter stiffnessAngleConverter = new STIF_FG_AngleConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();

            GLConverter glConverter = new GLConverter();


            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("Component", resources.GetString("ComponentShort", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("NMjrd", "Mj,Rd", bendMomentConverter));
            lst.Add(new TableColumnDefinition("Sjini", "Sj,ini", stiffnessAngleConverter));
            lst.Add(new TableColumnDefinition("RyzCapacity", "Φc", rotationConverter));
            lst.Add(new TableColumnDefinition("TheoreticalLength", "L", glConverter));
            lst.Add(new TableColumnDefinition("KyzLimitRigid", "Sj,R", stiffnessAngleConverter));
            lst.Add(new TableColumnDefinition("KyzLimitPinned", "Sj,P", stiffnessAngleConverter));
            lst.Add(new TableColumnDefinition("KyzClassification", resources.GetString("ClassificationShort", cultureInfo), specialCharactersConverter));
            return lst;
        }


        /// <summary>
        /// Defines the secant-table columns: name, component and load case, then M, Sjs and Φ read
        /// from Myz, Kyz and Ryz.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetSecantStiffnessBendingResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            BendMomentConverter bendMomentConverter = new BendMomentConverter();
            RotationConverter rotationConverter = new RotationConverter();
            STIF_FG_AngleConverter stiffnessAngleConverter = new STIF_FG_AngleConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            GLConverter glConverter = new GLConverter();


            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("Component", resources.GetString("ComponentShort", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("Myz", "M", bendMomentConverter));
            lst.Add(new TableColumnDefinition("Kyz", "Sjs", stiffnessAngleConverter));
            lst.Add(new TableColumnDefinition("Ryz", "Φ", rotationConverter));
            return lst;
        }




        /// <summary>
        /// Writes the axial-stiffness section when model.StiffnesessAxial has rows: one table, then
        /// one diagram per row. It follows the same file-naming and dispatcher pattern as
        /// AddResTableStiffness.
        /// </summary>
        public static void AddResTableStiffnessAxial(StringBuilder sb, ConnItemReportModel model)
        {
            IList<StiffnessChekData> StiffnesessAxial = model.StiffnesessAxial;
            if (StiffnesessAxial.Any())
            {
                ResourceManager resman = Properties.Resources.ResourceManager;
                string tableId = "ResTable_StiffnessAxial_" + Guid.NewGuid().ToString();
                string header = resman.GetString("StiffnessAxial", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, header, tableId, false, false, model.RequiredCulture));
                string colDefTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(StiffnesessAxial, GetStiffnessAxialResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
                sb.Append(colDefTable);

                int i = 1;
                foreach (var stiffData in model.StiffnesessAxial)
                {
                    var fn = Path.Combine(model.OutputDir, tableId + i.ToString() + ".png");
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                              delegate
                                              {

                                                  SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter presenter = new SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter();
                                                  CartesianChartModel cModel = null;

                                                  // Only the N component produces a chart. Here header
                                                  // is set to "N - δ" and also passed to the factory
                                                  // as the chart title, whereas the bending charts get
                                                  // an empty title.
                                                  switch (stiffData.ComponentId)
                                                  {
                                                      case StiffnessChekData.LoadComponent.N:
                                                          header = "N - δ";
                                                          cModel = StiffnessChartModelFactory.CreateNormalForceStiffnessDiagram(header, stiffData);
                                                          break;
                                                      default:
                                                          break;
                                                  }

                                                  if (cModel != null)
                                                  {
                                                      presenter.CreateChart(cModel);
                                                      DrawControlIntoPNGCommand.Execute(new DrawControlIntoPNGCommandArg { FileName = fn, Control = presenter.GetViewport(), Height = 400, Width = 600 });
                                                  }


                                              }));

                    // Every row gets an img tag and caption. For a non-N row, the caption reuses
                    // whatever header held before.
                    sb.Append(String.Format("<img src=\"{0}\" alt=\"\" />\r\n", Path.GetFileName(fn)));
                    sb.AppendFormat("<br /><span>{0}</span> <br/>", (string.Format(Properties.Resources.StiffnessDiagram, header) + ", " + stiffData.LoadCase));
                    i++;
                }
            }
        }

        /// <summary>
        /// Defines the axial columns: name, component, load case, N, Nj,Rd, dx and St.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetStiffnessAxialResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resources = Properties.Resources.ResourceManager;

            ForceConverter forceConverter = new ForceConverter();
            PLConverter plConverter = new PLConverter();
            STIF_F_GConverter stiffnessForceConverter = new STIF_F_GConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();

            var lst = new List<TableColumnDefinition>();
            lst.Add(new TableColumnDefinition("Name", resources.GetString("Name", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("Component", resources.GetString("Component", cultureInfo), specialCharactersConverter));
            lst.Add(new TableColumnDefinition("LoadCase", resources.GetString("Loads", cultureInfo), specialCharactersConverter));
            // Nx and NMjrd share ForceConverter. Dx uses PLConverter and Kx uses
            // STIF_F_GConverter.
            lst.Add(new TableColumnDefinition("Nx", "N", forceConverter));
            lst.Add(new TableColumnDefinition("NMjrd", "Nj,Rd", forceConverter));
            lst.Add(new TableColumnDefinition("Dx", "dx", plConverter));
            lst.Add(new TableColumnDefinition("Kx", "St", stiffnessForceConverter));
            return lst;
        }

    }
}
