using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Html;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Xunit;
using ZalveVan.Project;

namespace ZalveVan.Tests.Part055
{
    [Collection("ProfileCatalogues")]
    public class CommonJobsTests
    {
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p055-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ProfileTableIsReadScaledAndSkipsMarkedRows()
        {
            string file = Path.Combine(TempDir(), "profiles.xlsx");
            WriteSheet(file, "Z", sheet =>
            {
                Set(sheet, 1, 2, "350"); Set(sheet, 1, 6, "420"); Set(sheet, 1, 10, "210000");
                Set(sheet, 7, 1, "1"); Set(sheet, 7, 2, "Z200/2.0"); Set(sheet, 7, 5, "2000000"); Set(sheet, 7, 71, "5");
                Set(sheet, 8, 1, "x"); Set(sheet, 8, 2, "skipped");
                Set(sheet, 9, 1, "2"); Set(sheet, 9, 2, "Z250/2.5"); Set(sheet, 9, 9, "4000");
            });
            var reader = Activator.CreateInstance(typeof(ProfilesHelper).Assembly.GetType("Pelvilor.Common.Profiles.ProfilesReader"));
            var read = (IProfiles)reader.GetType().GetMethod("ReadProfiles").Invoke(reader, new object[] { file, "Z", true });

            Assert.Equal(new[] { "Z200/2.0", "Z250/2.5" }, read.Keys.ToArray());
            Assert.Equal(350e6, read.Fy);
            Assert.Equal(2.1e11, read.E);
            Assert.Equal(ProfileType.Z, read["Z200/2.0"].Type);
            Assert.Equal(2e-6, read["Z200/2.0"].Values[0], 12);
            Assert.Equal(5.0, read["Z200/2.0"].Values[41]);
            Assert.Equal(4e-6, read["Z250/2.5"].Values[4], 12);
        }

        [Fact]
        public void ProfileTablesAreLeftAloneWithoutTheProfileArgument()
        {
            var profiles = ProfilesZ.GetInstance(CountryCode.Cz);
            int count = profiles.Count;
            Assert.Null(ProfilesHelper.InitializeProfiles(profiles, ProfileType.Z, true));
            Assert.Equal(count, profiles.Count);
        }

        [Fact]
        public void FormulaIsWrittenAsOneTableRowOfParts()
        {
            var formula = new FormulaBuilder().Variable("M").SubValue("E", "d").Constant("=").Fraction("q L<sup>2</sup>", "8");

            string html = HtmlHelper.WriteFormula(formula);

            Assert.Equal("<table class=mf><tr><td><span class=italic>M</span></td><td>E<sub>d</sub></td><td>=</td>"
                + "<td><table class=mf-frac><tr><td class=mf-frac-nom><span class=italic>q L<sup>2</sup></span></td></tr><tr><td class=mf-frac-denom><span class=italic>8</span></td></tr></table></td></tr></table>", html);
        }

        private static void WriteSheet(string path, string name, Action<SheetData> fill)
        {
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var wbPart = doc.AddWorkbookPart();
                wbPart.Workbook = new Workbook();
                var wsPart = wbPart.AddNewPart<WorksheetPart>();
                var data = new SheetData();
                fill(data);
                wsPart.Worksheet = new Worksheet(data);
                wbPart.Workbook.AppendChild(new Sheets(new Sheet { Id = wbPart.GetIdOfPart(wsPart), SheetId = 1, Name = name }));
            }
        }

        private static void Set(SheetData data, int row, int column, string value)
        {
            var r = data.Elements<Row>().FirstOrDefault(x => x.RowIndex == (uint)row);
            if (r == null)
                r = data.AppendChild(new Row { RowIndex = (uint)row });
            string col = "";
            for (int c = column; c > 0; c = (c - 1) / 26)
                col = (char)('A' + (c - 1) % 26) + col;
            bool number = double.TryParse(value, out _);
            r.AppendChild(new Cell { CellReference = col + row, CellValue = new CellValue(value), DataType = number ? CellValues.Number : CellValues.String });
        }
    }
}
