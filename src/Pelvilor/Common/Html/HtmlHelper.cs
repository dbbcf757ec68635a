/*
 * Builds XHTML report pages as strings, from document shell pieces down to data-bound tables.
 * Small methods return or append fixed markup fragments, and callers must pair each Begin/Start
 * call with its End call, since nothing checks that tags are closed. Head embeds both style sheets
 * from manifest resources. SimpleTable and WriteSimpleTableMultiHeader turn a SimpleTable's data
 * source into a table: they resolve each column's PropertyInfo by reflection, write the header row
 * or rows, and then hand off to one of two body writers. The multi-header path first flattens
 * nested column definitions into a grid of spans, and the min/max path first scans the values to
 * mark extreme cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using System.Windows;
using Pelvilor.Resources.Properties;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using System.Windows.Controls;
using System.Drawing;
using System.Globalization;

namespace Pelvilor.Common.Html
{
	public static class HtmlHelper
	{
		/// <summary>
		/// Min/max scan result for one column; the -1 start values mean no row was chosen, so no
		/// cell matches and none gets the min or max class.
		/// </summary>
		private sealed class TableColumnMinMax
		{
			public TableColumnDefinition Column { get; set; }
			public int MaxRowIndex { get; set; }
			public int MinRowIndex { get; set; }
		}

		private const string MainCss = "StylesGray.css";
		private const string PrintCss = "StylesPrint.css";
		private const string xhtmlNs = "http://www.w3.org/1999/xhtml";
		/// <summary>
		/// Includes non-public properties, so private or internal item properties can also be shown
		/// as columns.
		/// </summary>
		private const BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;

		/// <summary>
		/// A table cell holding a non-breaking space, so the empty cell keeps its height and
		/// borders.
		/// </summary>
		public const string EmptyCell = "<td>&nbsp;</td>";

		public static string EndBlockNoBreak => "</div>";

		public static string NewLine => "<br/>";

		public static string PageBreak => "<div style='page-break-before: always;'> </div>";

		public static string StartBlockNoBreak => "<div style='page-break-inside: avoid;'>";




		/// <summary>
		/// Opens a div with the given class and leaves it open; EndHeader appends the matching
		/// closing tag.
		/// </summary>
		public static void AddHeader(StringBuilder sb,  string name)
		{
			sb.AppendFormat("<div class=\"{0}\">\r\n", name);
		}


		/// <summary>
		/// Writes a level-5 chapter header without collapse or scroll-to-top images, then opens a
		/// table and its header row, leaving the table open so the caller can append rows and close
		/// it.
		/// </summary>
		public static void AppendHeaderTableLine(StringBuilder sb, string header, CultureInfo rc, params object[] args)
		{
			// A fresh GUID gives each header a distinct element id, even when the same title
			// appears more than once on a page.
			string guid = "ChapterHeader" + Guid.NewGuid().ToString();

			sb.Append(ChapterHeader(5, header, guid, false, false, rc));

			sb.AppendLine("<table>");
			sb.AppendLine("<tr>");
			foreach (object arg in args)
			{
				sb.AppendFormat("<th>{0}</th>\r\n", arg);
			}

			sb.AppendLine("</tr>");
		}

		/// <summary>
		/// Same as the overload above, but with no chapter header before the table.
		/// </summary>
		public static void AppendHeaderTableLine(StringBuilder sb, params object[] args)
		{
			sb.AppendLine("<table>");
			sb.AppendLine("<tr>");
			foreach (object arg in args)
			{
				sb.AppendFormat("<th>{0}</th>\r\n", arg);
			}

			sb.AppendLine("</tr>");
		}

		/// <summary>
		/// Opens a table with one header row of th cells and no chapter header; the table is left
		/// open.
		/// </summary>
		public static void AppendHeaderTableLineNoHeader(StringBuilder sb, CultureInfo rc, params object[] args)
		{
			sb.AppendLine("<table>");
			sb.AppendLine("<tr>");
			foreach (object arg in args)
			{
				sb.AppendFormat("<th>{0}</th>\r\n", arg, args.Length);
			}

			sb.AppendLine("</tr>");
		}

		/// <summary>
		/// Like AppendHeaderTableLine, but the caller supplies the header's element id, so other
		/// markup can refer to it.
		/// </summary>
		public static void AppendHeaderTableLineWithID(StringBuilder sb, string header, string id, CultureInfo rc, params object[] args)
		{
			sb.Append(ChapterHeader(5, header, id, false, false, rc));

			sb.AppendLine("<table>");
			sb.AppendLine("<tr>");
			foreach (object arg in args)
			{
				sb.AppendFormat("<th>{0}</th>\r\n", arg);
			}

			sb.AppendLine("</tr>");
		}


		/// <summary>
		/// Appends one data row, with each argument's string form in its own td.
		/// </summary>
		public static void AppendTableLine(StringBuilder sb, params object[] args)
		{
			sb.AppendLine("<tr>");
			foreach (object arg in args)
			{
				sb.AppendFormat("<td>{0}</td>", arg);
			}

			sb.AppendLine("</tr>");
		}



		public static string BeginBody()
		{
			return @"<body>";
		}

		/// <summary>
		/// Opens a layout table: the header text goes in a thead cell and the content area sits in
		/// tbody, inside a div with id main. EndHeaderFooterTable closes these five open elements
		/// in reverse order.
		/// </summary>
		public static string BeginHeaderFooterTable(string header)
		{
			StringBuilder sb = new StringBuilder(750);
			sb.AppendLine("<table class=\"report-container\">");
			sb.AppendLine("<thead class=\"report-header\">");
			sb.AppendLine("<tr>");
			sb.AppendLine("<th class=\"report-header-cell\">");
			sb.Append(header);
			sb.AppendLine("</th>");
			sb.AppendLine("</tr>");
			sb.AppendLine("</thead>");

			sb.AppendLine("<tbody class=\"report-content\">");
			sb.AppendLine("<tr>");
			sb.AppendLine("<td class=\"report-content-cell\">");
			sb.AppendLine("<div id=\"main\">");
			return sb.ToString();
		}

		/// <summary>
		/// Returns the XML declaration, the XHTML 1.0 Transitional doctype and the opening html
		/// tag; EndHtml closes it.
		/// </summary>
		public static string BeginHtml()
		{
			StringBuilder sb = new StringBuilder(210);
			sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			sb.AppendLine(
				"<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
			sb.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
			return sb.ToString();
		}

		/// <summary>
		/// With the default argument the class attribute is "chapter " with a trailing space, which
		/// browsers ignore.
		/// </summary>
		public static string BeginChapter(string additionalClasses = "")
		{
			return string.Format("<div class=\"{0} {1}\">\r\n", "chapter", additionalClasses);
		}

		/// <summary>
		/// The id gets a "1" appended, for example chapter "c7" gives id "c7CHAR1"? No: "c71".
		/// ChapterHeader's collapse image targets that same id, so a header and its content must be
		/// given the same chapterId.
		/// </summary>
		public static string BeginChapterContent(string chapterId, bool canCollapse = false)
		{
			StringBuilder sb = new StringBuilder(100);
			sb.AppendFormat("<div class=\"{0}", "chapter-content");
			if (canCollapse)
			{
				sb.Append(" expanded");
			}

			sb.AppendFormat("\" id=\"{0}1\">\r\n", chapterId);
			return sb.ToString();
		}

		public static string BeginTableRow()
		{
			return @"<tr>";
		}

		public static string BoldSpan(string message)
		{
			return string.Format(@"<span class=""bold"">{0}</span>", message);
		}

		public static string Div(string message)
		{
			return string.Format(@"<div>{0}</div>", message);
		}

		public static string EndBody()
		{
			return @"</body>";
		}

		public static void EndEpanded(StringBuilder sb)
		{
			sb.AppendLine("</div>");
		}

		public static void EndHeader(StringBuilder sb)
		{
			sb.AppendLine("</div>");
		}

		/// <summary>
		/// Closes, in reverse order, the div, cell, row, tbody and table opened by
		/// BeginHeaderFooterTable.
		/// </summary>
		public static string EndHeaderFooterTable()
		{
			StringBuilder sb = new StringBuilder(32);
			sb.AppendLine("</div>");
			sb.AppendLine("</td>");
			sb.AppendLine("</tr>");
			sb.AppendLine("</tbody>");
			sb.AppendLine("</table>");
			return sb.ToString();
		}

		public static string EndHtml()
		{
			return @"</html>";
		}

		public static string EndChapter()
		{
			return "</div>";
		}

		public static string EndChapterContent()
		{
			return "</div>";
		}

		public static string EndTableRow()
		{
			return @"</tr>";
		}


		public static string Head(string title, CultureInfo requiredCulture)
		{
			// The styles are read before the builder is made, so its capacity can cover them.
			string styleString = GetStyleStringSimple();
			StringBuilder sb = new StringBuilder(500 + styleString.Length);
			sb.AppendLine("<head>");
			sb.AppendFormat("<title>{0}</title>", title);
			sb.AppendLine();
			sb.AppendLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=11\" />");
			sb.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
			sb.AppendLine("<meta http-equiv=\"imagetoolbar\" content=\"no\" />");
			FileVersionInfo v = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
			if (!string.IsNullOrEmpty(v.LegalCopyright))
			{
				sb.AppendFormat("<meta name=\"copyright\" content=\"{0}\" />\r\n", v.LegalCopyright);
			}
			sb.AppendFormat("<meta http-equiv=\"Content-Language\" content=\"{0}\" />", requiredCulture.Name);
			sb.AppendLine();
			// The UTC time is formatted with the current thread culture, not with requiredCulture.
			sb.AppendFormat("<meta name=\"date\" content=\"{0} UTC\" />", DateTime.UtcNow);
			sb.AppendLine();
			sb.Append(styleString);
			sb.AppendLine("</head>");
			return sb.ToString();
		}

		/// <summary>
		/// Defaults to a header that can collapse and scroll to top, with tooltips in the current
		/// UI culture.
		/// </summary>
		public static string ChapterHeader(int level, string header, string chapterId)
		{
			return ChapterHeader(level, header, chapterId, true, true, CultureInfo.CurrentUICulture);
		}

		/// <summary>
		/// Returns a div with the given id that holds an h element and optional clickable images,
		/// or an empty string when the header text is null or empty, in which case nothing is
		/// written.
		/// </summary>
		public static string ChapterHeader(int level, string header, string chapterId, bool canCollapse, bool canScrollTop, CultureInfo requiredCulture, string addClass = null)
		{
			if (string.IsNullOrEmpty(header))
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder(500);

			if (!string.IsNullOrEmpty(addClass))
			{
				sb.AppendFormat("<div id=\"{0}\" class=\"{1} {2}\">\r\n", chapterId, "chapter-header", addClass);
			}
			else
			{
				sb.AppendFormat("<div id=\"{0}\" class=\"{1}\">\r\n", chapterId, "chapter-header");
			}

			// The level is capped at 6, since HTML has no h7; for example, level 9 gives h6. No
			// lower bound is applied.
			sb.AppendFormat("<h{0}>{1}</h{0}>", Math.Min(6, level), header);
			if (canScrollTop)
			{
				// The image's alt text comes from the localized resource for requiredCulture;
				// clicking it calls the page's scrollToTop script.
				sb.AppendFormat(
					"<img src=\"top.png\" alt=\"{0}\" onclick=\"scrollToTop();\"/>",
					Resources.Properties.Resources.ResourceManager.GetString("ScrollTop", requiredCulture));
			}

			if (canCollapse)
			{
				// toggleBlockImage receives chapterId with "1" appended, the id that
				// BeginChapterContent gives the content div, along with the two image names to
				// swap between.
				sb.AppendFormat(
					"<img src=\"collapse.png\" class=\"expander\" alt=\"{0}\" onclick=\"toggleBlockImage('{1}1', this, 'expand.png', 'collapse.png');\"/>",
					Resources.Properties.Resources.ResourceManager.GetString("CollapseExpandChapter", requiredCulture),
					chapterId);
			}

			sb.AppendLine("</div>");
			return sb.ToString();
		}

		/// <summary>
		/// A null tooltip gives an empty alt attribute; a style attribute is added only when
		/// customStyle is non-empty.
		/// </summary>
		public static string Image(string filePath, string tooltip = null, string customStyle = null)
		{
			if (string.IsNullOrEmpty(customStyle))
			{
				return string.Format("<img src=\"{0}\" alt=\"{1}\" />", filePath, tooltip ?? string.Empty);
			}
			return string.Format("<img src=\"{0}\" alt=\"{1}\" style=\"{2}\" />", filePath, tooltip ?? string.Empty, customStyle);
		}

		/// <summary>
		/// Unit text written after a value, outside its bold part.
		/// </summary>
		public static string MMOutOfBold => " mm";

		/// <summary>
		/// Format of one table cell; {0} takes its content.
		/// </summary>
		public static string GenerateTableData()
		{
			return "<td>{0}</td>";
		}

		/// <summary>
		/// Format of one table cell in bold; {0} takes its content.
		/// </summary>
		public static string GenerateTableDataB()
		{
			return "<td><b>{0}</b></td>";
		}

		public static string SubscriptValue(string value, string subscript)
		{
			return string.Format("{0}<sub>{1}</sub>", value, subscript);
		}

		public static void WriteAsPng(object bitmap, string path)
		{
			(bitmap as Bitmap).Save(path, System.Drawing.Imaging.ImageFormat.Png);
		}
		private static Bitmap BitmapImage2Bitmap(BitmapImage bitmapImage)
		{
			return new Bitmap(bitmapImage.StreamSource);
		}
		

		public static string WriteFormula(params IFormulaPart[] parts)
		{
			// The cast chooses the IEnumerable overload; passing the array without it would bind
			// back to this params overload and recurse.
			return WriteFormula((IEnumerable<IFormulaPart>) parts);
		}

		public static string WriteFormula(IEnumerable<IFormulaPart> parts)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<table class=mf><tr>");
			foreach (IFormulaPart part in parts)
			{
				// Each part is written through its ToString, one td per part, so the whole formula
				// is laid out as one row of table class mf.
				sb.Append("<td>").Append(part).Append("</td>");
			}
			sb.Append("</tr></table>");
			return sb.ToString();
		}

		public static string WriteChapterHeader1(string header, string chapterId, bool canCollapse,
			bool canScrollTop, CultureInfo requiredCulture)
		{
			return ChapterHeader(1, header, chapterId, canCollapse, canScrollTop, requiredCulture);
		}

		public static string WriteChapterHeader2(string header, string chapterId, bool canCollapse,
			bool canScrollTop, CultureInfo requiredCulture)
		{
			return ChapterHeader(2, header, chapterId, canCollapse, canScrollTop, requiredCulture);
		}

		public static string WriteChapterHeader3(string header, string chapterId, bool canCollapse,
			bool canScrollTop, CultureInfo requiredCulture)
		{
			return ChapterHeader(3, header, chapterId, canCollapse, canScrollTop, requiredCulture);
		}

		public static string WriteChapterHeader4(string header, string chapterId, bool canCollapse,
			bool canScrollTop, CultureInfo requiredCulture)
		{
			return ChapterHeader(4, header, chapterId, canCollapse, canScrollTop, requiredCulture);
		}

		/// <summary>
		/// Copies an embedded resource to a file in 8192-byte chunks. File.Create replaces any
		/// existing file at path.
		/// </summary>
		public static void WriteResource(string resourceName, Assembly assembly, string path)
		{
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			{
				using (Stream file = File.Create(path))
				{
					int length = 8192;
					byte[] buffer = new byte[length];
					int read;
					while ((read = stream.Read(buffer, 0, length)) > 0)
					{
						file.Write(buffer, 0, read);
					}
				}
			}
		}

		public static string WriteSuperscriptValue(string value, string superscript)
		{
			return string.Format("{0}<sup>{1}</sup>", value, superscript);
		}

		/// <summary>
		/// Reads a manifest resource of this class's own assembly as text; the name must be the
		/// full resource name including the namespace path.
		/// </summary>
		private static string GetResourceString(string resourceName)
		{
			using (Stream stream = typeof(HtmlHelper).Assembly.GetManifestResourceStream(resourceName))
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Returns the first frame's size in WPF device-independent units, which depend on the
		/// image's DPI: a 192-pixel-wide image at 192 DPI reports 96.
		/// </summary>
		public static (double Width,double Height) GetPngSize(string filePath)
		{
			// The file is read fully into memory first, so the file is not held open while the
			// image is decoded.
			using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(filePath)))
			{
				BitmapFrame f = ReadBitmapFrame(ms);
				return (f.Width, f.Height);

			}
			
		}

		/// <summary>
		/// Decodes the stream and returns its first frame. Frames[0] throws if the decoder finds no
		/// frames.
		/// </summary>
		public static BitmapFrame ReadBitmapFrame(MemoryStream photoStream)
		{
			return BitmapDecoder.Create(photoStream, BitmapCreateOptions.PreservePixelFormat,
					BitmapCacheOption.None)
				.Frames[0];
		}
		/// <summary>
		/// Builds two style elements, one for screen and one for print, from StylesGray.css and
		/// StylesPrint.css embedded under Pelvilor.Common.Html.Styles.
		/// </summary>
		private static string GetStyleStringSimple()
		{
			StringBuilder sb = new StringBuilder(7000);
			sb.AppendLine("<style type=\"text/css\" media=\"screen\">");
			string finalAssemblyName = "Pelvilor.Common";

			string css = GetResourceString(finalAssemblyName + ".Html.Styles." + MainCss);
			// Line breaks and runs of four spaces are removed to shrink the inline CSS; tabs and
			// single spaces are kept.
			sb.AppendLine(css.Replace(Environment.NewLine, string.Empty).Replace("    ", string.Empty));
			sb.AppendLine("</style>");

			sb.AppendLine("<style type=\"text/css\" media=\"print\">");
			css = GetResourceString(finalAssemblyName + ".Html.Styles." + PrintCss);
			sb.AppendLine(css.Replace(Environment.NewLine, string.Empty).Replace("    ", string.Empty));
			sb.AppendLine("</style>");

			return sb.ToString();
		}

		/// <summary>
		/// Formats of a table's label, value and header cells; {0} takes the content.
		/// </summary>
		public static string GetTableCell() => GenerateTableData();

		/// <summary>
		/// A value cell using the right class, so numbers can line up on their right edge.
		/// </summary>
		public static string GetValueCell() => "<td class=\"right\">{0}</td>";

		public static string GetValueCell1() => GenerateTableData();

		public static string GetTableHeaderCell() => "<th>{0}</th>";

		public static string HeaderCell1Template => "<th>{0}</th>";

		public static string TableHeaderCellTemplate => "<th>{0}</th>";

		/// <summary>
		/// A header cell that spans two columns.
		/// </summary>
		public static string TableHeaderCellResistanceTemplate => "<th colspan=\"2\">{0}</th>";

		/// <summary>
		/// For example, colspan 3 gives a td with colspan="3" that holds a non-breaking space.
		/// </summary>
		public static string GetEmptyCell(int colspan)
		{
			return String.Format("<td colspan=\"{0}\">&nbsp;</td>", colspan);
		}

		/// <summary>
		/// Resolves and stores each column's PropertyInfo against the item type and fills in a
		/// missing alignment. Columns that already have Info are skipped, so repeated calls on the
		/// same definitions do not repeat the reflection work.
		/// </summary>
		public static void GenerateSimpleTablePropInfo(IEnumerable<TableColumnDefinition> columnsDefinition, Type type)
		{
			foreach (TableColumnDefinition c in columnsDefinition)
			{
				if (c.Info != null)
				{
					continue;
				}

				PropertyInfo info=null;
				// A dotted name such as "Owner.Name" is followed type by type: Owner is looked up
				// on the item type and Name on Owner's property type. Info ends up as the last
				// segment's property, or null if any segment is missing.
				if (c.PropertyName.Contains("."))
				{
					string[] ts = c.PropertyName.Split('.');
					Type currentType=type;
					foreach (string t in ts)
					{
						info = currentType.GetProperty(t, bindingFlags);
						if (info == null)
						{
							break;
						}

						currentType = info.PropertyType;
					}
				}
				else
				{
					info = type.GetProperty(c.PropertyName, bindingFlags);
				}

				c.Info = info;
				// An explicitly set alignment is kept. Otherwise an unresolved property aligns
				// right, double, double? and float align right, and all other types, int included,
				// align left.
				if (!c.HorizontalAlignment.HasValue)
				{
					c.HorizontalAlignment = info == null || info.PropertyType == null
						? System.Windows.HorizontalAlignment.Right
						: GetHorizontalAlignment(info.PropertyType);
				}
			}
		}

		private static HorizontalAlignment GetHorizontalAlignment(Type type)
		{
			if (type == typeof(double) || type == typeof(double?) || type == typeof(float))
			{
				return System.Windows.HorizontalAlignment.Right;
			}

			return System.Windows.HorizontalAlignment.Left;
		}

		/// <summary>
		/// Returns the first item's runtime type. For an empty source it falls back to the T of an
		/// IList&lt;T&gt; that the collection implements, and returns null when there is neither.
		/// </summary>
		private static Type GetItemsType(IEnumerable items)
		{
			foreach (object item in items)
			{
				return item.GetType();
			}

			foreach (Type interfaceType in items.GetType().GetInterfaces())
			{
				if (!interfaceType.IsGenericType)
				{
					continue;
				}

				if (interfaceType.GetGenericTypeDefinition() != typeof(IList<>))
				{
					continue;
				}

				Type[] typeArguments = interfaceType.GetGenericArguments();

				if (typeArguments.Length > 0)
				{
					return typeArguments[0];
				}
			}

			return null;
		}

		/// <summary>
		/// Class and style are put in single-quoted attributes; the style attribute is left out
		/// when style is null or empty.
		/// </summary>
		public static string BeginTable(string @class, string style = null)
		{
			if (!string.IsNullOrEmpty(style))
			{
				return "<table class='" + @class + "' style='" + style + "'>";
			}

			return string.Format("<table class='{0}'>", @class);
		}

		public static string BeginTable()
		{
			return "<table>";
		}

		public static string BeginTableBody()
		{
			return "<tbody>";
		}

		public static string BeginTableHeader()
		{
			return "<thead>";
		}

		public static string EndTable()
		{
			return "</table>";
		}

		public static string EndTableBody()
		{
			return "</tbody>";
		}

		public static string EndTableHeader()
		{
			return "</thead>";
		}

		/// <summary>
		/// Renders a single-header-row table. It returns an empty string when there is no data
		/// source or no item type can be found; if the source is empty but typed, the table is
		/// still written without a body.
		/// </summary>
		public static string SimpleTable(SimpleTable table, CultureInfo requiredCulture)
		{
			if (table.DataSource == null)
			{
				return string.Empty;
			}

			Type type = GetItemsType(table.DataSource);
			if (type == null)
			{
				return string.Empty;
			}

			// Properties must be resolved before the header loop, because the row-number reset
			// below inspects c.Info.
			GenerateSimpleTablePropInfo(table.ColumnsDefinition, type);

			StringBuilder sb = new StringBuilder();
			sb.Append("<table");
			if (!string.IsNullOrEmpty(table.Class))
			{
				sb.AppendFormat(" class=\"{0}\"", table.Class);
			}
				
			sb.AppendLine(">");
			if (!string.IsNullOrEmpty(table.Header))
			{
				sb.AppendFormat("	<caption>{0}</caption>\r\n", table.Header);
			}

			// The header row is written only if at least one column has a non-empty header.
			// Columns shown as rows, or used only for explanations, get no header cell.
			bool first = true;
			MinMaxType globalMinMax = MinMaxType.No;
			if (!table.ColumnsDefinition.All(c => c.Header == null || (c.Header is string && string.IsNullOrEmpty(c.Header as string))))
			{
				sb.AppendLine("		<tr>");
				foreach (TableColumnDefinition c in table.ColumnsDefinition.Where(c => !c.ColumnAsRow && !c.OnlyForExplanations))
				{
					// Only the first visible column's row counter is reset, and only when a header
					// row is written, so numbering restarts at each rendered table that has a
					// header.
					if (first)
					{
						first = false;
						(c.Info as TableColumnDefinition.RowNumberPropertyInfo)?.ResetCounter();
					}

					// The columns' min/max flags are combined here, and the result picks the body
					// writer. A column that has no header row does not contribute, so in that case
					// the plain body is used.
					globalMinMax |= c.FindMinMax;
					sb.Append("			<th");

					// Absolute widths are written in px and any other non-auto width, star
					// included, as a percentage with up to three decimals; for example, 12.5
					// absolute gives "12.5px".
					if (!c.Width.IsAuto)
					{
						sb.AppendFormat(" style=\"width: {0}\"", string.Format(c.Width.IsAbsolute ? "{0:0.###}px" : "{0:0.###}%", c.Width.Value));
					}

					if (!string.IsNullOrEmpty(c.Tooltip))
					{
						sb.AppendFormat(" title=\"{0}\"", c.Tooltip);
					}

					// A missing header alignment defaults to Center and is stored back on the
					// column definition.
					if (!c.HorizontalAlignmentHeader.HasValue)
					{
						c.HorizontalAlignmentHeader=System.Windows.HorizontalAlignment.Center;
					}
					switch (c.HorizontalAlignmentHeader)
					{
						case System.Windows.HorizontalAlignment.Right:
							sb.Append(" class=\"right\"");
							break;

						case System.Windows.HorizontalAlignment.Left:
							sb.Append(" class=\"left\"");
							break;

						case System.Windows.HorizontalAlignment.Center:
							sb.Append(" class=\"center\"");
							break;
					}

					object header = c.Header;

					// Line breaks in a header string become br elements, so multi-line headers
					// keep their breaks in HTML.
					if (header is string headerText && headerText.Contains(Environment.NewLine))
					{
						header = headerText.Replace(Environment.NewLine, NewLine);
					}

					sb.AppendFormat("><div>{0}</div>", header);

					// The unit label is obtained by converting the value 1 with the parameter
					// "htmlSign"; it is shown in brackets only when the result is non-empty.
					if (c.HeaderConverter != null)
					{
						string unit =
							c.HeaderConverter.Convert(1d, typeof(string), "htmlSign", requiredCulture).ToString();
						if (!string.IsNullOrEmpty(unit))
						{
							sb.AppendFormat("<div class=\"unit\">[{0}]</div>", unit);
						}
					}
					sb.AppendLine("</th>");
				}
				
				sb.AppendLine("		</tr>");
			}

			if (globalMinMax == MinMaxType.No)
			{
				sb.Append(WriteSimpleTableBody(table.DataSource, table.ColumnsDefinition,
					table.UseAlternatingRowBackground, requiredCulture));
			}
			else
			{
				sb.Append(WriteSimpleTableBodyMinMax(table.DataSource, table.ColumnsDefinition,
					table.UseAlternatingRowBackground, requiredCulture));
			}

			sb.AppendLine("</table>");
			return sb.ToString();
		}

		/// <summary>
		/// Renders a table whose headers nest. Each level of child column definitions becomes
		/// another header row, and the body uses only the leaf columns, in left-to-right order.
		/// </summary>
		public static string WriteSimpleTableMultiHeader(SimpleTable table, CultureInfo requiredCulture)
		{
			if (table.DataSource == null)
			{
				return string.Empty;
			}

			Type type = GetItemsType(table.DataSource);
			if (type == null)
			{
				return string.Empty;
			}

			// Returns the header cells grouped by row; for example, A with children A1 and A2 next
			// to a childless B gives row 0 as A (colspan 2) and B (rowspan 2), and row 1 as A1 and
			// A2.
			IDictionary<int, IList<TableColumnDefinitionRef>> headerRef =
				GetColumnsDefinitionRef(table.ColumnsDefinition);
			IEnumerable<TableColumnDefinition> columnsDefinition = GetFinalColumnsDefinition(headerRef);

			GenerateSimpleTablePropInfo(columnsDefinition, type);

			StringBuilder sb = new StringBuilder();
			sb.Append("<table");
			if (!string.IsNullOrEmpty(table.Class))
			{
				sb.AppendFormat(" class=\"{0}\"", table.Class);
			}
				
			sb.AppendLine(">");
			if (!string.IsNullOrEmpty(table.Header))
			{
				sb.AppendFormat("	<caption>{0}</caption>\r\n", table.Header);
			}

			MinMaxType globalMinMax = MinMaxType.No;

			// One tr is written per map entry, in the dictionary's enumeration order. Rows are
			// added to the map top-down, because a row's list is created before deeper rows are
			// visited.
			foreach (IList<TableColumnDefinitionRef> list in headerRef.Values)
			{
				sb.AppendLine("		<tr>");
				foreach (TableColumnDefinitionRef h in list)
				{
					TableColumnDefinition c = h.ColumnDefinition;
					globalMinMax |= c.FindMinMax;
					sb.Append("			<th");

					if (!c.Width.IsAuto)
					{
						// Star widths are skipped here, unlike in SimpleTable.
						if (!c.Width.IsStar)
						{
							sb.AppendFormat(" style=\"width: {0}\"",
								string.Format(c.Width.IsAbsolute ? "{0:0.###}px" : "{0:0.###}%", c.Width.Value));
						}
					}

					if (!string.IsNullOrEmpty(c.Tooltip))
					{
						sb.AppendFormat(" title=\"{0}\"", c.Tooltip);
					}

					if (h.RowSpan > 1)
					{
						sb.AppendFormat(" rowspan=\"{0}\"", h.RowSpan);
					}
					if (h.ColSpan > 1)
					{
						sb.AppendFormat(" colspan=\"{0}\"", h.ColSpan);
					}

					sb.AppendFormat("><div>{0}</div>", c.Header);

					// Here the unit comes from ValueConverter, not HeaderConverter, and it is
					// written without brackets, even when empty.
					if (c.ValueConverter != null)
					{
						string unit =
							c.ValueConverter.Convert(1d, typeof(string), "htmlSign", requiredCulture).ToString();
						sb.AppendFormat("<div>{0}</div>", unit);
					}
					sb.AppendLine("</th>");
				}
				
				sb.AppendLine("		</tr>");
			}

			if (globalMinMax == MinMaxType.No)
			{
				sb.Append(WriteSimpleTableBody(table.DataSource, columnsDefinition,
					table.UseAlternatingRowBackground, requiredCulture));
			}
			else
			{
				sb.Append(WriteSimpleTableBodyMinMax(table.DataSource, columnsDefinition,
					table.UseAlternatingRowBackground, requiredCulture));
			}

			sb.AppendLine("</table>");
			return sb.ToString();
		}

		internal static IDictionary<int, IList<TableColumnDefinitionRef>> GetColumnsDefinitionRef(
			IEnumerable<TableColumnDefinition> columnsDefinition)
		{
			// The row count is computed first, so each leaf can be given a rowspan that reaches
			// down to the last header row.
			int maxLevel = GetTotalHeaderRows(columnsDefinition);
			Dictionary<int, IList<TableColumnDefinitionRef>> map =
				new Dictionary<int, IList<TableColumnDefinitionRef>>();
			int column = 0;
			GetColumnSpan(null, columnsDefinition, map, maxLevel, ref column);

			return map;
		}

		internal static IEnumerable<TableColumnDefinition> GetFinalColumnsDefinition(
			IDictionary<int, IList<TableColumnDefinitionRef>> columnsDefinitionRef)
		{
			// Keeps only leaf cells, sorted by their leaf index, so the body columns follow the
			// header's left-to-right order; in the example above that order is A1, A2, B.
			return columnsDefinitionRef.Values.SelectMany(c => c).Where(c => c.LastRow).OrderBy(c => c.Column)
				.Select(c => c.ColumnDefinition);
		}


		/// <summary>
		/// Lazily yields one result per column. Only flagged columns are scanned; the others keep
		/// -1, so they get no min or max row.
		/// </summary>
		private static IEnumerable<TableColumnMinMax> FindMinMaxRows(IEnumerable<object> dataSource,
			IEnumerable<TableColumnDefinition> columnsDefinition)
		{
			foreach (TableColumnDefinition c in columnsDefinition)
			{
				TableColumnMinMax column = new TableColumnMinMax
				{
					Column = c,
					MinRowIndex = -1,
					MaxRowIndex = -1
				};

				if (c.FindMinMax != MinMaxType.No)
				{
					double min = double.PositiveInfinity;
					double max = double.NegativeInfinity;
					int i = 0;
					foreach (object data in dataSource)
					{
						try
						{
							object[] pars = null;
							// A non-negative Index is passed as an indexer argument; -1 or lower
							// reads a plain property.
							if (c.Index >= 0)
							{
								pars = new[] { (object)c.Index };
							}

							// The value must unbox as a double. Rows that fail to read or cast are
							// skipped by the catch, but still advance the row index.
							double value = (double)c.Info.GetValue(data, pars);

							// Strict comparisons keep the first row on ties; for example, values
							// 3, 1, 1, 5 give min row 1 and max row 3.
							if (IsSubset(MinMaxType.Min, c.FindMinMax) && value < min)
							{
								min = value;
								column.MinRowIndex = i;
							}

							if (IsSubset(MinMaxType.Max, c.FindMinMax) && value > max)
							{
								max = value;
								column.MaxRowIndex = i;
							}
						}
						catch
						{
							// The index is still advanced, so row numbers stay aligned with the
							// body writer's rowIndex.
							i++;
							continue;
						}

						i++;
					}
				}

				yield return column;
			}
		}

		[DebuggerDisplay("{ColumnDefinition.PropertyName}; {ColumnDefinition.Header}; column={Column}; colspan={ColSpan}; rowspan={RowSpan}")]
		internal sealed class TableColumnDefinitionRef
		{
			internal int ColSpan { get; set; }

			internal int Column { get; set; }

			internal TableColumnDefinition ColumnDefinition { get; set; }

			internal bool LastRow { get; set; }

			internal TableColumnDefinitionRef MasterColumn { get; set; }

			internal int RowSpan { get; set; }
		}

		/// <summary>
		/// Recursively walks the column tree, appending a header cell to each row's list. It
		/// returns the number of leaves under a column, which becomes that column's colspan, and
		/// numbers the leaves left to right through the shared column counter.
		/// </summary>
		private static int GetColumnSpan(TableColumnDefinitionRef master, IEnumerable<TableColumnDefinition> columnsDefinition, IDictionary<int, IList<TableColumnDefinitionRef>> map, int rows, ref int column, int row = 0)
		{
			// With no children the column is a leaf. Its rowspan reaches the bottom header row,
			// and it takes the next leaf index.
			if (columnsDefinition == null || !columnsDefinition.Any())
			{
				master.LastRow = true;
				// For example, with 2 header rows, a leaf found at depth 1 (row is 2 when called)
				// gets rowspan 1, and a childless top-level column (row is 1) gets rowspan 2.
				master.RowSpan = rows - (row - 1);
				master.Column = column;
				column++;
				return 1;
			}

			IList<TableColumnDefinitionRef> rowColumns;
			if (map.ContainsKey(row))
			{
				rowColumns = map[row];
			}
			else
			{
				rowColumns = new List<TableColumnDefinitionRef>();
				map.Add(row, rowColumns);
			}

			int leafCount = 0;
			foreach (TableColumnDefinition childColumn in columnsDefinition)
			{
				TableColumnDefinitionRef item = new TableColumnDefinitionRef
				{
					ColumnDefinition = childColumn,
					MasterColumn = master,
					RowSpan = 1
				};

				int span = GetColumnSpan(item, childColumn.ColumnsDefinition, map, rows, ref column, row + 1);
				item.ColSpan = span;
				rowColumns.Add(item);
				leafCount += span;
			}

			return leafCount;
		}

		/// <summary>
		/// Returns the depth of the column tree: 0 for none, or 1 plus the deepest child; A with
		/// leaf children beside a leaf B gives 2.
		/// </summary>
		private static int GetTotalHeaderRows(IEnumerable<TableColumnDefinition> columnsDefinition)
		{
			if (columnsDefinition == null || !columnsDefinition.Any())
			{
				return 0;
			}

			List<int> list = new List<int>(columnsDefinition.Count());
			foreach (TableColumnDefinition c in columnsDefinition)
			{
				list.Add(GetTotalHeaderRows(c.ColumnsDefinition));
			}

			return 1 + list.Max();
		}

		/// <summary>
		/// Tests whether every flag in part is also set in entire, so a value with both Min and Max
		/// set passes both checks.
		/// </summary>
		private static bool IsSubset(MinMaxType part, MinMaxType entire)
		{
			return (part | entire) == entire;
		}

		/// <summary>
		/// Writes the body rows and adds min and max classes to extreme cells. Unlike
		/// WriteSimpleTableBody, it does not follow dotted paths, apply row classes or rowspans, or
		/// write column-as-row rows.
		/// </summary>
		private static string WriteSimpleTableBodyMinMax(IEnumerable<object> dataSource,
			IEnumerable<TableColumnDefinition> columnsDefinition, bool useAlternatingRowBackground,
			CultureInfo requiredCulture)
		{
			if (!dataSource.Any())
			{
				return string.Empty;
			}

			// columnsInfo is an iterator, so each row's loop below runs the min/max scan over the
			// whole source again.
			IEnumerable<TableColumnMinMax> columnsInfo = FindMinMaxRows(dataSource, columnsDefinition);

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("	<tbody>");
			bool i = true;
			// Alternating shading applies only to tables with more than two rows. Because the flag
			// flips before each row, the 2nd, 4th and later even rows get altRow.
			useAlternatingRowBackground = useAlternatingRowBackground && dataSource.Count() > 2;

			int rowIndex = 0;
			foreach (object value in dataSource)
			{
				sb.Append("		<tr");
				i = !i;
				if (useAlternatingRowBackground && i)
				{
					sb.Append(" class=\"altRow\"");
				}

				sb.Append(">\r\n			");

				// Column order and visibility match the header: hidden columns are filtered here,
				// just as in SimpleTable.
				foreach (TableColumnMinMax column in columnsInfo.Where(m => !m.Column.ColumnAsRow && !m.Column.OnlyForExplanations))
				{
					TableColumnDefinition c = column.Column;
					object content;
					string attrClass;

					try
					{
						object[] pars = null;
						if (c.Index >= 0)
						{
							pars = new[] { (object)c.Index };
						}

						content = c.Info.GetValue(value, pars);
					}
					catch
					{
						sb.Append("<td>Error</td>");
						continue;
					}

					// NaN is shown as an empty cell. Here the converter still runs afterwards and
					// receives the empty string.
					if (content is double && double.IsNaN((double)content))
					{
						content = string.Empty;
					}

					if (c.ValueConverter != null)
					{
						content = c.ValueConverter.Convert(content, typeof(string), c.ConverterParameter ?? "default",
							requiredCulture);
					}

					sb.Append("<td");
					attrClass = string.Empty;
					switch (c.HorizontalAlignment)
					{
						case System.Windows.HorizontalAlignment.Center:
							attrClass = "center";
							break;

						case System.Windows.HorizontalAlignment.Right:
							attrClass = "right";
							break;
					}

					// With a single data row the same cell is both min and max and gets both
					// classes.
					if (c.FindMinMax != MinMaxType.No)
					{
						if (rowIndex == column.MinRowIndex)
						{
							attrClass += " min";
						}

						if (rowIndex == column.MaxRowIndex)
						{
							attrClass += " max";
						}
					}

					if (!string.IsNullOrEmpty(attrClass))
					{
						sb.AppendFormat(" class=\"{0}\"", attrClass);
					}

					sb.AppendFormat(">{0}</td>    ", content);
				}

				sb.AppendLine("\r\n		</tr>");
				rowIndex++;
			}

			sb.AppendLine("	</tbody>");
			return sb.ToString();
		}

		/// <summary>
		/// Writes the body rows for the plain case. A row's class joins altRow with any class
		/// supplied by the item through IRowProperties, and each column marked to show as a row
		/// adds a full-width row after its data row.
		/// </summary>
		private static string WriteSimpleTableBody(IEnumerable<object> dataSource,
			IEnumerable<TableColumnDefinition> columnsDefinition, bool useAlternatingRowBackground,
			CultureInfo requiredCulture)
		{
			if (!dataSource.Any())
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("	<tbody>");
			bool i = true;
			useAlternatingRowBackground = useAlternatingRowBackground && dataSource.Count() > 2;

			foreach (object value in dataSource)
			{
				sb.Append("		<tr");
				i = !i;

				IRowProperties rowProperties = value as IRowProperties;
				if ((useAlternatingRowBackground && i) || (rowProperties != null && !string.IsNullOrEmpty(rowProperties.Class)))
				{
					sb.Append(" class=\"");

					if (useAlternatingRowBackground && i)
					{
						sb.Append("altRow ");
					}

					if (rowProperties != null)
					{
						sb.Append(rowProperties.Class);
					}

					sb.Append("\"");
				}

				sb.AppendLine(">");


				// Only columns shown in the header get cells, so each row lines up with the header
				// cells.
				foreach (TableColumnDefinition c in columnsDefinition.Where(c => !c.ColumnAsRow && !c.OnlyForExplanations))
				{
					object content;
					try
					{
						object data = value;
						object[] pars = null;
						if (c.Index >= 0)
						{
							pars = new[] { (object)c.Index };
						}

						// For a dotted path, the intermediate property values are read in turn,
						// and the stored Info, which belongs to the last segment, is then read
						// from the final object.
						if (c.PropertyName.Contains("."))
						{
							string[] properties = c.PropertyName.Split('.');
							PropertyInfo subInfo = null;
							Type dataType = data.GetType();
							for (int j = 0; j < properties.Length - 1; j++)
							{
								subInfo = dataType.GetProperty(properties[j], bindingFlags);
								if (subInfo == null)
								{
									// A missing intermediate property ends the whole method with
									// null, so no body is written at all.
									return null;
								}

								data = subInfo.GetValue(data, null);
								dataType = subInfo.PropertyType;
							}
						}

						content = c.Info.GetValue(data, pars);
					}
					catch
					{
						sb.Append("    <td>Error</td>");
						continue;
					}

					// NaN becomes an empty cell and is not passed to the converter; every other
					// value goes through the converter when one is set.
					if (content is double && double.IsNaN((double)content))
					{
						content = string.Empty;
					}
					else if (c.ValueConverter != null)
					{
						content = c.ValueConverter.Convert(content, typeof(string),
							c.ConverterParameter ?? "default", requiredCulture);
					}

					sb.Append("    <td");
					switch (c.HorizontalAlignment)
					{
						case System.Windows.HorizontalAlignment.Center:
							sb.Append(" class=\"center\"");
							break;

						case System.Windows.HorizontalAlignment.Right:
							sb.Append(" class=\"right\"");
							break;
					}

					// A column-level rowspan is written on this column's cell in every row.
					if (c.RowSpanCount > 1)
					{
						sb.AppendFormat(" rowspan=\"{0}\"", c.RowSpanCount);
					}

					sb.AppendFormat(">{0}</td>", content);
				}

				sb.AppendLine("\r\n		</tr>");

				// Each column shown as a row gets its own tr after the data row. It shares that
				// row's shading flag, so they look like one block.
				if (columnsDefinition.Any(c => c.ColumnAsRow))
				{
					int maxCol = columnsDefinition.Where(c => !c.ColumnAsRow).Count();
					foreach (TableColumnDefinition c in columnsDefinition.Where(c => c.ColumnAsRow))
					{
						object content;
						object data = value;
						object[] pars = null;
						if (c.Index >= 0)
						{
							pars = new[] { (object)c.Index };
						}

						content = c.Info.GetValue(data, pars);
						// For example, with 5 visible columns and ColumnAsRowBegin 2, the cell
						// spans 4 columns. Here a failed read is not caught.
						int span = maxCol - c.ColumnAsRowBegin + 1;
						sb.Append("		<tr");
						if (useAlternatingRowBackground && i)
						{
							sb.Append(" class=\"altRow\"");
						}

						sb.AppendLine(">");
						sb.AppendFormat("<td colspan=\"{0}\">{1}</td>", span, content);
						sb.AppendLine("\r\n		</tr>");
					}
				}
			}

			sb.AppendLine("	</tbody>");
			return sb.ToString();
		}

		/// <summary>
		/// Returns a complete header row whose cells hold the string form of each argument.
		/// </summary>
		public static string WriteTableHeader(params object[] args)
		{
			StringBuilder sb = new StringBuilder(args.Length*11 + 26);
			sb.AppendLine("<tr>");
			int n = args.Length;
			for (int i = 0; i < n; i++)
			{
				sb.AppendFormat("<th>{0}</th>", args[i]);
			}

			sb.AppendLine("\r\n</tr>");
			return sb.ToString();
		}

		public static string WriteTableRow(params object[] args)
		{
			StringBuilder sb = new StringBuilder(args.Length*13 + 11);
			sb.AppendLine("<tr>");
			int n = args.Length;
			for (int i = 0; i < n; i++)
			{
				sb.AppendFormat("<td>{0}</td>", args[i]);
			}

			sb.AppendLine("\r\n</tr>");
			return sb.ToString();
		}

		/// <summary>
		/// Plain headings, with no id, wrapper div or images, unlike ChapterHeader.
		/// </summary>
		public static string Header1(string header)
		{
			return string.Format("<h1>{0}</h1>", header);
		}

		public static string Header2(string header)
		{
			return string.Format("<h2>{0}</h2>", header);
		}

		public static string Header3(string header)
		{
			return string.Format("<h3>{0}</h3>", header);
		}

		public static string Header4(string header)
		{
			return string.Format("<h4>{0}</h4>", header);
		}

		public static string Header5(string header)
		{
			return string.Format("<h5>{0}</h5>", header);
		}
	}
}
