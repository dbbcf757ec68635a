/*
 * Holds a whole .xlsx package in memory. Open copies the file or stream into a MemoryStream, and
 * the OpenXml document is opened editable on that buffer. Worksheets are found by name or
 * position, or appended, and each one gets the single SharedStringResolver built when the workbook
 * opens. Save and SaveAs first flush the document into the buffer and then copy the buffer out,
 * and the document stays open for more edits. Close disposes the document and the buffer; after
 * that, GetWorksheet and SaveAs throw ObjectDisposedException.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Pelvilor.Spreadsheet.OpenXml
{
    internal sealed class OpenXmlWorkbook : ISpreadsheetWorkbook
    {
        /// <summary>
        /// Target for Save. It is null when the workbook was opened from a stream, which makes Save
        /// throw.
        /// </summary>
        private readonly string _filePath;
        private readonly MemoryStream _buffer;
        private SpreadsheetDocument _document;
        /// <summary>
        /// Snapshot of the shared strings, read once in the constructor; every worksheet, including
        /// new ones, reuses it.
        /// </summary>
        private SharedStringResolver _sharedStrings;
        private bool _closed;

        private OpenXmlWorkbook(MemoryStream buffer, string filePath)
        {
            _buffer = buffer;
            _filePath = filePath;
            // The package is opened editable on the buffer. Edits reach the buffer when the
            // document is saved in Flush.
            _document = SpreadsheetDocument.Open(_buffer, true);
            _sharedStrings = new SharedStringResolver(_document.WorkbookPart);
        }

        public static OpenXmlWorkbook Open(string filePath)
        {
            if(string.IsNullOrEmpty(filePath)) throw new ArgumentException("File path is empty.", "filePath");
            var buffer = new MemoryStream();
            // The file is copied into memory and closed at once, so it is not held open while the
            // workbook is in use. FileShare.ReadWrite lets the read succeed even when another
            // process has the file open for writing.
            using(var source = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                source.CopyTo(buffer);
            }
            // Rewinds the buffer, which CopyTo left at its end, so the package is read from its
            // start.
            buffer.Position = 0;
            return new OpenXmlWorkbook(buffer, filePath);
        }

        public static OpenXmlWorkbook Open(Stream stream)
        {
            if(stream == null) throw new ArgumentNullException("stream");
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            return new OpenXmlWorkbook(buffer, null);
        }

        public ISpreadsheetWorksheet GetWorksheet(string name)
        {
            EnsureOpen();
            var workbookPart = _document.WorkbookPart;
            var sheets = workbookPart?.Workbook?.Sheets;
            if(sheets == null) return null;
            // Names must match exactly, including case. A missing name, or a sheet without a
            // relationship id, returns null instead of throwing.
            var sheet = sheets.Elements<Sheet>().FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.Ordinal));
            if(sheet == null || sheet.Id?.Value == null) return null;
            var part = (WorksheetPart)workbookPart.GetPartById(sheet.Id.Value);
            return new OpenXmlWorksheet(name, part, _sharedStrings);
        }

        public ISpreadsheetWorksheet GetWorksheet(int index)
        {
            EnsureOpen();
            var workbookPart = _document.WorkbookPart;
            // The index is zero-based in document order, and ElementAtOrDefault gives null for an
            // index out of range.
            var sheet = workbookPart?.Workbook?.Sheets?.Elements<Sheet>().ElementAtOrDefault(index);
            if(sheet == null || sheet.Id?.Value == null) return null;
            var part = (WorksheetPart)workbookPart.GetPartById(sheet.Id.Value);
            return new OpenXmlWorksheet(sheet.Name, part, _sharedStrings);
        }

        public ISpreadsheetWorksheet GetOrCreateWorksheet(string name)
        {
            // GetWorksheet performs the open check, so a closed workbook fails here
            // before any part is added.
            var existing = GetWorksheet(name);
            if(existing != null) return existing;

            var workbookPart = _document.WorkbookPart ?? throw new InvalidOperationException("Workbook has no WorkbookPart.");
            var newPart = workbookPart.AddNewPart<WorksheetPart>();
            newPart.Worksheet = new Worksheet(new SheetData());
            var sheets = workbookPart.Workbook.GetFirstChild<Sheets>();
            if(sheets == null)
            {
                sheets = new Sheets();
                workbookPart.Workbook.AppendChild(sheets);
            }
            // The new SheetId is one more than the highest present, so ids 1 and 3 give 4; with no
            // sheets it is 1.
            uint nextSheetId = sheets.Elements<Sheet>().Select(s => s.SheetId?.Value ?? 0u).DefaultIfEmpty(0u).Max() + 1;
            // The relationship id links the sheet entry to the new part, and GetWorksheet resolves
            // it back through GetPartById.
            sheets.AppendChild(new Sheet
            {
                Id = workbookPart.GetIdOfPart(newPart),
                SheetId = nextSheetId,
                Name = name,
            });
            return new OpenXmlWorksheet(name, newPart, _sharedStrings);
        }

        public void Save()
        {
            if(string.IsNullOrEmpty(_filePath))
                throw new InvalidOperationException("Save() requires the workbook to have been opened by path; use SaveAs instead.");
            SaveAs(_filePath);
        }

        /// <summary>
        /// The document stays open after a save. Further saves commit later edits into the same
        /// buffer.
        /// </summary>
        public void SaveAs(string filePath)
        {
            EnsureOpen();
            Flush();
            // FileMode.Create overwrites an existing file, so Save rewrites the file the workbook
            // was opened from.
            using(var output = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                _buffer.Position = 0;
                _buffer.CopyTo(output);
            }
        }

        public void SaveAs(Stream outputStream)
        {
            if(outputStream == null) throw new ArgumentNullException("outputStream");
            EnsureOpen();
            Flush();
            _buffer.Position = 0;
            // Copies the whole buffer from its start; the output stream is neither rewound nor
            // closed here.
            _buffer.CopyTo(outputStream);
        }

        public void Close()
        {
            // The _closed flag makes repeated calls do nothing.
            if(_closed) return;
            _document?.Dispose();
            _document = null;
            _buffer?.Dispose();
            _closed = true;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Saving the document is what commits the edited XML into _buffer. It therefore must
        /// run before the buffer is copied out, and it runs on every save.
        /// </summary>
        private void Flush()
        {
            // Force Excel to recalculate formula cells on load (we may have rewritten inputs).
            var workbook = _document.WorkbookPart?.Workbook;
            if(workbook != null)
            {
                var calc = workbook.CalculationProperties;
                if(calc == null)
                {
                    calc = new CalculationProperties();
                    workbook.AppendChild(calc);
                }
                // Both flags are set on every flush, whether or not any cell changed.
                calc.ForceFullCalculation = true;
                calc.FullCalculationOnLoad = true;
            }
            _document.Save();
        }

        /// <summary>
        /// Only Close disposes the document, so SaveAs can be repeated after a flush.
        /// </summary>
        private void EnsureOpen()
        {
            if(_closed) throw new ObjectDisposedException("OpenXmlWorkbook");
        }
    }
}
