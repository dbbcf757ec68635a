/*
 * Builds an HTML check report for a continuous purlin with several bays of differing spans, and
 * saves it through the base class under OutputFileName. GenerateReport first stores the input data
 * in a field, because WriteNotes has no data parameter and reads that field. It then writes the
 * page header and branches on the Toggle value to a full or a reduced body. Both bodies open with
 * the same sections: country code, material, the configuration description and the sandwich-panel
 * pictures. They then differ in how results are shown: the full body has one compact table of
 * per-bay ratios, while the reduced body has per-bay force tables and charts for two groups of
 * load situations. Both close with critical combinations, a reference table and notes.
 */
namespace Instances
{
    using CI;
    using CI.Graph2D;
    using GALVENO.Results;
    using CI.SceneDrw2D;
    using Pelvilor.CalcController;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.CalcController.Purlins;
    using Pelvilor.Common;
    using Pelvilor.Common.Html;
    using Pelvilor.Common.Report;
    using Pelvilor.DataModel;
    using CountryCode = Pelvilor.DataModel.CountryCode;
    using Pelvilor.DataModel.Profiles;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.Purlins.Report;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using Resources = Pelvilor.Resources.Properties;

    /// <summary>
    /// Derives from PurlinsReportBuilderBase, which supplies Culture, OutputDir, OutputFileName,
    /// Save, GetString, ToString, UnitSymbol, GenerateImage and the shared chapter writers called
    /// below.
    /// </summary>
    internal class VariableSpanReportBuilder : PurlinsReportBuilderBase
    {
        /// <summary>
        /// Each of these strings serves twice: as the resource key for a chapter title and as the
        /// anchor id given to ChapterHeader and BeginChapterContent. Changing one value therefore
        /// changes both the title lookup and the id.
        /// </summary>
        private const string CombiDescription = "CombiDescription";
        private const string Criteria = "Criteria";
        private const string Dimensions = "Dimensions";
        private const string CheckResults = "CheckResults";
        private const string CheckResultsUDP = "CheckResultsUDP";
        private const string CheckResultsWUPL = "CheckResultsWUPL";
        private const string SendwichPanel = "SendwichPanel";

        /// <summary>
        /// Holds the input of the last GenerateReport call. It is null until that call assigns it,
        /// so WriteNotes must not run before GenerateReport has set it.
        /// </summary>
        private VariableSpanData data;

        /// <summary>
        /// Passes the output directory and culture to the base class. Every resource lookup and
        /// image path below depends on these two values.
        /// </summary>
        public VariableSpanReportBuilder(string outputDir, CultureInfo culture)
            : base((outputDir), culture)
        {
        }

        /// <summary>
        /// Writes the whole document into one StringBuilder and returns whatever Save returns.
        /// default(Toggle) selects the full body and Toggle.Set selects the reduced body. Any other
        /// Toggle value leaves only the header, the header-footer table and the closing tags in the
        /// file.
        /// </summary>
        public string GenerateReport(VariableSpanData data,
            IList<TypeOfLoadCase> usedLoadCases,
            IList<Pelvilor.CalcController.Checks.CombinationCritical> criticalCombinations,
            ICheckResults checkResults,
            IFemResultsService femResultsService,
            Toggle reportType,
            IUserInfo userInfo,
            ProjectInfo projectInfo,
            Pelvilor.Common.IProject project)
        {
            // Assigned before any writing starts, because the notes chapter reached from either
            // body reads the field rather than a parameter.
            this.data = data;
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(HtmlHelper.BeginHtml());
            sb.AppendLine(HtmlHelper.Head(StringTable.DecodeString(21820), Culture));
            sb.AppendLine(HtmlHelper.BeginBody());

            // The header is built from user, project info, project and the project note. It opens
            // a header-footer table that wraps the whole body and is closed only after the switch.
            string headerContent = CreateHeader(userInfo, projectInfo, project, data.ProjectNote);
            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(headerContent));
            // Only the full body uses BayResultReader with checkResults directly. Only the reduced
            // body uses femResultsService, for its charts.
            switch (reportType)
            {
                case default(Toggle):
                    WriteFullReport(data, usedLoadCases, criticalCombinations, checkResults, sb);
                    break;
                case Toggle.Set:
                    WriteReducedReport(data, usedLoadCases, criticalCombinations, checkResults, femResultsService, sb);
                    break;
            }

            sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
            sb.AppendLine(HtmlHelper.EndBody());
            sb.AppendLine(HtmlHelper.EndHtml());

            string content = sb.ToString();

            // The finished markup is written only once, here, after every section has been
            // appended.
            return Save(content, OutputFileName);
        }

        #region full report - overload

        /// <summary>
        /// Turns a ratio into a percentage with one decimal, for example 0.8734 becomes 87.34,
        /// rounds to 87.3 and prints "87.3". A value equal to 11111111 prints the ResultFail
        /// resource text instead. ToString("0.0") is given no provider, so the decimal separator
        /// follows the thread's current culture, not the Culture property.
        /// </summary>
        private static string GetPowerStringFull(double value)
        {
            if (value.IsEqual(11111111))
            {
                return Resources.Resources.ResultFail;
            }
            return Math.Round(value * 100, 1).ToString("0.0");
        }

        /// <summary>
        /// Gives the same result as GetPowerStringFull: the sentinel 11111111 maps to ResultFail,
        /// and any other value is multiplied by 100, rounded to one decimal and formatted with the
        /// current culture.
        /// </summary>
        private static string GetPowerStringReduced(double value)
        {
            if (value.IsEqual(11111111))
            {
                return Resources.Resources.ResultFail;
            }
            var pow = Math.Round(value * 100, 1);
            return pow.ToString("0.0");
        }

