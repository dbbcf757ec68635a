namespace Pelvilor.Common
{
    /// <summary>
    /// Topics of the program's help that Help.ShowHelp opens, the HTML files under the Help folder.
    /// </summary>
    public static class HelpFile
    {
        public const string Index = "index.html";

        public const string ResultsTable = "results_table.html";
    }
}
