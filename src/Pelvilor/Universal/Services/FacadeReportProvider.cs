/*
 * Builds one HTML report for the facade bay calculation and saves it through the base class's
 * Save. CreateReport casts the model to FacadeData and keeps it in the data field. It picks the
 * inner-bay profile result chosen by the selection provider, and the connection results with the
 * same profile and strut count. It then writes chapters in a fixed order: geometry picture, input
 * table, utilization table, optional connection page, optional fire chapter, design criteria,
 * combination description, optional reactions and notes. The utilization table fills a shared list
 * of critical combination indices that the fire chapter and the combination description read
 * later, so it must be written first.
 */
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Html;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.Common.Scene;
using static Pelvilor.Common.UnitConverters;
using Pelvilor.Common.Universal;

namespace Pelvilor.Universal.Services
{
    using CheckValueConverter = Pelvilor.Common.Converters.CheckValueConverter;

    /// <summary>
    /// Report builder for the facade module. It extends FireResistanceReportBuilder and reuses that
    /// class's header, image, fire, combination, reaction and notes writers and its unit-aware
    /// ToString formatting. The model of the current report is held in an instance field, so calls
    /// to CreateReport that overlap on one instance would share it.
    /// </summary>
    internal sealed class FacadeReportProvider : FireResistanceReportBuilder
    {
        /// <summary>
        /// CriteriaChapterId, ResultsChapterId and GeometryChapterId are each passed both to the
        /// chapter header and to its content block, which keeps each header paired with its
        /// content.
        /// </summary>
        private const string CriteriaChapterId = "Criteria";
        private const string ResultsChapterId = "CheckResults";
        private const string GeometryChapterId = "Geometry";
        /// <summary>
        /// Heads the connection page only; that page has no BeginChapterContent block.
        /// </summary>
        private const string ConnectionChapterId = "Connection";
        /// <summary>
        /// PictureFacadeId heads the picture chapter, whose content block uses its own literal id
        /// instead.
        /// </summary>
        private const string PictureFacadeId = "PictureFacade";
        /// <summary>
        /// Reused for every connection detail heading, so all of those headings share this one id.
        /// </summary>
        private const string SumUniversalModelId = "SumUniversalModel";
        /// <summary>
        /// File name of the generated geometry image, used both when the PNG is written and in the
        /// img tag that shows it.
        /// </summary>
        private const string DataDataGeometry = "DataDataGeometry.png";
        /// <summary>
        /// Model of the report being built. CreateReport sets it before anything is written, and
        /// WriteCriteriaTable reads it from here because it has no model parameter.
        /// </summary>
        private FacadeData data;

        /// <summary>
        /// Output directory and culture go to the base class; Culture is later passed to Head,
        /// ChapterHeader and the resource lookup for connection images.
        /// </summary>
        public FacadeReportProvider(string outputDir, CultureInfo culture) : base(outputDir, culture)
        {
        }

