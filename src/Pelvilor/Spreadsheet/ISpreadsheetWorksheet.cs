namespace Pelvilor.Spreadsheet;

/// <summary>
/// Lightweight abstraction over an OpenXML worksheet.
/// </summary>
public interface ISpreadsheetWorksheet
{
    /// <summary>
    /// Gets the name of the worksheet.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Sets a numeric value at the specified cell (1-based coordinates).
    /// </summary>
    void SetNumber(int row, int column, double value);

    /// <summary>
    /// Sets a text value at the specified cell (1-based coordinates).
    /// </summary>
    void SetText(int row, int column, string value);

    /// <summary>
    /// Sets a value at the specified cell (1-based coordinates). Supports double, string, or null.
    /// </summary>
    void SetValue(int row, int column, object? value);

    /// <summary>
    /// Gets a numeric value from the specified cell (1-based coordinates).
    /// </summary>
    double GetNumber(int row, int column);

    /// <summary>
    /// Gets a text value from the specified cell (1-based coordinates).
    /// </summary>
    string GetText(int row, int column);

    /// <summary>
    /// Gets a cell object for the specified row and column (1-based coordinates).
    /// </summary>
    ISpreadsheetCell Cell(int row, int column);

    /// <summary>
    /// Gets a range object for the specified rectangular region (1-based coordinates, inclusive).
    /// </summary>
    ISpreadsheetRange Range(int row1, int column1, int row2, int column2);

    /// <summary>
    /// Gets a range object using A1 notation (e.g., "A1:B10" or "A1").
    /// </summary>
    ISpreadsheetRange Range(string a1Reference);

    /// <summary>
    /// Clears content in the specified range (1-based coordinates, inclusive).
    /// </summary>
    void ClearContent(int row1, int column1, int row2, int column2);
}
