/*
 * Static helpers for report output. A 2D scene is laid out off-screen in a detached WPF grid and
 * written as a PNG, with a beta, trial or student watermark when one applies. Table rows, table
 * headers and anchors are appended to a caller's StringBuilder as raw HTML, and cell text is
 * inserted without encoding. The header methods open a table but leave closing it to the caller
 * once the rows are in. Two WPF value converters turn force locations and free text into report
 * strings.
 */
using ConModeler.Properties;
using CI.ControlLibraryWpf.Controls;
using CI.Common.Tools;
using CI.SceneDrw2D;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.Connections;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using System.Resources;
using System.Windows.Controls;
using System.Web;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Common;
using ForcesIn = SyneLin.Connections.Data.ForcesIn;

namespace ConModeler.Report.HtmlReport
{
    public static class ConnReportHelper
    {
        /// <summary>
        /// FileMode.CreateNew makes this throw an IOException when outFileName already exists, so
        /// callers must pass a fresh name.
        /// </summary>
        internal static void CreatePNGFileFromScene2D(Scene2D scene, double pictWidth, double pictHeight, string outFileName)
        {
            using (var outStream = new FileStream(outFileName, FileMode.CreateNew))
            {
                CreatePNGFileFromScene2D(scene, pictWidth, pictHeight, outStream);
                outStream.Close();
            }
        }

        /// <summary>
        /// The sizes are truncated to whole pixels when the bitmap is written, so 400.7 becomes
        /// 400.
        /// </summary>
        internal static void CreatePNGFileFromScene2D(Scene2D scene, double pictWidth, double pictHeight, Stream stream)
        {
            // create a detached graphical element:
            Grid mainGrid = new Grid();
            TwoScene2DControl scene2DControl = new TwoScene2DControl();
            scene2DControl.Margin = new System.Windows.Thickness(0);
            mainGrid.Children.Add(scene2DControl);
            mainGrid.Width = pictWidth;
            mainGrid.Height = pictHeight;

            // measure / initialize graphical tree:
            mainGrid.Measure(new System.Windows.Size(pictWidth, pictHeight));
            System.Windows.Rect rect = new System.Windows.Rect(new System.Windows.Size(pictWidth, pictHeight));
            // The grid has no window to lay it out, so Measure and Arrange size it to the full
            // picture rectangle before anything is rendered.
            mainGrid.Arrange(rect);

            // The checks run in priority order: beta beats trial, and trial beats student. A full
            // version gets no watermark, and both presenters always get the same text.
            if (IsBetaVersion())
            {
                scene2DControl.LeftPresenter.WaterMark = Properties.Resources.BetaVersion;
                scene2DControl.RightPresenter.WaterMark = Properties.Resources.BetaVersion;
            }
            else
                if (IsTrialVersion())
            {
                scene2DControl.LeftPresenter.WaterMark = Properties.Resources.TrialVersion;
                scene2DControl.RightPresenter.WaterMark = Properties.Resources.TrialVersion;
            }
            else
                    if (IsStudentsVersion())
            {
                scene2DControl.LeftPresenter.WaterMark = Properties.Resources.StudentVersion;
                scene2DControl.RightPresenter.WaterMark = Properties.Resources.StudentVersion;
            }
            scene2DControl.SceneLeft = scene;
            scene2DControl.Split = 1;

            // This applies the scene and watermark set after Arrange, so that the bitmap captures
            // them.
            mainGrid.UpdateLayout();
            
                BitmapFactory.WritePNG(mainGrid, stream, (int)mainGrid.Width, (int)mainGrid.Height);
                
            
        }

        /// <summary>
        /// Writes one td per argument, in order. A null argument gives an empty cell.
        /// </summary>
        public static void AppendTableLine(StringBuilder sb, params object[] args)
        {
            sb.AppendLine("<tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<td>{0}</td>", arg);
            }
            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Only the first character is upper-cased, using the current culture, so "bolt grade"
        /// becomes "Bolt grade". Null or empty input is returned unchanged.
        /// </summary>
        public static string CapitalizeFirstLetter(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            return str.First().ToString().ToUpper() + str.Substring(1);
        }

        /// <summary>
        /// Only rows with fewer than four cells get a fixed width, taken from
        /// ProtocolHelpersCs.FirstColumnWidth, and only on their first cell. With three arguments
        /// the first cell is styled and the other two are plain; with four or more, no cell is
        /// styled.
        /// </summary>
        public static void AppendTableLine_EnforceStandardColumnWidth(StringBuilder sb, params object[] args)
        {
            sb.AppendLine("<tr>");
            bool isFirstCell = true;
            foreach (var arg in args)
            {
                if (isFirstCell)
                {
                    isFirstCell = false;
                    if (args.Length < 4) // these rows are not table table headers spanning accross whole page
                    {
                        sb.AppendLine(string.Format("<td style=\"width: {1}\">{0}</td>", arg, ProtocolHelpersCs.FirstColumnWidth));
                        continue;
                    }
                }
                sb.AppendLine(string.Format("<td>{0}</td>\r\n", arg));
            }
            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Produces the same row as AppendTableLine, but takes an explicit array instead of params.
        /// </summary>
        public static void AppendTableLine2(StringBuilder sb, object[] args)
        {
            sb.AppendLine("<tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<td>{0}</td>\r\n", arg);
            }

            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Item1 is the cell content and Item2 holds raw td attributes, matching the pairs from
        /// ReportTableManager.GetColumnValuesArray. An empty rowAttribute still leaves a space
        /// inside the tr tag.
        /// </summary>
        public static void AppendTableLineWithAttributes(StringBuilder sb, IList<Tuple<string,string>> cellValuesAndAttributes, string rowAttribute = "")
        {
            sb.AppendFormat("<tr {0}>\n", rowAttribute);

            foreach(var tuple in cellValuesAndAttributes)
            {
                sb.AppendFormat("<td {1} >{0}</td>\r\n", tuple.Item1, tuple.Item2);
            }


            sb.AppendLine("</tr>");
        }

        // append line with row border in preview. This is needed for special output

        public static void AppendTableLineBorderEnforced(StringBuilder sb, params object[] args)
        {
            // The inline border is marked important so that it overrides stylesheet rules for the
            // cell.
            sb.AppendLine("<tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<td style=\"border: 1.5px solid!important;\">{0}</td>\r\n", arg);
            }
            sb.AppendLine("</tr>");
        }


