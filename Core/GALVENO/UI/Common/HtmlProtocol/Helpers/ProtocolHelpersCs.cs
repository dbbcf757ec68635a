using System;
using System.Globalization;
using System.Text;
using System.Web;
using Pelvilor.Common.Html;

namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
    /// <summary>
    /// The HTML protocol's writers that the connection report uses: chapter headers, subscripts,
    /// tables of rows by column definitions and table headers. They hand on to the program's HTML
    /// writer (Pelvilor.Common.Html.HtmlHelper).
    /// </summary>
    public static class ProtocolHelpersCs
    {
        /// <summary>
        /// The width of a table's first column where a row holds a name and its value.
        /// </summary>
        public const string FirstColumnWidth = "30%";

        public static string WriteChapterHeader(int level, string header, string chapterId, bool canCollapse, bool canScrollTop, CultureInfo requiredCulture)
        {
            return HtmlHelper.ChapterHeader(level, header, chapterId, canCollapse, canScrollTop, requiredCulture);
        }

        public static IHtmlString WriteSubscriptValue(string value, string subscript)
        {
            return new HtmlString(HtmlHelper.SubscriptValue(value, subscript));
        }

        public static IHtmlString WriteSimpleTable(SimpleTable table, CultureInfo requiredCulture)
        {
            return new HtmlString(HtmlHelper.SimpleTable(table, requiredCulture));
        }

        /// <summary>
        /// A chapter header, then a table's opening and its header row; the caller writes the rows
        /// and closes the table.
        /// </summary>
        public static void AppendHeaderTableLine2(int headerLevel, StringBuilder sb, string header, CultureInfo requiredCulture, params object[] args)
        {
            sb.Append(WriteChapterHeader(headerLevel, header, "ChapterHeader" + Guid.NewGuid().ToString(), false, false, requiredCulture));
            sb.AppendLine("<table>");
            sb.AppendLine("<thead><tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<th>{0}</th>\r\n", arg);
            }

            sb.AppendLine("</tr></thead>");
        }
    }
}
