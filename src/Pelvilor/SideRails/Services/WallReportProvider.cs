/*
 * Builds the wall report as one HTML string and passes it to Save with OutputFileName.
 * CreateReport writes, in order, the header and title, the beam image, a geometry and load table,
 * a results table with the total weight, the criteria, critical combination and notes chapters,
 * and last a scaled wall scheme image with any cladding warnings. CreateReport stores the model in
 * a field because the WriteNotes override reads it later, so notes can only be written after
 * CreateReport has set it. Results are read from the selected profile result of each wall entry.
 */
using Pelvilor.Common;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.SideRails;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Pelvilor.CalcController;
using HtmlHelper = Pelvilor.Common.Html.HtmlHelper;

namespace Pelvilor.SideRails.Services
{
    internal sealed class WallReportProvider : ReportProvider
    {
        /// <summary>
        /// The same name is used when generating the scene image and in the img src, so the two
        /// must match.
        /// </summary>
        private const string WallImageName = "WallImage.png";

        private readonly SideRailsGeometry sideRailsGeometry;
        private readonly ISideRailsSceneProvider _sceneProvider;
        private readonly SideRailsGeometryValidatorResult _geometryValidatorResult;
        /// <summary>
        /// Set by each CreateReport call and read by WriteNotes, so it always holds the most recent
        /// model.
        /// </summary>
        private SideRailsData2 data;

        public override Modules Module => Modules.Wall;

        public WallReportProvider(string outputDir, CultureInfo culture, SideRailsGeometry sideRailsGeometry, ISideRailsSceneProvider sceneProvider, SideRailsGeometryValidatorResult geometryValidatorResult)
            : base(outputDir, culture)
        {
            this.sideRailsGeometry = sideRailsGeometry;
            _sceneProvider = sceneProvider;
            _geometryValidatorResult = geometryValidatorResult;
        }

        public override string CreateReport(IUserInfo userInfo, IList<TypeOfLoadCase> availableLoadCases, IList<(CombinationCritical DoublePurlinSlidePositive, CombinationCritical DoublePurlinSlideNegative)> combinationCriticals, ProjectInfo projectInfo, IProject project, object model, ICheckResults results, ISelectedResultsProvider selectedResults)
        {
            // The model is cast with as, so a model that is not SideRailsData2 leaves data null
            // and the following member accesses throw.
            data = model as SideRailsData2;

            var sb = new StringBuilder();

            sb.AppendLine(HtmlHelper.BeginHtml());
            sb.AppendLine(HtmlHelper.Head(string.Empty, Culture));
            sb.AppendLine(HtmlHelper.BeginBody());

            string header = CreateHeader(userInfo, projectInfo, project, data.ProjectNote);
            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(header));