        /// <summary>
        /// Writes a chapter header at headerLevel, then opens a table with one th per argument. The
        /// table stays open for the caller's rows and closing tag. The GUID keeps chapter tags
        /// distinct across repeated calls.
        /// </summary>
        public static void AppendHeaderTableLine(int headerLevel, StringBuilder sb, string header, CultureInfo rc, params object[] args)
        {
            // append header of info table if necessary
            string chapterNameTag = "ChapterHeader" + Guid.NewGuid().ToString();
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(headerLevel, header, chapterNameTag, false, false, rc));

            // append table with tabular data
            sb.AppendLine("<table>");
            sb.AppendLine("<thead><tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<th>{0}</th>\r\n", arg);
            }
            sb.AppendLine("</tr></thead>");
        }

        /// <summary>
        /// The attributes string goes verbatim into the opening table tag.
        /// </summary>
        public static void AppendHeaderTableLineWithAttributes(int headerLevel, StringBuilder sb, string header, CultureInfo rc, string attributes, params object[] args)
        {
            // append header of info table if necessary
            string chapterNameTag = "ChapterHeader" + Guid.NewGuid().ToString();
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(headerLevel, header, chapterNameTag, false, false, rc));

            // append table with tabular data
            sb.AppendLine(string.Format("<table {0}>", attributes));
            sb.AppendLine("<thead><tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<th>{0}</th>\r\n", arg);
            }
            sb.AppendLine("</tr></thead>");
        }

        /// <summary>
        /// The name is placed between single quotes without encoding.
        /// </summary>
        public static void AppendParagraphAnchor(StringBuilder sb, string anchorName)
        {
            sb.AppendLine(string.Format("<a name='{0}' ></a>", anchorName));
        }

        #region private methods
        /// <summary>
        /// A missing entry means false. A present value must be a boxed uint for the cast to work,
        /// and any nonzero value counts as true.
        /// </summary>
        private static bool IsStudentsVersion()
        {


            object isStudentsVersionO;
            CI.Common.DE.Instance.Data.TryGetValue((int)CI.Common.DataEntries.IsStudentsVersion, out isStudentsVersionO);
            if (isStudentsVersionO != null && (uint)isStudentsVersionO > 0)
                return true;
            else
                return false;
            
        }

        /// <summary>
        /// The CalculationMode entry is converted with Convert.ToBoolean, and a missing entry gives
        /// false.
        /// </summary>
        private static bool IsTrialVersion()
        {
            // check status
            object isTrialO;
            CI.Common.DE.Instance.Data.TryGetValue((int)CI.Common.DataEntries.CalculationMode, out isTrialO);
            if (isTrialO != null && Convert.ToBoolean(isTrialO))
                return true;
            else
                return false;
            
            
        }

        private static bool IsBetaVersion()
        {
            return IdeaDiagnostics.RunningInBetaEnvironment();
        }
        #endregion

        #region static functions

        /// <summary>
        /// Unfortunatelly american standards have different format of parameter name and patching it with application logic Ω requires an exceptional treatment that will be 
        /// globally obsolete as soon as we change the resistance format of parameters. This should eventually be resolved together
        /// with changes into connection's checks.
        /// </summary>
        public static string GetSubcodeResistanceString(IHtmlString resStr, AmericanSubcode subcode, bool breakLine = false)
        {
            // LRFD subcodes prefix the resistance with phi (&#981;). ASD subcodes divide by Ω
            // instead.
            if (subcode == AmericanSubcode.AISC_2010LSD || subcode == AmericanSubcode.AISC_2016_LRFD)
            {
                // For example, resStr Rn yields &#981;Rn.
                return "&#981;" + resStr;
            }
            else if (subcode == AmericanSubcode.AISC_2010ASD || subcode == AmericanSubcode.AISC_2016_ASD)
            {
                // For example, Rn gives Rn/Ω, or Rn<br />/Ω when breakLine is set.
                return !breakLine ? resStr + "/Ω" : resStr + "<br />/Ω";
            }
            // Subcodes other than the four listed get null, so callers must expect no string.
            return null;
        }
        #endregion

    }

    /// <summary>
    /// Maps a ForcesIn value to its localized label. Any other value, null included, gives an empty
    /// string, and ConvertBack is not supported.
    /// </summary>
    public class ForcesInConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ForcesIn)
            {
                switch ((ForcesIn)value)
                {
                    case ForcesIn.Bolts:
                        return Properties.Resources.Bolts;
                    case ForcesIn.Node:
                        return Properties.Resources.Node;
                    case ForcesIn.Position:
                        return Properties.Resources.Position;
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }


    /// <summary>
    /// Class which handles convert operations for label in overview control.
    /// </summary>
    public class SpecialCharactersConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Encodes characters such as &lt; and &amp; so they show literally. Input that is not a
        /// string, null included, becomes an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {

                return System.Web.HttpUtility.HtmlEncode(value as string);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
