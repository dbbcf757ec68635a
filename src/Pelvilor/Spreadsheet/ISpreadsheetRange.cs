namespace Pelvilor.Spreadsheet
{
    /// <summary>
    /// A rectangular area of cells. Cells are addressed by 1-based row/column *relative to the
    /// sheet* (e.g. Range("A1:B5")[3, 2] is row 3 column 2 of the workbook, not the range).
    /// </summary>
    public interface ISpreadsheetRange : ISpreadsheetCell
    {
        /// <summary>
        /// The last row and column are inclusive, and they are never less than Row and Column.
        /// </summary>
        int LastRow { get; }

        int LastColumn { get; }

        /// <summary>Cell at sheet coordinates (<paramref name="row"/>, <paramref name="column"/>), 1-based.</summary>
        ISpreadsheetCell this[int row, int column] { get; }

        /// <summary>Clears the contents of every cell in the range.</summary>
        void ClearContent();
    }
}
