/*
 * Reads and writes cell values in one worksheet's SheetData XML. Writes go through
 * GetOrCreateCell, which keeps rows ordered by index and cells by column; numbers are then stored
 * as invariant-culture strings and text as inline strings. Reads go through FindCell, and an
 * absent cell gives empty text or NaN. Shared-string cells are translated through the resolver the
 * workbook passes in. Cell and Range return handles that call back into GetRawValue, SetRawValue
 * and ClearContent.
 */
using System;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Pelvilor.Spreadsheet.OpenXml
{
    internal sealed class OpenXmlWorksheet : ISpreadsheetWorksheet
    {
        private readonly WorksheetPart _part;
        private readonly SheetData _sheetData;
        private readonly SharedStringResolver _sharedStrings;

        public OpenXmlWorksheet(string name, WorksheetPart part, SharedStringResolver sharedStrings)
        {
            Name = name;
            _part = part;
            _sharedStrings = sharedStrings;
            // A worksheet without SheetData gets an empty one appended, so every later lookup has
            // a container.
            _sheetData = part.Worksheet.GetFirstChild<SheetData>();
            if(_sheetData == null)
            {
                _sheetData = new SheetData();
                _part.Worksheet.AppendChild(_sheetData);
            }
        }

        public string Name { get; }

        public void SetNumber(int row, int column, double value)
        {
            var cell = GetOrCreateCell(row, column);
            // The number is stored as invariant text, so 2.5 becomes "2.5" in any culture. Any
            // formula or inline text is removed so that only the number remains.
            cell.DataType = CellValues.Number;
            cell.CellValue = new CellValue(value.ToString(CultureInfo.InvariantCulture));
            cell.CellFormula = null;
            cell.RemoveAllChildren<InlineString>();
        }

        public void SetText(int row, int column, string value)
        {
            var cell = GetOrCreateCell(row, column);
            cell.DataType = CellValues.InlineString;
            cell.CellValue = null;
            cell.CellFormula = null;
            // All children are removed, including an earlier value or formula, before the inline
            // string is added; null is stored as empty text.
            cell.RemoveAllChildren();
            cell.AppendChild(new InlineString(new Text(value ?? string.Empty)));
        }

        public void SetValue(int row, int column, object value)
        {
            // Only double, float, int and bool are stored as numbers, with bool as 1 or 0. Other
            // types, such as long or decimal, become invariant text, and null becomes empty text.
            if(value is double d) SetNumber(row, column, d);
            else if(value is float f) SetNumber(row, column, f);
            else if(value is int i) SetNumber(row, column, i);
            else if(value is bool b) SetNumber(row, column, b ? 1 : 0);
            else if(value == null) SetText(row, column, string.Empty);
            else SetText(row, column, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public double GetNumber(int row, int column)
        {
            string textValue = GetRawValue(row, column);
            if(string.IsNullOrEmpty(textValue)) return double.NaN;
            // NumberStyles.Any accepts thousands separators and surrounding whitespace, so "
            // 1,234.5 " gives 1234.5. Empty or unparsable text gives NaN rather than an exception.
            if(!double.TryParse(textValue, NumberStyles.Any, CultureInfo.InvariantCulture, out double result)) return double.NaN;
            return result;
        }

        public string GetText(int row, int column)
        {
            return GetRawValue(row, column);
        }

        public ISpreadsheetCell Cell(int row, int column)
        {
            return new OpenXmlCell(this, row, column);
        }

        public ISpreadsheetRange Range(int row1, int column1, int row2, int column2)
        {
            return new OpenXmlRange(this, row1, column1, row2, column2);
        }

        public ISpreadsheetRange Range(string a1Reference)
        {
            if(string.IsNullOrEmpty(a1Reference)) throw new ArgumentException("Reference is empty.", "a1Reference");
            // Accept "A1" or "A1:B5".
            string[] parts = a1Reference.Split(':');
            string first = parts[0];
            string last = parts.Length > 1 ? parts[1] : parts[0];
            return new OpenXmlRange(this,
                CellReference.RowIndex(first), CellReference.ColumnIndex(first),
                CellReference.RowIndex(last), CellReference.ColumnIndex(last));
        }

        public void ClearContent(int row1, int column1, int row2, int column2)
        {
            int r1 = Math.Min(row1, row2), r2 = Math.Max(row1, row2);
            int c1 = Math.Min(column1, column2), c2 = Math.Max(column1, column2);
            for(int r = r1; r <= r2; r++)
            {
                for(int c = c1; c <= c2; c++)
                {
                    var existing = FindCell(r, c);
                    // Only cells that already exist are changed; each stays as an empty element
                    // with its reference, and no rows or cells are created.
                    if(existing != null)
                    {
                        existing.CellValue = null;
                        existing.CellFormula = null;
                        existing.RemoveAllChildren();
                        existing.DataType = null;
                    }
                }
            }
        }

        internal string GetRawValue(int row, int column)
        {
            var cell = FindCell(row, column);
            if(cell == null) return string.Empty;
            // An inline string returns its combined text, and a shared string is looked up by
            // index. Any other cell returns its stored value text, such as a number or a formula's
            // cached result.
            if(cell.DataType != null && cell.DataType.Value == CellValues.InlineString) return cell.InnerText;
            if(cell.DataType != null && cell.DataType.Value == CellValues.SharedString) return _sharedStrings.Resolve(cell.CellValue?.InnerText);
            return cell.CellValue?.InnerText ?? string.Empty;
        }

        internal void SetRawValue(int row, int column, string value)
        {
            // This always writes text, so Value = "5" stores an inline string, not a number.
            SetText(row, column, value);
        }

        internal Cell FindCell(int rowIndex, int columnIndex)
        {
            string reference = CellReference.A1(rowIndex, columnIndex);
            // Rows and then cells are scanned in order, and a cell with no reference attribute is
            // never matched.
            var row = _sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && (int)r.RowIndex.Value == rowIndex);
            if(row == null) return null;
            return row.Elements<Cell>().FirstOrDefault(c => string.Equals(c.CellReference, reference, StringComparison.OrdinalIgnoreCase));
        }

        private Cell GetOrCreateCell(int rowIndex, int columnIndex)
        {
            string reference = CellReference.A1(rowIndex, columnIndex);
            var row = _sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && (int)r.RowIndex.Value == rowIndex);
            if(row == null)
            {
                row = new Row { RowIndex = (uint)rowIndex };
                // A new row is inserted before the first row with a higher index. With rows 2 and
                // 5 present, row 3 goes between them, so the order is kept.
                var insertBefore = _sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > (uint)rowIndex);
                if(insertBefore != null) _sheetData.InsertBefore(row, insertBefore);
                else _sheetData.AppendChild(row);
            }

            var existing = row.Elements<Cell>().FirstOrDefault(c => string.Equals(c.CellReference, reference, StringComparison.OrdinalIgnoreCase));
            if(existing != null) return existing;

            var newCell = new Cell { CellReference = reference };
            // Cells are ordered by column in the same way. With C4 present, A4 is inserted before
            // it because ColumnIndex("C4") is 3. A cell in the row without a reference makes
            // ColumnIndex throw.
            var insertBeforeCell = row.Elements<Cell>().FirstOrDefault(c => CellReference.ColumnIndex(c.CellReference) > columnIndex);
            if(insertBeforeCell != null) row.InsertBefore(newCell, insertBeforeCell);
            else row.AppendChild(newCell);
            return newCell;
        }
    }
}
