using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pelvilor.Common.Html;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Report
{
    /// <summary>
    /// Base of the HTML report builders: the output place and culture, resource strings, values
    /// through unit converters, the print header, the notes chapter, images and the saving of the
    /// finished page.
    /// </summary>
    public abstract class ReportBuilderBase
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
            CombinationType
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
            string sign = converter.Convert(1.0, typeof(string), "htmlSign", Culture)?.ToString();
            return string.IsNullOrEmpty(sign) ? text : text + " " + sign;
        }

        /// <summary>
        /// The plain number in the report's culture, with a numeric format such as "F3".
        /// </summary>
        public string ToString(double value, string format)
        {
            return value.ToString(format, Culture);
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

        private static string Encode(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
