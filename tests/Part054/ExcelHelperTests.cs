using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Pelvilor.CalcController;
using Syncfusion.XlsIO;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    public class ExcelHelperTests
    {
        private static string WorkbookWithOneSheet()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = doc.AddWorkbookPart();
                workbookPart.Workbook = new Workbook(new Sheets());
                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                sheetPart.Worksheet = new Worksheet(new SheetData());
                workbookPart.Workbook.Sheets.Append(new Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "Zadani" });
            }
            return path;
        }

        [Fact]
        public void ValuesWrittenThroughTheHelperAreReadBackFromTheFile()
        {
            var path = WorkbookWithOneSheet();
            using (var engine = new ExcelEngine())
            {
                var book = engine.Excel.Workbooks.Open(path, ExcelOpenType.Automatic, ExcelParseOptions.Default);
                var input = book.GetWorkSheet("Zadani", path);
                input.SetNumber(2, ExcelHelper.ColumnB, 4.5);
                input.SetNumber(2, ExcelHelper.ColumnC, 6);
                var results = book.GetOrCreateWorkSheet("Vysledky", path);
                input.Range["B2:C2"].CopyCalculatedValuesTo(results.Range["E10"]);
                book.Save();
                book.Close();
            }
            using (var engine = new ExcelEngine())
            {
                var book = engine.Excel.Workbooks.Open(path, ExcelOpenType.Automatic, ExcelParseOptions.Default);
                var results = book.GetWorkSheet("Vysledky", path, false);
                Assert.Equal(4.5, results.GetNumberOrZero(10, ExcelHelper.ColumnE));
                Assert.Equal(6, results.GetNumberOrZero(10, ExcelHelper.ColumnF));
                Assert.Equal(0, results.GetNumberOrZero(11, ExcelHelper.ColumnE));
                var error = Assert.Throws<ArgumentException>(() => book.GetWorkSheet("vysledky", "in.xlsx"));
                Assert.Contains("in.xlsx", error.Message);
                book.Close();
            }
        }
    }
}
