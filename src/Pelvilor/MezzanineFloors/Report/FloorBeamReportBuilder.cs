/*
 * Builds the HTML report for a single mezzanine floor beam by appending to one StringBuilder,
 * section by section: the header, the selected profile with its cross-section and whole-beam
 * images, the input tables, and the loads and forces tables (detailed type only). It then adds the
 * utilization, fire resistance, connection detail and results, design criteria, reactions,
 * combinations and notes. The results are cast to FloorBeamResults, and the entry at
 * SelectedResultIndex supplies the profile every section describes. The utilization table fills a
 * shared list of critical combination indices that the fire chapter and the combinations report
 * read afterwards, so its position ahead of them matters. Four flags (fire active, connections
 * present, point load table present, detailed type) decide where page breaks are inserted. The
 * finished text is handed to Save under OutputFileName.
 */
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using FemResults = Pelvilor.CalcController.MezzanineFloors.FemResults;
using Pelvilor.MezzanineFloors.LoadForces;
using Pelvilor.Resources;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Orientation = System.Windows.Controls.Orientation;

namespace Pelvilor.MezzanineFloors.Report
{
    /// <summary>
    /// Report builder for one floor beam; the type string given at construction selects the
    /// detailed layout when it equals "D", and the three sizes fix how large the cross-section,
    /// whole-beam and connection pictures are drawn.
    /// </summary>
    class FloorBeamReportBuilder : MezzanineFloorsReportBuilderBase
    {
        private const string DetailImageName = "FloorBeamDetail";
        private const string DetailImageExt = ".png";

        /// <summary>
        /// Report variant from the constructor; only the value "D" is tested, which adds the loads
        /// and forces chapter, counts in the page-break choices and is forwarded to
        /// WriteConnectionResults.
        /// </summary>
        private string ReportType;

        /// <summary>
        /// Width and height handed to AddDetailImage for the whole-beam picture; the cross-section
        /// and connection pictures use the two sizes below, the connection one being the tallest.
        /// </summary>
        Size imageSizeWhole = new Size(650, 120);
        Size imageSizeCross = new Size(400, 90);
        Size imageSizeJoin = new Size(650, 260);

        /// <summary>
        /// Output directory and culture go to the base class; type is stored unchecked, so any
        /// value other than "D" yields the non-detailed report.
        /// </summary>
        public FloorBeamReportBuilder(string outputDir, CultureInfo culture, string type) : base(outputDir, culture)
        {
            ReportType = type;
        }

        /// <summary>
        /// results must be a FloorBeamResults whose ProfileResults holds an entry at
        /// SelectedResultIndex and whose LoadingResults is non-empty, since these are indexed
        /// without checks throughout.
        /// </summary>
        public override string CreateReport(MezzanineFloorsData data, IList<TypeOfLoadCase> availableLoadCases,
            IList<CombinationCritical> combinationCriticals, IUserInfo userInfo, ICheckResults results,
            ProjectInfo projectItemInfo, IProject project, ReportImages images)
        {
            StringBuilder sb = new StringBuilder();

            //Html //Header of content
            sb.AppendLine(HtmlHelper.BeginHtml());
            sb.AppendLine(HtmlHelper.Head("", this.Culture));
            //Body
            sb.AppendLine(HtmlHelper.BeginBody());

            //Header
            string headerText = CreateHeader(userInfo, projectItemInfo, project, data.ProjectNote);
            // The header text, built from user, project and project note, opens a header/footer
            // table that stays open until EndHeaderFooterTable near the end, so every chapter
            // below is written inside it.
            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(headerText));

            //Header caption
            string strFRBeam = "";

            // The fire resistance type is appended to the caption only when fire data exists and
            // its type is not None; a None type leaves the plain beam header.
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                strFRBeam = " " + GetFR_Type(data.FireResistanceData);
            }

            sb.AppendLine(HtmlHelper.Header1(GetString("MF_BeamReportHeader") + strFRBeam));
            WriteCountryCode(data.CountryCode, sb);
            sb.AppendLine(HtmlHelper.NewLine);

