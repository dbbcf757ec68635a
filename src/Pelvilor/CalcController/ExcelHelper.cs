using Syncfusion.XlsIO;
using System;
using System.Linq;

namespace Pelvilor.CalcController
{
    /// <summary>
    /// Helper class for the Excel.
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// A column in the excel.
        /// </summary>
        public const int ColumnA = 1;

        /// <summary>
        /// B column in the excel.
        /// </summary>
        public const int ColumnB = 2;

        /// <summary>
        /// C column in the excel.
        /// </summary>
        public const int ColumnC = 3;

        /// <summary>
        /// D column in the excel.
        /// </summary>
        public const int ColumnD = 4;

        /// <summary>
        /// E column in the excel.
        /// </summary>
        public const int ColumnE = 5;

        /// <summary>
        /// F column in the excel.
        /// </summary>
        public const int ColumnF = 6;

        /// <summary>
        /// G column in the excel.
        /// </summary>
        public const int ColumnG = 7;

        /// <summary>
        /// H column in the excel.
        /// </summary>
        public const int ColumnH = 8;

        /// <summary>
        /// I column in the excel.
        /// </summary>
        public const int ColumnI = 9;

        /// <summary>
        /// J column in the excel.
        /// </summary>
        public const int ColumnJ = 10;

        /// <summary>
        /// K column in the excel.
        /// </summary>
        public const int ColumnK = 11;

        /// <summary>
        /// L column in the excel.
        /// </summary>
        public const int ColumnL = 12;

        /// <summary>
        /// M column in the excel.
        /// </summary>
        public const int ColumnM = 13;

        /// <summary>
        /// N column in the excel.
        /// </summary>
        public const int ColumnN = 14;

        /// <summary>
        /// O column in the excel.
        /// </summary>
        public const int ColumnO = 15;

        /// <summary>
        /// P column in the excel.
        /// </summary>
        public const int ColumnP = 16;

        /// <summary>
        /// Q column in the excel.
        /// </summary>
        public const int ColumnQ = 17;

        /// <summary>
        /// R column in the excel.
        /// </summary>
        public const int ColumnR = 18;

        /// <summary>
        /// S column in the excel.
        /// </summary>
        public const int ColumnS = 19;

        /// <summary>
        /// T column in the excel.
        /// </summary>
        public const int ColumnT = 20;

        /// <summary>
        /// U column in the excel.
        /// </summary>
        public const int ColumnU = 21;

        /// <summary>
        /// V column in the excel.
        /// </summary>
        public const int ColumnV = 22;

        /// <summary>
        /// W column in the excel.
        /// </summary>
        public const int ColumnW = 23;

        /// <summary>
        /// X column in the excel.
        /// </summary>
        public const int ColumnX = 24;

        /// <summary>
        /// Y column in the excel.
        /// </summary>
        public const int ColumnY = 25;

        /// <summary>
        /// Z column in the excel.
        /// </summary>
        public const int ColumnZ = 26;

        /// <summary>
        /// AA column in the excel.
        /// </summary>
        public const int ColumnAA = 27;

        /// <summary>
        /// AB column in the excel.
        /// </summary>
        public const int ColumnAB = 28;

        /// <summary>
        /// AC column in the excel.
        /// </summary>
        public const int ColumnAC = 29;

        /// <summary>
        /// AD column in the excel.
        /// </summary>
        public const int ColumnAD = 30;

        /// <summary>
        /// AE column in the excel.
        /// </summary>
        public const int ColumnAE = 31;

        /// <summary>
        /// AF column in the excel.
        /// </summary>
        public const int ColumnAF = 32;

        /// <summary>
        /// AG column in the excel.
        /// </summary>
        public const int ColumnAG = 33;

        /// <summary>
        /// AH column in the excel.
        /// </summary>
        public const int ColumnAH = 34;

        /// <summary>
        /// AI column in the excel.
        /// </summary>
        public const int ColumnAI = 35;

        /// <summary>
        /// AJ column in the excel.
        /// </summary>
        public const int ColumnAJ = 36;

        /// <summary>
        /// AK column in the excel.
        /// </summary>
        public const int ColumnAK = 37;

        /// <summary>
        /// AL column in the excel.
        /// </summary>
        public const int ColumnAL = 38;

        /// <summary>
        /// AM column in the excel.
        /// </summary>
        public const int ColumnAM = 39;

        /// <summary>
        /// AN column in the excel.
        /// </summary>
        public const int ColumnAN = 40;

        /// <summary>
        /// AO column in the excel.
        /// </summary>
        public const int ColumnAO = 41;

        /// <summary>
        /// AP column in the excel.
        /// </summary>
        public const int ColumnAP = 42;

        /// <summary>
        /// AQ column in the excel.
        /// </summary>
        public const int ColumnAQ = 43;

        /// <summary>
        /// AR column in the excel.
        /// </summary>
        public const int ColumnAR = 44;

