using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Pelvilor.Spreadsheet.OpenXml;
using Xunit;

namespace ZalveVan.Tests.Part060
{
    public class OpenXmlSpreadsheetEngineTests
    {
        private static string EmptyWorkbook()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                doc.AddWorkbookPart().Workbook = new Workbook(new Sheets());
            }
            return path;
        }

        [Fact]
        public void CellsWrittenThroughTheEngineAreReadBackFromTheFile()
        {
            var path = EmptyWorkbook();
            var engine = new OpenXmlSpreadsheetEngine();
            using (var book = engine.Open(path))
            {
                var sheet = book.GetOrCreateWorksheet("Zadání");
                sheet.SetNumber(2, 3, 4.5);
                sheet.SetText(1, 1, "Span");
                sheet.Range("B5").Value = "L/200";
                book.Save();
            }
            using (var book = engine.Open(path))
            {
                var sheet = book.GetWorksheet("Zadání");
                Assert.Equal(4.5, sheet.GetNumber(2, 3));
                Assert.Equal("Span", sheet.GetText(1, 1));
                Assert.Equal("L/200", sheet.Cell(5, 2).Value);
                Assert.Null(book.GetWorksheet("Kombinace"));
            }
            File.Delete(path);
        }

        [Fact]
        public void EditsAfterAFirstSaveReachTheSecondSave()
        {
            var path = EmptyWorkbook();
            var engine = new OpenXmlSpreadsheetEngine();
            using (var book = engine.Open(path))
            {
                var sheet = book.GetOrCreateWorksheet("Zadání");
                sheet.SetNumber(1, 1, 1.0);
                book.Save();
                sheet.SetNumber(1, 1, 2.0);
                book.Save();
            }
            using (var book = engine.Open(path))
            {
                Assert.Equal(2.0, book.GetWorksheet("Zadání").GetNumber(1, 1));
            }
            File.Delete(path);
        }
    }
}
