/*
 * Builds a single HTML report for a beam with a cantilever end. Every chapter is appended to one
 * StringBuilder through HtmlHelper, and the result is saved with the base class Save under
 * OutputFileName. BuildReport fixes the order: header and bay summary, geometry schema with the
 * combined geometry and load table, a rendered load image, the per-bay results table, an optional
 * sandwich panel chapter, force and deflection charts, criteria, combination descriptions,
 * reactions and notes. The results table step fills a list of critical combination indices that
 * the combination description chapter reads later, so those two steps must keep their order.
 * BuildReport also stores its data in a field that the WriteNotes override and the criteria table
 * read without taking it as a parameter. The drawing helpers put the cantilever tip at the origin
 * and lay the beam along negative x.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI;
using CI.Common.UnitConverters;
using CI.Graph2D;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.Report;
using Pelvilor.Purlins.ViewModels;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources.Properties;
using DimTextPosition = Pelvilor.Common.Scene.DimTextPosition;
using Alignment = Pelvilor.Common.Scene.Alignment;
using LCRow = System.ValueTuple<string, object>;
using CheckValueConverter = Pelvilor.Common.Converters.CheckValueConverter;

namespace Instances
{
    /// <summary>
    /// Report builder for cantilever beams on top of PurlinsReportBuilderBase, whose members
    /// Culture, GetString, ToString, GenerateImage and Save are called unqualified throughout.
    /// </summary>
    internal class CantileverReportBuilder : PurlinsReportBuilderBase
    {
        private const string iconName = "Beam.png";
        private const string combiDescriptionFileName = "CombiDescription";
        private const string criteriaFileName = "Criteria";
        /// <summary>
        /// Scale value handed to every Scene2D.AddDimension call in the three beam drawings; the
        /// ExportSupport parameter with the same name shadows it inside that method.
        /// </summary>
        private const double scale = 20;
        private const string geometryFileName = "Geometry";
        private const string loadFileName = "Load";
        private const string loadIconName = "Load.png";

        private const string resultsFileName = "CheckResults";
        private const string sandwichPanelFileName = "SandwichPanel";

        /// <summary>
        /// Passed as the same argument to every AddDimension call, so all dimension lines in the
        /// geometry picture share it.
        /// </summary>
        private const int totalDemoWidthLength = 12;
        /// <summary>
        /// Numeric format used by GetDeformation and GetCriticalCombination, which prints
        /// deflection limits and overlap lengths rounded to whole numbers; an overlap of 0.45
        /// multiplied by 1000 prints as "450".
        /// </summary>
        private const string StringFormat = "0";
        /// <summary>
        /// Header cell templates used by WriteTableHeader; both wrap the localized text in a plain
        /// th cell.
        /// </summary>
        private const string HeaderRowTemplate = "<th>{0}</th>";
        private const string HeaderRowTemplateBase = "<th>{0}</th>";
        /// <summary>
        /// Set at the start of BuildReport and read by WriteNotes and WriteCriteriaTable, which
        /// take no data parameter, so those two must only run after BuildReport has assigned it; it
        /// keeps the last data passed in.
        /// </summary>
        private CantileverData cantileverData;

        public CantileverReportBuilder(string finalPath, CultureInfo culture) : base(finalPath, culture)
        {
        }

        /// <summary>
        /// Writes the whole report and returns the result of Save for OutputFileName. results must
        /// be a CantileverResults for the reaction chapter and resultsService a
        /// CantileverFemResultsService for the deformation charts. The bay summary labels bay 0 as
        /// internal and bay 2 as cantilever and leaves bay 1 out.
        /// </summary>
        public string BuildReport(CantileverData cantileverData, IList<TypeOfLoadCase> typeOfLoadCaseList, IList<CombinationCritical> criticalCombinationsSimple, IUserInfo currentUser, ProjectInfo projectInfo, IProject project, ICheckResults results, CantileverBeamResults bayresults, IFemResultsService resultsService)
        {
            this.cantileverData = cantileverData;

            // Build HTML content
            StringBuilder sb = new StringBuilder();

            // Opens the document; each Begin call here has a matching End call at the end of the
            // method, and every chapter is appended in between.
            _ = sb.AppendLine(HtmlHelper.BeginHtml());
            _ = sb.AppendLine(HtmlHelper.Head(ReportLocalization.Purlins_Report_Title, Culture));
            _ = sb.AppendLine(HtmlHelper.BeginBody());
            
            // CreateHeader returns the text that BeginHeaderFooterTable places around the body;
            // the table opened here is closed just before EndBody, so every chapter below sits
            // inside it.
            string footerInfo = this.CreateHeader(currentUser, projectInfo, project, cantileverData.ProjectNote);

            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(footerInfo));

            // The heading follows the purlin system; a system outside the four handled by
            // GetTitlePurlinsType yields an empty heading.
            _ = sb.AppendLine(HtmlHelper.Header1(this.GetTitlePurlinsType(cantileverData)));

            this.WriteCountryCode(cantileverData.CountryCode, sb);

            _ = sb.AppendLine(HtmlHelper.NewLine);

            // Prints each bay's profile as a bold line. Index 1 is skipped and IBayToString only
            // labels indexes 0 and 2, so with three bays the reader sees the internal bay and the
            // cantilever bay.
            for (int i = 0; i < bayresults.Bays.Count; i++)
            {
                if (i == 1)
                {
                    continue;
                }

                ProfileResult result = bayresults.Bays[i];

                _ = sb.AppendLine(HtmlHelper.BoldSpan($"{this.IBayToString(i, result)}"));

                _ = sb.AppendLine(HtmlHelper.NewLine);
            }

            // The material line uses the yield strength Fy of the Z profile table for the report's
            // country code, not a value taken from the bay results.
            _ = sb.AppendLine(HtmlHelper.BoldSpan(this.GetMaterialFullText(cantileverData.CountryCode, ((Profiles)ProfilesZ.GetInstance(cantileverData.CountryCode)).Fy)));
            _ = sb.AppendLine(HtmlHelper.NewLine);


            // The geometry chapter also carries the loads chapter header and the WriteLoad table
            // before it is closed; the rendered load image from ExportLoad is appended after
            // EndChapter, between this chapter and the results chapter.
            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(ReportLocalization.Purlins_Report_Chapter_Geometry), geometryFileName, false, false, Culture, null));
            _ = sb.AppendLine(HtmlHelper.BeginChapter());
            _ = sb.AppendLine(HtmlHelper.BeginChapterContent(geometryFileName, false));

            // Geometry
            this.ExportGeometry(cantileverData, sb);

            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(ReportLocalization.Purlins_Report_Chapter_Loads), loadFileName, false, false, Culture, null));

            this.WriteLoad(cantileverData, sb, bayresults);

            _ = sb.AppendLine(HtmlHelper.EndChapterContent());
            _ = sb.AppendLine(HtmlHelper.EndChapter());

            // Load
            this.ExportLoad(cantileverData, sb);

            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(ReportLocalization.SingleGrafReport_Title), resultsFileName, false, false, Culture, null));
            _ = sb.AppendLine(HtmlHelper.BeginChapter());
            _ = sb.AppendLine(HtmlHelper.BeginChapterContent(resultsFileName, false));

            // Collects combination indices from every bay while the results table is written;
            // CriticalCombinationsReport below reads the same list, so the results chapter has to
            // be written first.
            var LCCombis = new List<int>();

            this.AddImagesToBuilderAndResults(cantileverData, bayresults, results, sb, LCCombis);

            _ = sb.AppendLine(HtmlHelper.EndChapterContent());
            _ = sb.AppendLine(HtmlHelper.EndChapter());

            // The sandwich panel chapter appears only for the two panel stability types, and the
            // panel data set is chosen to match: PUR/PIR data for PanelsPUR_PIR, MW data
            // otherwise.
            if (cantileverData.PurlinStability == StabilityRestriction.PanelsPUR_PIR || cantileverData.PurlinStability == StabilityRestriction.PanelsMW)
            {
                sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(ReportLocalization.Purlins_Report_Chapter_SandwichPanel), sandwichPanelFileName, false, false, Culture, null));

                _ = sb.AppendLine(HtmlHelper.BeginChapter());
                _ = sb.AppendLine(HtmlHelper.BeginChapterContent(sandwichPanelFileName, false));

                // Bays from index 1 on are passed, so the first bay's result is not part of the
                // panel chapter.
                var enumbays = bayresults.Bays.Skip(1);

                this.WriteSandwichPanelData((cantileverData.PurlinStability == StabilityRestriction.PanelsPUR_PIR) ?
                    cantileverData.SandwichPanelDataPUR : cantileverData.SandwichPanelDataMW,
                    cantileverData.PurlinStability, sb, enumbays);


                _ = sb.AppendLine(HtmlHelper.EndChapterContent());
                _ = sb.AppendLine(HtmlHelper.EndChapter());
            }

            // The deformation chapter reuses resultsFileName as its chapter identifier, the same
            // one the results chapter uses above.
            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(ReportLocalization.Common_Report_Deformations), resultsFileName, false, false, Culture, ReportLocalization.Common_WitCheck));

            _ = sb.AppendLine(HtmlHelper.BeginChapter());
            _ = sb.AppendLine(HtmlHelper.BeginChapterContent(resultsFileName, false));

            // Charts are written only when the first bay has a profile name, because the FEM
            // results below are looked up by that profile; otherwise the chapter is left empty.
            if (bayresults.Bays.FirstOrDefault().Profile != null)
            {
                this.WriteDeformationsChapter(cantileverData, cantileverData.CombinationsAndLoadCases, resultsService, bayresults?.Bays.FirstOrDefault().Profile, sb);
            }

            _ = sb.AppendLine(HtmlHelper.EndChapterContent());
            _ = sb.AppendLine(HtmlHelper.EndChapter());

            _ = sb.AppendLine(HtmlHelper.NewLine);

            this.WriteCriteriaChapter(sb);


            _ = sb.AppendLine(HtmlHelper.NewLine);

            // The accidental flag is set when either of the two accidental snow options is on;
            // GetExtremeCombinationCriticals receives the index list gathered while the results
            // table was written.
            CriticalCombinationsReport criticalCombinationsReport = new CriticalCombinationsReport
            {
                IsAccidental = cantileverData.IsSnowLoadAccidental || cantileverData.IsSnowLoadAccidental2,
                Altitude = cantileverData.SnowData.Altitude,
                CriticalCombinationsIndex = LCCombis,
                CriticalCombinationsSimple = CriticalCombinationsReport.GetExtremeCombinationCriticals(cantileverData.CombinationsAndLoadCases, criticalCombinationsSimple, LCCombis, true)
            };
            // The combination description chapter gets the same combinations, critical report and
            // load case types as the reaction chapter below.
            this.WriteCombiDescriptionChapter(cantileverData.CountryCode, criticalCombinationsReport, cantileverData.CombinationsAndLoadCases, typeOfLoadCaseList, sb, false);

            // Reactions are written only when the results carry reaction data; the
            // ModelSWReaction3D entry chosen is the one whose ModelId matches the bay results.
            if ((results as CantileverResults).Reactions != null)
            {
                // helper dictionary to remember used profiles
                IDictionary<int, string> reactionProfilesDict = new Dictionary<int, string>();
                // Key 1 maps to the first bay's profile, the only profile the reaction chapter is
                // given.
                reactionProfilesDict.Add(1, bayresults.Bays.FirstOrDefault().Profile);

                this.WriteReactionChapter(cantileverData.CountryCode, cantileverData.CombinationsAndLoadCases, criticalCombinationsSimple, typeOfLoadCaseList, (results as CantileverResults).Reactions.ReactionsLoadCase, (results as CantileverResults).Reactions.ModelSWReaction3D.FirstOrDefault(c => (c.ModelId == bayresults.ModelId)), reactionProfilesDict, sb, false);
            }

            _ = sb.AppendLine(HtmlHelper.NewLine);

            // Notes come last; WriteNotes below supplies their content from the cantileverData
            // field.
            this.WriteNotesChapter(sb);

            _ = sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
            _ = sb.AppendLine(HtmlHelper.EndBody());
            _ = sb.AppendLine(HtmlHelper.EndHtml());

            // Create and save file
            string text = sb.ToString();

            return this.Save(text, this.OutputFileName);
        }


        // Helper methods
        protected override void WriteNotes(StringBuilder sb)
        {
            // Overrides the base notes list. The general note and the cantilever part note are
            // always written; the other two depend on the stability type in the cantileverData
            // field set by BuildReport.
            _ = sb.AppendFormat(Pelvilor.Common.Report.EN1993.Chapter111_17Report.Embed, this.GetString(ReportLocalization.Purlins_Report_Header_Notes_GeneralNote));

            // The internal support note appears only for a non-restrained span.
            if (cantileverData.PurlinStability == StabilityRestriction.NonRestrained)
            {
                _ = sb.AppendFormat(Pelvilor.Common.Report.EN1993.Chapter111_16Report.Embed, this.GetString(ReportLocalization.Purlins_Report_Header_Notes_InternalSupport));
            }

            _ = sb.AppendFormat(Pelvilor.Common.Report.EN1993.Chapter111_16Report.Embed, this.GetString(ReportLocalization.Purlins_Report_Header_Notes_CantileverPart));

            // The sandwich panel note uses the same condition that adds the sandwich panel chapter
            // in BuildReport.
            if (cantileverData.PurlinStability == StabilityRestriction.PanelsPUR_PIR || cantileverData.PurlinStability == StabilityRestriction.PanelsMW)
            {
                _ = sb.AppendFormat(Pelvilor.Common.Report.EN1993.Chapter111_16Report.Embed, this.GetString(ReportLocalization.Purlins_Report_Header_Notes_SandwichPanel));
            }
        }

        /// <summary>
        /// Draws the SameSpan beam as one thick line from the tip at 0 to the cantilever support at
        /// -Lcant, then on to the far support at -(Lcant + Lspan). Support triangles are sized
        /// Lspan/30, so with Lspan 6 and Lcant 1.5 the supports sit at x -1.5 and -7.5 with
        /// triangles of size 0.2.
        /// </summary>
        private static void ExportCantileverVerticalImage(Scene2D scene, CantileverData cantileverData)
        {
            // The 1.0 pen is for dimension lines; the 2.0 pen is for the beam and the
            // reinforcement.
            Pen pen = new System.Windows.Media.Pen(Brushes.Black, 1.0);
            Pen threePen = new System.Windows.Media.Pen(Brushes.Black, 2.0);
            Point pointFrom = new System.Windows.Point(0.0, 0.0);

            double span = cantileverData.Lcant;
            double end = cantileverData.Lcant + cantileverData.Lspan;
            Point pointTo = new System.Windows.Point(-span, 0);
            Point pointEnd = new System.Windows.Point(-end, 0);
            double filledZone = cantileverData.Lspan / 30;

            //draw
            _ = scene.AddLine(pointFrom, pointTo, threePen);
            _ = scene.AddLine(pointTo, pointEnd, threePen);

            // The support next to the cantilever is drawn mirrored, which adds the extra line
            // beside its base.
            ExportSupport(scene, pointTo, filledZone, true);
            ExportSupport(scene, pointEnd, filledZone);

            // dimensions
            var dimOffset = new Vector(0.0, cantileverData.Lspan / 25);
            // Both dimension lines are shifted by Lspan/25 in y (0.24 for Lspan 6) so they clear
            // the beam.
            _ = scene.AddDimension(pointFrom + dimOffset, pointTo + dimOffset, scale, false, DimTextPosition.Above, null, null, totalDemoWidthLength, pen);
            _ = scene.AddDimension(pointTo + dimOffset, pointEnd + dimOffset, scale, false, DimTextPosition.Above, null, null, totalDemoWidthLength, pen);

            // Reinforcement is a second thick line offset by Lspan/70. It runs from the tip to
            // Lspan times ReinforcementEndPosition past the cantilever support; with Lcant 1.5,
            // Lspan 6 and end position 0.2 it ends at x -2.7, the same length GetFillZone reports.
            if (cantileverData.IsReinforcement)
            {
                var additionalOffset = new Vector(0.0, cantileverData.Lspan / 70);

                _ = scene.AddLine(pointFrom - additionalOffset, pointTo - new Vector(cantileverData.Lspan * cantileverData.ReinforcementEndPosition, 0.0) - additionalOffset, threePen);
            }
        }

        /// <summary>
        /// Draws the Butt system. The beam runs from the tip past the far support by two overlap
        /// lengths, and a second piece offset by Lspan/70 starts one overlap inside the span and
        /// runs to pointApex. The overlap comes from GetSelsalixOverlap with a factor of 1, not
        /// from the calculation settings that WriteLoad uses.
        /// </summary>
        private static void ExportVerticalImage(Scene2D scene, CantileverData cantileverData)
        {
            Pen pen = new System.Windows.Media.Pen(Brushes.Black, 1.0);
            Pen threePen = new System.Windows.Media.Pen(Brushes.Black, 2.0);

            double overlap = SameSpanDataExtensions.GetSelsalixOverlap(cantileverData.Lspan, 1d);
            Vector overlapV = new Vector(overlap, 0);

            // picture vector addon for the end of the line
            Vector lineaddon = new Vector(0, cantileverData.Lspan / 70d);

            var pointFrom = new System.Windows.Point(0.0, 0.0);
            var pointTo = new System.Windows.Point(-cantileverData.Lcant, 0);
            var pointStart = new System.Windows.Point(-(cantileverData.Lspan + cantileverData.Lcant), 0);

            // The second piece reaches past the far support by 0.45 times Lspan, or by twice the
            // overlap when that is longer; its dimension is drawn with an open right end.
            var pointApex = new System.Windows.Point(pointStart.X - Math.Max(cantileverData.Lspan * 0.45, 2 * overlap), 0);

            double filledZone = cantileverData.Lspan / 30;

            //draw
            _ = scene.AddLine(pointFrom, pointTo, threePen);
            // The main line ends two overlaps past the far support.
            _ = scene.AddLine(pointTo, pointStart - 2 * overlapV, threePen);

            // Starting one overlap inside the span, the second piece covers the main line over
            // three overlap lengths in x around the far support; the Lspan/70 shift in y keeps
            // both lines visible.
            _ = scene.AddLine(pointStart + overlapV - lineaddon, pointApex - lineaddon, threePen);

            ExportSupport(scene, pointTo, filledZone, true);
            ExportSupport(scene, pointStart, filledZone);

            // dimensions
            var dimOffset = new Vector(0.0, cantileverData.Lspan / 25);
            _ = scene.AddDimension(pointFrom + dimOffset, pointTo + dimOffset, scale, false, DimTextPosition.Above, null, null, totalDemoWidthLength, pen);
            _ = scene.AddDimension(pointTo + dimOffset, pointStart + dimOffset, scale, false, DimTextPosition.Above, null, null, totalDemoWidthLength, pen);
            _ = scene.AddDimension(pointStart + dimOffset, pointApex + dimOffset, scale, false, DimTextPosition.Above, new Binding() { Mode = BindingMode.OneTime }, null, totalDemoWidthLength, pen, ends: DimEndings.RightOpen);

            if (cantileverData.IsReinforcement)
            {
                _ = scene.AddLine(pointFrom - lineaddon, pointTo - new Vector(cantileverData.Lspan * cantileverData.ReinforcementEndPosition, 0.0) - lineaddon, threePen);
            }
        }

        /// <summary>
        /// Draws the Sleeved and Heb systems. The beam runs to the far support and continues to
        /// pointEndSelsalix, and a short line of length selsalixOverlap, centred on the far support
        /// and offset by Lspan/70, marks the lap.
        /// </summary>
        private static void ExportStandardVerticalImage(Scene2D scene, CantileverData cantileverData)
        {
            Pen pen = new System.Windows.Media.Pen(Brushes.Black, 1.0);
            Pen threePen = new System.Windows.Media.Pen(Brushes.Black, 2.0);

            double selsalixOverlap = 1d;
            Point pointFrom = new Point(0.0, 0.0);
            Point pointTo = new Point(-cantileverData.Lcant, 0);
            Point pointEnd = new Point(-(cantileverData.Lcant + cantileverData.Lspan), 0);
            // The continuation length is the larger of 0.45 times Lspan and half the fixed
            // overlap. For Lspan 6 that is 2.7; only spans below about 1.11 fall back to 0.5.
            Point pointEndSelsalix = new Point(pointEnd.X - Math.Max(cantileverData.Lspan * 0.45, selsalixOverlap / 2), 0);
            double filledZone = cantileverData.Lspan / 30;

            //draw
            _ = scene.AddLine(pointFrom, pointTo, threePen);
            _ = scene.AddLine(pointTo, pointEnd, threePen);
            _ = scene.AddLine(pointEnd, pointEndSelsalix, threePen);

            // picture vector addon for the beam overlap
            Vector overlap = new Vector(selsalixOverlap / 2, 0);
            Vector lineaddon = new Vector(0, cantileverData.Lspan / 70d);

            // The lap line reaches half the overlap to each side of the far support, 1.0 in total.
            _ = scene.AddLine(pointEnd - overlap - lineaddon, pointEnd + overlap - lineaddon, threePen);

            ExportSupport(scene, pointTo, filledZone, true);
            ExportSupport(scene, pointEnd, filledZone);

            // dimensions
            var dimOffset = new Vector(0.0, cantileverData.Lspan / 25);
            _ = scene.AddDimension(pointFrom + dimOffset, pointTo + dimOffset, scale, false, DimTextPosition.Above, null, null, totalDemoWidthLength, pen);
            _ = scene.AddDimension(pointTo + dimOffset, pointEnd + dimOffset, scale, false, DimTextPosition.Above, null, null, totalDemoWidthLength, pen);
            _ = scene.AddDimension(pointEnd + dimOffset, pointEndSelsalix + dimOffset, scale, false, DimTextPosition.Above, new Binding() { Mode = BindingMode.OneTime }, null, totalDemoWidthLength, pen, ends: DimEndings.RightOpen);

            if (cantileverData.IsReinforcement)
            {
                _ = scene.AddLine(pointFrom - lineaddon, pointTo - new Vector(cantileverData.Lspan * cantileverData.ReinforcementEndPosition, 0.0) - lineaddon, threePen);
            }
        }

        /// <summary>
        /// Adds an unfilled triangle whose apex is on the beam at pointStart and whose base, of
        /// width scale, lies scale away in y. With mirror set, a line parallel to the base is added
        /// 0.1 further out; the callers use it for the support next to the cantilever.
        /// </summary>
        private static void ExportSupport(Scene2D scene, Point pointStart, double scale, bool mirror = false)
        {
            var trianglePoints = new Point[] { pointStart, new Point(pointStart.X - scale / 2, pointStart.Y + scale), new Point(pointStart.X + scale / 2, pointStart.Y + scale), pointStart };
            ISceneItem trinagle = scene.AddPolygon(trianglePoints, pen: Scene2D.DefaultPen, brush: null);

            if (mirror)
            {
                var offset = new Vector(0.0, 0.1);
                ISceneItem linetrinagle = scene.AddLine(trianglePoints[1] + offset, trianglePoints[2] + offset, pen: Scene2D.DefaultPen);
            }
        }

        /// <summary>
        /// Length of the reinforced zone measured from the tip: the cantilever plus the reinforced
        /// part of the span, for example 1.5 + 6 × 0.25 = 3.0.
        /// </summary>
        private static double GetFillZone(CantileverData cantSimple)
        {
            return cantSimple.Lcant + cantSimple.Lspan * cantSimple.ReinforcementEndPosition;
        }

        /// <summary>
        /// Copies geometry, system and extension settings onto the view model that ExportLoad
        /// renders; IsSameSpan is the only system information the view model receives.
        /// </summary>
        private void AddCantileverImage(CantileverData cantileverData, CantileverImageViewModel imageViewModel)
        {
            imageViewModel.Lspan = cantileverData.Lspan;
            imageViewModel.Lcant = cantileverData.Lcant;
            // The view model gets only a SameSpan flag, so Sleeved, Heb and Butt beams all render
            // with it set to false.
            imageViewModel.IsSameSpan = cantileverData.PurlinSystem == TalvedexSystem.SameSpan;
            imageViewModel.SetSnowExtension(cantileverData.IsSnowExtended, cantileverData.SnowAccuLength);
            imageViewModel.SetWindExtension(cantileverData.IsWindExtended, cantileverData.WindUpliftEndLength, cantileverData.WindPressureEndLength);
            imageViewModel.ApplyCountryVisibility(cantileverData.CountryCode);
            imageViewModel.SetCulture(Culture);
        }

        /// <summary>
        /// Formats the check ratio factor and, unless the formatted text is the placeholder "-",
        /// appends the arrow that GetDeflectionArrow picks from the deflection value, so the ratio
        /// cell also shows the deflection direction.
        /// </summary>
        private object SpanNotNegativeConverter(double value, double factor, IValueConverter converter, string format, bool byReference)
        {
            var converted = ToString(factor, converter, format, byReference);

            if (converted.ToString() == "-")
            {
                return converted;
            }

            return string.Format("{0} {1}", converted, GetDeflectionArrow(value));
        }

        /// <summary>
        /// Builds the geometry picture: the beam drawing for the purlin system, then a
        /// double-headed arrow and the centres text to the right of the tip. Systems outside the
        /// four handled cases get no beam, only the arrow and the text.
        /// </summary>
        private Scene2D CreateBeamSchema(CantileverData cantileverData)
        {
            var scene = new Scene2D();

            switch (cantileverData.PurlinSystem)
            {
                case TalvedexSystem.SameSpan:
                    ExportCantileverVerticalImage(scene, cantileverData);
                    break;

                case TalvedexSystem.Sleeved:
                case TalvedexSystem.Heb:
                    ExportStandardVerticalImage(scene, cantileverData);
                    break;

                case TalvedexSystem.Butt:
                    ExportVerticalImage(scene, cantileverData);
                    break;
            }

            var linePen = new System.Windows.Media.Pen(Brushes.Black, 1.0);

            Point point0 = new Point(0.0, 0.0);
            var arrowLength = cantileverData.Lspan / 30;
            // The arrow runs from (Lspan/15, Lspan/15) to (Lspan/15 + Lspan/10, -Lspan/15); for
            // Lspan 6 that is (0.4, 0.4) to (1.0, -0.4), with head strokes based on Lspan/30 =
            // 0.2.
            Point pointStart = new Point(cantileverData.Lspan / 15, cantileverData.Lspan / 15);
            var arrow1Offset = new System.Windows.Vector(cantileverData.Lspan / 10, -2 * pointStart.Y);
            Point pointArrowEnd = pointStart + arrow1Offset;

            _ = scene.AddLine(pointStart, pointArrowEnd, linePen);

            // Each head is two short strokes; the same offset is added at the start point and
            // subtracted at the end point, so the two heads are mirrored.
            arrow1Offset = new Vector(arrowLength / 4, -arrowLength);

            _ = scene.AddLine(pointStart, pointStart + arrow1Offset, linePen); //arrow
            _ = scene.AddLine(pointArrowEnd, pointArrowEnd - arrow1Offset, linePen); // arrow

            arrow1Offset = new Vector(arrowLength, -arrowLength / 2);
            _ =  scene.AddLine(pointStart, pointStart + arrow1Offset, linePen); //arrow
            _ = scene.AddLine(pointArrowEnd, pointArrowEnd - arrow1Offset, linePen); // arrow

            // The centres text is placed at (Lspan/5, 0), left aligned and size 12, with the
            // localized label followed by the centres value converted through GLConverter.
            _ = scene.AddText(string.Format("{0} {1}", GetString("Report_Purlins_Load_Centres"), ToString(cantileverData.Centres, new GLConverter(), null, true)), new Point(cantileverData.Lspan / 5, 0), 12, Brushes.Black, Brushes.Transparent, alignment: Alignment.MiddleLeft);

            // A transparent line from the tip to 0.55 times Lspan adds an invisible item reaching
            // past the text placed at Lspan/5, so the picture's extent covers the text.
            ISceneItem everything = scene.AddLine(point0, point0 + new Vector(cantileverData.Lspan * 0.55, 0), pen: Scene2D.TransparentPen);

            return scene;
        }

        /// <summary>
        /// Returns the localized name of the cantilever restraint type; any value outside the four
        /// listed throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetCantileverPurlinStabilityName(CantileverStabilityRestriction type)
        {
            switch (type)
            {
                case CantileverStabilityRestriction.NotRestrained:
                    return Resources.ResourceManager.GetString(ReportLocalization.Purlins_Report_Beam_TypeCantileverFree, Culture);

                case CantileverStabilityRestriction.CantileverRestrainedPurlin:
                    return Resources.ResourceManager.GetString(ReportLocalization.Purlins_Report_Beam_TypeCantileverRestrained, Culture);

                case CantileverStabilityRestriction.WithSandwichPanelFixed:
                    return Resources.ResourceManager.GetString(ReportLocalization.Purlins_Report_Beam_TypeWithSandwichPanelFixed, Culture);

                case CantileverStabilityRestriction.SandwichPanelAdjacent:
                    return Resources.ResourceManager.GetString(ReportLocalization.Purlins_Report_Beam_TypeSandwichPanelAdjacent, Culture);

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), @"Name for 'CantileverStabilityRestriction' not found");
            }
        }

        /// <summary>
        /// Lap description for Sleeved and Heb beams. It takes the bay whose profile has the
        /// greatest weight and returns that profile name followed by the overlap times 1000 with a
        /// subscript, so an overlap of 0.45 gives "450". It returns an empty string for null
        /// results or when no bay is found.
        /// </summary>
        private string GetCriticalCombination(CantileverData cantileverData, CantileverBeamResults cantileverBeamRes)
        {
            if (cantileverBeamRes == null)
            {
                return string.Empty;
            }

            // MaxByOrDefault compares the Weight characteristic looked up from each bay's profile,
            // profile type and country code.
            var profileResult = cantileverBeamRes.Bays.MaxByOrDefault(bay => ProfilesExtensions.GetProfileChars(bay.Profile, bay.ProfileType, cantileverData.CountryCode)[ProfileChar.Weight]);

            if (profileResult != null)
            {
                ProfileChars profileChars = ProfilesExtensions.GetProfileChars(profileResult.Profile, profileResult.ProfileType, cantileverData.CountryCode);

                // GetWriteOverlap throws for systems other than Sleeved and Heb; WriteLoad calls
                // this method only for those two.
                return $"{profileResult.Profile} {ToString(GetWriteOverlap(cantileverData, profileChars) * 1000d, StringFormat)}<sub>{ReportLocalization.ReportPrefix_G}</sub>";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Text of a deflection limit row. Cz and Sk print both limits, each with the L200 prefix
        /// and its own suffix, while every other country prints only the first limit.
        /// </summary>
        private string GetDeformation(CountryCode countryCode, double deformationLimit, double deformationLimit2, bool arrowred)
        {
            // When arrowred is set the red prefix goes before each printed limit; WriteLoad sets
            // it for the cantilever limits only.
            var red = arrowred ? ReportLocalization.ReportPrefix_Red : string.Empty;

            return countryCode switch
            {
                CountryCode.Cz or CountryCode.Sk => red + ReportLocalization.ReportPrefix_L200 + " " + ToString(deformationLimit, StringFormat) + StringTable.DecodeString(22565) + red + ReportLocalization.ReportPrefix_L200 + " " + ToString(deformationLimit2, StringFormat) + StringTable.DecodeString(22576),
                _ => red + ReportLocalization.ReportPrefix_L200 + " " + ToString(deformationLimit, StringFormat),
            };
        }

        /// <summary>
        /// Draws one chart image with up to three axes (0 deflection, 1 bending moment, 2 shear)
        /// and returns the HTML image tag. Every entry of forces and deformations must hold at
        /// least bayCount bays, since each is indexed with DataBay[bay] for bay from bayCount - 1
        /// down to 0.
        /// </summary>
        private string GetDataCharts(int bayCount, IList<IFemBaysResults> forces, IList<IFemBaysResults> deformations, StringBuilder sb)
        {
            var graph = new MultipleDataGraph2DRegular();
            GraphPresenter10000.MultipleDataGraph2D baseGraph = graph;
            baseGraph.Settings.SizeTextFunction = 2.8;
            baseGraph.Settings.SizeTextLeftAxe = 2.8;
            baseGraph.Settings.SizeTextStaniceni = 2.8;
            baseGraph.Settings.SizePenMain = 4d;
            baseGraph.Settings.TypeHatch = (TypeHatch)1;
            baseGraph.Settings.TypeStationing = (TypeStationing)1;
            baseGraph.Settings.ExLeftAxe = false;
            baseGraph.Settings.Extrem = (GALVENO.Results.ResultsExtreme)1;
            baseGraph.Settings.TypeSectionExtreme = (GALVENO.Results.SectionExtreme)1;

            SingleDataGraph2D10000 axe;
            IFemSectionResults section = null;
            double offset = 0d;

            // internal forces, bays drawn from the last one
            for (int bay = bayCount - 1; bay >= 0; bay--)
            {
                // For each bay, separate trackers keep the extreme moment over all sections and
                // the extreme moment and shear at the first and last section, each with the point
                // index and the combination that produced it.
                var momentAll = new MinMax();
                var momentStart = new MinMax();
                var momentEnd = new MinMax();
                var shearStart = new MinMax();
                var shearEnd = new MinMax();
                IFemSectionResults lastSection = null;

                for (int combi = 0; combi < forces.Count; combi++)
                {
                    IFemBayResults bayResults = forces[combi].DataBay[bay];
                    lastSection = bayResults.Sections[bayResults.Sections.Count - 1];

                    // Sections are read from last to first and plotted at offset + lastSection.Dx
                    // - section.Dx, so each bay is reversed along x. A bay 1.5 long with offset 0
                    // puts Dx 0 at x 1.5 and Dx 1.5 at x 0.
                    for (int s = bayResults.Sections.Count - 1; s >= 0; s--)
                    {
                        section = bayResults.Sections[s];
                        // Moment is read from Values[0][4] and shear from Values[0][2] of each
                        // section; AddValue returns the point index that the trackers store for
                        // switching on labels later.
                        float moment = section.Values[0][4];
                        float shear = section.Values[0][2];

                        var point = default(PointGraph2D);
                        point.Set(offset + lastSection.Dx - section.Dx, moment, 1, false, null);
                        // Axis 1 receives the moment points and each combination gets its own
                        // series, keyed by combi.
                        int momentIndex = graph.AddValue(1, combi, point);
                        momentAll.Evaluate(momentIndex, moment, combi);

                        point = default(PointGraph2D);
                        point.Set(offset + lastSection.Dx - section.Dx, shear, 1, false, null);
                        int shearIndex = graph.AddValue(2, combi, point);

                        // Start trackers see only section 0 and end trackers only the last
                        // section; a bay with a single section feeds only the start trackers.
                        if (s == 0)
                        {
                            momentStart.Evaluate(momentIndex, moment, combi);
                            shearStart.Evaluate(shearIndex, shear, combi);
                        }
                        else if (s == bayResults.Sections.Count - 1)
                        {
                            momentEnd.Evaluate(momentIndex, moment, combi);
                            shearEnd.Evaluate(shearIndex, shear, combi);
                        }
                    }
                }

                axe = graph.GetDataGraph2DAxe(1);
                // Labels are switched on only for tracked extremes. Overall and end moment
                // extremes need a stored index above zero, start moment extremes an index of zero,
                // and shear extremes an index of zero or more.
                if (momentAll.MinSec > 0)
                {
                    ShowLabel(axe, momentAll.MinCaseInx, momentAll.MinSec);
                }

                if (momentAll.MaxSec > 0)
                {
                    ShowLabel(axe, momentAll.MaxCaseInx, momentAll.MaxSec);
                }

                if (momentStart.MinSec == 0)
                {
                    ShowLabel(axe, momentStart.MinCaseInx, momentStart.MinSec);
                }

                if (momentStart.MaxSec == 0)
                {
                    ShowLabel(axe, momentStart.MaxCaseInx, momentStart.MaxSec);
                }

                if (momentEnd.MinSec > 0)
                {
                    ShowLabel(axe, momentEnd.MinCaseInx, momentEnd.MinSec);
                }

                if (momentEnd.MaxSec > 0)
                {
                    ShowLabel(axe, momentEnd.MaxCaseInx, momentEnd.MaxSec);
                }

                axe = graph.GetDataGraph2DAxe(2);
                if (shearStart.MinSec >= 0)
                {
                    ShowLabel(axe, shearStart.MinCaseInx, shearStart.MinSec);
                }

                if (shearStart.MaxSec >= 0)
                {
                    ShowLabel(axe, shearStart.MaxCaseInx, shearStart.MaxSec);
                }

                if (shearEnd.MinSec >= 0)
                {
                    ShowLabel(axe, shearEnd.MinCaseInx, shearEnd.MinSec);
                }

                if (momentEnd.MaxSec >= 0)
                {
                    ShowLabel(axe, shearEnd.MaxCaseInx, shearEnd.MaxSec);
                }

                // The next bay starts where this one ended: offset grows by the Dx of this bay's
                // last section, taken from the last combination read, and stays unchanged while no
                // section has been read.
                offset += section == null ? 0d : lastSection.Dx;
            }

            // deflections
            if (deformations != null)
            {
                // Deflections go on axis 0 with their own offset starting again at 0. Null entries
                // in deformations are skipped, and the offset only advances when some combination
                // gave this bay a last section.
                offset = 0d;
                for (int bay = bayCount - 1; bay >= 0; bay--)
                {
                    IFemSectionResults lastSection = null;
                    var deflection = new MinMax();

                    for (int combi = 0; combi < deformations.Count; combi++)
                    {
                        IFemBaysResults baysResults = deformations[combi];
                        if (baysResults != null)
                        {
                            IFemBayResults bayResults = baysResults.DataBay[bay];
                            lastSection = bayResults.Sections[bayResults.Sections.Count - 1];

                            for (int s = bayResults.Sections.Count - 1; s >= 0; s--)
                            {
                                section = bayResults.Sections[s];
                                float value = section.Values[0][2];

                                var point = default(PointGraph2D);
                                point.Set(offset + lastSection.Dx - section.Dx, value, 1, false, null);
                                int valueIndex = graph.AddValue(0, combi, point);
                                deflection.Evaluate(valueIndex, value, combi);
                            }
                        }
                    }

                    // Deflection labels are switched on only for extremes whose stored point index
                    // is above zero.
                    axe = graph.GetDataGraph2DAxe(0);
                    if (deflection.MinSec > 0)
                    {
                        ShowLabel(axe, deflection.MinCaseInx, deflection.MinSec);
                    }

                    if (deflection.MaxSec > 0)
                    {
                        ShowLabel(axe, deflection.MaxCaseInx, deflection.MaxSec);
                    }

                    if (lastSection != null)
                    {
                        offset += section == null ? 0d : lastSection.Dx;
                    }
                }
            }

            // The fill colour comes from an application resource looked up by key, with white used
            // when the resource is missing or not a Color.
            object resource = Application.Current.TryFindResource(StringTable.DecodeString(22581));
            Color fillColor = resource is Color color ? color : Colors.White;
            var fillBrush = new CI.SceneDrw2D.Scene2D.Brush(fillColor);

            if (forces.Any())
            {
                // Fill is applied only to axes that received data: the force axes when forces has
                // entries, the deflection axis when deformations has entries.
                FillFunctions(graph.GetDataGraph2DAxe(2), fillColor, fillBrush);
                FillFunctions(graph.GetDataGraph2DAxe(1), fillColor, fillBrush);
            }

            if (deformations != null && deformations.Any())
            {
                FillFunctions(graph.GetDataGraph2DAxe(0), fillColor, fillBrush);
            }

            baseGraph.Settings.ColorPenAxe = Colors.Black;
            baseGraph.Settings.ColorPenStaniceni = Colors.Black;

            // Axis names and units are set only for axes with data; the moment axis alone gets a
            // multiplier of -1.
            if (forces.Any())
            {
                SettingsSingleGraph2D shearSettings = graph.GetDataGraph2DAxe(2).Graph2DAxeSettings;
                shearSettings.Name = StringTable.DecodeString(22604);
                shearSettings.Unit = UnitConverters.ForceConverter;

                SettingsSingleGraph2D momentSettings = graph.GetDataGraph2DAxe(1).Graph2DAxeSettings;
                momentSettings.Name = StringTable.DecodeString(22619);
                momentSettings.Unit = UnitConverters.BendMomentConverter;
                momentSettings.Multiple = -1d;
            }

            if (deformations != null && deformations.Any())
            {
                SettingsSingleGraph2D deflectionSettings = graph.GetDataGraph2DAxe(0).Graph2DAxeSettings;
                deflectionSettings.Name = StringTable.DecodeString(22636);
                deflectionSettings.Unit = UnitConverters.DeflectConverter;
            }

            var graphScene = new CI.SceneDrw2D.Scene2D();
            // With forces the presenter area is 350 high and without them only 150, while the
            // image is always generated at 690 by 350.
            GraphPresenter10000 presenter = forces.Any()
                ? new GraphPresenter10000(350d, 690d)
                : new GraphPresenter10000(150d, 690d);

            presenter.Prezent(baseGraph, graphScene);

            // A new Guid in the image name keeps each chart in its own file, so the two charts of
            // the deformation chapter do not overwrite each other.
            string imageName = string.Format(StringTable.DecodeString(22651), Guid.NewGuid().ToString());
            this.GenerateImage(graphScene, imageName, 690d, 350d, false);

            return HtmlHelper.Image(imageName, string.Empty, null);
        }

        /// <summary>
        /// caseIndex selects the function (one per combination) and sectionIndex the point index
        /// returned earlier by AddValue.
        /// </summary>
        private static void ShowLabel(SingleDataGraph2D10000 axe, int caseIndex, int sectionIndex)
        {
            axe.Function[caseIndex].Points[sectionIndex].ExLabels = true;
        }

        /// <summary>
        /// Sets both axis colours and the fill brush of every function on the axis to the same fill
        /// colour.
        /// </summary>
        private static void FillFunctions(SingleDataGraph2D10000 axe, Color fillColor, CI.SceneDrw2D.Scene2D.Brush fillBrush)
        {
            axe.Graph2DAxeSettings.ColorBlue = fillColor;
            axe.Graph2DAxeSettings.ColorSalmon = fillColor;

            foreach (KeyValuePair<int, FunctionGraph2D> function in axe.Function)
            {
                function.Value.FillBrush = fillBrush;
            }
        }

        /// <summary>
        /// The WriteReinforced converter maps the reinforcement flag and end position to None, Full
        /// or Partial; any other result throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetReinforcementWritting(CantileverData cantileverData)
        {
            var write = new WriteReinforced().Convert(new object[] { cantileverData.IsReinforcement, cantileverData.ReinforcementEndPosition }, null, null, null);

            switch ((ReinforcementType)write)
            {
                case ReinforcementType.None:
                    return GetString(ReportLocalization.Purlins_Report_Header_Reinforcement_None);

                case ReinforcementType.Full:
                    return GetString(ReportLocalization.Purlins_Report_Header_Reinforcement_Full);

                case ReinforcementType.Partial:
                    return GetString(ReportLocalization.Purlins_Report_Header_Reinforcement_Partial);

                default:
                    throw new ArgumentOutOfRangeException(nameof(cantileverData));
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <param name="cantileverData">The cantilever data.</param>
        /// <returns>The title.</returns>
        private string GetTitlePurlinsType(CantileverData cantileverData)
        {
            // Returns an empty title for any purlin system outside the four listed.
            switch (cantileverData.PurlinSystem)
            {
                case TalvedexSystem.SameSpan:
                    return GetString(ReportLocalization.Common_Report_BeamSameSpan);

                case TalvedexSystem.Sleeved:
                    return GetString(ReportLocalization.Common_Report_BeamSleeved);

                case TalvedexSystem.Heb:
                    return GetString(ReportLocalization.Common_Report_BeamContinuous);

                case TalvedexSystem.Butt:
                    return GetString(ReportLocalization.Common_Report_BeamStandard);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Lap length from the profile characteristics; only Sleeved and Heb are handled, and any
        /// other system throws ArgumentOutOfRangeException.
        /// </summary>
        private double GetWriteOverlap(CantileverData cantileverData, ProfileChars profileChars)
        {
            switch (cantileverData.PurlinSystem)
            {
                case TalvedexSystem.Sleeved:
                    return SameSpanDataExtensions.GetSleevedOverlap(profileChars);

                case TalvedexSystem.Heb:
                    return SameSpanDataExtensions.GetHebOverlap(profileChars);

                default:
                    throw new ArgumentOutOfRangeException(nameof(cantileverData));
            }
        }

        /// <summary>
        /// Label for the bay summary: index 0 is the internal bay and index 2 the cantilever bay,
        /// while index 1 and any higher index return an empty string.
        /// </summary>
        private string IBayToString(int index, ProfileResult bays)
        {
            switch (index)
            {
                case 0:
                    return $"{GetString(ReportLocalization.Purlins_Report_Interal_Bay)}: {bays.Profile}";

                case 1:
                    return $"";

                case 2:
                    return $"{GetString(ReportLocalization.Purlins_Report_Cantilever_Bay)}: {bays.Profile}";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds one results table row with string.Format. Arguments 0 to 10 are, in order, the
        /// localized result name, template, profile, unit weight, download check, uplift check,
        /// deflection ratio with arrow, deflection, status, struts count and subtitle. The leading
        /// placeholders are joined to a tail obtained from StringTable.
        /// </summary>
        private string ProfileLineToString(ProfileResult profiles, string template, string subtitle = null)
        {
            string any = "{0:0.#} {1:0.#} {2:0.#} {3:0.#} {4:0.#} [-]";

            if (subtitle != null)
            {
                any += "{5}";
            }

            return string.Format(any + StringTable.DecodeString(23186), new object[] {
                GetString(profiles.Name),
                template,
                profiles.Profile,
                ToString(profiles.UnitWeight, UnitConverters.LineWeightConverter, null, true),
                ToString(profiles.DownloadCheck, CheckValueConverter.Instance, TemplateCheckWITResult.Instance, true),
                ToString(profiles.UpliftCheck, CheckValueConverter.Instance, TemplateCheckWITResult.Instance, true),
                SpanNotNegativeConverter(profiles.Deflection, profiles.DeflectionCheck, CheckValueConverter.Instance, TemplateCheckWITResult.Instance, true),
                ToString(profiles.Deflection, UnitConverters.DeflectConverter, TemplateCheckWITResult.Instance, true),
                GetStatus(profiles.Status),
                profiles.StrutsCount,
                subtitle

            });
        }

        #region ReportMethodWrites

        /// <summary>
        /// Renders the CreateBeamSchema scene to a 600 by 75 image and embeds it; the same name
        /// from StringTable serves as the generated file and as the reference in the HTML.
        /// </summary>
        private void ExportGeometry(CantileverData cantileverData, StringBuilder sb)
        {
            Scene2D scene = this.CreateBeamSchema(cantileverData);
            this.GenerateImage(scene, StringTable.DecodeString(23583), 600d, 75d, false);
            _ = sb.AppendFormat(StringTable.DecodeString(23600), StringTable.DecodeString(23583));
        }

        /// <summary>
        /// Renders the WPF CantileverImageView, filled by AddCantileverImage, to a 500 by 280 image
        /// and embeds it the same way as the geometry image.
        /// </summary>
        private void ExportLoad(CantileverData cantileverData, StringBuilder sb)
        {
            var imageView = new CantileverImageView();
            this.AddCantileverImage(cantileverData, imageView.ViewModel);
            this.GenerateImage(imageView, 500, 280, StringTable.DecodeString(31256));
            _ = sb.AppendFormat(StringTable.DecodeString(23600), StringTable.DecodeString(31256));
        }

        /// <summary>
        /// Writes one table with geometry label/value pairs on the left and load rows on the right,
        /// then an optional snow extension table. A load row may hold one or two label/value pairs,
        /// and the widest row sets both the header span and the span of every narrower cell.
        /// </summary>
        private void WriteLoad(CantileverData cantileverData, StringBuilder sb, CantileverBeamResults cantileverBeamResults)
        {
            string lengthFormat = StringTable.DecodeString(29933);

            // geometry rows
            var geometryRows = new List<LCRow>();
            geometryRows.Add((GetString(StringTable.DecodeString(29906)), ToString(cantileverData.Lspan, UnitConverters.GLConverter, lengthFormat, true)));
            geometryRows.Add((GetString(StringTable.DecodeString(29964)), ToString(cantileverData.Lcant, UnitConverters.GLConverter, lengthFormat, true)));
            geometryRows.Add((GetString(StringTable.DecodeString(29991)), ToString(cantileverData.Centres, UnitConverters.GLConverter, lengthFormat, true)));
            geometryRows.Add((GetString(StringTable.DecodeString(30016)), ToString(cantileverData.Slope, UnitConverters.AngleConverter, null, true)));
            geometryRows.Add((GetString(StringTable.DecodeString(30041)), GetFlangeStability(cantileverData.PurlinStability)));
            // Span limits are printed plain, and cantilever limits with the red prefix.
            geometryRows.Add((GetString(StringTable.DecodeString(30078)), GetDeformation(cantileverData.CountryCode, cantileverData.SpanDeflectionLimit, cantileverData.SpanDeflectionLimit2, false)));
            geometryRows.Add((GetString(StringTable.DecodeString(30123)), GetDeformation(cantileverData.CountryCode, cantileverData.CantDeflectionLimit, cantileverData.CantDeflectionLimit2, true)));
            geometryRows.Add((GetString(StringTable.DecodeString(30168)), GetCantileverPurlinStabilityName(cantileverData.CantStabilityRestriction)));

            // The struts row appears when the system is not SameSpan or the first bay has struts,
            // results are present, and at least one struts count is positive. It lists each
            // distinct struts type of the bays once.
            if ((cantileverData.PurlinSystem != TalvedexSystem.SameSpan || cantileverData.StrutsFirstBay > 0)
                && cantileverBeamResults != null
                && (cantileverData.StrutsCant > 0 || cantileverData.StrutsFirstBay > 0 || cantileverData.StrutsSecondBay > 0))
            {
                IEnumerable<string> strutsTypes = cantileverBeamResults.Bays.Select(bay => bay.StrutsType).Distinct();
                geometryRows.Add((GetString(StringTable.DecodeString(30223)), string.Join(StringTable.DecodeString(30250), strutsTypes)));
            }

            geometryRows.Add((GetString(StringTable.DecodeString(20356)), GetReinforcementWritting(cantileverData)));

            if (cantileverData.IsReinforcement)
            {
                geometryRows.Add((GetString(StringTable.DecodeString(30253)), ToString(GetFillZone(cantileverData), UnitConverters.GLConverter, lengthFormat, true)));
            }

            // Sleeved and Heb print the lap from the heaviest bay profile. Butt prints a normal
            // and a long overlap computed from the span and the first internal support elongation
            // settings. SameSpan prints no overlap row.
            if (cantileverData.PurlinSystem == TalvedexSystem.Sleeved || cantileverData.PurlinSystem == TalvedexSystem.Heb)
            {
                geometryRows.Add((GetString(StringTable.DecodeString(30290)), GetCriticalCombination(cantileverData, cantileverBeamResults)));
            }
            else if (cantileverData.PurlinSystem == TalvedexSystem.Butt)
            {
                // This cast assumes standard-beam data always carry
                // SameSpanDataCalculationSettings. The overlap lengths here come from the
                // SelsalixElongation settings of the first internal support.
                var calculationSettings = (SameSpanDataCalculationSettings)cantileverData.CalculationSettings;
                double overlap = SameSpanDataExtensions.GetSelsalixOverlap(cantileverData.Lspan, calculationSettings.SelsalixElongation.FirstInternalSupport);
                double overlapLong = SameSpanDataExtensions.GetSelsalixOverlapLong(cantileverData.Lspan, calculationSettings.SelsalixElongation.FirstInternalSupportLong);
                geometryRows.Add((GetString(StringTable.DecodeString(30329)), ToString(overlap, UnitConverters.PLConverter, null, true)));
                geometryRows.Add((GetString(StringTable.DecodeString(30346)), ToString(overlapLong, UnitConverters.PLConverter, null, true)));
            }

            // load rows
            var loadRows = new ReportRowList();
            loadRows.AddRow(GetString(StringTable.DecodeString(30361)), ToString(cantileverData.DeadLoad, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));
            loadRows.AddRow(GetString(StringTable.DecodeString(30384)), ToString(cantileverData.SupplementaryLoad, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));
            loadRows.AddRow(this.GetImposedLoadName(cantileverData.CountryCode), ToString(cantileverData.ImposedLoad, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));

            // Sk gets a second imposed load row and no snow rows; snow, accidental snow and the
            // snow extension table below are written only for other countries.
            if (cantileverData.CountryCode == CountryCode.Sk)
            {
                loadRows.AddRow(GetString(StringTable.DecodeString(30425)), ToString(cantileverData.ImposedLoad2, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));
            }

            // The point force row always appears and shows 0 when IsPointForce is off.
            loadRows.AddRow(GetString(StringTable.DecodeString(30460)) + StringTable.DecodeString(30495), ToString(cantileverData.IsPointForce ? cantileverData.PointForce : 0d, UnitConverters.ForceConverter, TemplateCheckWITResult.Instance, true));

            if (cantileverData.CountryCode != CountryCode.Sk)
            {
                loadRows.AddRow(GetString(StringTable.DecodeString(8416)), ToString(cantileverData.SnowLoad, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));

                if (cantileverData.IsSnowLoadAccidental)
                {
                    loadRows.AddRow(GetString(StringTable.DecodeString(30528)), ToString(cantileverData.SnowLoadAccidental, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));
                }
            }

            loadRows.AddRow(GetString(StringTable.DecodeString(8439)), ToString(cantileverData.WindUplift, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));
            loadRows.AddRow(GetString(StringTable.DecodeString(8466)), ToString(cantileverData.WindPressure, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));

            // Extended wind adds two-pair rows with the end load and its length, which makes the
            // widest load row four cells.
            if (cantileverData.IsWindExtended)
            {
                loadRows.AddRow(
                    GetString(StringTable.DecodeString(8439)) + StringTable.DecodeString(30547),
                    ToString(cantileverData.WindUpliftEnd, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true),
                    StringTable.DecodeString(30634),
                    ToString(cantileverData.WindUpliftEndLength, UnitConverters.GLConverter, lengthFormat, true));
                loadRows.AddRow(
                    GetString(StringTable.DecodeString(8466)) + StringTable.DecodeString(30547),
                    ToString(cantileverData.WindPressureEnd, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true),
                    StringTable.DecodeString(30634),
                    ToString(cantileverData.WindPressureEndLength, UnitConverters.GLConverter, lengthFormat, true));
            }

            // One empty row is always appended, then more until the load list is at least as long
            // as the geometry list, so the last table row always falls on an empty load row, which
            // the normal force row replaces. Example: 10 geometry rows and 8 load rows give 9
            // after the append and 10 after padding, and row index 9 shows the normal force.
            loadRows.Add(ReportRow.Empty);
            if (geometryRows.Count > loadRows.Count)
            {
                for (int missing = geometryRows.Count - loadRows.Count; missing > 0; missing--)
                {
                    loadRows.Add(ReportRow.Empty);
                }
            }

            _ = sb.AppendLine(HtmlHelper.BeginTable());
            _ = sb.AppendLine(HtmlHelper.BeginTableHeader());
            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            // The header spans MaxRowLength + 2 columns, the two geometry cells plus the widest
            // load row; with extended wind that is 4 + 2 = 6. MaxRowLength is cached on this first
            // read, so no row may be added after this point.
            _ = sb.AppendFormat(StringTable.DecodeString(30661), GetString(StringTable.DecodeString(30710)), loadRows.MaxRowLength + 2);
            _ = sb.AppendLine(HtmlHelper.EndTableRow());
            _ = sb.AppendLine(HtmlHelper.EndTableHeader());
            _ = sb.AppendLine(HtmlHelper.BeginTableBody());

            // When the load list is longer than the geometry list, the rows past the last geometry
            // row get two empty cells on the left.
            int rowCount = Math.Max(geometryRows.Count, loadRows.Count);
            for (int i = 0; i < rowCount; i++)
            {
                _ = sb.AppendLine(HtmlHelper.BeginTableRow());

                if (i < geometryRows.Count)
                {
                    _ = sb.AppendFormat(StringTable.DecodeString(24485), geometryRows[i].Item1);
                    _ = sb.AppendFormat(StringTable.DecodeString(30773), geometryRows[i].Item2);
                }
                else
                {
                    _ = sb.Append(StringTable.DecodeString(30828)).Append(StringTable.DecodeString(30828));
                }

                // The normal force row takes the span of the trailing empty row, so it fills the
                // same width as the widest load row; it shows 0 when IsNormalForce is off.
                if (i == rowCount - 1)
                {
                    int rowSpan = loadRows.GetRowSpan(i);
                    _ = sb.AppendFormat(StringTable.DecodeString(30859), GetString(StringTable.DecodeString(30912)) + StringTable.DecodeString(30941), rowSpan);
                    _ = sb.AppendFormat(StringTable.DecodeString(30974), ToString(cantileverData.IsNormalForce ? cantileverData.NormalForce : 0d, UnitConverters.ForceConverter, TemplateCheckWITResult.Instance, true), rowSpan);
                }
                else if (i < loadRows.Count)
                {
                    // Each pair of a load row is written with span MaxRowLength / CellCount, so in
                    // a table whose widest row has four cells a one-pair row gets span 2 and fills
                    // the same width.
                    ReportRow row = loadRows[i];
                    int rowSpan = loadRows.GetRowSpan(i);
                    for (int j = 0; j < row.LabelCount; j++)
                    {
                        (string label, object value) = row[j];
                        _ = sb.AppendFormat(StringTable.DecodeString(30859), label, rowSpan);
                        _ = sb.AppendFormat(StringTable.DecodeString(30974), value, rowSpan);
                    }
                }
                else
                {
                    _ = sb.Append(StringTable.DecodeString(30828)).Append(StringTable.DecodeString(30828));
                }

                _ = sb.AppendLine(HtmlHelper.EndTableRow());
            }

            _ = sb.AppendLine(HtmlHelper.EndTableBody());
            _ = sb.AppendLine(HtmlHelper.EndTable());

            // Snow extension table: the accumulation row is always written, and each accidental
            // row only when its flag is set.
            if (cantileverData.CountryCode != CountryCode.Sk && cantileverData.IsSnowExtended)
            {
                _ = sb.AppendLine(HtmlHelper.Header4(GetString(StringTable.DecodeString(31057))));
                _ = sb.AppendLine(HtmlHelper.BeginTable(StringTable.DecodeString(31072), null));
                _ = sb.AppendLine(HtmlHelper.BeginTableHeader());
                _ = sb.AppendLine(HtmlHelper.BeginTableRow());
                _ = sb.AppendFormat(StringTable.DecodeString(23689), GetString(StringTable.DecodeString(31093)));
                _ = sb.AppendFormat(StringTable.DecodeString(23689), GetString(StringTable.DecodeString(31114)));
                _ = sb.AppendFormat(StringTable.DecodeString(23689), GetString(StringTable.DecodeString(31131)));
                _ = sb.AppendLine(HtmlHelper.EndTableRow());
                _ = sb.AppendLine(HtmlHelper.EndTableHeader());
                _ = sb.AppendLine(HtmlHelper.BeginTableBody());

                this.WriteSnowRow(sb, StringTable.DecodeString(31150), cantileverData.SnowAccu, cantileverData.SnowAccuLength);

                if (cantileverData.IsSnowLoadAccidental)
                {
                    this.WriteSnowRow(sb, StringTable.DecodeString(31226), cantileverData.SnowLoadAccidentalEnd, cantileverData.SnowAccidentalLength);
                }

                if (cantileverData.IsSnowLoadAccidental2)
                {
                    this.WriteSnowRow(sb, StringTable.DecodeString(31241), cantileverData.SnowLoadAccidentalEnd2, cantileverData.SnowAccidentalLength2);
                }

                _ = sb.AppendLine(HtmlHelper.EndTableBody());
                _ = sb.AppendLine(HtmlHelper.EndTable());
            }
        }

        /// <summary>
        /// Writes the label, load and length cells of one snow row; labelKey is a resource key
        /// localized through GetString.
        /// </summary>
        private void WriteSnowRow(StringBuilder sb, string labelKey, double load, double length)
        {
            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            _ = sb.AppendFormat(StringTable.DecodeString(24485), GetString(labelKey));
            _ = sb.AppendFormat(StringTable.DecodeString(30773), ToString(load, UnitConverters.SurfaceLoadConverter, TemplateCheckWITResult.Instance, true));

            // A length within 1e-10 of zero writes a fixed cell from StringTable instead of a
            // formatted length.
            if (Extension.IsEqual(length, 0d, 1e-10))
            {
                _ = sb.AppendFormat(StringTable.DecodeString(31175));
            }
            else
            {
                _ = sb.AppendFormat(StringTable.DecodeString(30773), ToString(length, UnitConverters.GLConverter, TemplateCheckWITResult.Instance, true));
            }

            _ = sb.AppendLine(HtmlHelper.EndTableRow());
        }

        /// <summary>
        /// Writes the per-bay results table, one row per bay, and adds each bay's critical
        /// combination indices to combiIndex, which BuildReport later hands to the combination
        /// report. Unlike the bay summary, every bay, including index 1, gets a row here.
        /// </summary>
        private void AddImagesToBuilderAndResults(CantileverData cantileverData, CantileverBeamResults cantileverBeamResults, ICheckResults checkResults, StringBuilder sb, IList<int> combiIndex)
        {
            // The header is always written without the control check column.
            var controlProductChecks = false;

            _ = sb.AppendLine(HtmlHelper.BeginTable());
            this.WriteTableHeader(sb, controlProductChecks);
            _ = sb.AppendLine(HtmlHelper.BeginTableBody());

            var localizedProfile = Pelvilor.Common.StringHelper.FirstLetterToUpper(GetString(ReportLocalization.Purlins_HeaderLoad_Profile));
            for (int i = 0; i < cantileverBeamResults.Bays.Count; i++)
            {
                ProfileResult bayResult = cantileverBeamResults.Bays[i];
                // Indices from every bay go into the one shared list, in bay order.
                bayResult.AddCriticalCombinationsIndex(combiIndex);

                _ = sb.AppendLine(HtmlHelper.BeginTableRow());
                _ = sb.Append(this.ProfileLineToString(bayResult, string.Empty, null));

                _ = sb.AppendLine(HtmlHelper.EndTableRow());
            }

            _ = sb.AppendLine(HtmlHelper.EndTableBody());            
            _ = sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Writes two header rows. The first names the columns and includes the control check
        /// column only when controlCheck is set; the second comes from a StringTable template
        /// filled with three localized labels.
        /// </summary>
        private void WriteTableHeader(StringBuilder sb, bool controlCheck)
        {
            _ = sb.AppendLine(HtmlHelper.BeginTableHeader());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());

            _ = sb.AppendFormat(HeaderRowTemplate, GetString(ReportLocalization.Purlins_HeaderLoad_Profile));
            _ = sb.AppendFormat(HeaderRowTemplate, GetString(ReportLocalization.Purlins_HeaderLoad_Weight));
            _ = sb.AppendFormat(HeaderRowTemplate, GetString(ReportLocalization.Purlins_HeaderLoad_ComparisonDownload));

            _ = sb.AppendFormat(HeaderRowTemplate, GetString(ReportLocalization.Purlins_HeaderLoad_ComparisonUplift));

            if (controlCheck)
            {
                _ = sb.AppendFormat(HeaderRowTemplate, GetString(ReportLocalization.Purlins_HeaderLoad_ControlCheck));
            }

            _ = sb.AppendFormat(HeaderRowTemplateBase, GetString(ReportLocalization.Purlins_HeaderLoad_Deflection));

            _ = sb.AppendFormat(HeaderRowTemplate, GetString(ReportLocalization.Purlins_HeaderLoad_Status));
            _ = sb.AppendFormat(HeaderRowTemplate, GetString(StringTable.DecodeString(31531)));

            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            _ = sb.AppendFormat(StringTable.DecodeString(31550), GetString(StringTable.DecodeString(31623)), GetString(StringTable.DecodeString(31652)), GetString(StringTable.DecodeString(31677)));
            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            _ = sb.AppendLine(HtmlHelper.EndTableHeader());
        }

        /// <summary>
        /// Wraps WriteCriteriaTable in a chapter that passes the same check marker argument as the
        /// deformation chapter.
        /// </summary>
        private void WriteCriteriaChapter(StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(StringTable.DecodeString(23635)), StringTable.DecodeString(23672), false, false, Culture, ReportLocalization.Common_WitCheck));
            _ = sb.AppendLine(HtmlHelper.BeginChapter());
            _ = sb.AppendLine(HtmlHelper.BeginChapterContent(StringTable.DecodeString(23672), false));

            this.WriteCriteriaTable(sb);

            _ = sb.AppendLine(HtmlHelper.EndChapterContent());
            _ = sb.AppendLine(HtmlHelper.EndChapter());
        }

        /// <summary>
        /// Criteria table with a three-column header and six body rows. Rows four and six each have
        /// two variants, chosen by restrainedOrPanel from the stability type in the cantileverData
        /// field.
        /// </summary>
        private void WriteCriteriaTable(StringBuilder sb)
        {
            // True for a non-restrained span and for both panel types; any other stability value
            // gets the formula row and the alternative sixth row.
            bool restrainedOrPanel = cantileverData.PurlinStability == StabilityRestriction.NonRestrained
                || cantileverData.PurlinStability == StabilityRestriction.PanelsPUR_PIR
                || cantileverData.PurlinStability == StabilityRestriction.PanelsMW;

            _ = sb.AppendLine(HtmlHelper.BeginTable());
            _ = sb.AppendLine(HtmlHelper.BeginTableHeader());
            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            _ = sb.AppendFormat(StringTable.DecodeString(23689), GetString(StringTable.DecodeString(23714)));
            _ = sb.AppendFormat(StringTable.DecodeString(23689), GetString(StringTable.DecodeString(23731)));
            _ = sb.AppendFormat(StringTable.DecodeString(23689), GetString(StringTable.DecodeString(23756)));
            _ = sb.AppendLine(HtmlHelper.EndTableRow());
            _ = sb.AppendLine(HtmlHelper.EndTableHeader());
            _ = sb.AppendLine(HtmlHelper.BeginTableBody());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            this.WriteCriteriaRow(sb, StringTable.DecodeString(23787), StringTable.DecodeString(23868), StringTable.DecodeString(24166), StringTable.DecodeString(24300), StringTable.DecodeString(24510));
            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            this.WriteCriteriaRow(sb, StringTable.DecodeString(24557), StringTable.DecodeString(24580), StringTable.DecodeString(24752), StringTable.DecodeString(24819), StringTable.DecodeString(24906));
            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            this.WriteCriteriaRow(sb, StringTable.DecodeString(24939), StringTable.DecodeString(24962), StringTable.DecodeString(25698), StringTable.DecodeString(25964), StringTable.DecodeString(26312));
            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            // WriteCriteriaRow and the formula template write cells only, so each of them sits
            // between BeginTableRow and EndTableRow.
            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            if (restrainedOrPanel)
            {
                this.WriteCriteriaRow(sb, StringTable.DecodeString(26375), StringTable.DecodeString(26398), StringTable.DecodeString(25698), StringTable.DecodeString(26914), StringTable.DecodeString(27258));
            }
            else
            {
                string bracket = StringTable.DecodeString(27453);
                string supBracket = StringTable.DecodeString(27473);
                string supValue = StringTable.DecodeString(27476);
                string denominatorIndex = StringTable.DecodeString(27464);
                string first = StringTable.DecodeString(27456);
                string second = StringTable.DecodeString(4144);
                string secondIndex = StringTable.DecodeString(27486);
                string closing = StringTable.DecodeString(27495);
                string suffix = StringTable.DecodeString(27504);

                // Builds the fourth-row formula as a chain of FormulaBuilder calls: two bracketed
                // fractions with superscripts and constants between them, then a final fraction.
                // HtmlHelper.WriteFormula turns it into HTML that fills a cell template from
                // StringTable.
                FormulaBuilder formula = new FormulaBuilder()
                    .Bracket(bracket)
                    .Fraction(new SubValue(first, StringTable.DecodeString(27459)), new SubValue(first, denominatorIndex))
                    .SupValue(new Bracket(supBracket), supValue)
                    .Constant(StringTable.DecodeString(27483))
                    .Bracket(bracket)
                    .Fraction(new SubValue(second, secondIndex), new SubValue(second, denominatorIndex))
                    .SupValue(new Bracket(supBracket), supValue)
                    .Constant(closing)
                    .Constant(suffix)
                    .Constant(StringTable.DecodeString(27511))
                    .Fraction(new SubValue(second, secondIndex), new SubValue(second, denominatorIndex))
                    .Constant(closing)
                    .Constant(suffix);

                _ = sb.AppendFormat(StringTable.DecodeString(27323), GetString(StringTable.DecodeString(27394)), HtmlHelper.WriteFormula(formula));
            }

            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            this.WriteCriteriaRow(sb, StringTable.DecodeString(27548), StringTable.DecodeString(27571), StringTable.DecodeString(27953), StringTable.DecodeString(28153), StringTable.DecodeString(28327));
            _ = sb.AppendLine(HtmlHelper.EndTableRow());

            _ = sb.AppendLine(HtmlHelper.BeginTableRow());
            if (restrainedOrPanel)
            {
                this.WriteCriteriaRow(sb, StringTable.DecodeString(28364), StringTable.DecodeString(28387), StringTable.DecodeString(25698), StringTable.DecodeString(28911), StringTable.DecodeString(29255));
            }
            else
            {
                this.WriteCriteriaRow(sb, StringTable.DecodeString(28364), StringTable.DecodeString(29292), StringTable.DecodeString(24166), StringTable.DecodeString(29602), StringTable.DecodeString(29255));
            }

            _ = sb.AppendLine(HtmlHelper.EndTableRow());
            _ = sb.AppendLine(HtmlHelper.EndTableBody());
            _ = sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Writes the cells of one criteria row: typeCell as raw HTML, then a nested table with the
        /// three lines, framed by cell markup from StringTable, then the description cell. Only
        /// descriptionKey is localized; the other arguments are appended as given.
        /// </summary>
        private void WriteCriteriaRow(StringBuilder sb, string typeCell, string firstLine, string secondLine, string thirdLine, string descriptionKey)
        {
            _ = sb.Append(typeCell);
            _ = sb.Append(StringTable.DecodeString(23810));
            _ = sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));

            // The nested table always has three rows, one per line argument.
            foreach (string line in new[] { firstLine, secondLine, thirdLine })
            {
                _ = sb.Append(HtmlHelper.BeginTableRow());
                _ = sb.Append(line);
                _ = sb.Append(HtmlHelper.EndTableRow());
            }

            _ = sb.Append(HtmlHelper.EndTable());
            _ = sb.Append(StringTable.DecodeString(24474));
            _ = sb.AppendFormat(StringTable.DecodeString(24485), GetString(descriptionKey));
        }

        /// <summary>
        /// Builds two chart sections for the current profile. The first uses forces from used ULS
        /// combinations of situation UDP and used accidental combinations of the two fire
        /// situations, with deflections from used SLS UDP combinations. The second uses WUPL
        /// combinations from ULS and SLS without the IsCombinationUsed test, plus LS8_T_SLS
        /// deflections for Sk.
        /// </summary>
        private void WriteDeformationsChapter(CantileverData cantileverData, CombinationsAndLoadCases combinationsAndLoadCases, IFemResultsService resultsService, string currentProfile, StringBuilder sb)
        {
            // Prepare data of bed uls positive to text
            var CombiBasesULSPos = new List<IFemBaysResults>();

            // The cast expects a CantileverFemResultsService; with any other service this variable
            // is null before the lookups below use it.
            var canttileverFemResultsService = resultsService as CantileverFemResultsService;

            // Only combinations marked as used count for the first section.
            foreach (var combination in cantileverData.CombinationsAndLoadCases.CombinationsULS.Combinations)
            {
                if (combination.IsCombinationUsed)
                {
                    if (combination.LoadSituation == LoadSituationType.UDP)
                    {
                        var tmpData = canttileverFemResultsService.GetBaysForces(currentProfile, combination.Index); 
                        CombiBasesULSPos.AddRange(tmpData.Data.ToList());
                    }
                }
            }

            foreach (var combination in cantileverData.CombinationsAndLoadCases.CombinationsAccidental.Combinations)
            {
                if (combination.IsCombinationUsed)
                {
                    if (combination.LoadSituation == LoadSituationType.FireUDP || combination.LoadSituation == LoadSituationType.FireWUPL)
                    {
                        var tmpData = canttileverFemResultsService.GetBaysForces(currentProfile, combination.Index);
                        if (tmpData != null)
                        {
                            CombiBasesULSPos.AddRange(tmpData.Data.ToList());
                        }
                    }
                }
            }

            // Prepare data of beds SLS positive to text
            var CombiBasesSLSPos = new List<IFemBaysResults>();

            foreach (var combination in cantileverData.CombinationsAndLoadCases.CombinationsSLS.Combinations)
            {
                if (combination.IsCombinationUsed)
                {
                    if (combination.LoadSituation == LoadSituationType.UDP)
                    {
                        var tmpData = canttileverFemResultsService.GetBaysDeformations(currentProfile, combination.Index);
                        if (tmpData != null)
                        {
                            CombiBasesSLSPos.AddRange(tmpData.Data.ToList());
                        }
                    }
                }
            }

            // Bay count handed to GetDataCharts: 2 for SameSpan and 3 for the other systems.
            int firstScheme = cantileverData.PurlinSystem == TalvedexSystem.SameSpan ? 2 : 3;

            // Markup from StringTable is written before and after each chart, around the heading
            // and the image tag.
            _ = sb.AppendLine(StringTable.DecodeString(29770));
            _ = sb.AppendLine(HtmlHelper.Header3(Resources.ResourceManager.GetString("MainWindow_StressStrainState", Culture)));

            _ = sb.AppendLine(this.GetDataCharts(firstScheme, CombiBasesULSPos, CombiBasesSLSPos, sb));

            _ = sb.AppendLine(StringTable.DecodeString(29850));

            // Both lists are cleared and refilled for the second section, so no first-section
            // results carry over.
            CombiBasesULSPos.Clear();

            // The second section takes every WUPL combination, used or not.
            foreach (var combination in cantileverData.CombinationsAndLoadCases.CombinationsULS.Combinations)
            {
                if (combination.LoadSituation == LoadSituationType.WUPL)
                {
                    var tmpData = canttileverFemResultsService.GetBaysForces(currentProfile, combination.Index);
                    if (tmpData != null)
                    {
                        CombiBasesULSPos.AddRange(tmpData.Data.ToList());
                    }
                }
            }

            CombiBasesSLSPos.Clear();

            foreach (var combination in cantileverData.CombinationsAndLoadCases.CombinationsSLS.Combinations)
            {
                if (combination.LoadSituation == LoadSituationType.WUPL)
                {
                    var tmpData = canttileverFemResultsService.GetBaysDeformations(currentProfile, combination.Index);
                    if (tmpData != null)
                    {
                        CombiBasesSLSPos.AddRange(tmpData.Data.ToList());
                    }
                }
            }

            // Only for Sk, LS8_T_SLS deflections are added to the same deflection list as the WUPL
            // ones.
            if (cantileverData.CountryCode == CountryCode.Sk)
            {
                foreach (var combination in cantileverData.CombinationsAndLoadCases.CombinationsSLS.Combinations)
                {
                    if (combination.LoadSituation == LoadSituationType.LS8_T_SLS)
                    {
                        var tmpData = canttileverFemResultsService.GetBaysDeformations(currentProfile, combination.Index);
                        if (tmpData != null)
                        {
                            CombiBasesSLSPos.AddRange(tmpData.Data.ToList());
                        }
                    }
                }
            }

            _ = sb.AppendLine(StringTable.DecodeString(29770));
            _ = sb.AppendLine(HtmlHelper.Header3(Resources.ResourceManager.GetString("CantileverViewModel_ChartReaction", Culture)));

            _ = sb.AppendLine(GetDataCharts(firstScheme, CombiBasesULSPos, CombiBasesSLSPos, sb));

            _ = sb.AppendLine(StringTable.DecodeString(29850));
        }

        #endregion

        /// <summary>
        /// One load table row holding one or two label/value pairs; each pair takes two cells.
        /// </summary>
        public class ReportRow
        {
            private readonly List<string> labels = new List<string>(2);
            private readonly List<object> values = new List<object>(2);

            /// <summary>
            /// Both constructors fill the labels and values lists in step, so index i of one list
            /// always matches index i of the other.
            /// </summary>
            public ReportRow(string label, object value)
            {
                labels.Add(label);
                values.Add(value);
            }

            public ReportRow(string label, object value, string secondLabel, object secondValue)
            {
                labels.Add(label);
                values.Add(value);
                labels.Add(secondLabel);
                values.Add(secondValue);
            }

            /// <summary>
            /// Returns a new one-pair row of empty strings on every read, so padding rows are
            /// separate instances and each counts as two cells.
            /// </summary>
            public static ReportRow Empty
            {
                get { return new ReportRow(string.Empty, string.Empty); }
            }

            /// <summary>
            /// Two cells per pair: 2 for a one-pair row, 4 for a two-pair row.
            /// </summary>
            public int CellCount
            {
                get { return 2 * labels.Count; }
            }

            public int LabelCount
            {
                get { return labels.Count; }
            }

            /// <summary>
            /// Returns the pair at index as a (label, value) tuple; index must be below LabelCount.
            /// </summary>
            public LCRow this[int index]
            {
                get { return new LCRow(labels[index], values[index]); }
            }
        }

        /// <summary>
        /// List of load rows that knows the widest row in cells and the span each row needs to
        /// match it.
        /// </summary>
        public class ReportRowList : List<ReportRow>
        {
            private int? maxRowLength;

            /// <summary>
            /// Computed on the first read and kept, so rows added afterwards do not change it; on
            /// an empty list Enumerable.Max throws InvalidOperationException.
            /// </summary>
            public int MaxRowLength
            {
                get
                {
                    if (!maxRowLength.HasValue)
                    {
                        maxRowLength = this.Max(row => row.CellCount);
                    }

                    return maxRowLength.Value;
                }
            }

            public void AddRow(string label, object value)
            {
                Add(new ReportRow(label, value));
            }

            public void AddRow(string label, object value, string secondLabel, object secondValue)
            {
                Add(new ReportRow(label, value, secondLabel, secondValue));
            }

            /// <summary>
            /// Integer division of the widest row's cell count by this row's: 4 / 2 = 2 for a
            /// one-pair row and 4 / 4 = 1 for a two-pair row.
            /// </summary>
            public int GetRowSpan(int index)
            {
                return MaxRowLength / this[index].CellCount;
            }
        }
    }
}