        /// <summary>
        /// Writes the compact body. It has the title, country code and material line, then the
        /// configuration chapter and the panel pictures. A single results table has one column per
        /// bay, followed by a pass/fail verdict with remarks, the critical combinations, the
        /// reference table and the notes.
        /// </summary>
        private void WriteFullReport(VariableSpanData data,
          IList<TypeOfLoadCase> usedLoadCases,
          IList<Pelvilor.CalcController.Checks.CombinationCritical> criticalCombinations,
          ICheckResults checkResults,
          StringBuilder sb)
        {
            sb.AppendLine(
                HtmlHelper.Header1(Resources.Resources.ResourceManager.GetString("VariableSpanReport_CheckReport",
                    this.Culture)));
            this.WriteCountryCode(data.CountryCode, sb);
            // Fy is taken from the Z-profile table of the selected country code and passed to the
            // base class to produce the material sentence.
            sb.AppendFormat("<p>{0}</p>", this.GetMaterialFullText(data.CountryCode, ProfilesZ.GetInstance(data.CountryCode).Fy));

            sb.AppendLine(HtmlHelper.ChapterHeader(2,
                Resources.Resources.ResourceManager.GetString(CombiDescription,
                    this.Culture), CombiDescription, false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(CombiDescription, false));
            this.WriteDescriptionCriteria(data, sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            this.WritePictures(data, checkResults, sb);
            // Starts empty and stays empty until it is handed to the critical-combinations report
            // and to GetExtremeCombinationCriticals at the end of this method.
            IList<int> indexes = new List<int>();
            sb.AppendLine(HtmlHelper.ChapterHeader(2,
                Resources.Resources.ResourceManager.GetString(CheckResults,
                    this.Culture), CheckResults, false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(CheckResults, false));
            // The bay count drives every loop and array size in this table. If it is zero, the
            // arrays are empty and the later Max calls throw InvalidOperationException.
            int num = data.NumberOfBays;

            // The four parallel arrays are indexed by bay. Slot 0 holds the ULS ratio, slot 1 the
            // SLS ratio, slot 2 the deformation and slot 3 a direction sign for the arrow drawn
            // next to SLS values.
            List<double[]> values = new List<double[]>
            {
                new double[num], new double[num], new double[num], new double[num]
            };
            string[] remarks = new string[num];
            for (int i = 0; i < num; i++)
            {
                string remark;
                string critDetail;
                // Only the remark is kept. The critical-combination detail that the same call
                // returns is ignored in the compact table.
                values[0][i] = BayResultReader.GetUlsRatio(i, checkResults, out remark, out critDetail);
                values[1][i] = BayResultReader.GetSlsRatio(i, checkResults);
                bool inverse;
                values[2][i] = BayResultReader.GetDeformation(i, checkResults, out inverse);

                // Encodes the inverse flag as +1 or -1, the form GetContentWithDeflectionArrow
                // takes for choosing the arrow direction.
                values[3][i] = inverse ? 1 : -1;
                remarks[i] = remark;
            }

            sb.AppendLine(HtmlHelper.BeginTable());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The header row holds a fixed "Bay" cell followed by the bay numbers 1 to num, so bay
            // index i appears under the number i + 1.
            sb.Append("<th>Bay</th>");
            for (int i = 0; i < num; i++)
            {
                sb.AppendFormat("<th>{0}</th>", (i + 1));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The first body row holds the ULS percentages. It is left open here so that the
            // closing EndTableRow after the if block can finish it when the SLS rows are skipped.
            sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("ReportUsedProfile", Culture) + StringTable.DecodeString(41698));
            for (int i = 0; i < num; i++)
            {
                sb.AppendFormat("<td>{0}</td>", GetPowerStringFull(values[0][i]));
            }
            // For accidental load situations the SLS ratio and deflection rows are left out, and
            // the table ends after the ULS row.
            if (VariableSpanDataTools.IsAccidental(data.LoadSituation) == false)
            {
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("VariableSpanReport_Result_Power_SLS2", Culture) + StringTable.DecodeString(41698));
                for (int i = 0; i < num; i++)
                {
                    sb.AppendFormat("<td>{0}</td>", GetContentWithDeflectionArrow(GetPowerStringFull(values[1][i]), values[3][i], true));
                }

                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("ReportDeflection", Culture));
                for (int i = 0; i < num; i++)
                {
                    // The deformation is multiplied by 1000 and rounded to one decimal before
                    // display, so 0.01234 shows as 12.3. The same direction sign as the SLS row
                    // picks the arrow.
                    sb.AppendFormat("<td>{0}</td>", GetContentWithDeflectionArrow(Math.Round(values[2][i] * 1000, 1), values[3][i], true));
                }
            }
            // Closes whichever row is open at this point: the ULS row in accidental cases,
            // otherwise the deflection row.
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            double maxUlsBays = values[0].Max();
            // In accidental situations the SLS maximum is forced to 0, so only the ULS ratios
            // decide the verdict.
            double maxDeflBays = (VariableSpanDataTools.IsAccidental(data.LoadSituation) == true) ? 0 : values[1].Max();
            // Remarks repeated across bays are listed once, and bays without a remark contribute
            // nothing.
            remarks = remarks.Distinct().Where(o => !string.IsNullOrEmpty(o)).ToArray();

            sb.AppendLine(HtmlHelper.BeginTable(StringTable.DecodeString(41872)));

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The report fails when the larger of the worst ULS and worst SLS ratio is greater
            // than 1 according to IsGreater. For example, ULS 0.95 and SLS 1.02 give Fail, while
            // 0.95 and 0.80 give Pass.
            sb.AppendFormat("<td>{0}</td>", ((Math.Max(maxUlsBays, maxDeflBays).IsGreater(1) == true
                ? Resources.Resources.ResourceManager.GetString("VariableSpanReport_Result_Fail",
                    Culture)
                : Resources.Resources.ResourceManager.GetString("VariableSpanReport_Result_Pass", Culture))));

            sb.AppendLine(HtmlHelper.EndTableRow());
            // Each remaining remark becomes its own row under the verdict, in the order of first
            // appearance across the bays.
            if (remarks.Any())
            {
                foreach (var str in remarks)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat("<td>{0}</td>", str);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
            }
            sb.AppendLine(HtmlHelper.EndTable());
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            // The page break puts the critical-combinations section on a new page.
            sb.AppendLine(HtmlHelper.PageBreak);
            sb.AppendLine(HtmlHelper.NewLine);

            var criticalCombinationsReport = new CriticalCombinationsReport();
            // Operator precedence makes this read as follows. With snow accumulation on, the
            // report is accidental when case 1 is allowed and enabled, or when case 2 is allowed
            // and enabled. With accumulation off, only case 1, allowed and enabled, counts.
            criticalCombinationsReport.IsAccidental = data.IsSnowAccumulation && (VariableSpanDataTools.CanBeAccidental1(data) && data.IsSnowLoadAcc_1 || VariableSpanDataTools.CanBeAccidental2(data) && data.IsSnowLoadAcc_2) || data.IsSnowAccumulation == false && VariableSpanDataTools.CanBeAccidental1(data) && data.IsSnowLoadAcc_1;
            criticalCombinationsReport.Altitude = data.SnowData.Altitude;
            criticalCombinationsReport.CriticalCombinationsIndex = indexes;
            // Receives the same, still empty, indexes list that was assigned to
            // CriticalCombinationsIndex on the line above.
            criticalCombinationsReport.CriticalCombinationsSimple = CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, criticalCombinations, indexes, true);
            var reportData = criticalCombinationsReport;

            // The shared base-class chapter lists the chosen combinations together with the load
            // cases actually used.
            this.WriteCombiDescriptionChapter(data.CountryCode, reportData, data.CombinationsAndLoadCases, usedLoadCases, sb, false);

            sb.AppendLine(HtmlHelper.NewLine);

            // The reference table gets a chapter body with the Criteria id but no chapter header
            // of its own.
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(Criteria, false));