        /// <summary>
        /// Writes the whole report and returns whatever Save returns for OutputFileName. model must
        /// be a FacadeData and results a FacadeResults: otherwise the as casts give null and the
        /// first member access throws. combinationCriticals and availableLoadCases are only passed
        /// on to the combination and reaction chapters.
        /// </summary>
        public string CreateReport(IUserInfo userInfo, IList<TypeOfLoadCase> availableLoadCases,
            IList<Pelvilor.CalcController.Checks.CombinationCritical> combinationCriticals,
            ProjectInfo projectInfo, IProject project, object model, ICheckResults results, ISelectedResultsProvider selectedResults)
        {
            // Must be assigned before any writer runs, since WriteCriteriaTable reads the field
            // rather than a parameter.
            data = model as FacadeData;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(HtmlHelper.BeginHtml());
            sb.AppendLine(HtmlHelper.Head("", Culture));
            sb.AppendLine(HtmlHelper.BeginBody());
            // The model's project note goes into the page header, which BeginHeaderFooterTable
            // wraps around the whole body until EndHeaderFooterTable near the end.
            string header = CreateHeader(userInfo, projectInfo, project, data.ProjectNote);
            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(header));
            // Stays empty unless a fire-resistance type other than noFireResistance is set. It is
            // then appended to the header text returned by GetString.
            string frString = "";
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                frString = " " + GetFR_Type(data.FireResistanceData);
            sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("UMFR_ReportHeader")) + frString));
            // Written right after the title, so it comes before every chapter.
            WriteCountryCode(data.CountryCode, sb);

            FacadeResults facadeResults = results as FacadeResults;
            // GetBayResult(BayType.Inner) gives the index of the chosen result in ProfileResults.
            // This single result drives every table, the picture and all checks below.
            ProfileResult selectedResult = facadeResults.ProfileResults[(int)selectedResults?.GetBayResult(BayType.Inner)];
            // Connection results must match the chosen result on both profile name and strut
            // count; when none does, FirstOrDefault yields null.
            ConnectionResults connectionResults = facadeResults.ConnectionResults.FirstOrDefault(c =>
                (c.Profile == selectedResult.Profile) &&
                (c.StrutsCount == selectedResult.StrutsCount));

            // vypis zkraceneho obrazku facade
            WriteGeometryImage(data, sb, selectedResult.StrutsCount);

            // vypise chapter se zadanim geometrie fasadniho pole
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMFR_InputFacade"), GeometryChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(GeometryChapterId, false));
            // The selected result is passed in because its strut count decides how the last rows
            // of the input table are laid out.
            WriteLoadAndGeometryTable(data, selectedResult, sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.NewLine);
            // vypise chapter se vysledky pro fasadni pole
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_ProfileUtilizationUlsSls"), ResultsChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(ResultsChapterId, false));
            // Collects indices of critical combinations while the results table is written. The
            // same list is then passed to the fire chapter and used to choose which combinations
            // are described.
            List<int> criticalCombinationsIndex = new List<int>();
            WriteStandardResults(data, selectedResult, criticalCombinationsIndex, sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            // The connection page and its page break are written unless the active settings set
            // ReportConnectionType to No. UserCombinations decides whether the user settings or
            // the default settings are consulted.
            bool breakPage = true;
            if (data.CombinationsAndLoadCases.UserCombinations)
            {
                if (data.CombinationsAndLoadCases.CombinationReportSettingsUser.ReportConnectionType == ReportConnectionEnum.No)
                {
                    breakPage = false;
                }
            }
            else
            {
                if (data.CombinationsAndLoadCases.CombinationReportSettings.ReportConnectionType == ReportConnectionEnum.No)
                {
                    breakPage = false;
                }
            }
            if (breakPage)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
                WriteConnectionsPage(data, selectedResult, connectionResults, sb);
            }
            // When the fire chapter is written, it starts its own page, and the criteria chapter
            // then follows it without a break. Without fire, the criteria chapter starts a new
            // page itself.
            bool breakPageCriteria = true;
            if (data.FireResistanceData.IsFireResistance())
            {
                breakPageCriteria = false;
                sb.AppendLine(HtmlHelper.PageBreak);

                // The fire chapter takes a list of (result, name, note) rows; here it holds only
                // the selected result, with an empty name and note.
                var fireResistanceResult = new List<(ProfileResult bayResult, string RFName, string note)>()
                {
                    (selectedResult, "", "")
                };
                bool headerNoHeatIsolation = true;
                // The flag list is read by position; its first entry is the headerNoHeatIsolation
                // value set just above.
                WriteFireResistanceChapter(sb, criticalCombinationsIndex, data.FireResistanceData, data.CountryCode, fireResistanceResult, new List<bool>() { headerNoHeatIsolation, true, false });
            }

            // vypise poznamky se specifickymi definovanymi je fasadniho systemu
            sb.AppendLine(HtmlHelper.NewLine);
            WriteCriteriaChapter(sb, breakPageCriteria);
            sb.AppendLine(HtmlHelper.NewLine);
            // vypise popis kombinaci
            var reportSettings = new CriticalCombinationsReport()
            {
                IsAccidental = data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None,
                CriticalCombinationsSimple = ReportBuilderBase.CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, combinationCriticals, criticalCombinationsIndex, true),
                CriticalCombinationsIndex = criticalCombinationsIndex
            };
            // Must follow WriteStandardResults, because the report settings rely on the index list
            // that it filled.
            WriteCombiDescriptionChapter(data.CountryCode, reportSettings, data.CombinationsAndLoadCases, availableLoadCases, sb, false);

            sb.AppendLine(HtmlHelper.NewLine);
            // vypise vystupy reakci
            if (((FacadeResults)results).Reactions != null)
            {
                // Keyed by the integer value of BayType.Inner, the same bay used to choose
                // selectedResult, so the reaction chapter labels that bay with the selected
                // profile.
                IDictionary<int, string> profileNames = new Dictionary<int, string>();
                profileNames.Add((int)BayType.Inner, selectedResult.Profile);
                WriteReactionChapter(data.CountryCode, data.CombinationsAndLoadCases, combinationCriticals, availableLoadCases,
                    ((FacadeResults)results).Reactions.ReactionsLoadCase, ((FacadeResults)results).Reactions.ModelSWReaction3D.FirstOrDefault(c => c.ModelId == selectedResult.CheckId), profileNames, sb, false);
            }

            WriteNotesChapter(sb);

            // Closes the header/footer table opened after the head, then the body and document.
            sb.AppendLine(HtmlHelper.EndHeaderFooterTable());

            sb.AppendLine(HtmlHelper.EndBody());
            sb.AppendLine(HtmlHelper.EndHtml());

            var report = sb.ToString();
            // The finished HTML text and OutputFileName go to the base Save, and its return value
            // becomes the result of CreateReport.
            return Save(report, OutputFileName);
        }

        /// <summary>
        /// Picture chapter. UM_FacadeScene2D builds a canvas from the model and the strut count of
        /// the selected result, and WriteImage renders it to DataDataGeometry with height 300.
        /// </summary>
        private void WriteGeometryImage(FacadeData data, StringBuilder sb, int strutsCount)
        {
            //chapter vypisu obrazku
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_GeometryInput") + " ", PictureFacadeId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent("WriteGeometryImage", false));
            DrawingCanvas canvas = UM_FacadeScene2D.GetCanvasUniversalModule(data, strutsCount);
            WriteImage(sb, canvas, DataDataGeometry, 300);
            sb.AppendLine(HtmlHelper.EndChapterContent()); //chapter
            sb.AppendLine(HtmlHelper.EndChapter()); //chapter
        }
        /// <summary>
        /// GenerateImage renders the canvas at width 500 and the given height, truncated to int
        /// (300.7 becomes 300). The img tag refers to the bare file name, so the image is found
        /// relative to the report. AppendFormat adds no line break after the tag.
        /// </summary>
        private void WriteImage(StringBuilder sb, DrawingCanvas canvas, string filenameImage, double height)
        {
            GenerateImage(canvas, 500, (int)height, filenameImage);
            sb.AppendFormat("<img src=\"{0}\" />", filenameImage);
        }

        /// <summary>
        /// Writes the one-row utilization table for the selected result. It adds the result's
        /// critical combination indices to the shared list, plus the fire indices when fire
        /// resistance is active. The header has two rows: rowspan-2 columns and a Usage group over
        /// pressure, uplift, SLS and optional fire. The body cells must follow that order. Without
        /// fire the group spans 3 columns, with fire 4.
        /// </summary>
        private void WriteStandardResults(
            FacadeData data,
            ProfileResult selectedResult,
            IList<int> criticalCombinationsIndex,
            StringBuilder sb)
        {
            // Adds the indices of the normal-design critical combinations before the table is
            // written; the fire indices are appended further down.
            selectedResult.AddCriticalCombinationsIndex(criticalCombinationsIndex); 

            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("Profile" ));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("Weight"));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("UM_ProfileType"));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("UM_Struts"));
            // The fire column exists only when FireResistanceData is non-null and IsFireResistance
            // is true. The header cell further down and the body cell both use the same test, so
            // the column counts match.
            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
                sb.AppendFormat("<th colspan='4'>{0}</th>", GetString("Usage"));
            else
                sb.AppendFormat("<th colspan='3'>{0}</th>", GetString("Usage"));

            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("SS_Deflection"));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("SS_Status"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th>{0}</th>", GetString("SS_UlsPressure"));
            sb.AppendFormat("<th>{0}</th>", GetString("SS_UlsUplift"));
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_SLS"));

            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
                sb.AppendFormat("<th>{0}</th>", GetString("SS_Fire"));

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", selectedResult.Profile);
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.UnitWeight, LineWeightConverter, null, true));
            sb.AppendFormat("<td class='center'>{0}</td>", (getProfileType(data.DoubleProfile)));
            sb.AppendFormat("<td class='center'>{0}</td>", selectedResult.StrutsCount);
            // DownloadCheck fills the pressure column, UpliftCheck the uplift column and
            // DeflectionCheck the SLS column, in the order of the second header row.
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.DownloadCheck, CheckValueConverter.Instance, "default", true));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.UpliftCheck, CheckValueConverter.Instance, "default", true));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.DeflectionCheck, CheckValueConverter.Instance, "default", true));

            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                // The fire critical combinations for down load and uplift are added as well, so
                // the combination chapter also describes them.
                criticalCombinationsIndex.Add(selectedResult.FireResistance.ProfileResult.CombinationCriticalDownLoad.Index);
                criticalCombinationsIndex.Add(selectedResult.FireResistance.ProfileResult.CombinationCriticalUplift.Index);
                // With the CriticalTemperature method, the cell shows the text from
                // GetFireResistaneCheck. Any other method shows the fire unity check, formatted
                // like the other checks.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    string maxTFire = GetFireResistaneCheck(selectedResult);
                    sb.AppendFormat("<td class='center'>{0}</td>", maxTFire);
                }
                else
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.FireResistance.ProfileResult.Check, CheckValueConverter.Instance, "default", true));
            }
            // Deflection value and status fill the two rowspan columns that close the header.
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.Deflection, DeflectConverter, "default", true));
            sb.AppendFormat("<td class='center'>{0}</td>", GetStatus(selectedResult.Status));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Label for the profile type column: the double-profile text when DoubleProfile is set,
        /// otherwise the single-profile text.
        /// </summary>
        private string getProfileType(bool doubleProfile)
        {
            if (doubleProfile)
                return GetString("SS_DoubleProfile");
            else
                return GetString("UM_Single");
        }

        /// <summary>
        /// Writes the input table, with geometry in the left pair of columns and characteristic
        /// loads in the right pair. When any point forces remain after filtering, it then writes a
        /// separate table of them. The strut count of the passed result decides how the last rows
        /// are arranged.
        /// </summary>
        private void WriteLoadAndGeometryTable(FacadeData data, ProfileResult result, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.NewLine);

            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th colspan='2'>{0}</th>", GetString("Geometry"));
            sb.AppendFormat("<th colspan='2'>{0}</th>", GetString("CA_CharakteristicLoads"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td >{0}</td>", GetString("UM_BayLength"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.BayLength, GLConverter, "default", true));

            sb.AppendFormat("<td >{0}</td>", GetString("UM_HeightOfWall"));
            // When IsHeightOfWall is false, the cell shows the literal 0.00 with no converter or
            // unit.
            sb.AppendFormat("<td class='center'>{0}</td>", data.IsHeightOfWall ? ToString(data.HeightOfWall, GLConverter, "default", true) : "0.00");
            sb.AppendLine(HtmlHelper.EndTableRow());


            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td >{0}</td>", GetString("VS_LoadWidth"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.LoadWidth, GLConverter, "default", true));

            sb.AppendFormat("<td >{0}</td>", GetString("UM_FacadeWeight"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.FacadeWeight, SurfaceLoadConverter, "default", true));
            sb.AppendLine(HtmlHelper.EndTableRow());


            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td >{0}</td>", GetString("UM_ExcentricityFacade"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.FacadeExcentricity, GLConverter, "default", true));

            sb.AppendFormat("<td >{0}</td>", GetString("VS_WindUplift"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.WindUplift, SurfaceLoadConverter, "default", true));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td >{0}</td>", GetString("UM_FlangeStabilization"));
            // Flange stabilization shown as text; see GetFangeName for the fallback.
            sb.AppendFormat("<td class='center'>{0}</td>", GetFangeName(data.FlangeType));

            sb.AppendFormat("<td >{0}</td>", GetString("VS_WindPressure"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.WindPressure, SurfaceLoadConverter, "default", true));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // With struts, the struts type and the normal force share one row, and the deflection
            // limit gets a row of its own with two empty cells. Without struts, the deflection
            // limit and the normal force share a single row.
            if (result.StrutsCount > 0)
            {
                // prvni radek pro ortogonalni systemy
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td >{0}</td>", GetString("UM_TypeOfStruts"));
                // Type of struts comes from GetStrutsType, which may replace the result's string
                // with a generic label.
                sb.AppendFormat("<td class='center'>{0}</td>", GetStrutsType(data, result.StrutsType));

                // When no normal force is given, two empty cells keep the row four cells wide.
                if (data.IsNormalForce)
                {
                    sb.AppendFormat("<td >{0}</td>", GetString("VS_NormalForce"));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.NormalForce, ForceConverter, "default", true));
                }
                else
                {
                    sb.AppendLine("<td ></td>");
                    sb.AppendLine("<td ></td>");
                }

                // druhy radek pro ortogonalni systemy
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td >{0}</td>", GetString("VS_DeflectionLimit"));
                // The deflection limit is shown as a ratio with no converter: a stored 200 appears
                // as 1/200.
                sb.AppendFormat("<td class='center'>1/{0}</td>", data.DeflectionLimit);
                sb.AppendFormat("<td ></td>");
                sb.AppendFormat("<td ></td>");
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            else
            {
                // pravy sloupec levy radek pro rovnobezne systemy
                sb.AppendFormat("<td >{0}</td>", GetString("VS_DeflectionLimit"));
                // Same ratio format as the row with struts.
                sb.AppendFormat("<td class='center'>1/{0}</td>", data.DeflectionLimit);

                // levy sloupec pravy radek pro rovnobezne systemy
                if (data.IsNormalForce)
                {
                    sb.AppendFormat("<td >{0}</td>", GetString("VS_NormalForce"));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.NormalForce, ForceConverter, "default", true));
                }
                else
                {
                    sb.AppendLine("<td ></td>");
                    sb.AppendLine("<td ></td>");
                }
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            // load forces
            List<LoadForce> loadForces = new();
            if (data.IsLoadForces)
            {
                // Only forces whose Value or Value2 is not equal to zero within 1e-10 are kept.
                // Without IsLoadForces the list stays empty, countPoint is 0 and no point table is
                // written.
                loadForces = data.LoadForces.Where(c => !c.Value.IsEqualD(0, 1.0E-10) || !c.Value2.IsEqualD(0, 1.0E-10)).ToList();
            }
            // Forces sharing one Index describe one point; each group becomes one entry in the
            // table.
            var groupByIndex = loadForces.GroupBy(c => c.Index);
            var pointForces = new List<PointForceViewModel>();
            int countPoint = groupByIndex.Count();
            // More than four points switch to a full-width table with two points per row. Up to
            // four points use a half-width table with one point per row. The header repeats its
            // four columns in the two-column case.
            bool isTwoColumn = countPoint > 4;
            if (countPoint > 0)
            {
                sb.AppendLine(HtmlHelper.NewLine);
                if (isTwoColumn)
                    sb.AppendLine(HtmlHelper.BeginTable());
                else
                    sb.AppendLine(HtmlHelper.BeginTable("half_width"));
                sb.AppendLine(HtmlHelper.BeginTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class='center' colspan='4'>{0}</th>", GetString("SSR_CharLoadsInPoint"));
                if (isTwoColumn)
                    sb.AppendFormat("<th class='center' colspan='4'>{0}</th>", GetString("SSR_CharLoadsInPoint"));
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
                sb.AppendFormat("<th class=''>{0}</th>", $"Dx [{UnitSymbol(PLConverter)}]");
                sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("SS_WindPress")} [{UnitSymbol(ForceConverter)}]");
                sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("SS_WindUp")} [{UnitSymbol(ForceConverter)}]");
                if (isTwoColumn)
                {
                    sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
                    sb.AppendFormat("<th class=''>{0}</th>", $"Dx [{UnitSymbol(PLConverter)}]");
                    sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("SS_WindPress")} [{UnitSymbol(ForceConverter)}]");
                    sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("SS_WindUp")} [{UnitSymbol(ForceConverter)}]");
                }
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableHeader());

                sb.AppendLine(HtmlHelper.BeginTableBody());
                // forces 
                int countOfLoads = 0;
                foreach (var cd in groupByIndex)
                {
                    // Distance and index are taken from the first force of the group only; other
                    // forces in the group contribute just their values.
                    var pointForce = new PointForceViewModel()
                    {
                        DistanceToPrevious = cd.FirstOrDefault().DistanceToPrevious,
                        Index = cd.FirstOrDefault().Index,
                    };
                    foreach (var load in cd)
                    {
                        // Value2 of a PWP force fills the pressure column, and Value2 of a PWU
                        // force fills the uplift column. Other load case types are ignored, and a
                        // type absent from the group leaves the view model's default value.
                        switch (load.TypeOfLoadCase02)
                        {
                            case TypeOfUILoadCase.PWP:
                                pointForce.ValuePWP = load.Value2; break;
                            case TypeOfUILoadCase.PWU:
                                pointForce.ValuePWU = load.Value2; break;
                        }
                    }
                    pointForces.Add(pointForce);
                }
                // In two-column mode i advances once inside the body and once in the loop header.
                // With 5 points, the rows hold points 0 and 1, then 2 and 3, then 4 alone, because
                // i = 5 fails the i < countPoint test. The labels run 1 to 5.
                for (var i = 0;  i < pointForces.Count; i++)
                {
                    countOfLoads++;
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    // countOfLoads is a running label number and does not depend on the group
                    // Index values.
                    sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("ForceShort"), countOfLoads);
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(pointForces[i].DistanceToPrevious, PLConverter, "default", false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(pointForces[i].ValuePWP, ForceConverter, "default", false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(pointForces[i].ValuePWU, ForceConverter, "default", false));
                    if (isTwoColumn)
                    {
                        i++;
                        countOfLoads++;
                        if(i < countPoint)
                        {
                            sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("ForceShort"), countOfLoads);
                            sb.AppendFormat("<td class='center'>{0}</td>", ToString(pointForces[i].DistanceToPrevious, PLConverter, "default", false));
                            sb.AppendFormat("<td class='center'>{0}</td>", ToString(pointForces[i].ValuePWP, ForceConverter, "default", false));
                            sb.AppendFormat("<td class='center'>{0}</td>", ToString(pointForces[i].ValuePWU, ForceConverter, "default", false));
                        }
                    }
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
                
                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
        }
        /// <summary>
        /// Any TypeOfStruts other than Standard is shown with the generic struts-profile label;
        /// Standard shows the string from the result.
        /// </summary>
        private string GetStrutsType(FacadeData data, string strutsType)
        {
            if (data.TypeOfStruts != TypeOfStruts.Standard)
                return GetString("UM_StrutsProfile");
            else return strutsType;
        }

        /// <summary>
        /// Connection page: a heading and four fixed notes, then one detail block per group of
        /// equal connections. Only the first two connection entries, or three for
        /// StaticScheme.TwoBeams, can start a group, but later entries anywhere in the list can
        /// join one.
        /// </summary>
        private void WriteConnectionsPage(FacadeData data, ProfileResult selectedResult, ConnectionResults connectionResults, StringBuilder sb)
        {

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMFR_ConnectionCheck"), ConnectionChapterId, false, false, Culture));

            sb.AppendFormat("<div>{0}</div>" +
                "<div>{1}</div>" +
                "<div>{2}</div>" +
                "<div>{3}</div>",
                GetString("UMF_ConnectionCheckNotShear"),
               GetString("UMFR_Note2"),
               GetString("UMFR_Note3"),
               GetString("UM_ConnectionPlate6mm"));


            // Each entry pairs the index of the connection that is printed with the indices of
            // later connections shown under the same heading.
            List<(int mainIndex, List<int> sameIndexes)> sameConnectionsList = new List<(int mainIndex, List<int> sameIndexes)>();

            // Indices already placed in a group are skipped when the outer loop reaches them, so
            // they never start a group of their own.
            List<int> addedIndexes = new List<int>();

            // vypis vazek menici se podle konstrukcnich zasad
            int countOfConnections = 2;
            if (data.StaticScheme == StaticScheme.TwoBeams)
                countOfConnections = 3;
            // Example: TwoBeams with three Bolts2 connections where index 2 is named J3. i=0
            // collects 1, and 2 is refused because of its name. i=1 is skipped, and i=2 starts its
            // own group. The result is (0,[1]) and (2,[]).
            for (int i = 0; i < data.ConnectionData.Count && i < countOfConnections; i++) 
            {
                if (!addedIndexes.Contains(i))
                {
                    ConnectionData conR = data.ConnectionData[i];
                    List<int> sameConnection = new List<int>();
                    sameConnectionsList.Add((i, sameConnection));
                    for (int j = i + 1; j < data.ConnectionData.Count; j++)
                    {

                        ConnectionData con = data.ConnectionData[j];
                        if (IsEqualConnection(conR, con))
                        {
                            sameConnection.Add(j);
                            addedIndexes.Add(j);
                        }
                    }
                }
            }

            for (int i = 0; i < sameConnectionsList.Count; i++)
            {

                // Each group is wrapped in HtmlHelper's no-break block markers.
                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                var item = sameConnectionsList[i];
                ConnectionData con = data.ConnectionData[item.mainIndex];

                // Connection results are indexed in step with data.ConnectionData, so the group's
                // main index picks both the input and its result.
                WriteConnectionPage(data, connectionResults.ConnectionResult[item.mainIndex], con, item.sameIndexes, sb);
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            }
        }

        /// <summary>
        /// Two connections count as equal when TypeOfConnection matches and the second argument is
        /// not named J3. Only con's name is tested, so a J3 passed as conR can still match.
        /// </summary>
        public static bool IsEqualConnection(ConnectionData conR, ConnectionData con)
        {
            if (conR.TypeOfConnection != con.TypeOfConnection)
                return false;
            // pouze hlava krajniho vstupu muze byt   J3 jako vnitrni vstup
            if (con.Name == "J3")
                return false;

            return true;
        }

        /// <summary>
        /// The heading lists the main connection name followed by each grouped name: main A with
        /// grouped B and C gives A, B, C. The image and bolt table are written only for a non-empty
        /// key from GetConnectionName, and every path shown there returns one of its fixed keys.
        /// </summary>
        private void WriteConnectionPage(FacadeData data, CalcController.Universal.ConnectionResult connectionResult, ConnectionData con, List<int> sameConnection, StringBuilder sb)
        {
            string conName = con.Name;
            foreach (int index in sameConnection)
            {
                ConnectionData item = data.ConnectionData[index];
                conName += ", " + item.Name;
            }

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_CONNECTION_DETAIL") + " " + conName, SumUniversalModelId, false, false, Culture));
            string connectionNameImage = GetConnectionName(con, connectionResult);
            if (!string.IsNullOrEmpty(connectionNameImage))
            {
                // The image resource named by the key is looked up for the report culture, written
                // as a PNG into OutputDir and referenced by its full path. The geometry image, by
                // contrast, is referenced by its bare file name.
                string path = Path.Combine(OutputDir, connectionNameImage + ".png");
                HtmlHelper.WriteAsPng(Resources.Properties.Resources.ResourceManager.GetObject(connectionNameImage, Culture), path);
                sb.AppendLine(HtmlHelper.Image(path));

                sb.AppendLine(HtmlHelper.Header2(string.Format(GetString("UMR_BOLTS"))));
                sb.AppendLine(HtmlHelper.BeginTable("half_width"));
                sb.AppendLine(HtmlHelper.BeginTableBody());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_BoltsTypes"));
                sb.AppendFormat("<th class='center'>{0} [mm]</th>", GetString("Diameter"));
                sb.AppendFormat("<th class='center'>{0}</th>", (GetString("UMR_fy") + " [Mpa]"));
                sb.AppendFormat("<th class='center'>{0}</th>", (GetString("UMR_Area") + " [mm²]"));
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("SP_NumberOfBolts"));
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("UM_BoltsConnectionCheck"));
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                // The bolt designation combines the result's diameter with grade 8.8. The fy and
                // area cells are fixed text and do not follow the diameter.
                sb.AppendFormat("<td class='center'>M{0} 8.8</td>", connectionResult.BoltsDiameter);
                sb.AppendFormat("<td class='center'>{0}</td>", connectionResult.BoltsDiameter);
                sb.AppendFormat("<td class='center'>{0}</td>", "800");
                sb.AppendFormat("<td class='center'>{0}</td>", "201.0");
                sb.AppendFormat("<td class='center'>{0}</td>", connectionResult.NumberOfBolts);
                // The unity check uses the same check converter as the profile utilizations.
                sb.AppendFormat("<td class='center'>{0}</td>", ToString(connectionResult.UnityCheck, CheckValueConverter.Instance, "default", true));
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
            sb.AppendLine(HtmlHelper.NewLine);
        }

        /// <summary>
        /// Picks the detail image key from the name, bolt count and steel grade. J3 uses the
        /// VNITRNI keys and other names the KONCOVY keys. Bolts2 or Bolts4 picks the bolt count,
        /// and SteelGrade below 172 picks the 142 variant, otherwise 172. Example: a non-J3 Bolts4
        /// with SteelGrade 150 gives KONCOVY_4_SROUBY_142.
        /// </summary>
        private string GetConnectionName(ConnectionData con, CalcController.Universal.ConnectionResult connectionResult)
        {
            // vnitrni vazba
            if (con.Name == "J3")
            {
                switch (con.TypeOfConnection)
                {
                    case TypeOfFacadeConnection.Bolts2:
                        if (connectionResult.SteelGrade < 172)
                        {
                            return "VNITRNI_2_SROUBY_142";
                        }
                        else
                        {
                            return "VNITRNI_2_SROUBY_172";
                        }
                    case TypeOfFacadeConnection.Bolts4:
                        if (connectionResult.SteelGrade < 172)
                        {
                            return "VNITRNI_4_SROUBY_142";
                        }
                        else
                        {
                            return "VNITRNI_4_SROUBY_172";
                        }
                    // A J3 with any other connection type falls through to the KONCOVY switch
                    // below.
                    default: break;
                }

            }
            // krajni vazba
            switch (con.TypeOfConnection)
            {
                case TypeOfFacadeConnection.Bolts2:
                    if (connectionResult.SteelGrade < 172)
                    {
                        return "KONCOVY_2_SROUBY_142";
                    }
                    else
                    {
                        return "KONCOVY_2_SROUBY_172";
                    }
                case TypeOfFacadeConnection.Bolts4:
                    if (connectionResult.SteelGrade < 172)
                    {
                        return "KONCOVY_4_SROUBY_142";
                    }
                    else
                    {
                        return "KONCOVY_4_SROUBY_172";
                    }
                default: break;
            }
            // Reached when the type is neither Bolts2 nor Bolts4, whatever the name.
            return "KONCOVY_2_SROUBY_172";
        }

        /// <summary>
        /// Any flange type other than OneSide or BothSide uses the no-flange label.
        /// </summary>
        private string GetFangeName(FlangeType flangeType)
        {
            switch (flangeType)
            {
                case FlangeType.OneSide: return GetString("UM_FlangeOneSide");
                case FlangeType.BothSide: return GetString("UM_FlangeBothSide");
                default: return GetString("UM_FlangeNone");
            }
        }

        /// <summary>
        /// Criteria chapter, preceded by a page break only on request; CreateReport asks for none
        /// when the fire chapter has already started a new page.
        /// </summary>
        private void WriteCriteriaChapter(StringBuilder sb, bool breakPage)
        {
            if (breakPage)
                sb.AppendLine(HtmlHelper.PageBreak);
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_DesignCriteria"), CriteriaChapterId, false, false, Culture));

            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(CriteriaChapterId, false));
            WriteCriteriaTable(sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

        }

        /// <summary>
        /// Formula table. Each equation is a nested borderless table of three rows: numerators, hr
        /// rules and denominators, so cells in the same column form one fraction. Operators and
        /// limits use rowspan=3 to sit between the rows. C1 to C4 are always written; F1 and F2 are
        /// added only with fire resistance.
        /// </summary>
        private void WriteCriteriaTable(StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_Crit"));
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_Equation"));
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_Utilization"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());


            sb.AppendLine(HtmlHelper.BeginTableBody());
            // C1
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C1</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center", null));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");
            sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendingCapacity"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // C2
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C2</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center", null));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>V<sub>Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>V<sub>b,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");
            sb.AppendFormat("<td>{0}</td>", GetString("SSR_ShearCapacity"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // C3
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C3</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center", null));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>+ (1 -</td><td class='nopadding'>M<sub>f,Rd</sub></td><td rowspan=3>)(</td><td class='nopadding'>2V<sub>Ed</sub></td><td rowspan=3>)<sup>2</sup></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1 &nbsp;&nbsp;&nbsp;V<sub>Ed</sub> > 0.5 V<sub>w,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td><td class='nopadding'>M<sub>pl,Rd</sub></td><td class='nopadding'>V<sub>w,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");
            sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendShearCapacity"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // C4
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C4</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center", null));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1 &nbsp;&nbsp;&nbsp;</td><td class='nopadding'>1</td><td rowspan=3>(</td>" +
                            "<td class='nopadding'>N<sub>Ed</sub><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>) +</td><td class='nopadding'>M<sub>fz,ED</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>b,Rd</sub></td><td class='nopadding'>M<sub>b,Rd</sub></td><td class='nopadding'>χ<sub>LT</sub></td><td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td><td class='nopadding'>M<sub>fz,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");
            sb.AppendFormat("<td>{0}</td>", GetString("C4Description"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // pro pozarni odoleni
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                // F1
                sb.AppendLine(HtmlHelper.BeginTableRow());
                // This test reads the data field, so CreateReport must have set it first. It uses
                // the same condition as the fire suffix in the title.
                sb.Append("<td>F1</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center", null));
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append("<td class='nopadding'>θ<sub>a,t</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ θ<sub> a, cr</sub></td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());
                sb.Append("</td>");
                sb.AppendFormat("<td>{0}</td>", GetString("FR_FireCriticalTemperature"));
                sb.AppendLine(HtmlHelper.EndTableRow());
                
                // F2
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>F2</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center", null));
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append("<td class='nopadding'>E<sub>fi,d</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ R<sub> fi,d,t</sub></td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());
                sb.Append("</td>");
                sb.AppendFormat("<td>{0}</td>", GetString("FRR_FireResistance"));
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            // Closes the body and outer table after the last criterion, whether or not the fire
            // rows were added.
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }
        
        /// <summary>
        /// Notes for this report: two localized notes written as div elements.
        /// </summary>
        protected override void WriteNotes(StringBuilder sb)
        {
            sb.AppendFormat("<div><div>{0}</div><div>{1}</div>", GetString("SR_Note3"), GetString("UMFR_Note1"));
        }
    }
}