        /// <summary>
        /// AS column in the excel.
        /// </summary>
        public const int ColumnAS = 45;

        /// <summary>
        /// AT column in the excel.
        /// </summary>
        public const int ColumnAT = 46;

        /// <summary>
        /// AU column in the excel.
        /// </summary>
        public const int ColumnAU = 47;

        /// <summary>
        /// AV column in the excel.
        /// </summary>
        public const int ColumnAV = 48;

        /// <summary>
        /// AW column in the excel.
        /// </summary>
        public const int ColumnAW = 49;

        /// <summary>
        /// AX column in the excel.
        /// </summary>
        public const int ColumnAX = 50;

        /// <summary>
        /// AY column in the excel.
        /// </summary>
        public const int ColumnAY = 51;

        /// <summary>
        /// AZ column in the excel.
        /// </summary>
        public const int ColumnAZ = 52;

        /// <summary>
        /// BA column in the excel.
        /// </summary>
        public const int ColumnBA = 53;

        /// <summary>
        /// BB column in the excel.
        /// </summary>
        public const int ColumnBB = 54;

        /// <summary>
        /// BC column in the excel.
        /// </summary>
        public const int ColumnBC = 55;

        /// <summary>
        /// BD column in the excel.
        /// </summary>
        public const int ColumnBD = 56;

        /// <summary>
        /// BE column in the excel.
        /// </summary>
        public const int ColumnBE = 57;

        /// <summary>
        /// BF column in the excel.
        /// </summary>
        public const int ColumnBF = 58;

        /// <summary>
        /// BG column in the excel.
        /// </summary>
        public const int ColumnBG = 59;

        /// <summary>
        /// BH column in the excel.
        /// </summary>
        public const int ColumnBH = 60;

        /// <summary>
        /// BI column in the excel.
        /// </summary>
        public const int ColumnBI = 61;

        /// <summary>
        /// BJ column in the excel.
        /// </summary>
        public const int ColumnBJ = 62;

        /// <summary>
        /// BK column in the excel.
        /// </summary>
        public const int ColumnBK = 63;

        /// <summary>
        /// BL column in the excel.
        /// </summary>
        public const int ColumnBL = 64;

        /// <summary>
        /// BM column in the excel.
        /// </summary>
        public const int ColumnBM = 65;

        /// <summary>
        /// BN column in the excel.
        /// </summary>
        public const int ColumnBN = 66;

        /// <summary>
        /// BO column in the excel.
        /// </summary>
        public const int ColumnBO = 67;

        /// <summary>
        /// BP column in the excel.
        /// </summary>
        public const int ColumnBP = 68;

        /// <summary>
        /// BQ column in the excel.
        /// </summary>
        public const int ColumnBQ = 69;

        /// <summary>
        /// BR column in the excel.
        /// </summary>
        public const int ColumnBR = 70;

        /// <summary>
        /// BS column in the excel.
        /// </summary>
        public const int ColumnBS = 71;

        /// <summary>
        /// BT column in the excel.
        /// </summary>
        public const int ColumnBT = 72;

        /// <summary>
        /// BU column in the excel.
        /// </summary>
        public const int ColumnBU = 73;

        /// <summary>
        /// BV column in the excel.
        /// </summary>
        public const int ColumnBV = 74;

        /// <summary>
        /// BW column in the excel.
        /// </summary>
        public const int ColumnBW = 75;

        /// <summary>
        /// BX column in the excel.
        /// </summary>
        public const int ColumnBX = 76;

        /// <summary>
        /// BY column in the excel.
        /// </summary>
        public const int ColumnBY = 77;

        /// <summary>
        /// BZ column in the excel.
        /// </summary>
        public const int ColumnBZ = 78;

        /// <summary>
        /// CA column in the excel.
        /// </summary>
        public const int ColumnCA = 79;

        /// <summary>
        /// CB column in the excel.
        /// </summary>
        public const int ColumnCB = 80;

        /// <summary>
        /// CC column in the excel.
        /// </summary>
        public const int ColumnCC = 81;

        /// <summary>
        /// CD column in the excel.
        /// </summary>
        public const int ColumnCD = 82;

        /// <summary>
        /// CE column in the excel.
        /// </summary>
        public const int ColumnCE = 83;