            this.WriteNormaDexcrption(data.CountryCode, sb);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            sb.AppendLine(HtmlHelper.NewLine);
            // The notes come last. In this class they are produced by the WriteNotes override,
            // which reads the data field.
            this.WriteNotesChapter(sb);
        }

        /// <summary>
        /// Draws panel pictures only when flange stability is restricted by Purline or DoubleMW;
        /// for any other restriction nothing is written. checkResults is used as
        /// ICheckResultsVariableSpan, so it must implement that interface when one of those two
        /// restrictions applies.
        /// </summary>
        private void WritePictures(VariableSpanData data, ICheckResults checkResults, StringBuilder sb)
        {
            if ((data.PurlinStability == StabilityRestriction.Purline) || (data.PurlinStability == StabilityRestriction.DoubleMW))
            {
                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("ReportPurlineFlangeStability"), ReportBuilderBase.Picture, false, false, Culture));
                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.BeginChapterContent(ReportBuilderBase.Picture, false));

                // Builds one ProfileResult per distinct key of the sandwich-panel results. The key
                // becomes the profile name and the value becomes its panel.
                IDictionary<string, ProfileResult> profile_sandwich_assigment = new Dictionary<string, ProfileResult>();
                foreach (var profileRes in (checkResults as ICheckResultsVariableSpan).SandwichPanelResults)
                {
                    // If a key repeats, the first entry wins and later ones are skipped, so Add
                    // never throws for a duplicate key.
                    if (!profile_sandwich_assigment.ContainsKey(profileRes.Key))
                    {
                        ProfileResult ass = new ProfileResult();
                        ass.Name = profileRes.Key;
                        ass.SandwichPanel = profileRes.Value;
                        profile_sandwich_assigment.Add(profileRes.Key, ass);
                    }
                }
                SandwichPanelData type;

                // The restriction selects which panel data set is described: PUR data for Purline,
                // and MW data for DoubleMW.
                if (data.PurlinStability == StabilityRestriction.Purline)
                {
                    type = data.SandwichPanelDataPUR;
                }
                else
                {
                    type = data.SandwichPanelDataMW;
                }

                this.WriteSandwichPanels(type, data.PurlinStability, sb, profile_sandwich_assigment.Values);

                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
            }
        }

        #endregion

        #region reduced report - overload
        /// <summary>
        /// Writes the detailed body. The front sections match the full body, but every results
        /// section runs only when checkResults is non-null. Without results the document ends with
        /// the configuration, the pictures and the notes.
        /// </summary>
        private void WriteReducedReport(VariableSpanData data,
         IList<TypeOfLoadCase> usedLoadCases,
         IList<CombinationCritical> criticalCombinations,
         ICheckResults checkResults,
         IFemResultsService femResultsService,
         StringBuilder sb)
        {
            // Passed to WriteCheckResult and then to the critical-combinations report, in that
            // order.
            IList<int> indexes = new List<int>();

            sb.AppendLine(
                HtmlHelper.Header1(Resources.Resources.ResourceManager.GetString("VariableSpanReport_CheckReport",
                    this.Culture)));
            this.WriteCountryCode(data.CountryCode, sb);
            sb.AppendFormat("<p>{0}</p>", this.GetMaterialFullText(data.CountryCode, ProfilesZ.GetInstance(data.CountryCode).Fy));
            sb.AppendLine(HtmlHelper.ChapterHeader(2,
                Resources.Resources.ResourceManager.GetString(CombiDescription,
                    this.Culture), CombiDescription, false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(CombiDescription, false));
            this.WriteDescriptionCriteria(data, sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            this.WritePictures(data, checkResults, sb);

            // Without check results there are no force tables, charts, combinations or references,
            // only the trailing line break and the notes.
            if (checkResults != null)
            {
                sb.AppendLine(HtmlHelper.PageBreak);

                sb.AppendLine(HtmlHelper.ChapterHeader(2,
                    Resources.Resources.ResourceManager.GetString(CheckResults,
                        this.Culture), CheckResults, false, false, this.Culture));
                // Writes the two utilization chapters, one for ULS-type situations and one for
                // deflection situations, each with a table and a chart.
                this.WriteCheckResult(data, checkResults, femResultsService, indexes, sb);

                sb.AppendLine(HtmlHelper.PageBreak);
                sb.AppendLine(HtmlHelper.NewLine);

                var criticalCombinationsReport = new CriticalCombinationsReport();
                // Same accidental rule as in the full report: accumulation on allows case 1 or
                // case 2, and accumulation off allows case 1 only.
                criticalCombinationsReport.IsAccidental = data.IsSnowAccumulation && (VariableSpanDataTools.CanBeAccidental1(data) && data.IsSnowLoadAcc_1 || VariableSpanDataTools.CanBeAccidental2(data) && data.IsSnowLoadAcc_2) || data.IsSnowAccumulation == false && VariableSpanDataTools.CanBeAccidental1(data) && data.IsSnowLoadAcc_1;
                criticalCombinationsReport.Altitude = data.SnowData.Altitude;
                criticalCombinationsReport.CriticalCombinationsIndex = indexes;
                criticalCombinationsReport.CriticalCombinationsSimple = CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, criticalCombinations, indexes, true);
                var reportData = criticalCombinationsReport;
                this.WriteCombiDescriptionChapter(data.CountryCode, reportData, data.CombinationsAndLoadCases, usedLoadCases, sb, false);

                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.BeginChapterContent(Criteria, false));

                this.WriteNormaDexcrption(data.CountryCode, sb);

                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
            }

            sb.AppendLine(HtmlHelper.NewLine);

            this.WriteNotesChapter(sb);
        }

        #region bays - overload

        /// <summary>
        /// Picks the snow value shown in the configuration table. AccidentalSnow1 shows
        /// SnowLoadAcc1, ExtremeWind shows 0, and every other situation shows SnowLoad.
        /// </summary>
        private double GetSnowLoad(VariableSpanData data)
        {
            switch (data.LoadSituation)
            {
                case LoadSituationType.AccidentalSnow1:
                    return data.SnowLoadAcc1;
                case LoadSituationType.ExtremeWind:
                    return 0;
                default:
                    return data.SnowLoad;
            }
        }

        /// <summary>
        /// Returns the snow-load label, with a subscript a1 appended only for AccidentalSnow1, so
        /// the label matches the value GetSnowLoad returns.
        /// </summary>
        private string GetS(VariableSpanData data)
        {
            string s = Resources.Resources.ResourceManager.GetString("ReportSnowLoad", Culture);
            if (data.LoadSituation == LoadSituationType.AccidentalSnow1)
                s += HtmlHelper.SubscriptValue("a", "1");
            return s;
        }

        /// <summary>
        /// Writes the configuration table. Each row is built from label/value cell pairs. Rows pad
        /// with empty cells where a country lacks a value, so that rows line up. Below it, an
        /// optional table lists snow drifts at the first and last bay.
        /// </summary>
        private void WriteResultBays(VariableSpanData data, StringBuilder sb)
        {
            // Computed once here. It zeroes wind uplift, imposed load and wind pressure in the
            // table for accidental load situations.
            var isAccidental = VariableSpanDataTools.IsAccidental(data.LoadSituation);
            string s = Resources.Resources.ResourceManager.GetString("ReportVariableSpanConfigurationTitle", Culture);
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th colspan='4'>{0}</th>", s);
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("ReportPurlineSpacing", Culture));
            // The cell under the ReportPurlineSpacing label shows NumberOfBays.
            sb.AppendFormat("<td>{0}</td>", data.NumberOfBays);
            sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("ReportDeadLoad",
                            Culture));
            sb.AppendFormat("<td>{0}</td>", ToString(data.DeadLoad, UnitConverters.SurfaceLoadConverter, "0", true));
            sb.AppendFormat("<td>{0}</td>",
                Resources.Resources.ResourceManager.GetString("ReportSpanDataVariableSpanNormalForce", Culture) + StringTable.DecodeString(30941));
            double force;
            // When normal force is switched off, 0 is printed instead of the stored NormalForce
            // value.
            if (data.IsNormalForce)
            {
                force = data.NormalForce;
            }
            else
            {
                force = 0;
            }

            sb.AppendFormat("<td>{0}</td>", ToString(force, UnitConverters.ForceConverter, "0", true));

            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>",
                Resources.Resources.ResourceManager.GetString("SpaceBetweenLoaded", Culture));
            // The load width is converted with the GL length converter. The surface loads in this
            // table use the surface-load converter with format "0".
            sb.AppendFormat("<td>{0}</td>", ToString(data.LoadWidth, UnitConverters.GLConverter));
            {
                sb.AppendFormat("<td>{0}</td>",
                    Resources.Resources.ResourceManager.GetString("ReportSupplementaryLoad", Culture));
                sb.AppendFormat("<td>{0}</td>",
                    ToString(data.SupplementaryLoad, UnitConverters.SurfaceLoadConverter, "0", true));
            }

            {
                sb.AppendFormat("<td>{0}</td>",
                    Resources.Resources.ResourceManager.GetString(StringTable.DecodeString(8439), Culture));
                // The wind uplift value prints as 0 in accidental situations, whatever
                // data.WindUplift holds.
                sb.AppendFormat("<td>{0}</td>",
                    ToString(isAccidental ? 0 : data.WindUplift, UnitConverters.SurfaceLoadConverter, "0", true));
            }

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            {
                sb.AppendFormat("<td>{0}</td>",
                    Resources.Resources.ResourceManager.GetString("ReportFlangeStability",
                        Culture));
                // Flange stability text and imposed-load label both come from base-class helpers:
                // the first depends on the stability restriction, the second on the country code.
                sb.AppendFormat("<td>{0}</td>",
                    this.GetFlangeStability(data.PurlinStability));
                sb.AppendFormat("<td>{0}</td>",
                    this.GetImposedLoadName(data.CountryCode));
                sb.AppendFormat("<td>{0}</td>",
                    ToString(
                        isAccidental
                            ? 0
                            : data.ImposedLoad, UnitConverters.SurfaceLoadConverter, "0", true));
            }
            {
                sb.AppendFormat("<td>{0}</td>",
                    Resources.Resources.ResourceManager.GetString("ReportWindPressure", Culture));
                sb.AppendFormat("<td>{0}</td>",
                    ToString(isAccidental ? 0 : data.WindPressure, UnitConverters.SurfaceLoadConverter, "0", true));
            }

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            {
                sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("ReportRoofPitch", Culture));
                sb.AppendFormat("<td>{0}</td>", ToString(data.RoofAngle, UnitConverters.AngleConverter));
            }

            // Non-US reports show the snow label and value chosen by GetS and GetSnowLoad. US
            // reports put the second imposed load in the same two cells.
            if (data.CountryCode != CountryCode.US)
            {
                sb.AppendFormat("<td>{0}</td>",
                    this.GetS(data));
                sb.AppendFormat("<td>{0}</td>",
                    ToString(GetSnowLoad(data), UnitConverters.SurfaceLoadConverter, "0", true));
            }
            else
            {
                sb.AppendFormat("<td>{0}</td>",
                    this.GetString("ReportRoofImposedLoad2"));
                sb.AppendFormat("<td>{0}</td>",
                    ToString(data.ImposedLoad2, UnitConverters.SurfaceLoadConverter, "0", true));
            }

            // The drift flag is shown only outside De and US. It reads true only when accumulation
            // is on and the situation is not Deflection. The other countries get two empty cells
            // so the row keeps its width.
            if (data.CountryCode != CountryCode.De && data.CountryCode != CountryCode.US)
            {
                {
                    sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("VariableSpanReport_SnowLoadDrift1", Culture));
                    sb.AppendFormat("<td>{0}</td>", GetBooleanValue(data.IsSnowAccumulation && ((data.LoadSituation != LoadSituationType.Deflection))));
                }
            }
            else
            {
                sb.Append("<td></td>");
                sb.Append("<td></td>");
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            {
                sb.AppendFormat("<td>{0}</td>",
                    Resources.Resources.ResourceManager.GetString("ReportDeflectionLimit", Culture));
                // Printed as a fraction, so a DeflectionLimit of 200 shows as "1/200".
                sb.AppendFormat("<td>{0}</td>",
                    $"1/{ToString(data.DeflectionLimit, "0")}");

                // The accidental snow 1 pair appears only when case 1 is allowed and enabled;
                // otherwise this row holds just the deflection-limit pair.
                if (VariableSpanDataTools.CanBeAccidental1(data) && data.IsSnowLoadAcc_1)
                {
                    sb.AppendFormat("<td>{0}</td>", Resources.Resources.ResourceManager.GetString("ReportSnowLoad1", Culture));
                    sb.AppendFormat("<td>{0}</td>", ToString(data.SnowLoadAcc1, UnitConverters.SurfaceLoadConverter, "0", true));
                }
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            // De and US get an extra row with the second deflection limit. US labels it for
            // extreme wind and De for accidental snow, and four empty cells pad the row.
            if (data.CountryCode == CountryCode.De || data.CountryCode == CountryCode.US)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                {
                    sb.AppendFormat("<td>{0}</td>",
                        GetString(data.CountryCode == CountryCode.US
                            ? "DeflectionLimitExtremeWindLoad"
                            : "DeflectionLimitAccidentalSnowLoad"));
                    sb.AppendFormat("<td>{0}</td>",
                        $"1/{ToString(data.DeflectionLimit2, "0")}");
                    sb.Append("<td></td>");
                    sb.Append("<td></td>");
                    sb.Append("<td></td>");
                    sb.Append("<td></td>");
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
            // The drift table needs three conditions at once: accumulation on, at least one drift
            // flag set, and a load situation other than Deflection.
            if (data.IsSnowAccumulation)
            {
                if (this.IsDriftsDataPresent(data))
                {
                    if (data.LoadSituation != LoadSituationType.Deflection)
                    {
                        sb.AppendLine(HtmlHelper.NewLine);
                        sb.AppendLine(HtmlHelper.Header4(Resources.Resources.ResourceManager.GetString("VariableSpanReport_SnowLoadDriftHeading", Culture)));
                        sb.AppendLine(HtmlHelper.BeginTable("idDriftsTable"));
                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        // The unit symbols are looked up once and reused in every column header of
                        // the drift table.
                        object sLocal1Symbol = UnitSymbol(UnitConverters.SurfaceLoadConverter);
                        object lengthSymbol = UnitSymbol(UnitConverters.GLConverter);

                        sb.AppendFormat("<th class='line'>{0}</th>",
                        Resources.Resources.ResourceManager.GetString("ReportPurlineSpacing",
                        Culture));

                        // The first two data columns hold the ordinary drift value and length. The
                        // accidental pairs that follow are added per case only when that case has
                        // a drift flag and its load switch set.
                        sb.AppendFormat("<th class='line'>{0}&nbsp;[{1}]</th>",
                        HtmlHelper.SubscriptValue(StringTable.DecodeString(42411), StringTable.DecodeString(42414)),
                        sLocal1Symbol);

                        sb.AppendFormat("<th class='line'>{0}&nbsp;[{1}]</th>", "l", lengthSymbol);
                        if ((VariableSpanDataTools.CanBeAccidental1(data) && (data.IsSnowDriftsAcc1Left && data.IsSnowLoadAcc_1)) || (data.IsSnowDriftsAcc1Right && data.IsSnowLoadAcc_1))
                        {
                            sb.AppendFormat("<th class='line'>{0}&nbsp;[{1}]</th>", HtmlHelper.SubscriptValue(StringTable.DecodeString(42411), "1"), sLocal1Symbol);
                            sb.AppendFormat("<th class='line'>{0}&nbsp;[{1}]</th>", HtmlHelper.SubscriptValue("l", StringTable.DecodeString(42420)), lengthSymbol);
                        }

                        if ((VariableSpanDataTools.CanBeAccidental2(data) && data.IsSnowDriftsAcc2Left && data.IsSnowLoadAcc_2) || (data.IsSnowDriftsAcc2Right && data.IsSnowLoadAcc_2))
                        {
                            sb.AppendFormat("<th class='line'>{0}&nbsp;[{1}]</th>", HtmlHelper.SubscriptValue(StringTable.DecodeString(42411), StringTable.DecodeString(42423)), sLocal1Symbol);
                            sb.AppendFormat("<th class='line'>{0}&nbsp;[{1}]</th>", HtmlHelper.SubscriptValue("l", StringTable.DecodeString(42432)), lengthSymbol);
                        }

                        sb.AppendLine(HtmlHelper.EndTableRow());
                        sb.AppendLine(HtmlHelper.BeginTableBody());

                        // A left row is written when any left drift flag is set. It is labelled
                        // with bay 1 and drift data belong only to the first and last bay.
                        if (data.IsSnowDriftsLeft || data.IsSnowDriftsAcc1Left || data.IsSnowDriftsAcc2Left)
                        {
                            sb.AppendLine(HtmlHelper.BeginTableRow());
                            sb.AppendFormat("<td class='line'>{0}</td>", 1);
                            // When no ordinary left drift exists, two empty cells hold its place
                            // so the accidental columns stay aligned with the header.
                            if (data.IsSnowDriftsLeft)
                            {
                                sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsLeft.Value, UnitConverters.SurfaceLoadConverter, "0", false));
                                sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsLeft.Length, UnitConverters.GLConverter, "0", false));
                            }
                            else
                            {
                                sb.AppendFormat("<td class='line'>{0}</td>", "");
                                sb.AppendFormat("<td class='line'>{0}</td>", "");
                            }

                            if (VariableSpanDataTools.CanBeAccidental1(data))
                            {
                                // If only the right side has a case 1 drift, the left row still
                                // gets two blanks, because the header added that column pair.
                                if (data.IsSnowDriftsAcc1Left && data.IsSnowLoadAcc_1)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc1Left.Value, UnitConverters.SurfaceLoadConverter, "0", false));
                                    sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc1Left.Length, UnitConverters.GLConverter, "0", false));
                                }
                                else if (data.IsSnowDriftsAcc1Right && data.IsSnowLoadAcc_1)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                }
                            }

                            // The same alignment rule as case 1 holds for case 2: real values when
                            // the left drift is set, blanks when only the right side set the
                            // header pair.
                            if (VariableSpanDataTools.CanBeAccidental2(data))
                            {
                                if (data.IsSnowDriftsAcc2Left && data.IsSnowLoadAcc_2)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc2Left.Value, UnitConverters.SurfaceLoadConverter, "0", false));
                                    sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc2Left.Length, UnitConverters.GLConverter, "0", false));
                                }
                                else if (data.IsSnowDriftsAcc2Right && data.IsSnowLoadAcc_2)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                }
                            }

                            sb.AppendLine(HtmlHelper.EndTableRow());
                        }

                        // The right row is labelled with NumberOfBays, that is, the last bay.
                        if (data.IsSnowDriftsRight || data.IsSnowDriftsAcc1Right || data.IsSnowDriftsAcc2Right)
                        {
                            sb.AppendLine(HtmlHelper.BeginTableRow());
                            sb.AppendFormat("<td class='line'>{0}</td>", data.NumberOfBays);
                            if (data.IsSnowDriftsRight)
                            {
                                sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsRight.Value, UnitConverters.SurfaceLoadConverter, "0", false));
                                sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsRight.Length, UnitConverters.GLConverter, "0", false));
                            }
                            else
                            {
                                sb.AppendFormat("<td class='line'>{0}</td>", "");
                                sb.AppendFormat("<td class='line'>{0}</td>", "");
                            }

                            if (VariableSpanDataTools.CanBeAccidental1(data))
                            {
                                // For case 1 on the right, a set right flag prints values only if
                                // the load switch is on. Blanks are written only when the right
                                // flag is off and the left flag and switch are on.
                                if (data.IsSnowDriftsAcc1Right)
                                {
                                    if (data.IsSnowLoadAcc_1)
                                    {
                                        sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc1Right.Value, UnitConverters.SurfaceLoadConverter, "0", false));
                                        sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc1Right.Length, UnitConverters.GLConverter, "0", false));
                                    }
                                }
                                else if ((data.IsSnowDriftsAcc1Left) && data.IsSnowLoadAcc_1)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                }
                            }

                            if (VariableSpanDataTools.CanBeAccidental2(data))
                            {
                                // For case 2 on the right, values are printed when the right drift
                                // and the load switch are set, and blanks when only the left side
                                // set the header pair.
                                if (data.IsSnowDriftsAcc2Right && data.IsSnowLoadAcc_2)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc2Right.Value, UnitConverters.SurfaceLoadConverter, "0", false));
                                    sb.AppendFormat("<td class='line'>{0}</td>", ToString(data.SnowDriftsAcc2Right.Length, UnitConverters.GLConverter, "0", false));
                                }
                                else if (data.IsSnowDriftsAcc2Left && data.IsSnowLoadAcc_2)
                                {
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                    sb.AppendFormat("<td class='line'>{0}</td>", "");
                                }
                            }

                            sb.AppendLine(HtmlHelper.EndTableRow());
                        }
                        sb.AppendLine(HtmlHelper.EndTableBody());

                        sb.AppendLine(HtmlHelper.EndTable());
                    }
                }
            }
        }

        /// <summary>
        /// True when any of the six drift flags is set: ordinary, accidental 1 or accidental 2, on
        /// either side.
        /// </summary>
        private bool IsDriftsDataPresent(VariableSpanData data)
        {
            if (data.IsSnowDriftsLeft || data.IsSnowDriftsRight || data.IsSnowDriftsAcc1Left || data.IsSnowDriftsAcc1Right || data.IsSnowDriftsAcc2Left || data.IsSnowDriftsAcc2Right)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the configuration chapter body. It contains the load table, the per-bay
        /// reinforcement table, a fixed block of markup with localized texts, a static image and
        /// the total weight line. The string-table fragments wrap the resource texts, so their
        /// concatenation order forms the markup.
        /// </summary>
        private void WriteDescriptionCriteria(VariableSpanData data, StringBuilder sb)
        {
            this.WriteResultBays(data, sb);
            sb.AppendLine(HtmlHelper.NewLine);
            this.WriteBayReinforcementsInfo(data, sb);
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(StringTable.DecodeString(44002));
            sb.AppendLine(StringTable.DecodeString(44013) + GetString(StringTable.DecodeString(44026)) + StringTable.DecodeString(44047));
            sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(44074)));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(44109) + GetString(StringTable.DecodeString(44186)) + StringTable.DecodeString(24474));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(44205) + GetString(StringTable.DecodeString(44286)) + StringTable.DecodeString(24474));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(44301) + GetString(StringTable.DecodeString(44382)) + StringTable.DecodeString(24474));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.AppendLine(StringTable.DecodeString(29850));

            // The image is copied from embedded resources into the output directory only when the
            // file is absent, so later reports reuse the existing file.
            string imagePath = Path.Combine(OutputDir, StringTable.DecodeString(44397));
            if (!File.Exists(imagePath))
            {
                HtmlHelper.WriteAsPng(Tundra2.GetResourceManager().GetObject(StringTable.DecodeString(44430), Culture), imagePath);
            }
            sb.AppendLine(HtmlHelper.Image(StringTable.DecodeString(44397), null, null));
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.NewLine);

            // Sums the second item of each per-bay weight tuple and rounds to one decimal, for
            // example 12.32 + 20.51 = 32.83 prints as 32.8. The result is inserted into a
            // localized format string.
            double weight = VariableSpanDataTools.GetWeightOfBays(data).Sum(o => o.Item2);
            string weightText = string.Format(Resources.Resources.ResourceManager.GetString(StringTable.DecodeString(44455), Culture), Math.Round(weight, 1)) + StringTable.DecodeString(44492);
            sb.AppendLine(HtmlHelper.BoldSpan(weightText));
            sb.AppendLine(HtmlHelper.NewLine);
        }

        #endregion

        #region Reinforcements and Bay configuration - overload

        /// <summary>
        /// Writes one table row per actual bay with profile, length, width, overlap pitches,
        /// struts, strut type and end reinforcement. The overlap and strut lists are indexed by the
        /// same bay index, so they must have at least as many entries as the bay list.
        /// </summary>
        private void WriteBayReinforcementsInfo(VariableSpanData data, StringBuilder sb)
        {
            List<VariableSpan> listOfBays = VariableSpanDataTools.GetActualBays(data);
            IList<VariableSpan> overlapsList = VariableSpanDataTools.GetOverlaps(listOfBays, data.OverlapsType);
            IList<VariableSpan> localStrutsList = VariableSpanDataTools.GetNumberOfStruts(data);
            StrutType strutType = VariableSpanDataTools.GetStrutType(data);

            var nBays = listOfBays.Count;
            var bays = new List<object>(nBays);

            for (int i = 0; i < nBays; i++)
            {
                VariableSpan bay = listOfBays[i];
                VariableSpan overlap = overlapsList[i];
                VariableSpan localStrut = localStrutsList[i];
                // Defaults used for bays without reinforcement: a string-table name, and NaN for
                // both length and position.
                var reinforcementName = StringTable.DecodeString(20926);
                double reinforcementLength = double.NaN;
                double reinforcementPosition = double.NaN;
                // Only the first and last bays can carry reinforcement. With a single bay, only
                // the first-bay branch runs.
                if (i == 0)
                {
                    // The first bay is expected to be a VariableSpanFirst. Any other type makes
                    // the cast yield null and the Reinforcement access throw.
                    var firstSpan = bay as VariableSpanFirst;
                    if (firstSpan.Reinforcement != null)
                    {
                        reinforcementName = firstSpan.Reinforcement;
                        reinforcementPosition = 0;
                        // Reinforcement starts at the left end and stops 0.1 short of the right
                        // overlap, so a 6.0 bay with OverlapEnd 0.6 gets length 6.0 - 0.6 - 0.1 =
                        // 5.3.
                        reinforcementLength = bay.Length - overlap.OverlapEnd - 0.1;
                    }
                }
                else if (i == nBays - 1)
                {
                    var lastSpan = bay as VariableSpanLast;
                    if (lastSpan.Reinforcement != null)
                    {
                        reinforcementName = lastSpan.Reinforcement;
                        // Reinforcement begins 0.1 past the left overlap and runs to the bay end,
                        // so with OverlapBeg 0.6 and length 6.0 the position is 0.7 and the length
                        // is 5.3.
                        reinforcementPosition = overlap.OverlapBeg + 0.1;
                        reinforcementLength = bay.Length - reinforcementPosition;
                    }
                }

                // The property names of this anonymous object match the first argument of each
                // TableColumnDefinition below, so a rename must change both places.
                var item = new
                {
                    Number = i + 1,
                    Profile = bay.Profile,
                    BayLength = bay.Length,
                    BayWidth = data.LoadWidth,
                    P1 = overlap.OverlapBeg,
                    P2 = overlap.OverlapEnd,
                    LI = localStrut.Struts,
                    ST = strutType,
                    Reinforcement = reinforcementName,
                    ReinforcementLength = reinforcementLength,
                    ReinforcementPosition = reinforcementPosition
                };

                bays.Add(item);
            }

            // Columns that pass UnitConverters.GLConverter get unit conversion. The bay number,
            // profile, strut count, strut type and reinforcement name do not.
            TableColumnDefinition[] columnDefinitions = new TableColumnDefinition[]
            {
                new TableColumnDefinition("Number", Resources.Resources.ResourceManager.GetString("ReportPurlineSpacing", Culture) + "(n)"){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("Profile", Resources.Resources.ResourceManager.GetString("ReportPurlineProfile", Culture)){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("BayLength", Resources.Resources.ResourceManager.GetString("VariableSpanReportTable_Column_BayLength", Culture), UnitConverters.GLConverter){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("BayWidth", Resources.Resources.ResourceManager.GetString("ReportBayWidth", Culture), UnitConverters.GLConverter){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("P1", Resources.Resources.ResourceManager.GetString("ReportPitch", Culture) + "P1", UnitConverters.GLConverter){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("P2", Resources.Resources.ResourceManager.GetString("ReportPitch", Culture) + "P2", UnitConverters.GLConverter){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("LI", Resources.Resources.ResourceManager.GetString("ReportNoStruts", Culture)){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("ST", Resources.Resources.ResourceManager.GetString("ReportStrutTypeInput", Culture)){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("Reinforcement", Resources.Resources.ResourceManager.GetString("ReportReinforcement", Culture)){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("ReinforcementLength", Resources.Resources.ResourceManager.GetString("ReportReinforcementLength", Culture), UnitConverters.GLConverter){HorizontalAlignmentHeader = HorizontalAlignment.Stretch},
                new TableColumnDefinition("ReinforcementPosition", Resources.Resources.ResourceManager.GetString("ReportReiforcemenPosition", Culture), UnitConverters.GLConverter){HorizontalAlignmentHeader = HorizontalAlignment.Stretch}
            };

            var simpleTable = new SimpleTable(bays, columnDefinitions);
            simpleTable.UseAlternatingRowBackground = true;

            sb.AppendLine(HtmlHelper.Header4(Resources.Resources.ResourceManager.GetString("BayReinforcementConfiguration", Culture)));
            sb.AppendLine(HtmlHelper.SimpleTable(simpleTable, Culture));
        }

        #endregion

        #region norm desciption - overload

        /// <summary>
        /// Writes the table of referenced standards. Every row repeats a country-dependent code in
        /// its second cell.
        /// </summary>
        private void WriteNormaDexcrption(CountryCode countryCode, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<th>{0}</th>", Resources.Resources.ResourceManager.GetString("ReportReference", Culture));
            sb.AppendFormat("<th colspan='2'>{0}</th>", Resources.Resources.ResourceManager.GetString("ReportName", Culture));
            sb.AppendFormat("<th colspan='2'>{0}</th>", Resources.Resources.ResourceManager.GetString(StringTable.DecodeString(43031), Culture));

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableBody());

            string district;
            // At, Cz, GB and Pl map to fixed codes and Sk takes its code from the string table.
            // Every other country leaves the column empty.
            switch (countryCode)
            {
                case CountryCode.At:district = "deu";
                    break;
                case CountryCode.Cz:district = "cze";
                    break;
                case CountryCode.GB:district = "gbr";
                    break;
                case CountryCode.Pl:district = "pol";
                    break;
                case CountryCode.Sk:district = StringTable.DecodeString(43198);
                    break;
                default:district = string.Empty;
                    break;
            }

            string dinEn = Resources.Resources.ResourceManager.GetString("ReportDINEN", Culture);

            // Each AppendTableLine call writes one row from four values. Several format strings
            // contain no placeholder, so dinEn has no effect on those rows.
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}-2", dinEn), district, "2000", "ECCS No. 125 2006 - Steel plate shear walls" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}-1", dinEn), district, "Eurocode 3: Design of steel structures Part 1-1: General rules and rules for buildings", "2005" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}-1", dinEn), district, "", "2000" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ECCS No. 87 1995", dinEn), district, "European Recommendations for Steel Construction - Buckling of Steel Shells", "1995" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("EAL", dinEn), district, "Zásady prokazovania stability a únosnosti sendvičových panelov", "" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}", dinEn), district, "Eurokody: Zásady navrhování konstrukcí a zatížení", "7/2004" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}-1", dinEn), district, "", "2006" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}-1", dinEn), district, "", "1/2007" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("DASt Richtlinie 016", dinEn), district, "Bemessung von Sandwich-Scheiben", "1999" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}-1", dinEn), district, "", "1/2005" });
            // An all-empty row separates the first group of references from the second.
            HtmlHelper.AppendTableLine(sb, new object[] { string.Empty, string.Empty, string.Empty, string.Empty });
            // In the second group the country code is joined with descriptive text inside a single
            // cell, so the row keeps four cells.
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}", dinEn), district + " Bemessung und Konstruktion von Stahlbauten", "7/2004", "" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}", dinEn), district + " Bemessung und Konstruktion von Stahlbauten", "7/2007", "" });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format("ČSN&nbsp;{0}", dinEn), district + " Bemessung und Konstruktion von Stahlbauten", "3/2013", StringTable.DecodeString(43899) });
            HtmlHelper.AppendTableLine(sb, new object[] { string.Format(StringTable.DecodeString(43932), dinEn), district + " Bemessung und Konstruktion von Stahlbauten", StringTable.DecodeString(43943), StringTable.DecodeString(43968) });
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        #endregion

        #endregion

        #region check result - overload

        /// <summary>
        /// Writes two utilization chapters with the same layout, one after the other on separate
        /// pages. The first chapter covers fundamental, extreme snow, accidental snow 1 and extreme
        /// wind situations. The second covers deflection and special deflection situations. Each
        /// chapter has a maxima table followed by a bay chart.
        /// </summary>
        private void WriteCheckResult(VariableSpanData data,
            ICheckResults results,
            IFemResultsService femResultsService,
            IList<int> details,
            StringBuilder sb)
        {
            LoadSituationType[] loadSituationTypes = new LoadSituationType[]
            {
                LoadSituationType.FundamentalStandard, LoadSituationType.ExtremeSnow, LoadSituationType.AccidentalSnow1, LoadSituationType.ExtremeWind
            };

            sb.AppendLine(HtmlHelper.ChapterHeader(3, Resources.Resources.ResourceManager.GetString("VariableSpanReport_Check_Utilization", Culture), "_3_1", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent("_3_1", false));
            // Collects the bay results of the listed situations, and these rows feed the first
            // maxima table.
            IList<ICheckResultsBay> maxResultsBaysInOverall = CheckResultsHelper.GetMaxResultsBy(results, loadSituationTypes);

            // Fetched once from the input data and reused for both chapters.
            var combinationCriticals = VariableSpanController.GetCriticalCombinations(data);

            WriteMaxes(data, combinationCriticals, maxResultsBaysInOverall, results, sb, loadSituationTypes);

            sb.AppendLine(StringTable.DecodeString(45903));

            sb.AppendLine(HtmlHelper.Header3(Resources.Resources.ResourceManager.GetString("ReportResultBayResults", Culture)));

            sb.AppendLine(GetGraphResultBays(data, results, femResultsService, loadSituationTypes));

            sb.AppendLine(StringTable.DecodeString(29850));

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            sb.AppendLine(HtmlHelper.PageBreak);

            // Reassigned so that the same variable drives the second chapter's result lookup,
            // table and chart.
            loadSituationTypes = new LoadSituationType[]
            {
                LoadSituationType.Deflection, LoadSituationType.DeflectionSpecial
            };

            sb.AppendLine(HtmlHelper.ChapterHeader(3, Resources.Resources.ResourceManager.GetString("VariableSpanReport_Check_Utilization", Culture), "_3_2", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent("_3_2", false));

            maxResultsBaysInOverall = CheckResultsHelper.GetMaxResultsBy(results, loadSituationTypes);
            WriteMaxes(data, combinationCriticals, maxResultsBaysInOverall, results, sb, loadSituationTypes);

            sb.AppendLine(StringTable.DecodeString(29770));

            sb.AppendLine(HtmlHelper.Header3(Resources.Resources.ResourceManager.GetString("ReportResultBayResults", Culture)));

            sb.AppendLine(GetGraphResultBays(data, results, femResultsService, loadSituationTypes));

            sb.AppendLine(StringTable.DecodeString(29850));
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
        }

        /// <summary>
        /// Draws shear, moment and deflection along the whole purlin into one image file and
        /// returns an img tag for it. Axis 2 holds shear, axis 1 moment and axis 0 deflection. The
        /// x coordinate is a running offset plus each section's Dx, so bays are drawn end to end.
        /// </summary>
        private string GetGraphResultBays(VariableSpanData data, ICheckResults checkResults, IFemResultsService femResultsService, params LoadSituationType[] loads)
        {
            // The concrete CheckResults type is needed for CombiResults and FemResults, which the
            // interface does not expose here.
            var femCheckResults = checkResults as Pelvilor.CalcController.CheckResults;
            MultipleDataGraph2DRegular graph = new MultipleDataGraph2DRegular();
            GraphPresenter10000.MultipleDataGraph2D baseGraph = graph;
            baseGraph.Settings.SizeTextFunction = 2.8;
            baseGraph.Settings.SizeTextLeftAxe = 2.8;
            baseGraph.Settings.SizeTextStaniceni = 2.8;
            baseGraph.Settings.SizePenMain = 4;
            baseGraph.Settings.TypeHatch = TypeHatch.Full;
            baseGraph.Settings.TypeStationing = TypeStationing.Sections;
            baseGraph.Settings.ExLeftAxe = false;
            baseGraph.Settings.Extrem = ResultsExtreme.Local;
            baseGraph.Settings.TypeSectionExtreme = SectionExtreme.Local;
            baseGraph.Settings.OneScale = false;

            SingleDataGraph2D10000 axe = null;
            IFemSectionResults section = null;
            IList<IFemBaysResults> forces = new List<IFemBaysResults>();
            bool hasDeflection = false;

            // A combination contributes force data only if it has a ULS part, its situation is in
            // the requested list, and FEM forces exist under its critical-combination index. Each
            // collected IFemBaysResults becomes one curve, numbered by its position in forces.
            foreach (ICheckResultsCombi combi in femCheckResults.CombiResults)
            {
                if (combi.Combination.Uls != null
                    && loads.Contains(combi.Combination.Uls.LoadSituation)
                    && femCheckResults.FemResults.Forces.ContainsKey(combi.Combination.Uls.IndexOfCombinationCritical))
                {
                    foreach (IFemBaysResults bayForces in femCheckResults.FemResults.Forces[combi.Combination.Uls.IndexOfCombinationCritical].Data)
                    {
                        forces.Add(bayForces);
                    }
                }
            }

            int numberOfBays = data.NumberOfBays;
            double offset = 0;
            if (forces.Any())
            {
                // Every collected case must contain DataBay entries for all NumberOfBays bays.
                for (int bay = 0; bay < numberOfBays; bay++)
                {
                    MinMax moment = new MinMax();
                    MinMax momentStart = new MinMax();
                    MinMax momentEnd = new MinMax();
                    MinMax shearStart = new MinMax();
                    MinMax shearEnd = new MinMax();
                    for (int caseIndex = 0; caseIndex < forces.Count; caseIndex++)
                    {
                        IFemBayResults bayResults = forces[caseIndex].DataBay[bay];
                        for (int sectionIndex = 0; sectionIndex < bayResults.Sections.Count; sectionIndex++)
                        {
                            section = bayResults.Sections[sectionIndex];
                            // The moment is read from Values[0][4] and the shear from Values[0][2]
                            // of the section.
                            float momentValue = section.Values[0][4];
                            float shearValue = section.Values[0][2];

                            PointGraph2D point = default(PointGraph2D);
                            point.Set(offset + section.Dx, momentValue, 1, false, null);
                            // AddValue returns the point index within the curve. MinMax records it
                            // together with the case so that the extreme point can be flagged
                            // later.
                            int momentIndex = graph.AddValue(1, caseIndex, point);
                            moment.Evaluate(momentIndex, momentValue, caseIndex);

                            point = default(PointGraph2D);
                            point.Set(offset + section.Dx, shearValue, 1, false, null);
                            int shearIndex = graph.AddValue(2, caseIndex, point);

                            // The first section of a bay feeds the start extremes and the last
                            // section feeds the end extremes. A bay with a single section counts
                            // only as a start.
                            if (sectionIndex == 0)
                            {
                                momentStart.Evaluate(momentIndex, momentValue, caseIndex);
                                shearStart.Evaluate(shearIndex, shearValue, caseIndex);
                            }
                            else if (sectionIndex == bayResults.Sections.Count - 1)
                            {
                                momentEnd.Evaluate(momentIndex, momentValue, caseIndex);
                                shearEnd.Evaluate(shearIndex, shearValue, caseIndex);
                            }
                        }
                    }

                    // Flags the points that carry value labels: whole-bay moment extremes and end
                    // extremes when their index is above 0, and start extremes when it is exactly
                    // 0.
                    axe = graph.GetDataGraph2DAxe(1);
                    if (moment.MinSec > 0)
                    {
                        axe.Function[moment.MinCaseInx].Points[moment.MinSec].ExLabels = true;
                    }
                    if (moment.MaxSec > 0)
                    {
                        axe.Function[moment.MaxCaseInx].Points[moment.MaxSec].ExLabels = true;
                    }
                    if (momentStart.MinSec == 0)
                    {
                        axe.Function[momentStart.MinCaseInx].Points[momentStart.MinSec].ExLabels = true;
                    }
                    if (momentStart.MaxSec == 0)
                    {
                        axe.Function[momentStart.MaxCaseInx].Points[momentStart.MaxSec].ExLabels = true;
                    }
                    if (momentEnd.MinSec > 0)
                    {
                        axe.Function[momentEnd.MinCaseInx].Points[momentEnd.MinSec].ExLabels = true;
                    }
                    if (momentEnd.MaxSec > 0)
                    {
                        axe.Function[momentEnd.MaxCaseInx].Points[momentEnd.MaxSec].ExLabels = true;
                    }

                    axe = graph.GetDataGraph2DAxe(2);
                    if (shearStart.MinSec >= 0)
                    {
                        axe.Function[shearStart.MinCaseInx].Points[shearStart.MinSec].ExLabels = true;
                    }
                    if (shearStart.MaxSec >= 0)
                    {
                        axe.Function[shearStart.MaxCaseInx].Points[shearStart.MaxSec].ExLabels = true;
                    }
                    if (shearEnd.MinSec >= 0)
                    {
                        axe.Function[shearEnd.MinCaseInx].Points[shearEnd.MinSec].ExLabels = true;
                    }
                    if (momentEnd.MaxSec >= 0)
                    {
                        axe.Function[shearEnd.MaxCaseInx].Points[shearEnd.MaxSec].ExLabels = true;
                    }

                    // Advances by the Dx of the last section visited. When that section lies at
                    // the bay end, bays of 5.0 and 6.0 give the second bay a start at x = 5.0.
                    offset += section == null ? 0 : section.Dx;
                }
            }

            IList<ICheckResultsCombi> combis = new List<ICheckResultsCombi>();
            Combination deformationCombination = null;
            // Collects result combinations for every requested situation. It also keeps the first
            // SLS combination, over all situations in order, that has FEM deformations stored.
            foreach (LoadSituationType load in loads)
            {
                ICheckResultsCombi[] loadResults = CheckResultsHelper.GetResultsBy(checkResults, load).ToArray();
                combis.AddRange(loadResults);
                if (deformationCombination == null)
                {
                    deformationCombination = data.CombinationsAndLoadCases.CombinationsSLS.Combinations
                        .FirstOrDefault(o => o.LoadSituation == load && femCheckResults.FemResults.Deformations.ContainsKey(o.Index));
                }
            }

            if (deformationCombination != null && femCheckResults.FemResults.Deformations.ContainsKey(deformationCombination.Index))
            {
                IFemCombiResults deformations = femCheckResults.FemResults.Deformations[deformationCombination.Index];
                // When the bay with the highest SLS ratio comes from a special deflection
                // combination, the deformations are replaced by those of femResultsService, if
                // that service holds them for the same index.
                ICheckResultsBay worstBay = combis.SelectMany(o => o.BaysResults).MaxByOrDefault(o => o.RatioSls);
                if (worstBay != null && worstBay.IsDeflectionSpecialCombi)
                {
                    if (femResultsService.HasDeformation(deformationCombination.Index))
                    {
                        deformations = femResultsService.GetBaysDeformations(deformationCombination.Index);
                    }
                }

                offset = 0;
                for (int bay = 0; bay < numberOfBays; bay++)
                {
                    MinMax deflection = new MinMax();
                    // Deformation case k is paired with combis[k], so the deformation data must
                    // not hold more cases than combis has entries.
                    for (int caseIndex = 0; caseIndex < deformations.Data.Count; caseIndex++)
                    {
                        IFemBayResults bayResults = deformations.Data[caseIndex].DataBay[bay];
                        ICheckResultsBay bayCheck = combis[caseIndex].BaysResults[bay];
                        for (int sectionIndex = 0; sectionIndex < bayResults.Sections.Count; sectionIndex++)
                        {
                            section = bayResults.Sections[sectionIndex];
                            // The stored deflection is scaled by the bay's second-order factor and
                            // plotted with its sign reversed, so 0.012 with factor 1.1 gives
                            // 0.0132, drawn at -0.0132.
                            double deflectionValue = section.Values[0][2] * bayCheck.SecondOrderFactor;
                            PointGraph2D point = default(PointGraph2D);
                            point.Set(offset + section.Dx, -deflectionValue, -1, false, null);
                            int deflectionIndex = graph.AddValue(0, caseIndex, point);
                            deflection.Evaluate(deflectionIndex, deflectionValue, caseIndex);
                            hasDeflection = true;
                        }
                    }

                    axe = graph.GetDataGraph2DAxe(0);
                    if (deflection.MinSec > 0)
                    {
                        axe.Function[deflection.MinCaseInx].Points[deflection.MinSec].ExLabels = true;
                    }
                    if (deflection.MaxSec > 0)
                    {
                        axe.Function[deflection.MaxCaseInx].Points[deflection.MaxSec].ExLabels = true;
                    }

                    offset += section == null ? 0 : section.Dx;
                }
            }

            // Looks the fill color up in the application's resources and falls back to white when
            // the resource is missing or is not a Color. A current WPF Application object is
            // required.
            object colorResource = Application.Current.TryFindResource(StringTable.DecodeString(22581));
            System.Windows.Media.Color fillColor = colorResource is System.Windows.Media.Color ? (System.Windows.Media.Color)colorResource : System.Windows.Media.Colors.White;
            Scene2D.Brush fillBrush = new Scene2D.Brush(fillColor);
            // The deflection axis is styled and named only outside accidental situations and only
            // if at least one deflection point was added.
            bool showDeflection = !VariableSpanDataTools.IsAccidental(data.LoadSituation) && hasDeflection;

            // The force axes are styled only when force curves exist. Only the curve with key 0 on
            // each axis gets the fill brush.
            if (forces.Any())
            {
                axe = graph.GetDataGraph2DAxe(2);
                axe.Graph2DAxeSettings.ColorBlue = fillColor;
                axe.Graph2DAxeSettings.ColorSalmon = fillColor;
                if (axe.Function.ContainsKey(0))
                {
                    axe.Function[0].FillBrush = fillBrush;
                }

                axe = graph.GetDataGraph2DAxe(1);
                axe.Graph2DAxeSettings.ColorBlue = fillColor;
                axe.Graph2DAxeSettings.ColorSalmon = fillColor;
                if (axe.Function.ContainsKey(0))
                {
                    axe.Function[0].FillBrush = fillBrush;
                }
            }

            if (showDeflection)
            {
                axe = graph.GetDataGraph2DAxe(0);
                axe.Graph2DAxeSettings.ColorBlue = fillColor;
                axe.Graph2DAxeSettings.ColorSalmon = fillColor;
                if (axe.Function.ContainsKey(0))
                {
                    axe.Function[0].FillBrush = fillBrush;
                }
            }

            baseGraph.Settings.ColorPenAxe = System.Windows.Media.Colors.Black;
            baseGraph.Settings.ColorPenStaniceni = System.Windows.Media.Colors.Black;

            if (forces.Any())
            {
                SettingsSingleGraph2D shearSettings = graph.GetDataGraph2DAxe(2).Graph2DAxeSettings;
                shearSettings.Name = StringTable.DecodeString(22604);
                shearSettings.Unit = UnitConverters.ForceConverter;

                SettingsSingleGraph2D momentSettings = graph.GetDataGraph2DAxe(1).Graph2DAxeSettings;
                momentSettings.Name = StringTable.DecodeString(22619);
                momentSettings.Unit = UnitConverters.BendMomentConverter;
                // Only the moment axis gets Multiple = -1; shear and deflection keep their
                // default.
                momentSettings.Multiple = -1;
            }

            if (showDeflection)
            {
                SettingsSingleGraph2D deflectionSettings = graph.GetDataGraph2DAxe(0).Graph2DAxeSettings;
                deflectionSettings.Name = StringTable.DecodeString(22636);
                deflectionSettings.Unit = UnitConverters.DeflectConverter;
            }

            Scene2D scene = new Scene2D();
            GraphPresenter10000 presenter = null;
            // The canvas is taller, 350 instead of 150, when force curves are drawn in addition to
            // or instead of deflection.
            if (forces.Any())
            {
                presenter = new GraphPresenter10000(350, 600);
            }
            else
            {
                presenter = new GraphPresenter10000(150, 600);
            }

            presenter.Prezent(graph, scene);
            // A new GUID in the file name gives every chart call its own image file, so the two
            // chapters never overwrite each other.
            string fileName = string.Format(StringTable.DecodeString(22651), Guid.NewGuid().ToString());
            GenerateImage(scene, fileName, 690, 350, false);
            return HtmlHelper.Image(fileName, null, StringTable.DecodeString(43985));
        }

        /// <summary>
        /// Writes the maxima table and a pass/fail verdict for one group of situations. The forces
        /// list is gathered with the same filter as the chart and is used only to decide whether
        /// the "not calculated" note is added.
        /// </summary>
        private void WriteMaxes(VariableSpanData data, IList<CombinationCritical> combinationCriticals, IList<ICheckResultsBay> bays, ICheckResults results, StringBuilder sb, params LoadSituationType[] loads)
        {
            var femCheckResults = results as Pelvilor.CalcController.CheckResults;
            IList<IFemBaysResults> forces = new List<IFemBaysResults>();
            foreach (ICheckResultsCombi combi in femCheckResults.CombiResults)
            {
                if (combi.Combination.Uls != null
                    && loads.Contains(combi.Combination.Uls.LoadSituation)
                    && femCheckResults.FemResults.Forces.ContainsKey(combi.Combination.Uls.IndexOfCombinationCritical))
                {
                    foreach (IFemBaysResults bayForces in femCheckResults.FemResults.Forces[combi.Combination.Uls.IndexOfCombinationCritical].Data)
                    {
                        forces.Add(bayForces);
                    }
                }
            }

            // In accidental situations the deflection and SLS columns are left out of both header
            // rows and every body row.
            bool isAccidental = VariableSpanDataTools.IsAccidental(data.LoadSituation);
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th class='line' rowspan='2'>{0}</th>", Resources.Resources.ResourceManager.GetString("ReportPurlineSpacing", Culture));
            sb.AppendFormat("<th class='line' colspan='3'>{0}</th>", Resources.Resources.ResourceManager.GetString("VariableSpanMaxBayRatios", Culture));
            sb.AppendFormat("<th class='line' rowspan='2'>{0}</th>", Resources.Resources.ResourceManager.GetString("VariableSpanFootnote_BayWithDifferentMaterialThickness", Culture));
            sb.AppendFormat("<th>{0}</th>", Resources.Resources.ResourceManager.GetString("ReportUsedProfile", Culture));
            sb.AppendFormat("<th>{0}</th>", Resources.Resources.ResourceManager.GetString(StringTable.DecodeString(44026), Culture));
            if (!isAccidental)
            {
                sb.AppendFormat("<th>{0}</th>", Resources.Resources.ResourceManager.GetString("ReportDeflection", Culture));
                sb.AppendFormat("<th>{0}</th>", Resources.Resources.ResourceManager.GetString("VariableSpanReport_Result_Power_SLS2", Culture));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(StringTable.DecodeString(44730), HtmlHelper.SubscriptValue("V", "Ed,max"), StringTable.DecodeString(44857));
            sb.AppendFormat(StringTable.DecodeString(44730), HtmlHelper.SubscriptValue("M", "Ed,max"), StringTable.DecodeString(44866));
            sb.AppendFormat(StringTable.DecodeString(44877), HtmlHelper.SubscriptValue(StringTable.DecodeString(45007), "Ed,max"), StringTable.DecodeString(44857));
            sb.AppendFormat(StringTable.DecodeString(44730), HtmlHelper.SubscriptValue(StringTable.DecodeString(45010), "Ed,max"), StringTable.DecodeString(44857));
            sb.Append(StringTable.DecodeString(45013));
            sb.AppendFormat(StringTable.DecodeString(45086), Resources.Resources.ResourceManager.GetString(StringTable.DecodeString(45137), Culture));
            if (!isAccidental)
            {
                sb.Append(StringTable.DecodeString(45164));
                sb.Append(StringTable.DecodeString(45013));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableBody());

            string leftLap = Resources.Resources.ResourceManager.GetString("VariableSpanCheckResults_LeftLap", Culture);
            string rightLap = Resources.Resources.ResourceManager.GetString("VariableSpanCheckResults_RightLap", Culture);
            string span = Resources.Resources.ResourceManager.GetString("VariableSpanCheckResults_Span", Culture);
            string support = Resources.Resources.ResourceManager.GetString("VariableSpanCheckResults_Support", Culture);
            string dinEn = Resources.Resources.ResourceManager.GetString("ReportDINEN", Culture);
            // Format strings taken from the string table for cells that span rows or carry the
            // criterion text. They are fetched once and reused for every bay.
            string critFormat = StringTable.DecodeString(41424);
            string spanCellFormat = StringTable.DecodeString(45448);
            string emptyCell = StringTable.DecodeString(45529);
            string firstSpanCellFormat = StringTable.DecodeString(45597);
            // The row count follows the bays list passed in, not data.NumberOfBays.
            int nBays = bays.Count;
            double maxRatio = 0;
            var remarks = new string[nBays];

            for (int i = 0; i < nBays; i++)
            {
                var bay = bays[i];

                string remark;
                string criticalCombination;
                // The remark decides how ULS ratios are shown: an empty remark prints the real
                // ratios, and a non-empty one prints 11111111 so every ULS ratio cell of this bay
                // shows the ResultFail text.
                double ulsResult = BayResultReader.GetUlsRatio(i, bays, out remark, out criticalCombination);
                double slsResult = BayResultReader.GetSlsRatio(i, bays);
                remarks[i] = remark;
                // Tracks the worst ratio over all bays. SLS is ignored in accidental situations,
                // and with no bays the value stays 0, giving Pass.
                maxRatio = Math.Max(maxRatio, Math.Max(ulsResult, VariableSpanDataTools.IsAccidental(data.LoadSituation) ? 0 : slsResult));

                bool hasOnlyError = string.IsNullOrEmpty(remark);

                sb.AppendLine(HtmlHelper.BeginTableRow());
                // The first bay begins with a support row numbered 1 that shows its own reaction.
                // Later bays begin with a left-lap row whose bay number cell spans the lap and
                // span rows.
                if (i == 0)
                {
                    sb.AppendFormat("<td style='font-weight: bold;'>{0}</td>", (i + 1));
                    sb.AppendFormat("<td>{0}</td>", support);
                    // Force values are multiplied by 1000 before unit conversion, so 0.0125
                    // becomes 12.5 before the converter formats it.
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.Span.InternalForces[0] * 1000, UnitConverters.ForceConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.LeftLap.InternalForces[4] * 1000, UnitConverters.BendMomentConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.LeftLap.InternalForces[2] * 1000, UnitConverters.ForceConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.LeftLap.Reactions[2] * 1000, UnitConverters.ForceConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", GetPowerStringReduced(hasOnlyError ? bay.LeftLap.RatioUls : 11111111));
                    sb.AppendFormat(critFormat, dinEn, bay.LeftLap.Crit);
                    if (!isAccidental)
                    {
                        sb.Append(StringTable.DecodeString(45354));
                    }
                }
                else
                {
                    // A bay number cell spans left lap, span and right lap, which is 3 rows. The
                    // last bay has no right-lap row, so it spans 2.
                    int rowspan = ((i == nBays - 1) ? 2 : 3);
                    sb.AppendFormat(StringTable.DecodeString(45395), rowspan, (i + 1));
                    sb.AppendFormat("<td>{0}</td>", leftLap);
                    sb.AppendFormat(spanCellFormat, rowspan, ToString(bay.Span.InternalForces[0] * 1000, UnitConverters.ForceConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.LeftLap.InternalForces[4] * 1000, UnitConverters.BendMomentConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.LeftLap.InternalForces[2] * 1000, UnitConverters.ForceConverter, "0", false));
                    sb.Append(emptyCell);
                    sb.AppendFormat("<td>{0}</td>", GetPowerStringReduced(hasOnlyError ? bay.LeftLap.RatioUls : 11111111));
                    sb.AppendFormat(critFormat, dinEn, bay.LeftLap.Crit);
                    if (!isAccidental)
                    {
                        // Deflection is divided by 1000 before conversion, while forces and
                        // moments are multiplied by 1000.
                        sb.AppendFormat(spanCellFormat, rowspan, ToString(bay.Deflection / 1000, UnitConverters.DeflectConverter, "0", false));
                        sb.AppendFormat(spanCellFormat, rowspan, GetPowerStringReduced(bay.RatioSls));
                    }
                }
                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.BeginTableRow());
                // For the first bay the number cell is written on the span row, because its first
                // row was a support row.
                if (i == 0)
                {
                    sb.AppendFormat(StringTable.DecodeString(45548), (i + 1));
                }
                sb.AppendFormat("<td>{0}</td>", span);
                if (i == 0)
                {
                    sb.AppendFormat(firstSpanCellFormat, ToString(bay.Span.InternalForces[0] * 1000, UnitConverters.ForceConverter, "0", false));
                }
                sb.AppendFormat("<td>{0}</td>", ToString(bay.Span.InternalForces[4] * 1000, UnitConverters.BendMomentConverter, "0", false));
                sb.AppendFormat("<td>{0}</td>", ToString(bay.Span.InternalForces[2] * 1000, UnitConverters.ForceConverter, "0", false));
                sb.Append(emptyCell);
                sb.AppendFormat("<td>{0}</td>", GetPowerStringReduced(hasOnlyError ? bay.Span.RatioUls : 11111111));
                sb.AppendFormat(critFormat, dinEn, bay.Span.Crit);
                if (i == 0 && !isAccidental)
                {
                    sb.AppendFormat(firstSpanCellFormat, ToString(bay.Deflection / 1000, UnitConverters.DeflectConverter, "0", false));
                    sb.AppendFormat(firstSpanCellFormat, GetPowerStringReduced(bay.RatioSls));
                }
                sb.AppendLine(HtmlHelper.EndTableRow());

                // The last bay has no right-lap row, matching its rowspan of 2.
                if (i != nBays - 1)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat("<td>{0}</td>", rightLap);
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.RightLap.InternalForces[4] * 1000, UnitConverters.BendMomentConverter, "0", false));
                    sb.AppendFormat("<td>{0}</td>", ToString(bay.RightLap.InternalForces[2] * 1000, UnitConverters.ForceConverter, "0", false));
                    sb.Append(emptyCell);
                    sb.AppendFormat("<td>{0}</td>", GetPowerStringReduced(hasOnlyError ? bay.RightLap.RatioUls : 11111111));
                    sb.AppendFormat(critFormat, dinEn, bay.RightLap.Crit);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }

                // Each bay closes with the support after it, numbered i + 2, so three bays give
                // supports 2, 3 and 4 after the first support 1.
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td style='font-weight: bold;'>{0}</td>", (i + 2));
                sb.AppendFormat("<td>{0}</td>", support);
                sb.AppendFormat("<td>{0}</td>", ToString(bay.Span.InternalForces[0] * 1000, UnitConverters.ForceConverter, "0", false));
                sb.AppendFormat("<td>{0}</td>", ToString(bay.Support.InternalForces[4] * 1000, UnitConverters.BendMomentConverter, "0", false));
                sb.AppendFormat("<td>{0}</td>", ToString(bay.Support.InternalForces[2] * 1000, UnitConverters.ForceConverter, "0", false));
                sb.AppendFormat("<td>{0}</td>", ToString(bay.Support.Reactions[2] * 1000, UnitConverters.ForceConverter, "0", false));
                sb.AppendFormat("<td>{0}</td>", GetPowerStringReduced(hasOnlyError ? bay.Support.RatioUls : 11111111));
                sb.AppendFormat(critFormat, dinEn, bay.Support.Crit);
                if (!isAccidental)
                {
                    sb.Append(StringTable.DecodeString(45354));
                }
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            sb.AppendFormat("<p>{0}</p>", Resources.Resources.ResourceManager.GetString("VariableSpanMarkedLimitsNote", Culture));
            // The note appears when no combination matched the force filter for these situations.
            if (!forces.Any())
            {
                sb.AppendLine(HtmlHelper.NewLine); sb.AppendFormat("<p>{0}</p>", Resources.Resources.ResourceManager.GetString("ReportNotCalculateNorm", Culture));
            }
            remarks = remarks.Distinct().Where(o => !string.IsNullOrEmpty(o)).ToArray();

            sb.AppendLine(HtmlHelper.BeginTable(StringTable.DecodeString(41872)));

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The verdict uses IsGreater(1) on the worst ratio collected above: for example 1.03
            // gives Fail and 0.98 gives Pass.
            sb.AppendFormat("<td>{0}</td>", ((maxRatio.IsGreater(1) ? Resources.Resources.ResourceManager.GetString("VariableSpanReport_Result_Fail", Culture) : Resources.Resources.ResourceManager.GetString("VariableSpanReport_Result_Pass", Culture))));
            sb.AppendLine(HtmlHelper.EndTableRow());

            if (remarks.Any())
            {
                foreach (var str in remarks)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat("<td>{0}</td>", str);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
            }

            sb.AppendLine(HtmlHelper.EndTable());
        }

        #endregion

        /// <summary>
        /// Writes the notes text from the data stored by GenerateReport. Purline and DoubleMW
        /// restrictions produce two formatted notes and return early. Every other restriction
        /// produces a single note built from three resource strings.
        /// </summary>
        protected override void WriteNotes(StringBuilder sb)
        {
            if (data.PurlinStability == StabilityRestriction.Purline || data.PurlinStability == StabilityRestriction.DoubleMW)
            {
                sb.AppendFormat(StringTable.DecodeString(46038), GetString(StringTable.DecodeString(22250)), GetString(StringTable.DecodeString(22317)));
                sb.AppendFormat(StringTable.DecodeString(22269), GetString(StringTable.DecodeString(22336)));
                return;
            }
            sb.AppendFormat(StringTable.DecodeString(46095), GetString(StringTable.DecodeString(22250)), GetString(StringTable.DecodeString(22298)), GetString(StringTable.DecodeString(22317)));
        }
    }
}
