/*
 * Loads section profiles from one named worksheet of a spreadsheet, using Syncfusion XlsIO, into a
 * dictionary keyed by profile name. ReadProfiles opens or reuses the workbook through Open and
 * maps the sheet name to a ProfileType. It then reads material values from row 1 and builds one
 * ProfileChars per data row from row 7 through ReadProfilChars, which pairs ValueColumns with
 * ValueScales by index. The engine and workbook persist in fields across calls until Close runs,
 * which ReadProfiles does only when closeExcel is true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelvilor.DataModel.Profiles;
using Syncfusion.XlsIO;

namespace Pelvilor.Common.Profiles
{
    internal sealed class ProfilesReader
    {
        /// <summary>
        /// Gives the sheet column for each entry of ProfileChars.Values, in Values order. This
        /// array and ValueScales both hold 69 entries and must stay aligned index by index. Column
        /// 71 sits at index 41, between 45 and 46, so Values order differs from column order.
        /// </summary>
        private static readonly int[] ValueColumns =
        {
            5, 6, 7, 8, 9, 10, 11, 12, 13, 14,
            15, 16, 17, 18, 19, 20, 21, 22, 23, 24,
            25, 26, 27, 28, 29, 30, 31, 32, 33, 34,
            35, 36, 37, 38, 39, 40, 41, 42, 43, 44,
            45, 71, 46, 47, 48, 49, 50, 51, 52, 53,
            54, 55, 56, 57, 58, 59, 60, 61, 62, 63,
            64, 65, 66, 67, 68, 69, 70, 72, 73
        };

        /// <summary>
        /// Factor applied to the cell read from the column at the same index. For example, index 0
        /// reads column 5 and multiplies by 1e-12, so a cell of 3e6 becomes 3e-6.
        /// </summary>
        private static readonly double[] ValueScales =
        {
            1e-12, 1e-12, 1e-12, 1e-12, 1e-9, 1e-9, 1e-3, 1e-3, 1e-3, 1e-3,
            1e-3, 1e-3, 1e-6, 1e-3, 1e-3, 1.0, 1e-12, 1e-9, 1e-9, 1e-6,
            1e3, 1e-12, 1e-9, 1e-9, 1e3, 1e3, 1e-6, 1e-12, 1e-9, 1e-9,
            1e3, 1e-3, 1e-3, 1e-12, 1e-3, 1e-9, 1e-9, 1e3, 1e3, 1.0,
            1.0, 1.0, 1e-3, 1e-3, 1e-3, 1e-3, 1e3, 1e3, 1e3, 1e-3,
            1e-6, 1e-3, 1e-12, 1e-3, 1e-3, 1e-9, 1e3, 1.0, 1.0, 1.0,
            1e6, 1e-3, 1e-3, 1e-3, 1e-3, 1e-12, 1e-12, 1e-3, 1e-3
        };

        /// <summary>
        /// Shared by Open and Close across calls: once created, later reads reuse the workbook
        /// first opened, whatever file path they pass, until Close clears the engine.
        /// </summary>
        private ExcelEngine excelEngine;
        private IWorkbook workbook;

        /// <summary>
        /// Returns an empty collection when the sheet is absent or its name maps to no ProfileType.
        /// Those returns come before Close, so in those cases the workbook stays open even with
        /// closeExcel true.
        /// </summary>
        public IProfiles ReadProfiles(string filePath, string sheetName, bool closeExcel)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("ProfileConverter.ReadProfiles", filePath);
            }

            var profiles = new Profiles();
            var workSheet = Open(filePath, sheetName);
            if (workSheet == null)
            {
                return profiles;
            }

            if (!GetProfileType(sheetName, out var type))
            {
                return profiles;
            }

            // Material values sit in row 1 and are scaled by 1e6; for example, a cell reading 235
            // in column 2 gives Fy = 2.35e8.
            profiles.E = ParseDouble(workSheet.Range[1, 10].CalculatedValue) * 1e6;
            profiles.Fy = ParseDouble(workSheet.Range[1, 2].CalculatedValue) * 1e6;
            profiles.Fu = ParseDouble(workSheet.Range[1, 6].CalculatedValue) * 1e6;

            // Data starts at row 7 and the loop has no upper bound; it ends at the first row whose
            // column 1 is empty. A row marked x in column 1, in either case, is skipped before
            // that test, so an x row never stops the scan.
            for (int i = 7; ; ++i)
            {
                var x = workSheet.Range[i, 1].CalculatedValue;
                if (x.Equals("x", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(workSheet.Range[i, 1].Value))
                {
                    break;
                }

                var profile = ReadProfilChars(workSheet, i, type);
                // Profiles are keyed by the name in column 2; a second row with the same name
                // makes Dictionary.Add throw ArgumentException.
                profiles.Add(profile.Name, profile);
            }

            if (closeExcel)
            {
                Close();
            }

            return profiles;
        }

        private sealed class Profiles : Dictionary<string, ProfileChars>, IProfiles
        {
            public double E { get; set; }

            public double Fy { get; set; }

            public double Fu { get; set; }

            public ProfileType Type => throw new NotImplementedException();

            public void SetMaterial(double fy, double fu)
            {
                throw new NotImplementedException();
            }
        }

        private static ProfileChars ReadProfilChars(IWorksheet workSheet, int row, ProfileType type)
        {
            // Values is sized from ValueColumns, so Values[i] corresponds to ValueColumns[i] and
            // ValueScales[i].
            var profile = new ProfileChars { Values = new double[ValueColumns.Length] };
            profile.Name = workSheet.Range[row, 2].CalculatedValue;
            profile.Type = type;
            for (int i = 0; i < ValueColumns.Length; ++i)
            {
                profile.Values[i] = ParseDouble(workSheet.Range[row, ValueColumns[i]].CalculatedValue) * ValueScales[i];
            }

            return profile;
        }

        private static bool GetProfileType(string sheetName, out ProfileType type)
        {
            // The sheet name C+ is not a valid enum member name, so it is mapped by hand. Any
            // other name must match a ProfileType member under case-sensitive TryParse, and
            // numeric text such as 3 also parses.
            if (sheetName == "C+")
            {
                type = ProfileType.CZsigmapodle;
                return true;
            }

            return Enum.TryParse(sheetName, out type);
        }

        private void Close()
        {
            // Setting excelEngine to null makes the next Open create a fresh engine and reopen a
            // file; workbook is replaced at that point.
            workbook?.Close();
            excelEngine?.Dispose();
            excelEngine = null;
        }

        private IWorksheet Open(string filePath, string sheetName)
        {
            // Only the first call, or the first call after Close, opens a file.
            if (excelEngine == null)
            {
                excelEngine = new ExcelEngine();
                workbook = excelEngine.Excel.Workbooks.Open(filePath, ExcelOpenType.Automatic, ExcelParseOptions.DoNotParseCharts);
            }

            var sheet = workbook.Worksheets.OfType<IWorksheet>().FirstOrDefault(s => s.Name == sheetName);
            // Calculation is enabled so that CalculatedValue returns formula results from this
            // sheet.
            sheet?.EnableSheetCalculations();
            return sheet;
        }

        private static double ParseDouble(string value)
        {
            // Blank cells count as 0.0. Other text goes through double.Parse with the current
            // culture and throws FormatException if it is not a number.
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0.0;
            }

            return double.Parse(value);
        }
    }
}