            // The cast result is dereferenced below without a null check, so any other results
            // type is not supported by this method.
            FloorBeamResults rr = results as FloorBeamResults;
            // ex marks an active fire resistance check; together with exConnections,
            // loadsAndForcesTable and isDetailedReport it forms the four flags that choose where
            // page breaks go.
            bool ex = false;
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                ex = true;
            }

            bool exConnections = false;
            // The null-conditional gives null when Connections is null, and null > 0 is false, so
            // a missing list counts the same as an empty one.
            if (rr.Connections?.Count > 0)
                exConnections = true;

            bool isDetailedReport = (ReportType == "D");

            // Same test WriteBeamInputDataTable uses to add its point load table, so this flag
            // tells whether the input chapter carries that extra table.
            bool loadsAndForcesTable = data.LoadForcesEnabled && data.LoadForces.Count > 0;

            // Every later section reads this same selected entry, so the report describes one
            // profile only, not all candidates.
            FloorBeamResult profileResult = rr.ProfileResults[rr.SelectedResultIndex];

            #region Profile and Cross

            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent("T1", false));

            // Profile name and material sit in a padded block; the cross-section image is added
            // right after it so both appear in the first chapter.
            sb.AppendLine("<div class='float_left' style='padding-top:35px;padding-right:30px;'>");
            sb.AppendFormat("<h4>{0} {1}</h4>", GetString("SelectedProfile"), profileResult.Profile);
            sb.AppendFormat("<h4>{0}</h4>", GetMaterialFullText(data.CountryCode));
            sb.AppendFormat("</div>");

            AddDetailImage(images.FB_Cross, imageSizeCross, "FloorBeamDetail_cross.png", sb, "float_Left");

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            #endregion

            #region profileImg

            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent("FBImg", false));

            // The whole-beam image gets its own unbreakable block and no extra CSS class.
            AddDetailImage(images.FB_Whole, this.imageSizeWhole, "FloorBeamDetail_whole.png", sb, string.Empty);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            sb.AppendLine(HtmlHelper.NewLine);

            #endregion

            #region Input
            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("MF_BeamInputData"), "Input", false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent("Input", false));

            var profile = rr.ProfileResults[rr.SelectedResultIndex].ProfileResult;

            // Section properties are looked up from profile name, profile type and country code;
            // the input table uses only the height, to work out the strut type.
            ProfileChars profileC = Pelvilor.DataModel.Profiles.ProfilesExtensions.GetProfileChars(profile.Profile, profile.ProfileType, data.CountryCode);

            // q is the ULS download of the first loading result and feeds only the threaded rod
            // row of a restrained beam; the last argument repeats the connections test so the
            // connection-type and filler rows appear.
            this.WriteBeamInputDataTable(sb, data, profileC, rr.LoadingResults[0].UlsDownload, (rr.Connections?.Count > 0));

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine("<div style='padding-bottom:10px;'>&nbsp;</div>");
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            #endregion

            #region Loads and Forces
            // Same test as isDetailedReport: only the detailed report gets this chapter, and its
            // header text is a blank.
            if (ReportType == "D")
            {
                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.ChapterHeader(2, "&nbsp;", "Load", false, false, this.Culture));
                sb.AppendLine(HtmlHelper.BeginChapterContent("Load", false));

                // Both tables use the first loading result; the normal-temperature FEM table is
                // always written here.
                LoadingResult loadingResults = rr.LoadingResults[0];

                FemResults normalTemperatureResults = rr.ProfileResults[rr.SelectedResultIndex].Fem;

                this.WriteLoadsAndForcesTable(sb, loadingResults, normalTemperatureResults, data, false, "");

                FemResults fireTemperatureResults = rr.ProfileResults[rr.SelectedResultIndex].FemFireResistance;

                // The fire table is written only when FemFireResistance is non-null, with an extra
                // top margin class that spaces it from the first table.
                if (fireTemperatureResults != null)
                {
                    this.WriteLoadsAndForcesTable(sb, loadingResults, fireTemperatureResults, data, true, " margin_top_5px");
                }

                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            }
            #endregion

            #region Utilization
            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("ResultsUtilizationOfMsuAndMsp"), "Util", false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent("Util", false));

            // Starts empty and is filled by WriteProfilesUtilizationTable through
            // AddCriticalCombinationsIndex; the fire chapter and the combinations report below
            // read it, so the utilization table must be written before them.
            IList<int> crititalCombinationsIndex = new List<int>();
            WriteProfilesUtilizationTable(sb, data, rr, crititalCombinationsIndex);

            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.NewLine);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            #endregion

            // A break before the fire chapter needs fire active and no connections, plus the point
            // load table, the detailed layout or both; the three conditions cover those three
            // cases. Example: fire on, no connections, point loads, summary report breaks here and
            // not before the design criteria.
            if (ex && exConnections == false && loadsAndForcesTable && isDetailedReport == false)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            if (ex && exConnections == false && loadsAndForcesTable == false && isDetailedReport)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            if (ex && exConnections == false && loadsAndForcesTable && isDetailedReport)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            #region Fire resistance
            // The fire chapter receives one description element: the selected profile result,
            // labelled with the Profile string and an empty third value.
            ProfileResult profileResultFR = rr.ProfileResults[rr.SelectedResultIndex].ProfileResult;

            List<(ProfileResult, string, string)> additionalDescriptionElements = new List<(ProfileResult, string, string)>() {
                (profileResultFR, GetString("Profile"), "")
            };

            // The critical combination indices gathered by the utilization table are passed on
            // here, along with a fixed list of three flags.
            WriteFireResistanceChapter(sb, crititalCombinationsIndex, data.FireResistanceData, data.CountryCode, additionalDescriptionElements,
                     new List<bool> { false, true, false });

            sb.AppendLine(HtmlHelper.NewLine);
            #endregion

            #region detail

            // Same test as exConnections, so inside this block exConnections is always true and
            // only the fire, point load and detailed flags vary.
            if (rr.Connections?.Count > 0)
            {
                // With no fire and connections present, a break goes before the detail chapter
                // when exactly one of the point load table and the detailed layout is present.
                if (ex == false && exConnections && loadsAndForcesTable && isDetailedReport == false)
                {
                    sb.AppendLine(HtmlHelper.PageBreak);
                }

                if (ex == false && exConnections && loadsAndForcesTable == false && isDetailedReport)
                {
                    sb.AppendLine(HtmlHelper.PageBreak);
                }

                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("DetailOfBeamConnection") + ":", "DetImg", false, false, this.Culture));

                sb.AppendLine(HtmlHelper.BeginChapterContent("DetImg", false));
                // The connection image uses imageSizeJoin, the tallest of the three sizes.
                AddDetailImage(images.FB_Join, this.imageSizeJoin, "FloorBeamDetail_join.png", sb, string.Empty);

                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendLine(HtmlHelper.EndChapterContent());

                sb.AppendLine(HtmlHelper.EndChapter());
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);

                // In the case with no fire, no point loads and a summary report, the break is
                // placed after the image instead, so the connection results begin on a new page.
                if (ex == false && exConnections && loadsAndForcesTable == false && isDetailedReport == false)
                {
                    sb.AppendLine(HtmlHelper.PageBreak);
                }

                if (rr.Connections?.Count > 0)
                {
                    // Only the first connection is reported; the report type string is forwarded
                    // with it.
                    var connection = rr.Connections[0];
                    WriteConnectionResults(sb, connection, ReportType, false, 0);
                }
            }

            #endregion


            // Fire active with no connections and neither point loads nor detailed layout matched
            // none of the fire-chapter conditions, so its break comes here, before the design
            // criteria.
            if (ex && exConnections == false && loadsAndForcesTable == false && isDetailedReport == false)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            // Without fire and without connections a break is always added here: this and the
            // three matching conditions below cover every combination of the point load and
            // detailed flags. Example: no fire, no connections, no point loads, summary gives
            // exactly one break, here.
            if (ex == false && exConnections == false && loadsAndForcesTable == false && isDetailedReport == false)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            if (ex == false && exConnections == false && loadsAndForcesTable && isDetailedReport == false)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            if (ex == false && exConnections == false && loadsAndForcesTable == false && isDetailedReport)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            // No fire, connections and point loads on a summary report also break here; that case
            // already broke before the detail chapter, so it gets two breaks.
            if (ex == false && exConnections && loadsAndForcesTable && isDetailedReport == false)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            if (ex == false && exConnections == false && loadsAndForcesTable && isDetailedReport)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            #region Design criteria
            // Design criteria and Notes use heading level 4, while the earlier chapters use level
            // 2.
            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.ChapterHeader(4, GetString("SSR_DesignCriteria"), "Crit", false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent("Crit", false));

            WriteCriteriaTable(sb, data);

            sb.AppendLine(HtmlHelper.NewLine);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            #endregion

            #region Reactions
            // IsAccidental repeats the fire test; the simple critical combinations are chosen
            // using the index list filled earlier by the utilization table.
            CriticalCombinationsReport report = new CriticalCombinationsReport()
            {
                IsAccidental = data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None,
                CriticalCombinationsIndex = crititalCombinationsIndex,
                CriticalCombinationsSimple = CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, combinationCriticals, crititalCombinationsIndex, true)
            };

            LoadCasesModelReaction3D react = null;

            // Reactions come from GirderResults or FloorBeamResults; for any other results type
            // react stays null and the reaction chapter is left out.
            if (results is GirderResults) react = (results as GirderResults).Reactions;
            if (results is FloorBeamResults) react = (results as FloorBeamResults).Reactions;

            if (react != null)
            {
                // The reaction chapter gets a one-entry map from key 1 to the selected profile
                // name.
                IDictionary<int, string> profileResultProfiles = new Dictionary<int, string>();
                profileResultProfiles.Add(1, profile.Profile);
                WriteReactionChapter(data.CountryCode, data.CombinationsAndLoadCases, combinationCriticals, availableLoadCases,
                    react.ReactionsLoadCase, null, profileResultProfiles, sb, false);
            }

            // The combinations description chapter is written whether or not reactions were found.
            WriteCombiDescriptionChapter(data.CountryCode, report, data.CombinationsAndLoadCases, availableLoadCases, sb, true);
            #endregion

            #region Notes

            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.ChapterHeader(4, GetString("SSR_Notes"), "Notes", false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent("Notes", false));
            // The notes receive the connections list as it is, which may be null or empty.
            WriteNotesMezzanine(sb, data, rr.Connections);

            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            #endregion

            // Closing order mirrors the opening: header/footer table, then body, then html.
            sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
            sb.AppendLine(HtmlHelper.EndBody());
            sb.AppendLine(HtmlHelper.EndHtml());


            // The returned value comes from a first Save call made with an empty string; the
            // finished HTML is then passed to Save under the same OutputFileName.
            string retValue = Save(string.Empty, OutputFileName);
            string content = sb.ToString();
            Save(content, OutputFileName);

            return retValue;
        }

        /// <summary>
        /// Writes the input chapter: a left-floated geometry table and a line load table, each half
        /// width, then optionally a point load table and a distributed load table. q is used only
        /// for the threaded rod row, and exConnections adds the connection-type row plus a filler
        /// row that keeps the two half tables level.
        /// </summary>
        private void WriteBeamInputDataTable(StringBuilder sb, MezzanineFloorsData data, ProfileChars profileChar, double q, bool exConnections)
        {
            sb.AppendLine(HtmlHelper.BeginTable("half_width float_left", null));
            #region Header
            sb.AppendLine(HtmlHelper.BeginTableHeader());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th class='align_left' colspan='2'>{0}</th>", GetString("Geometry"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            #endregion

            sb.AppendLine(HtmlHelper.BeginTableBody());

            #region Geometry

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("TopFlange"));
            // The stability restriction enum name is used as the resource key, so each enum value
            // needs a matching string.
            sb.AppendFormat("<td>{0}</td>", GetString(data.BeamStabRest.ToString()));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("BeamSpan"));
            sb.AppendFormat("<td>{0}</td>", ToString(data.FloorBeamLength, UnitConverters.GLConverter, "default", true));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("LoadWidthOfBeam"));
            sb.AppendFormat("<td>{0}</td>", ToString(data.FloorBeamCentres, UnitConverters.GLConverter, "default", true));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The limit is printed as "1/" followed by the raw value, with no unit conversion; for
            // example 250 gives 1/250.
            sb.AppendFormat("<td>{0}</td>", GetString("VS_DeflectionLimit"));
            //not able to convert to string "1/...[-]"
            sb.AppendFormat("<td>1/{0}</td>", data.BeamDeflectionLimit);
            sb.AppendLine(HtmlHelper.EndTableRow());
            #endregion

            #region Lateral support
            // An unrestrained beam gets one lateral row (struts or buckling length); any other
            // restriction gets the threaded rod row instead.
            if (data.BeamStabRest == StabilityRestriction.NonRestrained)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                // Outside Talvedex the struts row is always shown. Under Talvedex the buckling
                // length replaces it when that length can be changed.
                if (Talvedex)
                {
                    if (data.CanChangeLateralBucklingLength)
                    {
                        sb.AppendFormat("<td>{0}</td>", GetString("LtbLength"));
                        sb.AppendFormat("<td>{0}</td>", ToString(data.LateralBucklingLength, UnitConverters.GLConverter, "default", true));
                    }
                    else
                    {
                        sb.AppendFormat("<td>{0}</td>", GetString("VSR_NumberOfStruts"));
                        // The strut type is derived from the depth of the chosen profile and
                        // the beam centres.
                        string type = Pelvilor.CalcController.Common.DataTools.GetStrutsType(profileChar[ProfileChar.Height], data.FloorBeamCentres);
                        // The cell shows the strut count followed by the derived type in brackets.
                        sb.AppendFormat("<td>{0} ({1})</td>", data.NumberOfStruts.ToString(), type);
                    }
                }
                else
                {
                    sb.AppendFormat("<td>{0}</td>", GetString("VSR_NumberOfStruts"));
                    string type = Pelvilor.CalcController.Common.DataTools.GetStrutsType(profileChar[ProfileChar.Height], data.FloorBeamCentres);
                    sb.AppendFormat("<td>{0} ({1})</td>", data.NumberOfStruts.ToString(), type);
                }
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            else
            {
                // The threaded rod text comes from the beam length and the ULS download passed in
                // as q.
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0}</td>", GetString("ThreadedRod"));
                sb.AppendFormat("<td>{0}</td>", GetThreadedRods(data.FloorBeamLength, q));
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            if (exConnections)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());                
                sb.AppendFormat("<td>{0}</td>", GetString("ConnectionType"));                
                // Any connection type other than Cleat is shown as a connecting plate.
                sb.AppendFormat("<td>{0}</td>", (data.ConnectionType == ConnectionType.Cleat) ? GetString("Anglesection") : GetString("ConnectingPlate"));                
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            // This filler row matches the extra fire normal force row in the right-hand table.
            // Together with the filler row added there for connections, it keeps both tables the
            // same length. Example: with connections and fire under Talvedex, each table has 7
            // rows.
            if (Talvedex && data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>&nbsp;</td>").Append("<td>&nbsp;</td>");
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            #endregion

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            // Only the left table carries float_left; this one has just the half_width class.
            sb.AppendLine(HtmlHelper.BeginTable("half_width", null));
            #region Header
            sb.AppendLine(HtmlHelper.BeginTableHeader());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th class='align_left' colspan='3'>{0}</th>", GetString("SSR_CharLoadsOnLine"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            #endregion

            sb.AppendLine(HtmlHelper.BeginTableBody());

            #region Loads and forces per 1 m
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("Dead"));
            // Surface loads are converted with SurfaceLoadConverter, and the load2Unit text is
            // appended after the value.
            sb.AppendFormat("<td>{0} {1}</td>", ToString(data.DeadLoad, UnitConverters.SurfaceLoadConverter, "default", false), load2Unit);
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("Suplementary"));
            sb.AppendFormat("<td>{0} {1}</td>", ToString(data.SuplementaryLoad, UnitConverters.SurfaceLoadConverter, "default", false), load2Unit);
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("Live"));
            sb.AppendFormat("<td>{0} {1}</td>", ToString(data.LiveLoad, UnitConverters.SurfaceLoadConverter, "default", false), load2Unit);
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td>", GetString("MF_LoadCategory"));
            sb.AppendFormat("<td>{0}</td>", GetLoadingAreaValue(data.LoadingArea));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // Under Talvedex the fire normal force row is added when fire is active; outside
            // Talvedex only the design normal force row is written.
            if (Talvedex)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0} {1}</td>", GetString("VS_NormalForce"), "N<sub class='align-bottom'>E,d</sub>");
                sb.AppendFormat("<td>{0}</td>", ToString(data.NormalForce, UnitConverters.ForceConverter, "default", true));
                sb.AppendLine(HtmlHelper.EndTableRow());
                if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat("<td>{0} {1}</td>", GetString("VS_NormalForce_FR"), "N<sub class='align-bottom'>E,d,fi</sub>");
                    sb.AppendFormat("<td>{0}</td>", ToString(data.FireResistanceData.NormalForce, UnitConverters.ForceConverter, "default", true));
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
            }
            else
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0} {1}</td>", GetString("VS_NormalForce"), "N<sub class='align-bottom'>E,d</sub>");
                sb.AppendFormat("<td>{0}</td>", ToString(data.NormalForce, UnitConverters.ForceConverter, "default", true));
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            // Filler row balancing the left table's connection-type row; with connections and no
            // fire both tables have six rows, and with neither both have five.
            if (exConnections)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>&nbsp;</td>").Append("<td>&nbsp;</td>");
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            #endregion

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            // Same condition as loadsAndForcesTable in CreateReport, so that flag reflects whether
            // this table is present.
            if (data.LoadForcesEnabled && data.LoadForces.Count > 0)
            {
                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendLine(HtmlHelper.BeginTable());

                #region Header
                sb.AppendLine(HtmlHelper.BeginTableHeader());

                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class='align_left' colspan='9'>{0}</th>", GetString("SSR_CharLoadsInPoint"));
                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
                sb.AppendFormat("<th class=''>{0}</th>",
                    String.Format("Dx [{0}]", UnitSymbol(UnitConverters.PLConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    string.Format("{0} [{1}]", GetString("PF_Permanent"),
                        UnitSymbol(UnitConverters.ForceConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    string.Format("{0} [{1}]", GetString("VS_SupplementaryLoad"),
                        UnitSymbol(UnitConverters.ForceConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    string.Format("{0} [{1}]", GetString("VS_ImposedLoad"),
                        UnitSymbol(UnitConverters.ForceConverter)));

                sb.AppendFormat("<th class=''>{0}</th>", GetString("ConsiderLocalEffects") ?? "");


                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableHeader());
                #endregion

                sb.AppendLine(HtmlHelper.BeginTableBody());

                #region Loads
                // Load forces sharing an Index form one point load; the group's first entry
                // supplies distance, index and local effect, and each entry sets the value for its
                // load case type. A repeated type within a group overwrites the earlier value, and
                // types not present are left unset here.
                var groupedLoadForces = data.LoadForces.GroupBy(c => c.Index);
                var loadViewLoadForces = new List<LoadForceViewModel>();
                foreach (var loadForceGroups in groupedLoadForces)
                {
                    LoadForceViewModel loadForce = new LoadForceViewModel();
                    loadForce.DistanceToPrevious = loadForceGroups.FirstOrDefault().DistanceToPrevious;
                    loadForce.Index = loadForceGroups.FirstOrDefault().Index;
                    loadForce.LocalEffect = loadForceGroups.FirstOrDefault().LocalEffect;
                    foreach (var loadForceGroup in loadForceGroups)
                    {
                        switch (loadForceGroup.TypeOfLoadCase01)
                        {
                            // PDL and PAL take Value, while PIL to PLL take Value2.
                            case TypeOfUILoadCase.PDL:
                                loadForce.ValuePDL = loadForceGroup.Value;
                                break;

                            case TypeOfUILoadCase.PAL:
                                loadForce.ValuePAL = loadForceGroup.Value;
                                break;

                            case TypeOfUILoadCase.PIL:
                                loadForce.ValuePIL = loadForceGroup.Value2;
                                break;

                            case TypeOfUILoadCase.PSN:
                                loadForce.ValuePSN = loadForceGroup.Value2;
                                break;
                            case TypeOfUILoadCase.PWP:
                                loadForce.ValuePWP = loadForceGroup.Value2;
                                break;

                            case TypeOfUILoadCase.PWU:
                                loadForce.ValuePWU = loadForceGroup.Value2;
                                break;

                            case TypeOfUILoadCase.PLL:
                                loadForce.ValuePLL = loadForceGroup.Value2;
                                break;
                        }
                    }

                    loadViewLoadForces.Add(loadForce);

                }
                // Labels number the groups from 1 in the order GroupBy first meets each Index; for
                // example Index values 5, 2, 5 give two rows, labelled ForceShort followed by 1
                // and 2.
                int counter = 0;
                foreach (var loadForce in loadViewLoadForces)
                {
                    counter++;

                    sb.AppendLine(HtmlHelper.BeginTableRow());

                    sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("ForceShort"), counter);
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(loadForce.DistanceToPrevious, UnitConverters.PLConverter, "default", false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(loadForce.ValuePDL, UnitConverters.ForceConverter, "default", false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(loadForce.ValuePAL, UnitConverters.ForceConverter, "default", false));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(loadForce.ValuePIL, UnitConverters.ForceConverter, "default", false));
                    // Only LocalEffectPosition.TopFlange is shown as true. Every other position
                    // shows as false.
                    sb.AppendFormat("<td class='center'>{0}</td>", GetBooleanValue(loadForce.LocalEffect == LocalEffectPosition.TopFlange));


                    sb.AppendLine(HtmlHelper.EndTableRow());
                }

                #endregion

                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }

            // Distributed loads count only when load forces are enabled, and the table also needs
            // at least one entry with a non-zero permanent, supplementary or imposed value.
            int noDistrLoad = data.LoadForcesEnabled ? data.DistributedForces.Count : 0;
            bool anyDistributedLoad = data.DistributedForces.Any(c =>
                !c.ValuePermanent.IsEqual(0) || !c.ValueSupplementary.IsEqual(0) ||
                !c.ValueImposed.IsEqual(0));

            if (data.LoadForcesEnabled && noDistrLoad > 0 && anyDistributedLoad)
            {
                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendLine(HtmlHelper.BeginTable());

                #region Header
                sb.AppendLine(HtmlHelper.BeginTableHeader());

                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class='align_left' colspan='6'>{0}</th>", GetString("SSR_CharLoadsOnLine"));
                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
                sb.AppendFormat("<th class=''>{0}</th>",
                    String.Format("Dx1 [{0}]", UnitSymbol(UnitConverters.PLConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    String.Format("Dx2 [{0}]", UnitSymbol(UnitConverters.PLConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    string.Format("{0} [{1}]", GetString("PF_Permanent"),
                        UnitSymbol(UnitConverters.SurfaceLoadConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    string.Format("{0} [{1}]", GetString("Suplementary"),
                        UnitSymbol(UnitConverters.SurfaceLoadConverter)));
                sb.AppendFormat("<th class=''>{0}</th>",
                    string.Format("{0} [{1}]", GetString("MFR_Imposed"), UnitSymbol(UnitConverters.SurfaceLoadConverter)));


                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableHeader());
                #endregion

                sb.AppendLine(HtmlHelper.BeginTableBody());

                #region Loads

                // All-zero entries are skipped, but labels keep i + 1, so numbering follows list
                // position: if the second of three entries is all zero, the rows show 1 and 3.
                for (int i = 0; i < noDistrLoad; i++)
                {
                    if (!data.DistributedForces[i].ValuePermanent.IsEqual(0) || !data.DistributedForces[i].ValueSupplementary.IsEqual(0) || !data.DistributedForces[i].ValueImposed.IsEqual(0))
                    {
                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("DistributedShort"), i + 1);
                        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.DistributedForces[i].Dx1, UnitConverters.PLConverter, "default", false));
                        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.DistributedForces[i].Dx2, UnitConverters.PLConverter, "default", false));
                        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.DistributedForces[i].ValuePermanent, UnitConverters.SurfaceLoadConverter, "default", false));
                        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.DistributedForces[i].ValueSupplementary, UnitConverters.SurfaceLoadConverter, "default", false));
                        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.DistributedForces[i].ValueImposed, UnitConverters.SurfaceLoadConverter, "default", false));
                        sb.AppendLine(HtmlHelper.EndTableRow());
                    }
                }

                #endregion

                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
        }


        /// <summary>
        /// Writes the one-row utilization table for the selected profile and, as a side effect,
        /// adds its critical combination indices to criticalCombinationsIndex for the chapters that
        /// follow.
        /// </summary>
        private void WriteProfilesUtilizationTable(StringBuilder sb, MezzanineFloorsData data, FloorBeamResults results, IList<int> criticalCombinationsIndex)
        {
            sb.AppendLine(HtmlHelper.BeginTable());

            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            string strFR = string.Empty;

            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                // When fire is active, the Fire column is inserted through placeholder {5}, right
                // after the ULS column, in both header and body; otherwise {5} is empty.
                strFR = string.Format("<th class=center width=14%>{0}</th>", GetString("SS_Fire"));
            }

            sb.AppendFormat("<th class=left width=14%>{0}</th><th class=center width=14%>{1}</th>{5}<th class=center width=14%>{2}</th><th class=center width=14%>{3}</th><th class=center width=14%>{4}</th>",
                GetString("VS_Profile"), GetString("SSR_ULS"), GetString("SSR_SLS"), GetString("SS_Deflection"),
                GetString("SS_Status"), strFR);

            var profileResult = results.ProfileResults[results.SelectedResultIndex].ProfileResult;
            profileResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);

            // strFR is reused: after the header it is reset, then holds the body cell for the fire
            // column, or stays empty when fire is off.
            strFR = string.Empty;
            string strTry;
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                // The critical temperature method shows the temperature based check. Any other method shows
                // the check value of FireResistance.ProfileResult, so FireResistance must be
                // non-null in that case.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    strTry = GetFireResistaneCheck(profileResult);
                    strFR = string.Format("<td class='center'>{0}</td>", strTry);
                }
                else
                {
                    strFR = string.Format("<td class='center'>{0}</td>", ToString(profileResult.FireResistance.ProfileResult.Check, CheckValueConverter.Instance, "default", true));
                }
            }

            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());

            sb.AppendLine(HtmlHelper.BeginTableBody());

            // DownloadCheck fills the ULS column and DeflectionCheck the SLS column, both through
            // CheckValueConverter; the deflection itself goes through DeflectConverter.
            string prof = profileResult.Profile;
            double downCheck = profileResult.DownloadCheck;
            double webCheck = profileResult.WebCrashCheck;
            double defCheck = profileResult.DeflectionCheck;
            double def = profileResult.Deflection;
            bool status = profileResult.Status;

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>{0}</td><td class=center>{1}</td>{5}<td class=center>{2}</td><td class=center>{3}</td><td class=center>{4}</td>",
                prof, ToString(downCheck, UnitConverters.CheckValueConverter, "default", true),
                ToString(defCheck, UnitConverters.CheckValueConverter, "default", true),
                ToString(def, UnitConverters.DeflectConverter, "default", true), GetStatus(status), strFR);
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }
    }
}
