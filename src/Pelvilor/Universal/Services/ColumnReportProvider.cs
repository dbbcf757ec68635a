/*
 * Builds one HTML design report for a single column profile and saves it through the inherited
 * Save call. CreateReport drives the whole run: it casts the model to ColumnData and the results
 * to FacadeResults, picks one ProfileResult, and then appends chapters in a fixed order to one
 * StringBuilder. The chapters are the geometry image, the input table, the utilization table, the
 * optional connection pages, the optional fire chapter, the criteria, the combination
 * descriptions, the reactions and the notes. Two pieces of state tie the steps together. The data
 * field is set first and later read by WriteCriteriaTable. A list of critical combination indices
 * is filled by the utilization table and then read by the fire and combination chapters, so that
 * order must be kept.
 */
using MyToolkit;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Html;
using Pelvilor.Common.LoadForces;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Universal;
using static Pelvilor.Common.UnitConverters;
using Pelvilor.CalcController.Checks;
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
using System.Windows.Controls;

namespace Pelvilor.Universal.Services
{
    using CheckValueConverter = Pelvilor.Common.Converters.CheckValueConverter;

    /// <summary>
    /// Report builder for one column check. It writes its own chapters as raw HTML and calls
    /// inherited helpers for text lookup, unit formatting, images, the fire, combination, reaction
    /// and notes chapters, and saving.
    /// </summary>
    internal sealed class ColumnReportProvider : FireResistanceReportBuilder
    {
        /// <summary>
        /// Each id serves both as the anchor passed to ChapterHeader and as the id of the matching
        /// BeginChapterContent block. GeometryChapterId is also used as a text resource key for the
        /// heading of the input table.
        /// </summary>
        private const string CriteriaChapterId = "Criteria";
        private const string ResultsChapterId = "CheckResults";
        private const string GeometryChapterId = "Geometry";
        private const string ConnectionChapterId = "Connection";

        /// <summary>
        /// PictureFacadeId anchors the geometry image chapter. SumUniversalModelId is passed to
        /// every connection detail heading and to the side rail heading.
        /// </summary>
        private const string PictureFacadeId = "PictureFacade";
        private const string SumUniversalModelId = "SumUniversalModel";



        /// <summary>
        /// Set at the start of each CreateReport call and kept afterwards, so a later call replaces
        /// it. WriteCriteriaTable reads this field rather than a parameter, so it depends on
        /// CreateReport having assigned it first. The other writers receive the same object as a
        /// parameter named data, which hides the field inside them.
        /// </summary>
        ColumnData data;

        /// <summary>
        /// One fixed name is used both for the PNG that GenerateImage writes and for the img src,
        /// so the two must stay equal. Each report run writes over the previous image of that name.
        /// </summary>
        private const string DataDataGeometry = "DataDataGeometry.png";

        /// <summary>
        /// The output directory and culture go to the base class. The culture is later passed to
        /// every ChapterHeader and to each resource image lookup.
        /// </summary>
        public ColumnReportProvider(string outputDir, CultureInfo culture) : base(outputDir, culture)
        {
        }

        /// <summary>
        /// Produces the full report and returns what Save returns for the written HTML. Only one
        /// profile is reported: the result at the index of the inner bay. The connection pages
        /// depend on the report settings of whichever combination mode is active, and the fire
        /// chapter depends on the fire data. The selected profile's name links it to its connection
        /// results and to its reaction set.
        /// </summary>
        public string CreateReport(IUserInfo userInfo, IList<TypeOfLoadCase> availableLoadCases, IList<Pelvilor.CalcController.Checks.CombinationCritical> combinationCriticals, ProjectInfo projectInfo, IProject project, object model, Pelvilor.CalcController.ICheckResults results, Pelvilor.CalcController.Results.ISelectedResultsProvider selectedResults)
        {
            // With the as cast, a model that is not ColumnData leaves data null, and the first
            // member access below (data.ProjectNote) then throws NullReferenceException.
            data = model as ColumnData;

            StringBuilder sb = new StringBuilder();
            // The html, body and header/footer table opened here are closed in reverse order at
            // the end of the method. Every chapter is written between them.
            sb.AppendLine(HtmlHelper.BeginHtml());
            sb.AppendLine(HtmlHelper.Head("", Culture));
            sb.AppendLine(HtmlHelper.BeginBody());


            string header = base.CreateHeader(userInfo, projectInfo, project, data.ProjectNote);
            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(header));