        /// <summary>
        /// Only copies the calculated values (source.CalculatedValue to destination.Value).
        /// </summary>
        /// <param name="source">Source of the copy.</param>
        /// <param name="destination">Destination of the copy.</param>
        public static void CopyCalculatedValuesTo(this IRange source, IRange destination)
        {
            // These offsets move each source cell onto the destination. Only the destination's
            // first row and column are used, and the copy always spans the full size of the
            // source. Example: source B2:C3 and destination E10 give rowDifference 8 and
            // columnDifference 3, so C3 lands in F11.
            int rowDifference = destination.Row - source.Row;
            int columnDifference = destination.Column - source.Column;
            int firstRow = source.Row;
            int firstColumn = source.Column;

            // Walking from the last cell back to the first means that, when the destination
            // overlaps the source and sits lower, or on the same rows further right, each source
            // cell is read before a write can replace it. A forward loop would copy already
            // overwritten values in that case.
            for (int sourceRow = source.LastRow; sourceRow >= firstRow; sourceRow--)
            {
                for (int sourceColumn = source.LastColumn; sourceColumn >= firstColumn; sourceColumn--)
                {
                    // Row and column here are sheet positions, not offsets inside the range, which
                    // is why the differences are added. Only the calculated result is written, so
                    // the destination receives the value and not the source formula.
                    destination[sourceRow + rowDifference, sourceColumn + columnDifference].Value = source[sourceRow, sourceColumn].CalculatedValue;
                }
            }
        }

        /// <summary>
        /// Gets the worksheet from the excel workbook and checks the <paramref name="workSheetName"/> is there.
        /// </summary>
        /// <param name="workbook">Workbook.</param>
        /// <param name="workSheetName">Name of the worksheet (CHECK DE NAME IN THE EXCEL, IF CHANGED IN PELVILOR GO AND CHANGE IT HERE).</param>
        /// <param name="workbookFileName">Name of the worbook to exlain the ArgumentException.</param>
        /// <param name="enableSheetCalculation">If true, the sheet calculations are enabled, otherwise they are disabled.</param>
        /// <returns>THe excel work sheet.</returns>
        public static IWorksheet GetWorkSheet(this IWorkbook workbook, string workSheetName, string workbookFileName = null, bool enableSheetCalculation = true)
        {
            // Checked first because the lookup below would otherwise fail with a
            // NullReferenceException rather than a named argument error.
            if (workbook == null)
            {
                throw new ArgumentNullException(nameof(workbook));
            }

            // Names are compared exactly and case-sensitively, and the first match wins. A sheet
            // whose name differs only in letter case is not found.
            IWorksheet workSheet = workbook.Worksheets.OfType<IWorksheet>().FirstOrDefault(c => c.Name == workSheetName);
            if (workSheet == null)
            {
                // GetOrCreateWorkSheet relies on this ArgumentException to decide that the sheet
                // must be created, so changing the exception type changes that behaviour. A null
                // workbookFileName leaves an empty name in the message.
                throw new ArgumentException(
                    $"WorkBook {workbookFileName ?? string.Empty} doesn't contain {workSheetName}",
                    nameof(workSheetName));
            }

            // The switch is applied on every call, so the flag replaces whatever calculation state
            // the sheet had before.
            if (enableSheetCalculation)
            {
                workSheet.EnableSheetCalculations();
            }
            else
            {
                workSheet.DisableSheetCalculations();
            }

            return workSheet;
        }

        /// <summary>
        /// Gets the worksheet if exists otherwise it creates a new one with the name <paramref name="workSheetName"/>.
        /// </summary>
        /// <param name="workbook">Workbook.</param>
        /// <param name="workSheetName">Name of the worksheet.</param>
        /// <param name="workbookFileName">Name of the workbook.</param>
        /// <param name="enableSheetCalculation">If true, the sheet calculations are enabled, otherwise they are disabled.</param>
        /// <returns>The excel work sheet.</returns>
        public static IWorksheet GetOrCreateWorkSheet(this IWorkbook workbook, string workSheetName, string workbookFileName = null, bool enableSheetCalculation = true)
        {
            IWorksheet workSheet;
            try
            {
                // A missing sheet is detected through the exception thrown by GetWorkSheet instead
                // of a separate lookup.
                workSheet = workbook.GetWorkSheet(workSheetName, workbookFileName, enableSheetCalculation);
            }
            catch (ArgumentException)
            {
                // The new sheet is made as a copy of the sheet at index 0, with no copy flags,
                // rather than added as an empty sheet.
                workSheet = workbook.Worksheets.AddCopy(0, ExcelWorksheetCopyFlags.None);
                // This is only reached when no sheet's name equals workSheetName exactly.
                workSheet.Name = workSheetName;
            }

            return workSheet;
        }

        /// <summary>
        /// Reads the number from the specified cell.
        /// </summary>
        /// <param name="worksheet">Worksheet we want to read from.</param>
        /// <param name="row">The row index of the cell in the range.</param>
        /// <param name="column">The column index of the cell in the range.</param>
        /// <returns>Value in the cell if it is a number, otherwise 0.</returns>
        public static double GetNumberOrZero(this IWorksheet worksheet, int row, int column)
        {
            // GetNumber marks a cell that holds no number with NaN. Here NaN becomes 0, so an
            // empty cell and a stored zero return the same value and callers cannot tell them
            // apart.
            double value = worksheet.GetNumber(row, column);
            if (double.IsNaN(value))
            {
                return 0;
            }

            return value;
        }
    }
}
