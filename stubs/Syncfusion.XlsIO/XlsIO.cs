// Stand-in for Syncfusion XlsIO (Syncfusion.XlsIO), whose packages need a paid key: the engine,
// workbook, worksheet and range members the program calls, reading and writing real .xlsx files
// through DocumentFormat.OpenXml (see Implementation.cs). It has no formula engine: a formula cell
// reads as the result the file last stored, and a saved workbook asks Excel to recalculate on opening.
using System;
using System.Collections.Generic;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public enum ExcelOpenType
    {
        Automatic,
    }

    public enum ExcelParseOptions
    {
        Default,
        ParseWorksheetsOnDemand,
        DoNotParseCharts,
        ParseAll,
    }

    public enum ExcelWorksheetCopyFlags
    {
        None,
    }

    public enum ExcelClearOptions
    {
        /// <summary>Values and formulas; the cells keep their formats.</summary>
        ClearContent,

        /// <summary>The same as <see cref="ClearContent"/>.</summary>
        ClearContents = ClearContent,

        /// <summary>Values, formulas and formats: the cells are removed.</summary>
        ClearAll,
    }

    /// <summary>The entry point: gives the application that opens workbooks.</summary>
    public class ExcelEngine : IDisposable
    {
        public IApplication Excel { get; } = new XlsApplication();

        public void Dispose()
        {
        }
    }

    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        /// <summary>Opens the .xlsx file; the file itself changes only when the workbook is saved.</summary>
        IWorkbook Open(string fileName, ExcelOpenType openType, ExcelParseOptions options);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        /// <summary>Writes the workbook back to the file it was opened from.</summary>
        void Save();

        /// <summary>Closes the workbook without saving it.</summary>
        void Close();

        void Close(bool saveChanges);
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        /// <summary>The sheet of that name, or null.</summary>
        IWorksheet this[string name] { get; }

        /// <summary>Adds a copy of the sheet at <paramref name="index"/> (0-based) after the last sheet.</summary>
        IWorksheet AddCopy(int index, ExcelWorksheetCopyFlags flags);
    }

    /// <summary>A sheet; rows and columns are 1-based.</summary>
    public interface IWorksheet
    {
        string Name { get; set; }

        /// <summary>The whole sheet, to be indexed by cell or by area.</summary>
        IRange Range { get; }

        /// <summary>The cells from the first to the last that hold anything.</summary>
        IRange UsedRange { get; }

        IRange this[int row, int column] { get; }

        void SetNumber(int row, int column, double value);

        void SetText(int row, int column, string text);

        /// <summary>Stores a number when the text reads as one in the current culture, else the text.</summary>
        void SetValue(int row, int column, string value);

        /// <summary>The number in the cell (or a formula's stored numeric result), else NaN.</summary>
        double GetNumber(int row, int column);

        void EnableSheetCalculations();

        void DisableSheetCalculations();
    }

    /// <summary>A rectangular area; its indexers take sheet coordinates.</summary>
    public interface IRange
    {
        int Row { get; }

        int Column { get; }

        int LastRow { get; }

        int LastColumn { get; }

        IRange this[int row, int column] { get; }

        IRange this[int row, int column, int lastRow, int lastColumn] { get; }

        /// <summary>An area in A1 notation, e.g. "C30:E30".</summary>
        IRange this[string name] { get; }

        /// <summary>One range per row of this area.</summary>
        IRange[] Rows { get; }

        /// <summary>The first cell's text, or its formula starting with "="; set like <see cref="IWorksheet.SetValue"/>.</summary>
        string Value { get; set; }

        /// <summary>The first cell's text, or for a formula the result the file last stored.</summary>
        string CalculatedValue { get; }

        void Clear();

        void Clear(ExcelClearOptions option);

        void Merge(bool clearCells);

        /// <summary>Adds a note to the first cell; its text is set through <see cref="ITextBox.Text"/>.</summary>
        ICommentShape AddComment();
    }

    public interface ITextBox
    {
        string Text { get; set; }
    }

    public interface ICommentShape : ITextBox
    {
    }
}
