using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.Html;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Report
{
    /// <summary>
    /// Base of the HTML report builders: the output place and culture, resource strings, values
    /// through unit converters, the print header, the notes chapter, images and the saving of the
    /// finished page.
    /// </summary>
    public abstract partial class ReportBuilderBase
    {
        /// <summary>
        /// Chapter id of the report's picture chapter.
        /// </summary>
        public const string Picture = "Picture";

        private const string DefaultFileName = "Report.html";

        private string projectNote;

        /// <summary>
        /// The output is either a folder (the page is then Report.html in it) or the page's own
        /// file path (.htm or .html).
        /// </summary>
        protected ReportBuilderBase(string outputDir, CultureInfo culture)
        {
            Culture = culture ?? CultureInfo.CurrentUICulture;
            string extension = Path.GetExtension(outputDir ?? string.Empty);
            if (extension.Equals(".html", StringComparison.OrdinalIgnoreCase) || extension.Equals(".htm", StringComparison.OrdinalIgnoreCase))
            {
                OutputDir = Path.GetDirectoryName(outputDir);
                OutputFileName = Path.GetFileName(outputDir);
            }
            else
            {
                OutputDir = outputDir;
                OutputFileName = DefaultFileName;
            }
        }

        /// <summary>
        /// What a report regeneration was asked for from the report view.
        /// </summary>
        public enum ReportActionType
        {
            Date,
            Comment,
            CombinationType,
            EditComb,
            EditNote,
            Note,
            SettingsCombination
        }

        public CultureInfo Culture { get; }

        public string OutputDir { get; }

        public string OutputFileName { get; }

        /// <summary>
        /// Writes the text into the file in OutputDir (created when missing) and returns the
        /// file's full path.
        /// </summary>
        public string Save(string text, string fileName)
        {
            Directory.CreateDirectory(OutputDir);
            string path = Path.Combine(OutputDir, fileName);
            File.WriteAllText(path, text ?? string.Empty, Encoding.UTF8);
            return path;
        }

        /// <summary>
        /// The resource string in the report's culture; a key without a string is shown as is.
        /// </summary>
        public string GetString(string key)
        {
            return Pelvilor.Resources.Properties.Resources.ResourceManager.GetString(key, Culture) ?? key;
        }

        /// <summary>
        /// The value through the converter in the report's culture, followed by the converter's
        /// unit sign when withUnit or unitOverride is set.
        /// </summary>
        public string ToString(double value, IValueConverter converter, object param = null, bool withUnit = false, bool unitOverride = false)
        {
            if (converter == null)
                return value.ToString(Culture);
            string text = converter.Convert(value, typeof(string), param, Culture)?.ToString() ?? string.Empty;
            if (!withUnit && !unitOverride)
                return text;
            string sign = UnitSymbol(converter);
            return string.IsNullOrEmpty(sign) ? text : text + " " + sign;
        }

        /// <summary>
        /// The converter's unit sign in HTML, as the report's table headers show it.
        /// </summary>
        public string UnitSymbol(IValueConverter converter)
        {
            return converter.Convert(1.0, typeof(string), "htmlSign", Culture)?.ToString();
        }

        /// <summary>
        /// The plain number in the report's culture, with a numeric format such as "F3".
        /// </summary>
        public string ToString(double value, string format)
        {
            return value.ToString(format, Culture);
        }

        /// <summary>
        /// The plain number in the report's culture, rounded to the given number of decimals.
        /// </summary>
        public string ToString(double value, int numberOfDecimal)
        {
            return value.ToString("F" + numberOfDecimal, Culture);
        }

        public string GetStatus(bool status)
        {
            return status ? "<span class=\"ok\">OK</span>" : "<span class=\"notok\">NOT OK</span>";
        }

        public string GetBooleanValue(bool value)
        {
            return GetString(value ? "Yes" : "No");
        }

        /// <summary>
        /// Downward arrow for a positive (downward) deflection, upward arrow otherwise.
        /// </summary>
        public static string GetDeflectionArrow(double value)
        {
            return value >= 0 ? "&darr;" : "&uarr;";
        }

        /// <summary>
        /// Upward arrow for an uplift load situation, downward arrow otherwise.
        /// </summary>
        public static string GetDeflectionArrow(bool isUplift)
        {
            return isUplift ? "&uarr;" : "&darr;";
        }

        /// <summary>
        /// The print header repeated on each page: company and user, project and item, date. The
        /// project note is kept for the notes chapter.
        /// </summary>
        public string CreateHeader(IUserInfo userInfo, ProjectInfo projectInfo, IProject project, string projectNote)
        {
            this.projectNote = projectNote;
            var sb = new StringBuilder();
            sb.Append("<table class=\"print-header\"><tr>");
            sb.AppendFormat("<td class=\"left\">{0}<br/>{1}</td>", Encode(userInfo?.Company), Encode(userInfo?.UserName));
            sb.AppendFormat("<td class=\"center\">{0}<br/>{1}</td>", Encode(project?.Name), Encode(projectInfo?.Name));
            DateTime date = project?.Date ?? DateTime.Now;
            sb.AppendFormat("<td class=\"right\">{0}</td>", date.ToString("d", Culture));
            sb.Append("</tr></table>");
            return sb.ToString();
        }

        public void WriteCountryCode(CountryCode countryCode, StringBuilder sb)
        {
            sb.AppendFormat("<p>{0}: {1}</p>", GetString("CountryCode"), countryCode);
        }

        /// <summary>
        /// The notes chapter holds the project note given to CreateHeader and the builder's own
        /// notes (WriteNotes); without either nothing is written.
        /// </summary>
        public void WriteNotesChapter(StringBuilder sb)
        {
            var notes = new StringBuilder();
            WriteNotes(notes);
            if (string.IsNullOrWhiteSpace(projectNote) && notes.Length == 0)
                return;
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("Notes"), "Notes", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            if (!string.IsNullOrWhiteSpace(projectNote))
                sb.AppendFormat("<p>{0}</p>", Encode(projectNote).Replace("\n", "<br/>"));
            sb.Append(notes);
            sb.AppendLine(HtmlHelper.EndChapter());
        }

        /// <summary>
        /// The module's own notes, written into the notes chapter.
        /// </summary>
        protected virtual void WriteNotes(StringBuilder sb)
        {
        }

        public string GetMaterialFullText(CountryCode countryCode, double fy)
        {
            return string.Format("{0}: f<sub>y</sub> = {1}", GetString("Material"), ToString(fy, UnitConverters.StressConverter, "0", true));
        }

        /// <summary>
        /// Renders the visual to a PNG of the given size, saved under the file name in OutputDir.
        /// </summary>
        public void GenerateImage(Visual visual, int width, int height, string fileName)
        {
            Directory.CreateDirectory(OutputDir);
            var bitmap = new RenderTargetBitmap(Math.Max(width, 1), Math.Max(height, 1), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(Path.Combine(OutputDir, fileName)))
                encoder.Save(stream);
        }

        /// <summary>
        /// Renders the scene to a PNG of the given size under the file name in OutputDir; no renderer
        /// draws the scene's items here, so the image is blank.
        /// </summary>
        public void GenerateImage(CI.SceneDrw2D.Scene2D scene, string fileName, double width, double height, bool border)
        {
            GenerateImage(new DrawingVisual(), (int)width, (int)height, fileName);
        }

        /// <summary>
        /// The combinations chapter: the code, the accidental situation with the altitude, the load
        /// cases the report uses and the critical combinations with their load case coefficients.
        /// With extended input the load cases are those the user entered, under their own names.
        /// </summary>
        public void WriteCombiDescriptionChapter(CountryCode countryCode, CriticalCombinationsReport report, CombinationsAndLoadCases combinationsAndLoadCases, IList<TypeOfLoadCase> loadCases, StringBuilder sb, bool isExtendedInput)
        {
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SS_LoadCombinations"), "Combinations", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            WriteCountryCode(countryCode, sb);
            if (report.IsAccidental)
            {
                sb.AppendFormat("<p>{0}</p>", GetString("COMBI_Accidental"));
                sb.AppendFormat(Culture, "<p>{0}: {1:0} m</p>", GetString("COMBI_Altitude"), report.Altitude);
            }

            HtmlHelper.AppendHeaderTableLine(sb, GetString("LoadCase"), GetString("TableOfLoadCases"));
            foreach (TypeOfLoadCase loadCase in loadCases ?? new List<TypeOfLoadCase>())
            {
                LoadCase entered = combinationsAndLoadCases?.LoadCases.FirstOrDefault(l => l.TypeOfLoadCase == loadCase);
                HtmlHelper.AppendTableLine(sb, loadCase, isExtendedInput && entered != null ? Encode(entered.Name) : GetString(loadCase.ToString()));
            }
            sb.AppendLine(HtmlHelper.EndTable());

            var criticals = new List<CombinationCritical>();
            criticals.AddRange(report.CriticalCombinationsSimple ?? new List<CombinationCritical>());
            foreach ((CombinationCritical first, CombinationCritical second) in report.CriticalCombinationsDouble ?? new List<(CombinationCritical, CombinationCritical)>())
            {
                criticals.Add(first);
                criticals.Add(second);
            }

            HtmlHelper.AppendHeaderTableLine(sb, GetString("CombinationShortName"), GetString("Combinations"), GetString("COMBI_CoeffCombination"));
            foreach (CombinationCritical critical in criticals.Where(c => c != null))
            {
                string formula = string.Join(" + ", (critical.LoadCase ?? new List<LoadCaseCalc>()).Select(l => string.Format(Culture, "{0:0.00}·{1}", l.Coeff, l.TypeOfLoadCase)));
                HtmlHelper.AppendTableLine(sb, Encode(critical.Name ?? critical.Description), GetString(critical.GetCombinationReportType()), formula);
            }
            sb.AppendLine(HtmlHelper.EndTable());
            sb.AppendLine(HtmlHelper.EndChapter());
        }

        /// <summary>
        /// The reactions chapter: the nodes' reactions for each load case, the self-weight reactions of
        /// the profile's model when given, and each critical combination's reactions as the sum of its
        /// load cases' reactions times their coefficients (self weight from the model when no load case
        /// gives it). Nodes are matched by their order.
        /// </summary>
        public void WriteReactionChapter(CountryCode countryCode, CombinationsAndLoadCases combinationsAndLoadCases, IList<CombinationCritical> criticals, IList<TypeOfLoadCase> loadCases, IList<LoadCasesReaction3D> reactionsLoadCase, ModelSWReaction3D selfWeightReactions, IDictionary<int, string> profiles, StringBuilder sb, bool newPage)
        {
            if (newPage)
                sb.AppendLine(HtmlHelper.PageBreak);
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("Reactions"), "Reactions", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapter());
            if (profiles != null && profiles.Count > 0)
                sb.AppendFormat("<p>{0}</p>", Encode(string.Join(", ", profiles.Values)));

            IList<LoadCasesReaction3D> reactions = (reactionsLoadCase ?? new List<LoadCasesReaction3D>()).Where(r => loadCases == null || loadCases.Contains(r.TypeOfLoadCase)).ToList();
            HtmlHelper.AppendHeaderTableLine(sb, GetString("LoadCase"), "Node", "Rx", "Ry", "Rz");
            foreach (LoadCasesReaction3D reaction in reactions)
                WriteReactionRows(sb, reaction.TypeOfLoadCase.ToString(), reaction.NodeReaction3D);
            if (selfWeightReactions != null)
                WriteReactionRows(sb, TypeOfLoadCase.SW.ToString(), selfWeightReactions.NodeReaction3D);

            foreach (CombinationCritical critical in (criticals ?? new List<CombinationCritical>()).Where(c => c != null))
            {
                var sums = new List<Reaction3D>();
                foreach (LoadCaseCalc loadCase in critical.LoadCase ?? new List<LoadCaseCalc>())
                {
                    List<Reaction3D> nodes = reactions.FirstOrDefault(r => r.TypeOfLoadCase == loadCase.TypeOfLoadCase)?.NodeReaction3D
                        ?? (loadCase.TypeOfLoadCase == TypeOfLoadCase.SW ? selfWeightReactions?.NodeReaction3D : null)
                        ?? new List<Reaction3D>();
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (sums.Count <= i)
                            sums.Add(new Reaction3D { NodeId = nodes[i].NodeId, NodeName = nodes[i].NodeName });
                        sums[i].Rx += loadCase.Coeff * nodes[i].Rx;
                        sums[i].Ry += loadCase.Coeff * nodes[i].Ry;
                        sums[i].Rz += loadCase.Coeff * nodes[i].Rz;
                    }
                }
                WriteReactionRows(sb, critical.Name ?? critical.Description, sums);
            }
            sb.AppendLine(HtmlHelper.EndTable());
            sb.AppendLine(HtmlHelper.EndChapter());
        }

        private void WriteReactionRows(StringBuilder sb, string loadCase, IList<Reaction3D> nodes)
        {
            foreach (Reaction3D node in nodes ?? new List<Reaction3D>())
                HtmlHelper.AppendTableLine(sb, Encode(loadCase), Encode(node.NodeName ?? node.NodeId.ToString(Culture)), ToString(node.Rx, "0.00"), ToString(node.Ry, "0.00"), ToString(node.Rz, "0.00"));
        }

        /// <summary>
        /// The sandwich panel chapter's content: the panel's kind and inputs, then each profile's
        /// stiffness from the panel (S, C_D, K) where the check used it.
        /// </summary>
        public void WriteSandwichPanelData(SandwichPanelData data, StabilityRestriction stability, StringBuilder sb, IEnumerable<ProfileResult> profileResults)
        {
            if (data == null)
                return;
            sb.AppendFormat("<p>{0}</p>", GetFlangeStability(stability));
            sb.AppendLine(HtmlHelper.BeginTable());
            HtmlHelper.AppendTableLine(sb, GetString("SP_Ecc"), ToString(data.Ecc, "0"));
            HtmlHelper.AppendTableLine(sb, GetString("SP_Ect"), ToString(data.Ect, "0"));
            HtmlHelper.AppendTableLine(sb, GetString("SP_WidthOfpanel"), ToString(data.WidthOfpanel, "0.000"));
            HtmlHelper.AppendTableLine(sb, GetString("SP_ThicknessOfPanel"), ToString(data.ThicknessOfPanel, "0.000"));
            HtmlHelper.AppendTableLine(sb, GetString("SP_ThicknessOfPlate"), ToString(data.ThicknessOfPlate, "0.000"));
            HtmlHelper.AppendTableLine(sb, GetString("SP_NumberOfBolts"), data.NumberOfBolts);
            HtmlHelper.AppendTableLine(sb, GetString("SP_DiameterOfBoltsd1"), ToString(data.DiameterOfBoltsd1, "0.000"));
            HtmlHelper.AppendTableLine(sb, GetString("SP_WaveMore30"), GetBooleanValue(data.WaveMore30));
            sb.AppendLine(HtmlHelper.EndTable());
            foreach (ProfileResult result in (profileResults ?? Enumerable.Empty<ProfileResult>()).Where(r => r?.SandwichPanel != null))
            {
                sb.AppendFormat("<p>{0}: S = {1}, C_D = {2}, K = {3}</p>", Encode(result.Profile), ToString(result.SandwichPanel.S, "0.00"), ToString(result.SandwichPanel.CD, "0.00"), ToString(result.SandwichPanel.K, "0.00"));
            }
        }

        /// <summary>
        /// WriteSandwichPanelData through the given report builder.
        /// </summary>
        public static void WriteSandwichPanelData(ReportBuilderBase builder, SandwichPanelData data, StabilityRestriction stability, StringBuilder sb, IEnumerable<ProfileResult> profileResults)
        {
            builder.WriteSandwichPanelData(data, stability, sb, profileResults);
        }

        /// <summary>
        /// The flange's restraint as the report names it.
        /// </summary>
        public string GetFlangeStability(StabilityRestriction stability)
        {
            switch (stability)
            {
                case StabilityRestriction.PanelsPUR_PIR:
                    return GetString("SP_PanelsPUR_PIR");
                case StabilityRestriction.PanelsMW:
                    return GetString("SP_PanelsMV");
                default:
                    return GetString(stability.ToString());
            }
        }

        /// <summary>
        /// The profile's name as the report's image shows it, after its description when there is one.
        /// </summary>
        public string GetProfileNameInImage(string profile, string description)
        {
            return string.IsNullOrEmpty(description) ? profile : string.Format(Culture, "{0}: {1}", description, profile);
        }

        /// <summary>
        /// What the combinations chapter reports: the accidental situation, the altitude, the indexes of
        /// the combinations that the results named, and those combinations, single or in pairs.
        /// </summary>
        public class CriticalCombinationsReport
        {
            public bool IsAccidental { get; set; }

            public double Altitude { get; set; }

            public IList<int> CriticalCombinationsIndex { get; set; }

            public IList<CombinationCritical> CriticalCombinationsSimple { get; set; }

            public IList<(CombinationCritical, CombinationCritical)> CriticalCombinationsDouble { get; set; }

            /// <summary>
            /// The critical combinations whose index the results named (every one when the report
            /// settings ask for all); distinct keeps each combination once.
            /// </summary>
            public static IList<CombinationCritical> GetExtremeCombinationCriticals(CombinationsAndLoadCases combinationsAndLoadCases, IList<CombinationCritical> criticals, IList<int> indexes, bool distinct = false)
            {
                IEnumerable<CombinationCritical> chosen = (criticals ?? new List<CombinationCritical>()).Where(c => c != null && (ReportsAll(combinationsAndLoadCases) || indexes == null || indexes.Contains(c.Index)));
                if (distinct)
                {
                    chosen = chosen.GroupBy(c => c.Index).Select(g => g.First());
                }
                return chosen.ToList();
            }

            /// <summary>
            /// The pairs of which either combination's index the results named (every pair when the
            /// report settings ask for all).
            /// </summary>
            public static IList<(CombinationCritical, CombinationCritical)> GetExtremeCombinationCriticals(CombinationsAndLoadCases combinationsAndLoadCases, IList<(CombinationCritical, CombinationCritical)> criticals, IList<int> indexes)
            {
                return (criticals ?? new List<(CombinationCritical, CombinationCritical)>()).Where(c => ReportsAll(combinationsAndLoadCases) || indexes == null
                    || (c.Item1 != null && indexes.Contains(c.Item1.Index)) || (c.Item2 != null && indexes.Contains(c.Item2.Index))).ToList();
            }

            private static bool ReportsAll(CombinationsAndLoadCases combinationsAndLoadCases)
            {
                CombinationReportSettings settings = combinationsAndLoadCases?.UserCombinations == true ? combinationsAndLoadCases.CombinationReportSettingsUser : combinationsAndLoadCases?.CombinationReportSettings;
                return settings?.ReportType == ReportTypeEnum.All;
            }
        }

        private static string Encode(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
