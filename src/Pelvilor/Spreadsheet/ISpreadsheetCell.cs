namespace Pelvilor.Spreadsheet
{
    /// <summary>
    /// A single cell at (<see cref="Row"/>, <see cref="Column"/>), 1-based.
    /// </summary>
    public interface ISpreadsheetCell
    {
        /// <summary>
        /// 1-based, with 1 as the first row.
        /// </summary>
        int Row { get; }

        int Column { get; }

        /// <summary>
        /// Reads give the text shown for the cell, and writes always store text.
        /// </summary>
        string Value { get; set; }
    }
}
