namespace Pelvilor.Common.Report.EN1993
{
    /// <summary>
    /// The general note of the report's notes chapter: one list item with the note's text.
    /// </summary>
    public static class Chapter111_17Report
    {
        public const string Embed = "<li>{0}</li>";
    }
}
