namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// A report table's column header that is a plain name: Title is the key of its text in the
    /// modeller's resources.
    /// </summary>
    public class ColNameHead : IColumnHeader
    {
        public ColNameHead(string title, TableType tableType = TableType.MainTable)
        {
            Title = title;
            TableType = tableType;
        }

        public string Title { get; set; }

        public TableType TableType { get; set; }

        public string GetString(bool appendUnit = true)
        {
            return Properties.Resources.ResourceManager.GetString(Title, Properties.Resources.Culture) ?? Title;
        }
    }
}