            // The first placeholder gets the system name in upper case, and the second gets a
            // simple beam label when the system is Simple and a same span label otherwise.
            sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("SR_WallReportHeader"), data.TalvedexSystem.ToString().ToUpper(), GetString(data.TalvedexSystem == TalvedexSystem.Simple ? "SSR_ReportHeaderSimpleBeam" : "SSR_ReportHeaderSameSpan"))));

            WriteCountryCode(data.CountryCode, sb);

            // The first wall entry's selected profile result feeds the geometry table; it is null
            // when there are no entries.
            var firstResult = GetFirstResult(results);
            WriteBeamImage(data, results, null, null, sb);

            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.NewLine);

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SR_WallGeomAndLoadTableHeader"), GeometryChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(string.Empty));
            sb.AppendLine(HtmlHelper.BeginChapterContent(GeometryChapterId, false));

            WriteLoadAndGeometryTable(data, sb, firstResult, null, results);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.NewLine);

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_ProfileUtilizationUlsSls"), ResultsChapterId, false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(string.Empty));
            sb.AppendLine(HtmlHelper.BeginChapterContent(ResultsChapterId, false));

            // WriteStandardResults fills this list with critical combination indexes, and the
            // combinations chapter reads it later, so it stays empty for extended input.
            IList<int> criticalCombinationsIndex = new List<int>();

            // Extended input gets no per-entry results table, only the total weight line.
            if (!data.IsExtendedInput)
            {
                WriteStandardResults(data, results, sb, criticalCombinationsIndex);
            }

            WriteTotalWeight(sb, results);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.NewLine);

            WriteCriteriaChapter(data, sb, data.IsExtendedInput);

            sb.AppendLine(HtmlHelper.NewLine);

            // Combinations are marked non-accidental, and the extreme double slide criticals are
            // picked from the stored combinations using the collected indexes.
            var combiReport = new CriticalCombinationsReport()
            {
                IsAccidental = false,
                CriticalCombinationsIndex = criticalCombinationsIndex,
                CriticalCombinationsDouble = CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, combinationCriticals, criticalCombinationsIndex)
            };

            WriteCombiDescriptionChapter(data.CountryCode, combiReport, data.CombinationsAndLoadCases, availableLoadCases, sb, data.IsExtendedInput);

            sb.AppendLine(HtmlHelper.NewLine);

            WriteNotesChapter(sb);

            // The wall scheme comes after the notes and starts on a new page.
            WriteWallImage(data, sb);

            sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
            sb.AppendLine(HtmlHelper.EndBody());
            sb.AppendLine(HtmlHelper.EndHtml());

            string html = sb.ToString();

            return Save(html, OutputFileName);
        }

        private void WriteTotalWeight(StringBuilder sb, ICheckResults results)
        {
            if (results is SideRailsResults sideRails)
            {
                // Any exception in here, for example a result that is not
                // SameSpanResultsSleevedButt or a selected index out of range, is swallowed and
                // the weight line is left out; the line break is added only after the sum
                // succeeds.
                try
                {
                    // Adds up TotalWeight from each entry's selected profile result; for example,
                    // entries of 120 and 80 give 200.
                    double totalWeight = sideRails.Data.Sum(x => (x.Results as SameSpanResultsSleevedButt).ProfileResults[x.SelectedResultIndex].TotalWeight);
                    sb.AppendLine(HtmlHelper.NewLine);
                    sb.AppendLine(string.Format(GetString("SR_TotalWeightOfWall"), ToString(totalWeight, UnitConverters.WeightConverter, null, true)));
                }
                catch { }
            }
        }

        private static ProfileResult GetFirstResult(ICheckResults results)
        {
            // Returns null when the results are not SideRailsResults or contain no entries.
            if (results is SideRailsResults sideRails && sideRails.Data.Any())
            {
                var result = sideRails.Data.First();

                return (result.Results as SameSpanResultsSleevedButt).ProfileResults[result.SelectedResultIndex];
            }

            return null;
        }

        private string GetProfileResultStandard(ProfileResult bayResult, string profilePrefix)
        {
            var profileResult = GetProfileResult(null, bayResult, profilePrefix);
            // Both inserts go at index 2, so the name ends up before the load width: [a, b, c]
            // becomes [a, b, Name, LoadWidth, c].
            profileResult.Insert(2, (ToString(bayResult.LoadWidth, UnitConverters.GLConverter, null, false)));
            profileResult.Insert(2, (bayResult.Name));

            return FormatProfileResult(profileResult);
        }

        /// <summary>
        /// Writes one table row per wall entry and also adds each entry's critical combination
        /// indexes to the caller's list.
        /// </summary>
        private void WriteStandardResults(SideRailsData2 data, ICheckResults results, StringBuilder sb, IList<int> criticalCombinationsIndex)
        {
            if (results is SideRailsResults sideRails)
            {
                sb.AppendLine(HtmlHelper.BeginTable());
                WriteResultsTableHeader(data, sb);
                sb.AppendLine(HtmlHelper.BeginTableBody());

                foreach (var result in sideRails.Data)
                {
                    var sameSpanResult = result.Results as SameSpanResultsSleevedButt;
                    sb.AppendLine(HtmlHelper.BeginTableRow());

                    // Collects this entry's critical combinations into the shared list that the
                    // combinations chapter reads later.
                    sameSpanResult.ProfileResults[result.SelectedResultIndex].AddCriticalCombinationsIndex(criticalCombinationsIndex);
                    sb.Append(GetProfileResultStandard(sameSpanResult.ProfileResults[result.SelectedResultIndex], string.Empty));
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }

                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
        }

        private void WriteWallImage(SideRailsData2 data, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.PageBreak);

            // The scene element and the warnings are both built from the stored geometry, so the
            // image and the warnings describe the same wall.
            var wallImage = _sceneProvider.GetUIElementForReport(data.CladdingType, sideRailsGeometry);
            var warnings = _sceneProvider.GetValidationWarnings(sideRailsGeometry, data.CladdingWeight, data.CladdingType, Culture);

            double sceneWidth = sideRailsGeometry.Width;
            if (data.TalvedexSystem == TalvedexSystem.Extended)
            {
                // extended systems are drawn twice as long
                sceneWidth *= 2;
            }

            double sceneHeight = sideRailsGeometry.Height;

            // less room is left for the image when warnings follow it
            double availableHeight = warnings.Count > 0 ? 700 : 800;

            // The height keeps the scene's aspect ratio at a width of 700 and is then capped. For
            // example, a wall 10 wide and 4 high gives 4/10*700 = 280, while a wall 4 wide and 10
            // high gives 1750, which is capped to 800, or to 700 when warnings follow.
            double wallImageHeight = sceneHeight / sceneWidth * 700;
            if (wallImageHeight > availableHeight)
            {
                wallImageHeight = availableHeight;
            }

            // The cast to int drops any fractional part of the height.
            GenerateImage(wallImage, 700, (int)wallImageHeight, WallImageName);

            sb.AppendLine($"<h2 style='font-size: 2em'>{GetString("SR_CladdingScheme")}</h2>");
            // AppendFormat adds no line break after the image tag.
            sb.AppendFormat("<img src=\"{0}\" />", WallImageName);

            if (warnings.Count > 0)
            {
                sb.AppendLine(HtmlHelper.Header3(GetString("SSR_CladdingRulesViolations")));
                foreach (var warning in warnings)
                {
                    // Each warning text is appended unchanged inside its own orange div.
                    sb.AppendLine("<div style=\"color: orange;\">");
                    sb.AppendLine(warning);
                    sb.AppendLine("</div>");
                }
            }
        }

        /// <summary>
        /// Reads the data field set by CreateReport; a Restrained outer flange adds the SR_Note4
        /// text between notes 3 and 5.
        /// </summary>
        protected override void WriteNotes(StringBuilder sb)
        {
            if (data.OuterFlangeStability == StabilityRestriction.Restrained)
            {
                sb.AppendFormat("<div>" +
                                "<div>{0}</div>" +
                                "<div>{1}</div>" +
                                "<div>{2}</div>", GetString("SR_Note3"), GetString("SR_Note4"), GetString("SR_Note5"));
            }
            else
            {
                sb.AppendFormat("<div>" +
                                "<div>{0}</div>" +
                                "<div>{1}</div>", GetString("SR_Note3"), GetString("SR_Note5"));
            }
        }
    }
}
