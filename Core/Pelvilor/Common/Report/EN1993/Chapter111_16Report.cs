namespace Pelvilor.Common.Report.EN1993
{
    /// <summary>
    /// The note of the report's notes chapter that a purlin report writes by this chapter: one
    /// list item with the note's text.
    /// </summary>
    public static class Chapter111_16Report
    {
        public const string Embed = "<li>{0}</li>";
    }
}
