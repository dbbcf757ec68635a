using System;
using System.IO;

namespace Pelvilor.Spreadsheet;

/// <summary>
/// Lightweight abstraction over an OpenXML spreadsheet workbook.
/// </summary>
public interface ISpreadsheetWorkbook : IDisposable
{
    /// <summary>
    /// Gets a worksheet by its name.
    /// </summary>
    ISpreadsheetWorksheet GetWorksheet(string name);

    /// <summary>
    /// Gets a worksheet by its index (1-based).
    /// </summary>
    ISpreadsheetWorksheet GetWorksheet(int index);

    /// <summary>
    /// Gets an existing worksheet by name, or creates a new one if it doesn't exist.
    /// </summary>
    ISpreadsheetWorksheet GetOrCreateWorksheet(string name);

    /// <summary>
    /// Saves the workbook to its current file path.
    /// </summary>
    void Save();

    /// <summary>
    /// Saves the workbook to a new file path.
    /// </summary>
    void SaveAs(string filePath);

    /// <summary>
    /// Saves the workbook content to the specified stream.
    /// </summary>
    void SaveAs(Stream outputStream);

    /// <summary>
    /// Closes the workbook and releases all resources.
    /// </summary>
    void Close();
}
