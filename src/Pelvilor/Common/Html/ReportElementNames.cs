/*
 * Fixed names for the HTML report structure, from the whole report down to a chapter's header and
 * content.
 */
namespace Pelvilor.Common.Html {
	public static class ReportElementNames {
		public const string Part = "reportpart";
		public const string Chapter = "chapter";
		public const string ChapterHeader = "chapter-header";
		public const string ChapterContent = "chapter-content";
		public const string Content = "content";
		public const string Report = "report";
	}
}
