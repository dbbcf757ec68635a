/*
 * Converts between 1-based row and column numbers and A1-style references such as "AB12", which
 * the worksheet code uses to find, order and create cells. ColumnName and A1 build references, and
 * ColumnIndex and RowIndex take them apart again.
 */
using System;
using System.Globalization;

namespace Pelvilor.Spreadsheet.OpenXml
{
    internal static class CellReference
    {
        public static string ColumnName(int column)
        {
            if(column < 1) throw new ArgumentOutOfRangeException("column", column, "Column is 1-based.");
            string result = string.Empty;
            while(column > 0)
            {
                // Columns use base 26 with no zero digit, so 1 is subtracted before each step. For
                // 28 the remainder is 1, giving 'B', and column becomes 1; then the remainder is
                // 0, giving 'A', so the result is "AB". For 26 the result is "Z".
                int remainder = (column - 1) % 26;
                char letter = (char)('A' + remainder);
                result = letter + result;
                column = (column - 1) / 26;
            }
            return result;
        }

        public static string A1(int row, int column)
        {
            if(row < 1) throw new ArgumentOutOfRangeException("row", row, "Row is 1-based.");
            return ColumnName(column) + row.ToString(CultureInfo.InvariantCulture);
        }

        public static int ColumnIndex(string a1Reference)
        {
            if(string.IsNullOrEmpty(a1Reference)) throw new ArgumentException("Reference is empty.", "a1Reference");
            int value = 0;
            foreach(char character in a1Reference)
            {
                // Only leading letters of either case are read, and the loop stops at the first
                // other character. "ab12" gives 1*26+2 = 28, and a reference that starts with a
                // digit gives 0.
                if(character >= 'A' && character <= 'Z') value = value * 26 + (character - 'A' + 1);
                else if(character >= 'a' && character <= 'z') value = value * 26 + (character - 'a' + 1);
                else break;
            }
            return value;
        }

        public static int RowIndex(string a1Reference)
        {
            if(string.IsNullOrEmpty(a1Reference)) throw new ArgumentException("Reference is empty.", "a1Reference");
            string digits = string.Empty;
            foreach(char character in a1Reference)
            {
                // Every digit is collected wherever it occurs, so "B7" gives 7. With no digits, as
                // in "B", int.Parse throws FormatException.
                if(character >= '0' && character <= '9') digits += character;
            }
            return int.Parse(digits, CultureInfo.InvariantCulture);
        }
    }
}