            // Stays empty when there is no fire data or its type is None, so the title then
            // carries no suffix. Otherwise the leading space separates the fire type text from the
            // title.
            string fr_type = "";

            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                fr_type = " " + GetFR_Type(data.FireResistanceData);
            }

            // The title format string gets an empty string for its single placeholder, and the
            // fire suffix is then appended after the formatted text.
            sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("UMFR_ReportHeader"), "") + fr_type));

            WriteCountryCode(data.CountryCode, sb);

            FacadeResults res = results as FacadeResults;

            // The inner bay result, cast to int, becomes the index into ProfileResults. With no
            // selectedResults provider the null-conditional falls back to 0, so the first profile
            // result is reported.
            int bratype = (int)(selectedResults?.GetBayResult(BayType.Inner) ?? 0);

            ProfileResult selectedResult = res.ProfileResults[bratype];
            // Connection results are matched to the chosen profile by profile string equality.
            // FirstOrDefault yields null when no entry carries that profile.
            ConnectionResults connectionResults = res.ConnectionResults.FirstOrDefault(c => c.Profile == selectedResult.Profile);

            // The struts count of the selected result is passed on so the drawing matches the
            // profile being reported.
            WriteGeometryImage(data, sb, selectedResult.StrutsCount);


            // Фасад входные данные
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMFR_InputFacade"), GeometryChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            sb.AppendLine(HtmlHelper.BeginChapterContent(GeometryChapterId));
            WriteLoadAndGeometryTable(data,selectedResult, sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.NewLine);

            // Фасад результат
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_ProfileUtilizationUlsSls"), ResultsChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            sb.AppendLine(HtmlHelper.BeginChapterContent(ResultsChapterId));


            // Starts empty and is filled inside WriteStandardResults. The same list instance is
            // then handed to the fire chapter and to the critical combinations report, so those
            // calls must come after the results table.
            IList<int> criticalCombinationsIndex = new List<int>();
            WriteStandardResults(data, selectedResult, sb, criticalCombinationsIndex);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            // Stays true unless the fire chapter is written. That chapter opens with its own page
            // break, and the criteria chapter then follows it without another one.
            bool breakPage = true;

            bool hideConectionReport = false;

            // The connection pages are hidden when the report settings of the active combination
            // mode say No. User combinations read CombinationReportSettingsUser; otherwise
            // CombinationReportSettings is read.
            if (data.CombinationsAndLoadCases.UserCombinations)
            {
                if (data.CombinationsAndLoadCases.CombinationReportSettingsUser.ReportConnectionType == ReportConnectionEnum.No)
                {
                    hideConectionReport = true;
                }
            }
            else
            {
                if (data.CombinationsAndLoadCases.CombinationReportSettings.ReportConnectionType == ReportConnectionEnum.No)
                {
                    hideConectionReport = true;
                }
            }

            if (!hideConectionReport)
            {
                // Each connection detail section starts on a new page.
                sb.AppendLine(HtmlHelper.PageBreak);

                //детали фасада
                WriteConnectionsPage(data, selectedResult, connectionResults, sb);
            }






            // The condition uses IsFireResistance(), while the title suffix and IsAccidental test
            // only that the fire type is not None. The two checks can therefore differ for the
            // same data.
            if (data.FireResistanceData!=null && data.FireResistanceData.IsFireResistance())
            {
                breakPage = false;

                sb.AppendLine(HtmlHelper.PageBreak);

                // The inherited fire chapter takes a list of profile results with two text fields
                // each. Here one entry holds the selected result and two empty strings.
                List<(ProfileResult, string, string)> profileResult = new List<(ProfileResult, string, string)>();

                profileResult.Add((selectedResult, "", ""));

                bool damage = true; 

                // The same critical index list is passed on together with three flags, true, true
                // and false, in that order.
                base.WriteFireResistanceChapter(sb, criticalCombinationsIndex, data.FireResistanceData, data.CountryCode, profileResult, new List<bool>() { damage, true,false});
            }


            sb.AppendLine(HtmlHelper.NewLine);

            // Gets a leading page break only when no fire chapter was written just before it.
            WriteCriteriaChapter(sb, breakPage);
            sb.AppendLine(HtmlHelper.NewLine);

            ReportBuilderBase.CriticalCombinationsReport criticalCombinationsReport = new ReportBuilderBase.CriticalCombinationsReport();

            // Marks the combinations as accidental whenever the fire type is set, whatever the
            // fire method.
            criticalCombinationsReport.IsAccidental = ((data.FireResistanceData != null) && data.FireResistanceData.FireResistanceType != FireResistanceType.None);
            criticalCombinationsReport.CriticalCombinationsIndex = criticalCombinationsIndex;
            // Reduces the full list of critical combinations to the extreme ones, using the
            // indices the results table collected.
            criticalCombinationsReport.CriticalCombinationsSimple = ReportBuilderBase.CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, combinationCriticals, criticalCombinationsIndex, true);

            base.WriteCombiDescriptionChapter(data.CountryCode, criticalCombinationsReport, data.CombinationsAndLoadCases, availableLoadCases, sb, false);


            sb.AppendLine(HtmlHelper.NewLine);
            // The reaction chapter is written only when the results carry reactions. It is keyed
            // by a single profile under number 1.
            if ((results as FacadeResults).Reactions != null)
            {
                IDictionary<int, string> profileNames = new Dictionary<int, string>();

                profileNames.Add(1, selectedResult.Profile);

                // The 3D self-weight reaction set is picked by matching ModelId to the selected
                // result's CheckId. FirstOrDefault passes null when none matches.
                base.WriteReactionChapter(data.CountryCode, data.CombinationsAndLoadCases, combinationCriticals, availableLoadCases, (results as FacadeResults).Reactions.ReactionsLoadCase, (results as FacadeResults).Reactions.ModelSWReaction3D.FirstOrDefault(c => c.ModelId == selectedResult.CheckId), profileNames, sb, false);
            }

            base.WriteNotesChapter(sb);


            sb.AppendLine(HtmlHelper.EndHeaderFooterTable());

            sb.AppendLine(HtmlHelper.EndBody());
            sb.AppendLine(HtmlHelper.EndHtml());

            string html = sb.ToString();

            // OutputFileName comes from the base class, and the returned string is handed straight
            // back to the caller.
            return base.Save(html, OutputFileName);
        }

        /// <summary>
        /// Writes a chapter that holds one drawing of the column. The method name is used as its
        /// content id, and the drawing is built from the model and the struts count.
        /// </summary>
        private void WriteGeometryImage(ColumnData data, StringBuilder sb, int strutsCount)
        {
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_GeometryInput") + " ", PictureFacadeId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            sb.AppendLine(HtmlHelper.BeginChapterContent(nameof(WriteGeometryImage)));

            DrawingCanvas canvas = UM_ColumnScene2D.GetCanvasUniversalModule(data, strutsCount);

            // The drawing is rendered 300 pixels high. WriteImage fixes the width at 500.
            WriteImage(sb, canvas, DataDataGeometry, 300);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
        }

        /// <summary>
        /// First renders the canvas to a file named filenameImage, at 500 by height pixels with the
        /// height truncated to int. It then emits an img tag whose src is that bare file name, so
        /// the page refers to the file by name only. Unlike the connection images, the file name is
        /// not combined with OutputDir here.
        /// </summary>
        private void WriteImage(StringBuilder sb, DrawingCanvas canvas, string filenameImage, double height)
        {
            base.GenerateImage(canvas, 500, (int)height, filenameImage);
            sb.AppendFormat("<img src=\"{0}\" />", filenameImage);
        }

        //Фасад стандартный результат
        private void WriteStandardResults(ColumnData data, ProfileResult selectedResult, StringBuilder sb, IList<int> criticalCombinationsIndex)
        {
            // Side effect the rest of the report needs: appends the selected result's critical
            // combination indices to the shared list that the fire and combination chapters read
            // later.
            selectedResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);

            // Two header rows. Profile, weight, type, deflection and status span both rows. The
            // Usage group spans the ULS pressure, ULS uplift and SLS columns in the second row,
            // plus a fire column when fire resistance applies.
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("Profile"));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("Weight"));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("UM_ProfileType"));


            // The colspan must match the number of sub-columns written in the second header row: 4
            // with fire and 3 without. Otherwise the header and body columns no longer line up.
            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                sb.AppendFormat("<th colspan='4'>{0}</th>", GetString("Usage"));
            }
            else
            {
                sb.AppendFormat("<th colspan='3'>{0}</th>", GetString("Usage"));
            }

            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("SS_Deflection"));
            sb.AppendFormat("<th rowspan='2'>{0}</th>", GetString("SS_Status"));


            sb.AppendLine(HtmlHelper.EndTableRow());


            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th>{0}</th>", GetString("SS_UlsPressure"));
            sb.AppendFormat("<th>{0}</th>", GetString("SS_UlsUplift"));
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_SLS"));

            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                sb.AppendFormat("<th>{0}</th>", GetString("SS_Fire"));
            }

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<td>{0}</td>", selectedResult.Profile);
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.UnitWeight, LineWeightConverter, null));
            sb.AppendFormat("<td class='center'>{0}</td>", getProfileType(data.DoubleProfile));

            // The body keeps the header order: pressure (DownloadCheck), uplift, SLS
            // (DeflectionCheck), the fire value when present, then the deflection value and
            // status.
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.DownloadCheck, CheckValueConverter.Instance));

            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.UpliftCheck, CheckValueConverter.Instance));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.DeflectionCheck, CheckValueConverter.Instance));

            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance())
            {
                // The critical temperature method shows a value built by GetFireResistaneCheck.
                // Any other method shows the unity check of FireResistance.ProfileResult.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    string fireResistaneCheck = GetFireResistaneCheck(selectedResult);
                    sb.AppendFormat("<td class='center'>{0}</td>", fireResistaneCheck);
                }
                else
                {
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.FireResistance.ProfileResult.Check, CheckValueConverter.Instance));
                }
            }

            sb.AppendFormat("<td class='center'>{0}</td>", ToString(selectedResult.Deflection, DeflectConverter));
            sb.AppendFormat("<td class='center'>{0}</td>", GetStatus(selectedResult.Status));

            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Maps the double profile flag to one of two localized labels. Any value other than true
        /// gives the single profile label.
        /// </summary>
        private string getProfileType(bool doubleProfile)
        {
            if (doubleProfile)
            {
                return GetString("SS_DoubleProfile");
            }
            else
            {
                return GetString("UM_Single");
            }
        }


        /// <summary>
        /// Writes two tables. The first is a four-column grid with a geometry label and value on
        /// the left and a characteristic load label and value on the right. The second lists point
        /// loads and is written only when LoadForces holds at least one entry.
        /// </summary>
        private void WriteLoadAndGeometryTable(ColumnData data,ProfileResult result, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th colspan='2'>{0}</th>", GetString(GeometryChapterId));
            sb.AppendFormat("<th colspan='2'>{0}</th>", GetString("CA_CharakteristicLoads"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td >{0}</td>", GetString("UM_BayLength"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.BayLength, GLConverter));

            sb.AppendFormat("<td >{0}</td>", GetString("UM_HeightOfWall"));
            // When no wall height is set, the fixed text "0.00" is shown. This text does not go
            // through GLConverter, so it carries no unit formatting.
            sb.AppendFormat("<td class='center'>{0}</td>", data.IsHeightOfWall ? ToString(data.HeightOfWall, GLConverter) : "0.00");
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<td >{0}</td>", GetString("VS_LoadWidth"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.LoadWidth, GLConverter));
            sb.AppendFormat("<td >{0}</td>", GetString("UM_FacadeWeight"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.ColumnWeight, SurfaceLoadConverter));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<td >{0}</td>", GetString("UM_ExcentricityFacade"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.ColumnExcentricity, GLConverter));
            sb.AppendFormat("<td >{0}</td>", GetString("VS_WindUplift"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.WindUplift, SurfaceLoadConverter));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<td >{0}</td>", GetString("UM_FlangeStabilization"));
            sb.AppendFormat("<td class='center'>{0}</td>", GetFangeName(data.FlangeType));

            sb.AppendFormat("<td >{0}</td>", GetString("VS_WindPressure"));
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.WindPressure, SurfaceLoadConverter));

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendFormat("<td >{0}</td>", GetString("VS_DeflectionLimit"));
            sb.AppendFormat("<td class='center'>{0}</td>", "1/" + data.DeflectionLimit.ToString());

            // When no normal force is set, two empty cells take its place so the row still has
            // four cells.
            if (data.IsNormalForce)
            {
                sb.AppendFormat("<td >{0}</td>", GetString("VS_NormalForce"));
                sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.NormalForce, ForceConverter));

            }
            else
            {
                sb.AppendLine("<td ></td>");
                sb.AppendLine("<td ></td>");
            }


            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());

            // The restraint rows fill only the left pair and pad the right pair with empty cells
            // to keep four columns.
            sb.AppendFormat("<td >{0}</td>", GetString("UM_RestraintPosition"));
            sb.AppendFormat("<td class='center'>{0}</td>", GetRestraintPosition(data.TypeOfRestraintPosition));
            sb.AppendLine("<td ></td>");
            sb.AppendLine("<td ></td>");

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat("<td >{0}</td>", GetString("UM_NumberRestraintItem"));
            sb.AppendFormat("<td class='center'>{0}</td>", data.NumberRestraintItem);
            sb.AppendLine("<td ></td>");
            sb.AppendLine("<td ></td>");

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());


            // Load forces sharing the same Index form one point. Each group becomes one table
            // entry that holds both wind values.
            IEnumerable<IGrouping<int, LoadForce>> loadForchesGroupBy = data.LoadForces.GroupBy(c => c.Index);

            List<PointForceViewModel> forceList = new List<PointForceViewModel>();

            // The number of distinct points decides both whether the table appears and how wide it
            // is.
            int count = loadForchesGroupBy.Count();

            // With more than 4 points, two points share a row and the table takes full width. With
            // 1 to 4 points there is one point per row in a half-width table.
            bool twoColumn = count > 4;

            if (count > 0)
            {
                sb.AppendLine(HtmlHelper.NewLine);

                if (twoColumn)
                {
                    sb.AppendLine(HtmlHelper.BeginTable(""));
                }
                else
                {
                    sb.AppendLine(HtmlHelper.BeginTable("half_width"));
                }

                sb.AppendLine(HtmlHelper.BeginTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableRow());

                sb.AppendFormat("<th class='center' colspan='4'>{0}</th>", GetString("SSR_CharLoadsInPoint"));
                // A second header group is added only in the two-column layout, so the header
                // width matches the body.
                if (twoColumn)
                {
                    sb.AppendFormat("<th class='center' colspan='4'>{0}</th>", GetString("SSR_CharLoadsInPoint"));
                }

                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
                sb.AppendFormat("<th class=''>{0}</th>", $"Dx [{UnitSymbol(PLConverter)}]");
                sb.AppendFormat("<th class=''>{0} [{1}]</th>", GetString("SS_WindPress"), UnitSymbol(ForceConverter));
                sb.AppendFormat("<th class=''>{0} [{1}]</th>", GetString("SS_WindUp"), UnitSymbol(ForceConverter));

                if (twoColumn)
                {
                    sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
                    sb.AppendFormat("<th class=''>{0}</th>", $"Dx [{UnitSymbol(PLConverter)}]");
                    sb.AppendFormat("<th class=''>{0} [{1}]</th>", GetString("SS_WindPress"), UnitSymbol(ForceConverter));
                    sb.AppendFormat("<th class=''>{0} [{1}]</th>", GetString("SS_WindUp"), UnitSymbol(ForceConverter));
                }

                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.EndTableHeader());

                sb.AppendLine(HtmlHelper.BeginTableBody());

                // Running label counter. Points are numbered 1, 2, 3 in list order, not by their
                // Index values.
                int i = 0;
                foreach (var item in loadForchesGroupBy)
                {
                    PointForceViewModel pointForceViewModel = new PointForceViewModel();

                    // Distance and index come from the first force of the group. Distance is taken
                    // as the gap to the previous point.
                    pointForceViewModel.DistanceToPrevious = item.FirstOrDefault().DistanceToPrevious;
                    pointForceViewModel.Index = item.FirstOrDefault().Index;

                    foreach (var loadForce in item)
                    {
                        // Only PWP and PWU load cases fill values; other types are ignored. If one
                        // type occurs twice in a group, the later Value2 overwrites the earlier
                        // one.
                        switch (loadForce.TypeOfLoadCase02)
                        {
                            case TypeOfUILoadCase.PWP:
                                pointForceViewModel.ValuePWP = loadForce.Value2;
                                break;
                            case TypeOfUILoadCase.PWU:
                                pointForceViewModel.ValuePWU = loadForce.Value2;
                                break;
                        }
                    }

                    forceList.Add(pointForceViewModel);
                }

                // In the two-column layout j moves by two per row. Example with 5 points: the
                // first row shows labels 1 and 2 (j 0 and 1), the second 3 and 4 (j 2 and 3), and
                // the third only label 5. In that last row j becomes 5, which is not below count
                // 5, so the right half stays unwritten.
                for ( int j=0; j < forceList.Count; j++)
                {
                    i++;

                    sb.AppendLine(HtmlHelper.BeginTableRow());

                    // The label is the ForceShort text followed by the counter, for example the
                    // short text plus 3 for the third point.
                    sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("ForceShort"), i);
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(forceList[j].DistanceToPrevious, PLConverter,"default",false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(forceList[j].ValuePWP, ForceConverter,"default",false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(forceList[j].ValuePWU, ForceConverter,"default",false));

                    if (twoColumn)
                    {
                        j++;
                        i++;

                        // Guards the right half against reading past the end of forceList when the
                        // number of points is odd.
                        if (j < count)
                        {
                            sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("ForceShort"), i);
                            sb.AppendFormat("<td class='center'>{0}</td>", ToString(forceList[j].DistanceToPrevious, PLConverter,"default",false));
                            sb.AppendFormat("<td class='center'>{0}</td>", ToString(forceList[j].ValuePWP, ForceConverter,"default",false));
                            sb.AppendFormat("<td class='center'>{0}</td>", ToString(forceList[j].ValuePWU, ForceConverter,"default",false));
                        }
                    }

                    sb.AppendLine(HtmlHelper.EndTableRow());
                }

                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());

            }
        }


        /// <summary>
        /// Localized label for Oversail or Inset. Any other value gives an empty cell.
        /// </summary>
        private string GetRestraintPosition(TypeOfRestraintPosition typeOfRestraintPosition)
        {

            switch(typeOfRestraintPosition)
            {
                case TypeOfRestraintPosition.Oversail: return GetString("UM_Oversail");  
                    case TypeOfRestraintPosition.Inset:return GetString("UM_Inset");
                default: return "";
            }
        }


        //Гашка фасада
        private void WriteConnectionsPage(ColumnData data, ProfileResult selectedResult, ConnectionResults connectionResults, StringBuilder sb)
        {
            // The connection chapter opens with a heading and four fixed note lines, each in its
            // own div, before any connection group is written.
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMFR_ConnectionCheck"), ConnectionChapterId, false, false, Culture));


            sb.AppendFormat("<div>{0}</div>" +
                "<div>{1}</div>" +
                "<div>{2}</div>" +
                "<div>{3}</div>", GetString("UMF_ConnectionCheckNotShear"), GetString("UMFR_Note2"), GetString("UMFR_Note3"), GetString("UM_ConnectionPlate8mm"));



            // Each entry holds the index of a group's first connection and the indices of later
            // connections that IsEqualConnection matches to it.
            List<(int,List<int>)> d = new List<(int, List<int>)>();

            // Indices already placed in an earlier group. They are skipped as starting points, so
            // no connection heads a second group.
            List<int> skipConnection = new List<int>();


            // Scans left to right. Each connection not yet claimed starts a new group, and every
            // later connection equal to it is added to that group and marked as claimed. Each
            // group is later written once under its first connection.
            for ( int i=0; i <data.ConnectionData.Count; i++)
            {
                if (!skipConnection.Contains(i))
                {
                    var connection = data.ConnectionData[i];

                    List<int> sameConnection = new List<int>();

                    d.Add((i, sameConnection));

                    for (int j = i + 1; j < data.ConnectionData.Count; j++)
                    {
                        var connectionNext = data.ConnectionData[j];

                        if (IsEqualConnection(connection, connectionNext))
                        {
                            sameConnection.Add(j);
                            skipConnection.Add(j);
                        }


                    }
                }
            }



            // Wraps each group in a no-break block so a connection's heading, image and bolt table
            // are kept together.
            for ( int i=0; i< d.Count; i++)
            {
                sb.AppendLine(HtmlHelper.StartBlockNoBreak);

                var item = d[i];

                ConnectionData con = data.ConnectionData[item.Item1];

                
                // The result is looked up by the group's first connection index, so
                // ConnectionResult is indexed in the same order as data.ConnectionData.
                WriteConnectionPage(data, connectionResults.ConnectionResult[item.Item1], con, item.Item2, sb);
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            }

            // The side rail detail is written only when at least one restraint item exists.
            if (data.NumberRestraintItem>0)
            {
                WriteConnectionPageSideRails(data, sb);
            }


        }

        public static bool IsEqualConnection(ConnectionData conR, ConnectionData con)
        {
            return false;

        }


        /// <summary>
        /// Writes the detail for one group. The heading lists every name in the group, and the
        /// image and bolt table come from the group's first connection and its result.
        /// </summary>
        private void WriteConnectionPage(ColumnData data, ConnectionResult connectionResult, ConnectionData con, List<int> sameConnection, StringBuilder sb)
        {
            // Names are joined with ", ". A first connection J1 with later match J3 gives "J1,
            // J3".
            string determinanteA = con.Name;

            foreach(var item in sameConnection)
            {
                var conI = data.ConnectionData[item];

                determinanteA = determinanteA + ", "+ conI.Name;
            }


            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_CONNECTION_DETAIL") + " " + determinanteA, SumUniversalModelId, false, false, Culture));


            // The resource name depends on the first connection's name and connection type and on
            // the result's steel grade.
            string connectionName = GetConnectionName(con, connectionResult);


            if (!string.IsNullOrEmpty(connectionName))
            {
                // The image resource of that name is looked up for the report culture, written as
                // a PNG into OutputDir, and then referenced by that full path.
                string pathImage = Path.Combine(OutputDir, connectionName + ".png");

                HtmlHelper.WriteAsPng(Resources.Properties.Resources.ResourceManager.GetObject(connectionName, Culture), pathImage);
                sb.AppendLine(HtmlHelper.Image(pathImage, null, null));

                sb.AppendLine(HtmlHelper.Header2(string.Format(GetString("UMR_BOLTS"))));
                // A half-width bolt table with one header row and one data row. Both rows are
                // written inside the table body.
                sb.AppendLine(HtmlHelper.BeginTable("half_width"));



                sb.AppendLine(HtmlHelper.BeginTableBody());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_BoltsTypes"));
                sb.AppendFormat("<th class='center'>{0} [mm]</th>", GetString("Diameter"));
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_fy")+ " [Mpa]");
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_Area") + " [mm²]");
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("SP_NumberOfBolts"));
                sb.AppendFormat("<th class='center'>{0}</th>", GetString("UM_BoltsConnectionCheck"));
                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.BeginTableRow());

                // The diameter appears twice: inside the bolt designation (diameter 16 gives "M16
                // 8.8") and as the plain value in the next cell.
                sb.AppendFormat("<td class='center'>M{0} 8.8</td>", connectionResult.BoltsDiameter);
                sb.AppendFormat("<td class='center'>{0}</td>", connectionResult.BoltsDiameter);
                sb.AppendFormat("<td class='center'>{0}</td>", "800");
                sb.AppendFormat("<td class='center'>{0}</td>", "201.0");
                sb.AppendFormat("<td class='center'>{0}</td>", connectionResult.NumberOfBolts);
                // The connection unity check is formatted with the same converter as the profile
                // checks.
                sb.AppendFormat("<td class='center'>{0}</td>", ToString(connectionResult.UnityCheck, CheckValueConverter.Instance));


                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableBody());



                sb.AppendLine(HtmlHelper.EndTable());
            }

            sb.AppendLine(HtmlHelper.NewLine);

        }


        /// <summary>
        /// Writes the side rail connection section: a heading, three fixed note lines, and one
        /// image picked from the profile type and restraint position.
        /// </summary>
        private void WriteConnectionPageSideRails(ColumnData data, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UM_ConnectionDetailSideRails"), SumUniversalModelId, false, false, Culture));


            sb.AppendFormat("<div>{0}</div>" +
                "<div>{1}</div>" +
                "<div>{2}</div>", GetString("UMF_ConnectionCheckRec"), GetString("UM_ConnectionPlateAngle5mm"), GetString("UM_ConnectionOtherPlate8mm"));



            string connectionName = GetConnectionNameSideRails(data);


            if (!string.IsNullOrEmpty(connectionName))
            {
                string pathImage = Path.Combine(OutputDir, connectionName + ".png");

                // Follows the same resource-to-PNG path as the connection images, using the side
                // rail resource name.
                HtmlHelper.WriteAsPng(Resources.Properties.Resources.ResourceManager.GetObject(connectionName, Culture), pathImage);
                sb.AppendLine(HtmlHelper.Image(pathImage, null, null));
            }

            sb.AppendLine(HtmlHelper.NewLine);
        }



        /// <summary>
        /// Four outcomes: double or single profile, each with oversail or inset. Any restraint
        /// position other than Oversail falls to the inset name.
        /// </summary>
        private string GetConnectionNameSideRails(ColumnData data)
        {

        

            if (data.DoubleProfile)
            {
                if (data.TypeOfRestraintPosition == TypeOfRestraintPosition.Oversail)
                {
                    return "STRED_OVERSAIL_DOUBLED_PROFILE";
                }

                return "STRED_INSET_DOUBLED_PROFILE";
            }

            if (data.TypeOfRestraintPosition == TypeOfRestraintPosition.Oversail)
            {
                return "STRED_OVERSAIL_SINGLE_PROFILE";
            }

            return "STRED_INSET_SINGLE_PROFILE";
        }


        /// <summary>
        /// Builds a resource name from a prefix, the bolt count and a steel grade band.
        /// </summary>
        private string GetConnectionName(ConnectionData con, ConnectionResult connectionResult)
        {

            // The prefix is PATA unless the connection is named exactly "J2"; the comparison is
            // ordinal and case-sensitive.
            string priefix = "PATA";

            if (con.Name =="J2")
            {
                priefix = "VRCHOL";
            }


            switch (con.TypeOfConnection)
            {
                case TypeOfFacadeConnection.Bolts2:

                    // Steel grade below 172 picks the 142 variant, and 172 or above picks the 172
                    // variant. For example, a two-bolt J2 connection with grade 150 gives
                    // "VRCHOL_2_SROUBY_142".
                    if (connectionResult.SteelGrade < 172 ) return priefix + "_2_SROUBY_142";

                    return priefix + "_2_SROUBY_172";


                case TypeOfFacadeConnection.Bolts4:

                    if (connectionResult.SteelGrade < 172) return priefix + "_4_SROUBY_142";

                    return priefix + "_4_SROUBY_172";


                default: return "PATA_2_SROUBY_172";
            }


            
        }

        /// <summary>
        /// Localized flange stabilization label. Any value other than OneSide or BothSide shows the
        /// None label.
        /// </summary>
        private string GetFangeName(FlangeType flangeType)
        {

            switch(flangeType)
            {
                case FlangeType.OneSide: return GetString("UM_FlangeOneSide");
                    case FlangeType.BothSide: return GetString("UM_FlangeBothSide");
                default: return GetString("UM_FlangeNone");
            }
        }




        //Критерии проверки
        private void WriteCriteriaChapter(StringBuilder sb, bool breakPage)
        {
            // The caller passes false right after the fire chapter, which has already started a
            // new page.
            if (breakPage)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_DesignCriteria"), CriteriaChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            sb.AppendLine(HtmlHelper.BeginChapterContent(CriteriaChapterId));
            WriteCriteriaTable(sb);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

        }

        /// <summary>
        /// Writes criteria rows C1 to C4, plus F1 and F2 when a fire type is set. Each row holds an
        /// id, an equation and a localized description.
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
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C1</td>");


            // Each equation is a borderless nested table. Its first row holds the numerators, the
            // second holds hr elements drawn as fraction bars, and the third holds the
            // denominators. Operators and limits use rowspan=3 so they sit across all three rows.
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
            sb.Append(HtmlHelper.BeginTableRow());

            sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");



            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());


            // One bar cell per fraction. C1 has two fractions, so two bars here and two
            // denominators in the next row.
            sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");

            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());

            sb.Append("</td>");



            sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendingCapacity"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // C2 is a single fraction with its limit, so each of its rows has one cell plus the
            // spanning limit.
            sb.Append("<td>C2</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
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
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // C3 has four fractions, so four numerators, four bar cells and four denominators. The
            // condition on the shear force is printed inside the limit cell.
            sb.Append("<td>C3</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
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
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // C4 writes two inequalities side by side in one nested table, with six bar cells
            // matching its six denominators.
            sb.Append("<td>C4</td>");
            sb.Append("<td>");
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
            sb.Append(HtmlHelper.BeginTableRow());

            sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1 &nbsp;&nbsp;&nbsp;</td><td class='nopadding'>1</td><td rowspan=3>(</td><td class='nopadding'>N<sub>Ed</sub><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>) +</td><td class='nopadding'>M<sub>fz,ED</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");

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


            // Reads the data field, not a parameter, so it relies on CreateReport having set it.
            // The fire rows follow the fire type test, not IsFireResistance().
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>F1</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
                sb.Append(HtmlHelper.BeginTableRow());

                // The fire rows have no fraction, so their nested table has a single row.
                sb.Append("<td class='nopadding'>θ<sub>a,t</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ θ<sub> a, cr</sub></td>");

                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());


                sb.Append("</td>");

                sb.AppendFormat("<td>{0}</td>", GetString("FR_FireCriticalTemperature"));
                sb.AppendLine(HtmlHelper.EndTableRow());


                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>F2</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
                sb.Append(HtmlHelper.BeginTableRow());

                sb.Append("<td class='nopadding'>E<sub>fi,d</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ R<sub> fi,d,t</sub></td>");

                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());


                sb.Append("</td>");

                sb.AppendFormat("<td>{0}</td>", GetString("FRR_FireResistance"));
                sb.AppendLine(HtmlHelper.EndTableRow());

            }




            sb.AppendLine(HtmlHelper.EndTableBody());

            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Override that supplies this report's note text: SR_Note3 and then UMFR_Note1, each
        /// written in its own inner div.
        /// </summary>
        protected override void WriteNotes(System.Text.StringBuilder sb)
        {
            sb.AppendFormat("<div>" +
                "<div>{0}</div>" +
                "<div>{1}</div>",
                GetString("SR_Note3"),
                GetString("UMFR_Note1"));
        }
    }
}
