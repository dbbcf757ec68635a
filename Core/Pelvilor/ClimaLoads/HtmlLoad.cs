namespace Pelvilor.ClimaLoads
{
    /// <summary>
    /// HTML formats of the wind report's table cells and images; TableRow and TableRowSpan take a
    /// column span and the text, TableHeader1 stacks four lines in one header cell.
    /// </summary>
    public static class HtmlLoad
    {
        public const string Image = "<img src=\"{0}\" alt=\"\" />";
        public const string TableRow = "<tr><td colspan=\"{0}\">{1}</td></tr>";
        public const string TableRowSpan = "<tr><td colspan=\"{0}\"><i>{1}</i></td></tr>";
        public const string TableHeader = "<th>{0}</th>";
        public const string TableHeader1st = "<th class=\"first\">{0}</th>";
        public const string TableHeader1 = "<th>{0}<br />{1}<br />{2}<br />{3}</th>";
        public const string TableData = "<td>{0}</td>";
        public const string TableData1st = "<td class=\"first\">{0}</td>";
        public const string TableData1 = "<td>{0}</td>";
    }
}
