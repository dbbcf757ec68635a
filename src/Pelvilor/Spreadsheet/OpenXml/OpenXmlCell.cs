/*
 * Handle for one cell that holds only sheet coordinates, so each Value access goes through the
 * worksheet and no XML element is kept.
 */
namespace Pelvilor.Spreadsheet.OpenXml
{
    internal sealed class OpenXmlCell : ISpreadsheetCell
    {
        private readonly OpenXmlWorksheet _sheet;

        public OpenXmlCell(OpenXmlWorksheet sheet, int row, int column)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        public string Value
        {
            get { return _sheet.GetRawValue(Row, Column); }
            // Writes always store inline text.
            set { _sheet.SetRawValue(Row, Column, value); }
        }
    }
}
