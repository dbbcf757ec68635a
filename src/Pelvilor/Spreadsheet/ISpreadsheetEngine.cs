namespace Pelvilor.Spreadsheet
{
    /// <summary>
    /// Engine entry point. Open workbooks by path or stream.
    /// </summary>
    public interface ISpreadsheetEngine
    {
        /// <summary>Opens the workbook file at <paramref name="filePath"/>.</summary>
        ISpreadsheetWorkbook Open(string filePath);

        /// <summary>Opens an .xlsx workbook from a stream (read-only source).</summary>
        ISpreadsheetWorkbook Open(System.IO.Stream stream);
    }
}
