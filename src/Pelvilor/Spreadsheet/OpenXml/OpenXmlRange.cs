/*
 * Rectangle of cells on one worksheet that keeps its corner coordinates in order and passes reads,
 * writes and clearing to that worksheet.
 */
using System;

namespace Pelvilor.Spreadsheet.OpenXml
{
    internal sealed class OpenXmlRange : ISpreadsheetRange
    {
        private readonly OpenXmlWorksheet _sheet;
        private readonly int _row1;
        private readonly int _col1;
        private readonly int _row2;
        private readonly int _col2;

        public OpenXmlRange(OpenXmlWorksheet sheet, int row1, int column1, int row2, int column2)
        {
            _sheet = sheet;
            // Corners are put in order, so (5, 3, 1, 1) becomes rows 1 to 5 and columns 1 to 3.
            _row1 = Math.Min(row1, row2);
            _col1 = Math.Min(column1, column2);
            _row2 = Math.Max(row1, row2);
            _col2 = Math.Max(column1, column2);
        }

        public int Row { get { return _row1; } }

        public int Column { get { return _col1; } }

        public int LastRow { get { return _row2; } }

        public int LastColumn { get { return _col2; } }

        /// <summary>
        /// Value reads and writes only the top-left cell.
        /// </summary>
        public string Value
        {
            get { return _sheet.GetRawValue(_row1, _col1); }
            set { _sheet.SetRawValue(_row1, _col1, value); }
        }

        public ISpreadsheetCell this[int row, int column]
        {
            // Coordinates are sheet-relative and are not checked against the range bounds.
            get { return new OpenXmlCell(_sheet, row, column); }
        }

        public void ClearContent()
        {
            _sheet.ClearContent(_row1, _col1, _row2, _col2);
        }
    }
}
